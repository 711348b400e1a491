/*
 * Loads instrument master data into a twelve-slot array of BroadcastConverter objects and wires
 * the object to its data feed. The first UpdateMasters overload extracts a password-protected
 * archive, reads a pipe-delimited text file and hands each slot the rows for its exchange. The
 * second overload initializes slots without a file, and the third initializes one slot and keeps
 * the others. Every overload then creates a fixed set of folders, calls LoadCorpAct and
 * LoadIniSettings, and builds a new FormScripSelection. The group methods forward to groupManager,
 * and the connect methods store callbacks and feed state before calling DataFeed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Data.OleDb;
using nsoftware.IPWorks;
using ICSharpCode.SharpZipLib.Zip;
using ColorPickerUi;

namespace CalmeTra
{
    public partial class BroadCastConverterObj
    {        
        #region UpdateMasters Udtp
        /// <summary>
        /// Returns one record count per Exchanges slot, in slot order, or null with er set. A
        /// missing archive and a file with missing headings give Valid_Master_Not_Available; a
        /// failed extraction gives Bad_Data. Only this overload creates and loads groupManager, so
        /// UpdateGroups, UpdateGroup, UpdateMember and UpdateCorpAct need it to have run first.
        /// </summary>
        public int[] UpdateMasters(string FilePathWithName, string Password, out TNewErrors er)
        {
            bool ret = false;
            er = TNewErrors.None;
            int cmidpos, dbidpos, elistpos, emidpos, esidpos, generaltypepos, mdatepos, mtimepos, seqpos, typepos;
            
            
            // The archive must hold a text entry named after the archive itself. For example,
            // "D:\in\Master.zip" makes the code read "Master.txt" from the application startup
            // folder, which is where UnZipFiles extracts to.
            string fileName = Path.Combine(Application.StartupPath, Path.GetFileNameWithoutExtension(FilePathWithName) + ".txt");
                        
            #region check for valid file            
            // The archive is checked before anything is extracted. If the extraction fails, ret
            // stays false and the next check returns Bad_Data.
            if (File.Exists(FilePathWithName))
                ret = EODZIPClass.UnZipFiles(FilePathWithName, Application.StartupPath, Password);
            else
            {
                er = TNewErrors.Valid_Master_Not_Available;
                return null;
            }

            if (!ret)
            {
                er = TNewErrors.Bad_Data;
                return null;
            }
            
            // The extracted text is deleted right after it is read. Because of this, each call
            // works from a fresh extraction.
            string[] Lines = File.ReadAllLines(fileName);
            File.Delete(fileName);
            // A value of -1 marks a column whose heading has not been found yet.
            cmidpos = dbidpos = elistpos = emidpos = esidpos = generaltypepos = mdatepos = mtimepos = seqpos = typepos = -1;
            
            // The first line must be the header row; data rows follow it with the same '|'
            // separators.
            string[] headings = Lines[0].Split('|');
            for (int i = 0; i < headings.Length; i++)
            {
                // Headings are matched without regard to case. If a heading repeats, its last
                // position wins. The "market" heading sets mdatepos.
                if (string.Compare(headings[i], "dbid", true) == 0)
                    dbidpos = i;
                else if (string.Compare(headings[i], "seqno", true) == 0)
                    seqpos = i;
                else if (string.Compare(headings[i], "segment", true) == 0)
                    typepos = i;
                else if (string.Compare(headings[i], "emid", true) == 0)
                    emidpos = i;
                else if (string.Compare(headings[i], "esid", true) == 0)
                    esidpos = i;
                else if (string.Compare(headings[i], "elist", true) == 0)
                    elistpos = i;
                else if (string.Compare(headings[i], "mastertype", true) == 0)
                    generaltypepos = i;
                else if (string.Compare(headings[i], "cmid", true) == 0)
                    cmidpos = i;
                else if (string.Compare(headings[i], "market", true) == 0)
                    mdatepos = i;
                else if (string.Compare(headings[i], "time", true) == 0)
                    mtimepos = i;
            }

            // All ten columns are required. If even one heading is missing, no slot is touched and
            // Exchanges keeps its previous contents.
            if (dbidpos == -1 || seqpos == -1 || typepos == -1 || emidpos == -1 || esidpos == -1 || elistpos == -1 || generaltypepos == -1 || cmidpos == -1 || mdatepos == -1 || mtimepos == -1)
            {
                er = TNewErrors.Valid_Master_Not_Available;
                return null;
            }

            #endregion

            // Position i of updatedmaster holds the count for Exchanges[i].
            int[] updatedmaster = new int[12];
            // A new array replaces the old one, so every slot is rebuilt from this file and none
            // of the earlier loaded data is kept.
            Exchanges = new BroadcastConverter[12];

            for (int i = 0; i < 12; i++)
                Exchanges[i] = new BroadcastConverter();

            // Each slot gets its code range, the value 5000, the rows that ParseExchangeRows picks
            // for that slot's TNewExchangesMO value, and the same value again. The ten column
            // positions are passed through unchanged.
            Exchanges[0].Initialize('N', "NSE", 'C', "NSECM", 26000, 26099, 5000, ParseExchangeRows(Lines, TNewExchangesMO.NSE, cmidpos, dbidpos, elistpos, emidpos, esidpos, generaltypepos, mdatepos, mtimepos, seqpos, typepos), TNewExchangesMO.NSE);
            Exchanges[1].Initialize('N', "NSEFO", 'D', "NSEFO", 999999999, 999999999, 5000, ParseExchangeRows(Lines, TNewExchangesMO.NSEFO, cmidpos, dbidpos, elistpos, emidpos, esidpos, generaltypepos, mdatepos, mtimepos, seqpos, typepos), TNewExchangesMO.NSEFO);
            Exchanges[2].Initialize('B', "NSE", 'C', "BSECM", 999901, 999999, 5000, ParseExchangeRows(Lines, TNewExchangesMO.BSE, cmidpos, dbidpos, elistpos, emidpos, esidpos, generaltypepos, mdatepos, mtimepos, seqpos, typepos), TNewExchangesMO.BSE);
            Exchanges[3].Initialize('C', "NSEFO", 'D', "NSECD", 999999999, 999999999, 5000, ParseExchangeRows(Lines, TNewExchangesMO.NSECD, cmidpos, dbidpos, elistpos, emidpos, esidpos, generaltypepos, mdatepos, mtimepos, seqpos, typepos), TNewExchangesMO.NSECD);
            Exchanges[4].Initialize('D', "NSEFO", 'D', "NCDEX", 777701, 777799, 5000, ParseExchangeRows(Lines, TNewExchangesMO.NCDEX, cmidpos, dbidpos, elistpos, emidpos, esidpos, generaltypepos, mdatepos, mtimepos, seqpos, typepos), TNewExchangesMO.NCDEX);
            Exchanges[5].Initialize('M', "NSEFO", 'D', "MCX", 323, 331, 5000, ParseExchangeRows(Lines, TNewExchangesMO.MCX, cmidpos, dbidpos, elistpos, emidpos, esidpos, generaltypepos, mdatepos, mtimepos, seqpos, typepos), TNewExchangesMO.MCX);
            // Slot 6 uses the shorter Initialize overload, so it gets no parsed rows and no
            // TNewExchangesMO value.
            Exchanges[6].Initialize('S', "NSEFO", 'D', "OTCEI", 999999999, 999999999, 5000);
            Exchanges[7].Initialize('X', "NSE", 'C', "MCXSXEQ", 999999999, 999999999, 5000, ParseExchangeRows(Lines, TNewExchangesMO.MCXSXEQ, cmidpos, dbidpos, elistpos, emidpos, esidpos, generaltypepos, mdatepos, mtimepos, seqpos, typepos), TNewExchangesMO.MCXSXEQ);
            Exchanges[8].Initialize('X', "NSEFO", 'D', "MCXSXFO", 999999999, 999999999, 5000, ParseExchangeRows(Lines, TNewExchangesMO.MCXSXFO, cmidpos, dbidpos, elistpos, emidpos, esidpos, generaltypepos, mdatepos, mtimepos, seqpos, typepos), TNewExchangesMO.MCXSXFO);
            Exchanges[9].Initialize('F', "NSEFO", 'D', "MCXSXCD", 999999999, 999999999, 5000, ParseExchangeRows(Lines, TNewExchangesMO.MCXSXCD, cmidpos, dbidpos, elistpos, emidpos, esidpos, generaltypepos, mdatepos, mtimepos, seqpos, typepos), TNewExchangesMO.MCXSXCD);
            Exchanges[10].Initialize('B', "NSEFO", 'D', "BSEFO", 999999999, 999999999, 5000, ParseExchangeRows(Lines, TNewExchangesMO.BSEFO, cmidpos, dbidpos, elistpos, emidpos, esidpos, generaltypepos, mdatepos, mtimepos, seqpos, typepos), TNewExchangesMO.BSEFO);
            Exchanges[11].Initialize('E', "NSEFO", 'D', "BSECD", 999999999, 999999999, 5000, ParseExchangeRows(Lines, TNewExchangesMO.BSECD, cmidpos, dbidpos, elistpos, emidpos, esidpos, generaltypepos, mdatepos, mtimepos, seqpos, typepos), TNewExchangesMO.BSECD);

            // The starting SpareCounter values rise by 20 per slot, from 888800 at slot 0 to
            // 889020 at slot 11.
            Exchanges[0].SpareCounter = 888800;
            Exchanges[1].SpareCounter = 888820;
            Exchanges[2].SpareCounter = 888840;
            Exchanges[3].SpareCounter = 888860;
            Exchanges[4].SpareCounter = 888880;
            Exchanges[5].SpareCounter = 888900;
            Exchanges[6].SpareCounter = 888920;
            Exchanges[7].SpareCounter = 888940;
            Exchanges[8].SpareCounter = 888960;
            Exchanges[9].SpareCounter = 888980;
            Exchanges[10].SpareCounter = 889000;
            Exchanges[11].SpareCounter = 889020;

            
            // The counts are read only after every Initialize call has finished.
            updatedmaster[0] = Exchanges[0].RecordCount;
            updatedmaster[1] = Exchanges[1].RecordCount;
            updatedmaster[2] = Exchanges[2].RecordCount;
            updatedmaster[3] = Exchanges[3].RecordCount;
            updatedmaster[4] = Exchanges[4].RecordCount;
            updatedmaster[5] = Exchanges[5].RecordCount;
            updatedmaster[6] = Exchanges[6].RecordCount;
            updatedmaster[7] = Exchanges[7].RecordCount;
            updatedmaster[8] = Exchanges[8].RecordCount;
            updatedmaster[9] = Exchanges[9].RecordCount;
            updatedmaster[10] = Exchanges[10].RecordCount;
            updatedmaster[11] = Exchanges[11].RecordCount;

           

            // The loaded data is flagged as changed.
            isDataDirty = true;
            // These folders are created under AppDirectory if they do not exist. Before creating a
            // folder, each '\' is turned into the platform's directory separator.
            List<string> dirlist = new List<string>();
            dirlist.Add(AppDirectory + @"\AnnouncementStatus");
            dirlist.Add(AppDirectory + @"\AnnouncementType");
            dirlist.Add(AppDirectory + @"\BuyBack");
            dirlist.Add(AppDirectory + @"\CompanyInformation");
            dirlist.Add(AppDirectory + @"\CompanyMaster");
            dirlist.Add(AppDirectory + @"\DeListEligibility");
            dirlist.Add(AppDirectory + @"\ExpiryDateMaster");
            dirlist.Add(AppDirectory + @"\SegmentMaster");
            dirlist.Add(AppDirectory + @"\SubstitutionMaster");
            dirlist.Add(AppDirectory + @"\SubsidiaryDescription");
            dirlist.Add(AppDirectory + @"\SubsidiaryInfo");
            foreach (string dir in dirlist)
            {
                if (!Directory.Exists(dir))
                {
                    DirectoryInfo di = Directory.CreateDirectory(dir.Replace('\\', Path.DirectorySeparatorChar));
                }
            }
            // The corporate-action data and the ini settings are loaded before the scrip selection
            // form is created, and the form is given this object.
            LoadCorpAct();
            LoadIniSettings();
            scripSelectionForm = new FormScripSelection(this);

            // A fresh RecordStore is loaded in this order: first the exchange table, then the
            // groups from GroupFileName, then the members from MemberFileName.
            groupManager = new RecordStore();
            groupManager.LoadExchangeTable();
            groupManager.ReadGroupsFromPath(GroupFileName);
            groupManager.ReadMembersFromPath(MemberFileName);
            return updatedmaster;
        }
        /// <summary>
        /// Initializes slots with the seven-argument Initialize overload, passing 50 instead of
        /// 5000 and reading no file. Only slots 0 to 5 are initialized, and only slots 0 to 3 get a
        /// SpareCounter and a count. Positions 4 to 11 of the returned array stay 0, and er is
        /// always None.
        /// </summary>
        public int[] UpdateMasters(out TNewErrors er)
        {
            er = TNewErrors.None;
            int[] updatedmaster = new int[12];
            Exchanges = new BroadcastConverter[12];

            for (int i = 0; i < 12; i++)
                Exchanges[i] = new BroadcastConverter();

            Exchanges[0].Initialize('N', "NSE", 'C', "NSECM", 26000, 26099, 50);
            Exchanges[1].Initialize('N', "NSEFO", 'D', "NSEFO", 999999999, 999999999, 50);
            Exchanges[2].Initialize('B', "NSE", 'C', "BSECM", 999901, 999999, 50);
            Exchanges[3].Initialize('C', "NSEFO", 'D', "NSECD", 999999999, 999999999, 50);
            Exchanges[5].Initialize('M', "NSEFO", 'D', "MCX", 323, 331, 50);
            Exchanges[4].Initialize('D', "NSEFO", 'D', "NCDEX", 777701, 777799, 50);
            
            Exchanges[0].SpareCounter = 888800;
            Exchanges[1].SpareCounter = 888820;
            Exchanges[2].SpareCounter = 888840;
            Exchanges[3].SpareCounter = 888860;
            
            updatedmaster[0] = Exchanges[0].RecordCount;
            updatedmaster[1] = Exchanges[1].RecordCount;
            updatedmaster[2] = Exchanges[2].RecordCount;
            updatedmaster[3] = Exchanges[3].RecordCount;            

            isDataDirty = true;

            List<string> dirlist = new List<string>();
            dirlist.Add(AppDirectory + @"\AnnouncementStatus");
            dirlist.Add(AppDirectory + @"\AnnouncementType");
            dirlist.Add(AppDirectory + @"\BuyBack");
            dirlist.Add(AppDirectory + @"\CompanyInformation");
            dirlist.Add(AppDirectory + @"\CompanyMaster");
            dirlist.Add(AppDirectory + @"\DeListEligibility");
            dirlist.Add(AppDirectory + @"\ExpiryDateMaster");
            dirlist.Add(AppDirectory + @"\SegmentMaster");
            dirlist.Add(AppDirectory + @"\SubstitutionMaster");
            dirlist.Add(AppDirectory + @"\SubsidiaryDescription");
            dirlist.Add(AppDirectory + @"\SubsidiaryInfo");
            foreach (string dir in dirlist)
            {
                if (!Directory.Exists(dir))
                {
                    DirectoryInfo di = Directory.CreateDirectory(dir.Replace('\\', Path.DirectorySeparatorChar));
                }
            }

            
            LoadCorpAct();
            LoadIniSettings();
            scripSelectionForm = new FormScripSelection(this);

            return updatedmaster; 
        }
        /// <summary>
        /// Initializes only the slot at ExchPos, which must be in the range 0 to 11. A new array is
        /// made only when Exchanges is null or empty, so the other slots keep what they held. Only
        /// position ExchPos of the result is filled; all the others read 0.
        /// </summary>
        public int[] UpdateMasters(char Iexch, string IExchType, char IExchTypeShort, string IMasterFileName, int ExchPos, int ICodeStart, int ICodeEndint, out TNewErrors er)
        {
            er = TNewErrors.None;
            int[] updatedmaster = new int[12];

            if (Exchanges == null || Exchanges.Length == 0)
            {
                Exchanges = new BroadcastConverter[12];
                for (int i = 0; i <12; i++)
                    Exchanges[i] = new BroadcastConverter(); 
            }

            Exchanges[ExchPos].Initialize(Iexch, IExchType, IExchTypeShort, IMasterFileName, ICodeStart, ICodeEndint, 50);           
            // The SpareCounter values of slots 0 to 3 are reset on every call, whichever slot
            // ExchPos selects.
            Exchanges[0].SpareCounter = 888800;
            Exchanges[1].SpareCounter = 888820;
            Exchanges[2].SpareCounter = 888840;
            Exchanges[3].SpareCounter = 888860;

            updatedmaster[ExchPos] = Exchanges[ExchPos].RecordCount;
            


            // This overload also flags the data as changed and runs the same folder creation and
            // loading steps as the others.
            isDataDirty = true;
            List<string> dirlist = new List<string>();
            dirlist.Add(AppDirectory + @"\AnnouncementStatus");
            dirlist.Add(AppDirectory + @"\AnnouncementType");
            dirlist.Add(AppDirectory + @"\BuyBack");
            dirlist.Add(AppDirectory + @"\CompanyInformation");
            dirlist.Add(AppDirectory + @"\CompanyMaster");
            dirlist.Add(AppDirectory + @"\DeListEligibility");
            dirlist.Add(AppDirectory + @"\ExpiryDateMaster");
            dirlist.Add(AppDirectory + @"\SegmentMaster");
            dirlist.Add(AppDirectory + @"\SubstitutionMaster");
            dirlist.Add(AppDirectory + @"\SubsidiaryDescription");
            dirlist.Add(AppDirectory + @"\SubsidiaryInfo");
            foreach (string dir in dirlist)
            {
                if (!Directory.Exists(dir))
                {
                    DirectoryInfo di = Directory.CreateDirectory(dir.Replace('\\', Path.DirectorySeparatorChar));
                }
            }

            LoadCorpAct();
            LoadIniSettings();
            scripSelectionForm = new FormScripSelection(this);

            

            return updatedmaster;
        }
        #endregion
        
        /// <summary>
        /// Reloads from groupManager in this order: groups, then members, then sequences.
        /// groupManager must already exist.
        /// </summary>
        public void UpdateGroups()
        {
            groupManager.ReadGroupsFromFiles();
            groupManager.ReadMembersFromFiles();
            groupManager.LoadSequences();
        }
        /// <summary>
        /// Reloads only the groups and leaves the members and sequences as they are.
        /// </summary>
        public void UpdateGroup()
        {
            groupManager.ReadGroupsFromFiles();            
        }
        /// <summary>
        /// Reloads only the members.
        /// </summary>
        public void UpdateMember()
        {
            groupManager.ReadMembersFromFiles();
        }
        /// <summary>
        /// Despite the name, this only calls LoadSequences on groupManager.
        /// </summary>
        public void UpdateCorpAct()
        {
            groupManager.LoadSequences();
        }
        /// <summary>
        /// Sets up a TCP feed. It resets the running flag and the price buffer, and stores the
        /// login record, the output delegate, the address and the port. Then it connects, routing
        /// packets to ProcessBroadcastPacket and connection changes to HandleConnectionTick.
        /// </summary>
        public void TcpConnectToIQS(string IP, int Port,IClientInfoToIQSRecord LoginReq, DataOutDelegate DOut)
        {
            // The last-activity time starts at the moment of the connection.
            lastiqstime = DateTime.Now;
            isRunning = false;
            ClientInfo = LoginReq;
            DataOutHandlerAlt = DOut;
            // The price buffer is emptied so that packets from the new connection start in a clear
            // buffer.
            priceBuffer.Reset();
            IQSIP = IP;
            iqsPort = Port;

            DataFeed.ConnectPrimary(IQSIP, Port, LoginReq, new BytesOutDelegate(ProcessBroadcastPacket), new IQSConnectedDisconnected(HandleConnectionTick));
            // isMulticast is cleared only after ConnectPrimary returns.
            isMulticast = false;
        }
        /// <summary>
        /// Sets up a multicast feed. It stores the output delegate, empties the compressed buffer
        /// and joins the group at IP and Port, routing packets to ProcessExchangeStatusPacket. Of
        /// the parameters, only IP, Port and DOutMcast are read.
        /// </summary>
        public void McastConnectToIQS(string IP, int Port, DataOutDelegate DOutMcast, string TcpIP, int TcpPort, IClientInfoToIQSRecord LoginReq)
        {
            DataOutHandler = DOutMcast;
            compressedBuffer.Reset();
            DataFeed.JoinMulticast(IP, Port, new BytesOutDelegate(ProcessExchangeStatusPacket));
            // isMulticast is set only after JoinMulticast returns.
            isMulticast = true;
        }
    }
}
