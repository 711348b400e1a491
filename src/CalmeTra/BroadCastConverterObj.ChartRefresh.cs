/*
 * Keeps each scrip's local data files in step with the feed and refreshes open chart windows for
 * that scrip. TryWriteHeader and ProcessFileSync read the last RawQuote in the scrip's file and
 * turn its Level (seconds after BaseDate) into a whole OLE day number. If that day differs from
 * LastDate, they send a type-5 sync message through SendMessage; otherwise ProcessFileSync redraws
 * the intraday charts. TrySendDataRequest does the same with QuoteFloats records in the end-of-day
 * file and asks for the missing day range. The Try methods return true when nothing needs sending.
 * SendMessage uses the IsHeaderSent and IsDataRequestSent flags to hold back repeats.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.IO;
using ColorPickerUi;

namespace CalmeTra
{
    public partial class BroadCastConverterObj
    {
        /// <summary>
        /// Only chart forms whose FCode equals the token are touched. The exchange is not compared,
        /// so the same token on two exchanges refreshes both. If the scrip is unknown to its
        /// exchange, nothing is refreshed.
        /// </summary>
        private void RefreshCharts(char Exchn, int _ScripToken, string Time)
        {
            int _InstrType, _iIndexArr, _iLeft;
            FrmChartNew _FrmChartNew;
            _InstrType = ErrorLogger.GetExchangeIndex(Exchn, _ScripToken);
            _iLeft = Exchanges[_InstrType].FindScripIndex(_ScripToken);
            if (_iLeft < 0) return; //Not a valid scrip

            Control.CheckForIllegalCrossThreadCalls = false;
            for (_iIndexArr = 0; _iIndexArr < ChartForms.Count; _iIndexArr++)
            {
                if (ChartForms[_iIndexArr].FCode == _ScripToken)
                {
                    // Only end-of-day style periods are handled here. Intraday period '7' forms go
                    // through RefreshIntradayCharts instead.
                    if (ChartForms[_iIndexArr].FChartPeriod == 'D' || ChartForms[_iIndexArr].FChartPeriod == 'W'
                        || ChartForms[_iIndexArr].FChartPeriod == 'M' || ChartForms[_iIndexArr].FChartPeriod == 'Q'
                        || ChartForms[_iIndexArr].FChartPeriod == 'Y' || ChartForms[_iIndexArr].FChartPeriod == 'H')
                    {
                        _FrmChartNew = ChartForms[_iIndexArr];
                        if (_FrmChartNew.FChartPeriod == 'D')
                            _FrmChartNew.Text = "Waiting..." + Time + " IQFeed LIVE BAR REAL TIME CHART  EXCH::" + Exchn + "  SCRIP::" + _ScripToken + " INTERVAL::DAILY";
                        if (_FrmChartNew.FChartPeriod == 'W')
                            _FrmChartNew.Text = "Waiting..." + Time + " IQFeed LIVE BAR REAL TIME CHART  EXCH::" + Exchn + "  SCRIP::" + _ScripToken + " INTERVAL::DAILY";
                        if (_FrmChartNew.FChartPeriod == 'M')
                            _FrmChartNew.Text = "Waiting..." + Time + " IQFeed LIVE BAR REAL TIME CHART  EXCH::" + Exchn + "  SCRIP::" + _ScripToken + " INTERVAL::DAILY";
                        if (_FrmChartNew.FChartPeriod == 'Q')
                            _FrmChartNew.Text = "Waiting..." + Time + " IQFeed LIVE BAR REAL TIME CHART  EXCH::" + Exchn + "  SCRIP::" + _ScripToken + " INTERVAL::DAILY";
                        if (_FrmChartNew.FChartPeriod == 'Y')
                            _FrmChartNew.Text = "Waiting..." + Time + " IQFeed LIVE BAR REAL TIME CHART  EXCH::" + Exchn + "  SCRIP::" + _ScripToken + " INTERVAL::DAILY";
                        if (_FrmChartNew.FChartPeriod == 'H')
                            _FrmChartNew.Text = "Waiting..." + Time + " IQFeed LIVE BAR REAL TIME CHART  EXCH::" + Exchn + "  SCRIP::" + _ScripToken + " INTERVAL::HALF YEARLY";

                        _FrmChartNew.labelChartType.Text = GetPeriodLabel(_FrmChartNew.FChartPeriod);
                        _FrmChartNew.labelChartType.Visible = true;
                        // The flag is cleared before LoadChart, so the form starts each reload
                        // assuming data exists.
                        _FrmChartNew.NodataAvailable = false;
                        _FrmChartNew.LoadChart(Exchn, _ScripToken, Time, _FrmChartNew.FChartPeriod);
                    }
                }
            }
        }
        /// <summary>
        /// Maps a period code to the label shown on the chart. Any code outside the six cases
        /// returns an empty string.
        /// </summary>
        private String GetPeriodLabel(char period)
        {
            String ChartPeriod = "";
            switch (period)
            {
                case 'D':
                    ChartPeriod = "Daily";
                    break;
                case 'H':
                    ChartPeriod = "HYLY";
                    break;
                case 'W':
                    ChartPeriod = "Weekly";
                    break;
                case 'M':
                    ChartPeriod = "Monthly";
                    break;
                case 'Q':
                    ChartPeriod = "Quertely";
                    break;
                case 'Y':
                    ChartPeriod = "Yearly";
                    break;
            }
            return ChartPeriod;
        }
        /// <summary>
        /// Returns true when the day of the file's last record is already acceptable, and false
        /// when a sync was needed. False is returned even if the mirror link is down and nothing
        /// went out.
        /// </summary>
        internal Boolean TryWriteHeader(char cExch, int iURRTicker, int _iTime, Boolean _bRefresh)
        {
            byte[] arr;
            int iTimeT38;
            int iDTTM;
            string _stockName;
            RawQuote _headerInfo;
            SyncRecord _messageT38 = new SyncRecord();
            _stockName = ErrorLogger._FilePath(cExch, iURRTicker);
            FileStream fsreadT38 = new FileStream(_stockName, FileMode.OpenOrCreate, FileAccess.ReadWrite);

            iTimeT38 = 0;
            // An empty file leaves the time at 0, so the day becomes BaseDate's own day.
            if (fsreadT38.Length > 0)
            {
                arr = new byte[Marshal.SizeOf(typeof(RawQuote))];
                // Seeks to the final fixed-size RawQuote record, which holds the newest time.
                fsreadT38.Position = fsreadT38.Length - Marshal.SizeOf(typeof(RawQuote));
                int numBytesRead = fsreadT38.Read(arr, 0, arr.Length);
                _headerInfo = (RawQuote)ErrorLogger.RawMemoryToStructure<RawQuote>(arr);
                iTimeT38 = _headerInfo.Level;
            }

            fsreadT38.Close();

            // Adds the seconds to BaseDate and drops the time of day. For example, 90000 seconds
            // is 1 day and 1 hour, so with a midnight BaseDate the result is BaseDate's OLE day
            // plus 1.
            iDTTM = Convert.ToInt32(Math.Truncate(BaseDate.AddSeconds(iTimeT38).ToOADate()));
            // A sync is needed only when the day differs and either the file day is non-positive
            // or LastDate is positive. For example, with LastDate 0 and a file day of 45000, the
            // second part is false and the method returns true.
            if (iDTTM != LastDate && (iDTTM <= 0 || LastDate > 0))
            {
                CurrentExchange = cExch;
                CurrentScripCode = iURRTicker;
                _messageT38.Exch = cExch;
                _messageT38.ScripCode = iURRTicker;
                _messageT38._Time = iTimeT38;
                // Refresh is 0 in live mode and -1 otherwise. ProcessFileSync uses -2 for the
                // non-live case.
                if (IsLive) _messageT38.Refresh = 0; else _messageT38.Refresh = -1;
                if (DataFeed.IsMirrorConnected)
                {
                    SendMessage(5, Convert.ToUInt16(Marshal.SizeOf(_messageT38)), ErrorLogger.ToBytes(_messageT38));
                    // Marks the header as sent, so that SendMessage counts later type-5 sends
                    // instead of transmitting them.
                    IsHeaderSent = true;
                }
                return false;
            }
            return true;
        }
        /// <summary>
        /// Compares the last stored end-of-day date with LastDate. Returns true when they match.
        /// Otherwise it records the gap and asks the feed for the days after the stored one, up to
        /// LastDate.
        /// </summary>
        internal Boolean TrySendDataRequest(char cExch, int iScripCode)
        {
            byte[] arr;
            QuoteFloats u128;
            TEODDataRequestRecord messageTDDataRq;
            messageTDDataRq = new TEODDataRequestRecord();
            string _stockName;
            _stockName = ErrorLogger._EODFilePath(cExch, iScripCode);
            FileStream fsreadT38 = new FileStream(_stockName, FileMode.OpenOrCreate, FileAccess.ReadWrite);
            arr = new byte[Marshal.SizeOf(typeof(QuoteFloats))];
            Array.Clear(arr, 0, arr.Length);

            UInt16 iFromDTTMOctet = 0;
            // Integer division counts only whole records, so a partial trailing record is ignored.
            int iNumOfRecords = Convert.ToInt32(fsreadT38.Length / Marshal.SizeOf(typeof(QuoteFloats)));
            if (iNumOfRecords > 0)
            {
                fsreadT38.Position = (iNumOfRecords - 1) * Marshal.SizeOf(typeof(QuoteFloats)); //Last record in file
                int iReadByte = fsreadT38.Read(arr, 0, arr.Length);
                u128 = (QuoteFloats)ErrorLogger.RawMemoryToStructure<QuoteFloats>(arr);
                iFromDTTMOctet = u128.Level;
            }
            fsreadT38.Close();
            // An empty file keeps the date at 0, so unless LastDate is 0 the request starts from
            // date 1.
            if (iFromDTTMOctet == LastDate)
            {
                return true; //Local file is already up to date
            }
            else
            {
                CurrentExchange = cExch;
                CurrentScripCode = iScripCode;
                LastFromDate = iFromDTTMOctet;
                messageTDDataRq.Exch = cExch;
                messageTDDataRq.ScripCode = iScripCode;
                // For example, a stored last date of 100 with LastDate 105 requests 101 through
                // 105. If the stored value were 65535, Convert.ToUInt16 would throw
                // OverflowException.
                messageTDDataRq.FromDate = Convert.ToUInt16(iFromDTTMOctet + 1);
                messageTDDataRq.ToDate = LastDate;
                byte[] byCmdRecord;
                byCmdRecord = ErrorLogger.ToBytes(messageTDDataRq);
                if (DataFeed.IsIqsConnected)
                {
                    SendMessage(1, Convert.ToUInt16(Marshal.SizeOf(messageTDDataRq)), byCmdRecord);
                    IsDataRequestSent = true;
                }
                return false;
            }
        }
        /// <summary>
        /// Tracks at most one outstanding book request per exchange through PendingIndex and
        /// RetryCount. Returns true only when the scrip's Flags is not -1 and no pending request is
        /// holding the call back.
        /// </summary>
        internal Boolean TrySendBookUpdate(char cExch, int iScripCode)
        {
            HeaderedStatusRecord recMsg;
            recMsg = new HeaderedStatusRecord();
            Int32 _TD_DTTM;
            int _nBSEIndex = ErrorLogger.GetExchangeIndex(cExch, iScripCode);
            int _InstType = Exchanges[_nBSEIndex].FindScripIndex(iScripCode);
            if (_InstType < 0) return false;
            if (Exchanges[_nBSEIndex].PendingIndex > -1)
            {
                //an outstanding request is stored
                if (Exchanges[_nBSEIndex].RetryCount > 0)
                {
                    Exchanges[_nBSEIndex].ScripRecords[Exchanges[_nBSEIndex].PendingIndex].TradeChart = null;
                    Exchanges[_nBSEIndex].ScripRecords[Exchanges[_nBSEIndex].PendingIndex].Flags = -1;
                    Exchanges[_nBSEIndex].ScripRecords[Exchanges[_nBSEIndex].PendingIndex].StatusCode = -1;
                    Exchanges[_nBSEIndex].PendingIndex = -1;
                    Exchanges[_nBSEIndex].RetryCount = 0;
                }
                else if (Exchanges[_nBSEIndex].ScripRecords[Exchanges[_nBSEIndex].PendingIndex].StatusCode == -1
                    && Exchanges[_nBSEIndex].ScripRecords[Exchanges[_nBSEIndex].PendingIndex].Flags == -1)
                {
                    Exchanges[_nBSEIndex].ScripRecords[Exchanges[_nBSEIndex].PendingIndex].TradeChart = null;
                    Exchanges[_nBSEIndex].ScripRecords[Exchanges[_nBSEIndex].PendingIndex].Flags = -1;
                    Exchanges[_nBSEIndex].ScripRecords[Exchanges[_nBSEIndex].PendingIndex].StatusCode = -1;
                    Exchanges[_nBSEIndex].PendingIndex = -1;
                    Exchanges[_nBSEIndex].RetryCount = 0;
                }
                else if (Exchanges[_nBSEIndex].ScripRecords[Exchanges[_nBSEIndex].PendingIndex].StatusCode >= -1
                    && Exchanges[_nBSEIndex].ScripRecords[Exchanges[_nBSEIndex].PendingIndex].Flags >= 0)
                {
                    Exchanges[_nBSEIndex].RetryCount++;
                    return false;
                }
            }
            if (Exchanges[_nBSEIndex].ScripRecords[_InstType].Flags == -1)
            {
                // Count carries PendingCount by default. When the scrip's Mode is not -1, it
                // carries the DtTm of the first intraday bar instead.
                _TD_DTTM = Exchanges[_nBSEIndex].PendingCount;
                if (Exchanges[_nBSEIndex].ScripRecords[_InstType].Mode != -1)
                    _TD_DTTM = Exchanges[_nBSEIndex].ScripRecords[_InstType].IntradayChart[0].DtTm;

                recMsg.Header.MsgType = 'r';
                // MsgLen counts only the body after the header.
                recMsg.Header.MsgLen = (UInt16)(Marshal.SizeOf(recMsg) - Marshal.SizeOf(new THeaderRecord()));
                recMsg.Exchange = cExch;
                recMsg.Count = _TD_DTTM;
                recMsg.Code = iScripCode;
                if (DataFeed.IsPrimaryLinked)
                    DataFeed.primaryConnection.Send(ErrorLogger.ToBytes(recMsg));
                // The request is marked pending even when the primary link is down and nothing was
                // sent.
                Exchanges[_nBSEIndex].PendingIndex = _InstType;
                Exchanges[_nBSEIndex].RetryCount = 0;
                return false;
            }
            return true;
        }
        /// <summary>
        /// Syncs one scrip's intraday file before its charts are redrawn. Without a mirror link,
        /// the charts are refreshed from local data only. With a link, the charts are redrawn when
        /// the file's day matches LastDate; otherwise a sync message is sent instead.
        /// </summary>
        internal void ProcessFileSync(char Exchn, int _ScripToken, string Time)
        {
            int iTimeT38, iDTTM;
            byte[] arr;
            string _stockName;
            RawQuote _headerInfo;
            SyncRecord _messageT38 = new SyncRecord();
            if (DataFeed.IsMirrorConnected == false)
            {
                RefreshIntradayCharts(Exchn, _ScripToken, Time); //no connection, only refresh the charts
            }
            else
            {
                _stockName = ErrorLogger._FilePath(Exchn, _ScripToken);
                FileStream fsreadT38 = new FileStream(_stockName, FileMode.OpenOrCreate, FileAccess.ReadWrite);

                iTimeT38 = 0;
                if (fsreadT38.Length > 0)
                {
                    arr = new byte[Marshal.SizeOf(typeof(RawQuote))];
                    fsreadT38.Position = fsreadT38.Length - Marshal.SizeOf(typeof(RawQuote));
                    int numBytesRead = fsreadT38.Read(arr, 0, arr.Length);
                    _headerInfo = (RawQuote)ErrorLogger.RawMemoryToStructure<RawQuote>(arr);
                    iTimeT38 = _headerInfo.Level;
                }

                fsreadT38.Close();

                iDTTM = Convert.ToInt32(Math.Truncate(BaseDate.AddSeconds(iTimeT38).ToOADate()));
                if (iDTTM == LastDate)
                {
                    RefreshIntradayCharts(Exchn, _ScripToken, Time);
                }
                else
                {
                    CurrentExchange = Exchn;
                    CurrentScripCode = _ScripToken;
                    // Stores the Time argument in ChannelKey alongside the current exchange and
                    // scrip.
                    ChannelKey = Time;
                    _messageT38.Exch = Exchn;
                    _messageT38.ScripCode = _ScripToken;
                    _messageT38._Time = iTimeT38;
                    if (IsLive) _messageT38.Refresh = 0; else _messageT38.Refresh = -2;
                    SendMessage(5, Convert.ToUInt16(Marshal.SizeOf(_messageT38)), ErrorLogger.ToBytes(_messageT38));
                    // SendMessage raises BarIndex each time it holds back a header. After two
                    // held-back calls the flag is cleared, so the next call transmits again. For
                    // example, the sequence is send, hold (1), hold (2 → reset), then send.
                    if (BarIndex >= 2)
                    {
                        IsHeaderSent = false;
                        BarIndex = 0;
                    }
                    else
                    {
                        IsHeaderSent = true;
                    }
                }
            }
        }
        /// <summary>
        /// Type 5 and type 1 messages are only counted while their sent flag is set. All other
        /// cases are framed with a CodeRecord that carries the user id, the message type in
        /// Priority and the payload length in Rank, followed by the payload. Nothing is written
        /// unless the mirror link is connected, whatever the message type.
        /// </summary>
        private void SendMessage(int iMsgType, UInt16 iMsgLength, byte[] bPayload)
        {
            CodeRecord recCode;
            if (iMsgType == 5 & IsHeaderSent)
            {
                BarIndex++;
            }
            else if (iMsgType == 1 & IsDataRequestSent)
            {
                DataRequestCount++;
            }
            else
            {
                recCode = new CodeRecord();
                recCode.Symbol = ClientInfo.FEUserID;
                recCode.Enabled = ClientInfo.FEUserIDLength;
                recCode.Priority = (byte)iMsgType;
                recCode.Rank = iMsgLength;
                if (DataFeed.IsMirrorConnected)
                {
                    SendWhenConnected(ErrorLogger.ToBytes(recCode));
                    SendWhenConnected(bPayload);
                }
            }
        }
        /// <summary>
        /// Redraws intraday (period '7') chart forms for the token. It passes the exchange index
        /// and scrip index so the form can read the in-memory records directly.
        /// </summary>
        private void RefreshIntradayCharts(char Exchn, int _ScripToken, string Time)
        {
            int _InstrType, _iIndexArr, _iLeft;
            FrmChartNew _FrmChartNew;
            _InstrType = ErrorLogger.GetExchangeIndex(Exchn, _ScripToken);
            _iLeft = Exchanges[_InstrType].FindScripIndex(_ScripToken);
            if (_iLeft < 0) return; //Not a valid scrip

            Control.CheckForIllegalCrossThreadCalls = false;
            for (_iIndexArr = 0; _iIndexArr < ChartForms.Count; _iIndexArr++)
            {
                if (ChartForms[_iIndexArr].FCode == _ScripToken)
                {
                    if (ChartForms[_iIndexArr].FChartPeriod == '7')
                    {
                        _FrmChartNew = ChartForms[_iIndexArr];
                        _FrmChartNew.Configure(Exchn, _ScripToken, Time, _FrmChartNew.FChartPeriod, _InstrType, _iLeft);
                    }
                }
            }
        }
    }
}
