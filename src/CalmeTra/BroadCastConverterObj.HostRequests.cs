using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using ColorPickerUi;

namespace CalmeTra
{
    public partial class BroadCastConverterObj
    {
        public void RequestForMarketSummary(TNewExchangesMO Exch_Mo, char ExchType, byte ReportType, byte GroupId)
        {
            LinkRecord Msg = default(LinkRecord);
            
            try
            {
                if (!DataFeed.IsPrimaryLinked)
                {
                    return;
                }
                
                Msg.Header.MsgType = 'y';
                Msg.Header.MsgLen = (ushort)(Marshal.SizeOf(typeof(LinkRecord)) - Marshal.SizeOf(typeof(THeaderRecord)));
                Msg.Code = ErrorLogger.GetExchCodeFromMo(Exch_Mo);
                Msg.Suffix = ExchType;
                Msg.IsPrimary = ReportType;
                Msg.IsSecondary = GroupId;
                
                DataFeed.SendPrimary(ErrorLogger.ToBytes((object)Msg));
            }
            catch (Exception e)
            {
                ErrorLogger.LogError(e);
            }
        }

        public void RequestForMarketMovement(TNewExchangesMO Exch_Mo, int ScCode)
        {
            HeaderedStatusRecord Msg = default(HeaderedStatusRecord);
            
            try
            {
                if (DataFeed.IsPrimaryLinked == false) return;
                
                Msg.Header.MsgType = 'h';
                Msg.Header.MsgLen = (ushort)(Marshal.SizeOf(typeof(HeaderedStatusRecord)) - Marshal.SizeOf(typeof(THeaderRecord)));
                Msg.Exchange = ErrorLogger.GetExchCodeFromMo(Exch_Mo);
                Msg.Code = ScCode;
                Msg.Count = 0;
                
                DataFeed.SendPrimary(ErrorLogger.ToBytes((object)Msg));
            }
            catch (Exception e)
            {
                ErrorLogger.LogError(e);
            }
        }

        public void RequestForBidOffer(char Exch, int Code)
        {            
            HeaderLink Msg = default(HeaderLink);
            
            try
            {
                if (!DataFeed.IsPrimaryLinked)
                {
                    return;
                }
                
                Msg.Header.MsgType = 'O';
                Msg.Header.MsgLen = (ushort)(Marshal.SizeOf(typeof(HeaderLink)) - Marshal.SizeOf(typeof(THeaderRecord)));
                Msg.Code = Exch;
                Msg.Index = Code;
                
                DataFeed.SendPrimary(ErrorLogger.ToBytes((object)Msg));
            }
            catch (Exception e)
            {
                ErrorLogger.LogError(e);
            }
        }

        public void RequestForBidOffer(TNewExchangesMO Exch_Mo, int Code)
        {            
            HeaderLink Msg = default(HeaderLink);
            
            try
            {
                if (!DataFeed.IsPrimaryLinked)
                {
                    return;
                }
                
                Msg.Header.MsgType = 'O';
                Msg.Header.MsgLen = (ushort)(Marshal.SizeOf(typeof(HeaderLink)) - Marshal.SizeOf(typeof(THeaderRecord)));
                Msg.Code = ErrorLogger.GetExchCodeFromMo(Exch_Mo);
                Msg.Index = Code;
                
                DataFeed.SendPrimary(ErrorLogger.ToBytes((object)Msg));
            }
            catch (Exception e)
            {
                ErrorLogger.LogError(e);
            }
        }

        public List<string> GetPreviousSession()
        {
            string Info;
            int i;
            List<string> tmp = new List<string>();
            for (i = 0; i < ChartIni.Count; i++)
            {
                Info = ChartIni[i];
                tmp.Add(Info);
            }

            ChartForms.Clear();

            return tmp;
        }

        public int GetChartCount()
        {
            FrmChartNew FormC;
            int i;
            for (i = 0; i < ChartForms.Count; i++)
            {
                FormC = ChartForms[i];
                if (i > 0) FormC.Hide();
            }
            return ChartForms.Count;
        }

        public void GetChart(char Exch, int Code, string Name, char ChartPeriod, int Tag)
        {
            SendScripCodeToIQSIfSelective(Exch, Code, true);
            if (!DataFeed.IsMirrorConnected)
            {
                ConnectPrimaryServer(StratServerIP, StratServerPort1, new BytesOutDelegate(OnStrat1Bytes));
                ConnectSecondaryServer(StratServerIP, StratServerPort2, new BytesOutDelegate(OnStrat2Bytes));
            }
            ShowChartFor(Exch, Code, Name, ChartPeriod, Tag);
        }

        public void GetExpiryDateCommodityFrmPointer(int[] ExpiryList)
        {
            Exchanges[1].ValidTokens = ExpiryList;
            Array.Sort(Exchanges[1].ValidTokens);
        }

        public void GetChart()
        {
            int Count = ChartForms.Count;
            if (Count != 0)
            {
                if (ChartForms[0].Visible) ChartForms[0].BringToFront();
            }
            else
            {
                if (!DataFeed.IsMirrorConnected)
                {
                    ConnectPrimaryServer(StratServerIP, StratServerPort1, new BytesOutDelegate(OnStrat1Bytes));
                    ConnectSecondaryServer(StratServerIP, StratServerPort2, new BytesOutDelegate(OnStrat2Bytes));
                }
                ShowChartFor();
            }
        }

        public void IQSSoc_OnDataInPointer(byte[] Data)
        {
            if (!WithPointer) return;
            ProcessBroadcastPacket(Data);
        }
        
        public void ConnectStategyserver(IClientInfoToIQSRecord LoginReq)
        {
            DataFeed.WithPointer = WithPointer;
            if (!WithPointer)
            {
                return;
            }
            ClientInfo = LoginReq;
            DataFeed.clientInfo = LoginReq;
            if (!DataFeed.IsIqsConnected)
            {
                ConnectPrimaryServer(StratServerIP, StratServerPort1, new BytesOutDelegate(OnStrat1Bytes));
                ConnectSecondaryServer(StratServerIP, StratServerPort2, new BytesOutDelegate(OnStrat2Bytes));
            }
        }

        public bool ISneedtoRemove(char Exch, int Code, bool AddToList)
        {
            int index = ErrorLogger.GetExchangeIndex(Exch, Code);
            int i;
            int ScripExistAt = -1;
            for (i = 0; i < Exchanges[index].PendingSequence; i++)
            {
                if (Exchanges[index].SelectedIndexes[i] != Code) continue;
                ScripExistAt = i;
                break;
            }
            if (ScripExistAt == -1 | AddToList) return false;
            return true;
        }

        public string[] GetOpenChartsInfo()
        {
            string[] Ch = new string[ChartForms.Count];
            for (int i = 0; i < ChartForms.Count; i++)
            {
                Ch[i] = ChartForms[i].FExch + EmbeddedStringTable.ReadString(339) + ChartForms[i].FCode + EmbeddedStringTable.ReadString(339) + ChartForms[i].FName + EmbeddedStringTable.ReadString(339) + ChartForms[i].FChartPeriod;
            }
            return Ch;
        }

        internal void ConnectPrimaryServer(string HostName, int Port, BytesOutDelegate BytesOut)
        {
            openBuffer.Reset();
            DataFeed.ConnectIqs(HostName, Port, BytesOut);
        }

        internal void ConnectSecondaryServer(string HostName, int Port, BytesOutDelegate BytesOut)
        {
            closeBuffer.Reset();
            DataFeed.ConnectMirror(HostName, Port, BytesOut);
        }

        internal void SendWhenLoggedIn(byte[] ReqBytes)
        {
            if (DataFeed.IsIqsConnected) DataFeed.SendIqs(ReqBytes);
        }

        internal void SendWhenConnected(byte[] ReqBytes)
        {
            if (DataFeed.IsMirrorConnected) DataFeed.SendMirror(ReqBytes);
        }

        internal void AddSubscription(BatchReplyHandler A)
        {
            int Count = QuoteRecords.Length;
            Array.Resize(ref QuoteRecords, Count + 1);
            QuoteRecords[Count] = A;
        }

        private void PlaceChartWindow(char CR_Exch, int CR_Code, string CR_Name, char pChartPeriod, int Layout, int ChartArg1, int ChartArg2, BroadCastConverterObj Converter)
        {
            bool NewChart = false;
            int index = 0;
            if (Layout == -2)
            {
                if (ChartForms.Count < 6)
                {
                    FormChart = new FrmChartNew(pChartPeriod, Converter);
                    index = ChartForms.Count;
                    ChartForms.Add(FormChart);
                    NewChart = true;
                }
                else
                {
                    if (ReconnectCount != 0)
                    {
                        for (int i = 0; i < ChartForms.Count; i++)
                        {
                            if (ChartForms[i].FCode == ReconnectCount)
                            {
                                index = i;
                                ReconnectCount = CR_Code;
                                break;
                            }
                        }
                    }
                    FormChart = ChartForms[index];
                    if (!(FormChart.FExch == CR_Exch && FormChart.FCode == ReconnectCount))
                    {
                        FormChart.tradeMarkers = new RawQuote[0];
                        FormChart.Bars = new SensorSample[0];
                    }
                }
            }
            else if (Layout == -1)
            {
                if (ChartForms.Count <= 0)
                {
                    FormChart = new FrmChartNew(pChartPeriod, Converter);
                    index = ChartForms.Count;
                    ChartForms.Add(FormChart);
                    NewChart = true;
                }
                else
                {
                    if (ReconnectCount != 0)
                    {
                        for (int i = 0; i < ChartForms.Count; i++)
                        {
                            if (ChartForms[i].FCode == CR_Code && ChartForms[i].chartRequested)
                            {
                                index = i;
                                ReconnectCount = CR_Code;
                                break;
                            }
                        }
                    }
                    FormChart = ChartForms[index];
                    FormChart.firstTime = true;
                    if (!(ChartForms[index].FExch == CR_Exch && ChartForms[index].FCode == CR_Code))
                    {
                        FormChart.tradeMarkers = new RawQuote[0];
                        FormChart.Bars = new SensorSample[0];
                    }
                }
            }
            FormChart.chartRequested = false;
            FormChart.FChartPeriod = pChartPeriod;
            if (!FormChart.Visible)
            {
                FormChart.StartPosition = FormStartPosition.Manual;
                if (chartBounds[index].Left == 0)
                {
                    FormChart.Top = 400;
                    FormChart.Left = 391;
                    FormChart.Width = 393;
                    FormChart.Height = 250;
                }
                else
                {
                    FormChart.Top = chartBounds[index].Top;
                    FormChart.Left = chartBounds[index].Left;
                    FormChart.Width = chartBounds[index].Width;
                    FormChart.Height = chartBounds[index].Height;
                }
                if (ChartIsMdi)
                {
                    FormChart.MdiParent = (Form)MdiParent;
                }

                if (dockPanel != null && FormChart.Owner != null)
                {
                    FormChart.Show((IWin32Window)FormChart.Owner);
                }
                else if (FormChart.Visible) FormChart.BringToFront();
                else if (FormChart.Owner != null)
                {
                    FormChart.Show((IWin32Window)FormChart.Owner);
                }
                else
                {
                    if ((MdiParent != null))
                    {
                        FormChart.Show((IWin32Window)MdiParent);
                        bool b = FormChart.Focus();
                    }
                    else
                    {
                        FormChart.Show((IWin32Window)FormChart.Owner);
                    }
                }
            }
            if (IsConnected)
            {
                FormChart.NodataAvailable = true;
                IsConnected = false;
            }
            else FormChart.NodataAvailable = false;
            FormChart.placeOrder = true;
            ReconnectCount = CR_Code;
            if (pChartPeriod == 'I')
            {
                FormChart.FMaxRHSBarTick = 10;
                FormChart.Initialize(CR_Exch, CR_Code, CR_Name, pChartPeriod, ChartArg1, ChartArg2);
            }
            else if (pChartPeriod == '7')
            {
                FormChart.FMaxRHSBarTick = 10;
                FormChart.FCode = CR_Code;
                FormChart.FExch = CR_Exch;
                FormChart.FName = CR_Name;
                ProcessFileSync(CR_Exch, CR_Code, CR_Name);
            }
            else
            {
                FormChart.FMaxRHSBarTick = 0;
                FormChart.FCode = CR_Code;
                FormChart.FExch = CR_Exch;
                FormChart.FName = CR_Name;
                RestoreChartFromFile(CR_Exch, CR_Code, CR_Name, pChartPeriod);
            }
            if (NewChart) FormChart.BringToFront();
        }

        public void GetFocus()
        {
            if ((FormChart != null))
            {
                if (FormChart.Visible)
                {
                    bool b = FormChart.Focus();
                }
            }
        }

        internal void RestoreChartFromFile(char CR_Exch, int CR_Code, string CR_Name, char pChartPeriod)
        {
            string scripName;
            QuoteFloats lastRecord = default(QuoteFloats);
            KeyRecord request = default(KeyRecord);
            byte[] ByteArray = new byte[Marshal.SizeOf(lastRecord)];
            FileStream fs;
            ushort PrevDay;
            int TtalRec;
            byte[] Bytedata;

            if (!DataFeed.IsMirrorConnected)
            {
                RefreshCharts(CR_Exch, CR_Code, CR_Name);
            }
            else
            {
                scripName = ErrorLogger._EODFilePath(CR_Exch, CR_Code);
                if (File.Exists(scripName))
                {
                    fs = new FileStream(scripName, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                }
                else
                {
                    fs = new FileStream(scripName, FileMode.CreateNew, FileAccess.ReadWrite);
                }
                PrevDay = 0;
                TtalRec = Convert.ToInt32(fs.Length / Marshal.SizeOf(lastRecord));
                if ((TtalRec > 0))
                {
                    fs.Position = ((TtalRec - 1) * Marshal.SizeOf(lastRecord));
                    fs.Read(ByteArray, 0, ByteArray.Length);
                    lastRecord = ErrorLogger.RawMemoryToStructure<QuoteFloats>(ByteArray);
                    PrevDay = lastRecord.Level;
                }
                fs.Close();
                if (PrevDay == LastDate)
                {
                    RefreshCharts(CR_Exch, CR_Code, CR_Name);
                }
                else
                {
                    CurrentExchange = CR_Exch;
                    CurrentScripCode = CR_Code;
                    ChannelKey = CR_Name;
                    LastFromDate = PrevDay;
                    request.Code = CR_Exch;
                    request.Value = CR_Code;
                    request.Column = Convert.ToUInt16(PrevDay + 1);
                    request.Row = LastDate;
                    Bytedata = ErrorLogger.ToBytes((object)request);
                    if (DataFeed.IsIqsConnected)
                    {
                        SendMessage(1, (ushort)Marshal.SizeOf(request), Bytedata);
                        if (DataRequestCount >= 2)
                        {
                            IsDataRequestSent = false;
                            DataRequestCount = 0;
                        }
                        else
                        {
                            IsDataRequestSent = true;
                        }
                    }
                }
            }
        }
    }
}
