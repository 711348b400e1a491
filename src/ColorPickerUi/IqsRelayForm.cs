/*
 * Relays byte traffic between the application and several network endpoints: a primary TCP link,
 * an IQS link, a mirror link, and multicast or UDP input. Each Connect, Join or Listen method
 * stores a caller-supplied BytesOutDelegate before opening its socket, and the matching data-in
 * handler later passes received bytes to that delegate, logging any exception it throws. After a
 * successful connect, the primary link sends the serialized client info, while the IQS and mirror
 * links send a CodeRecord header followed by a payload struct. When WithPointer is set, primary
 * sends go to the converter instead of the socket.
 */
namespace ColorPickerUi
{
    using System;
    using System.Collections.Generic;
    using System.Net;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using CalmeTra;
    using nsoftware.IPWorks;

    internal class IqsRelayForm : Form
    {
        /// <summary>
        /// IPWorks components created in InitializeComponent and owned by the components container,
        /// so disposing the form disposes them.
        /// </summary>
        internal Ipport primaryConnection;
        private Mcast multicast;
        internal Ipport iqsConnection;
        internal Ipport mirrorConnection;

        public IClientInfoToIQSRecord clientInfo;

        /// <summary>
        /// Per-link receive callbacks, set by the matching Connect, Join or Listen method and
        /// invoked from that link's data-in handler.
        /// </summary>
        private BytesOutDelegate primaryDataOut;
        private BytesOutDelegate multicastDataOut;
        private BytesOutDelegate iqsDataOut;
        private BytesOutDelegate mirrorDataOut;

        /// <summary>
        /// Primary-link status callback, set in ConnectPrimary. The connect and disconnect handlers
        /// call it without a null check, so ConnectPrimary must run before any primary event fires.
        /// </summary>
        private IQSConnectedDisconnected connectionChanged;

        /// <summary>
        /// Both sockets route into the same handler and the shared multicastDataOut delegate, so
        /// whichever of JoinMulticast or ListenUdp ran last decides where datagrams from either
        /// socket go.
        /// </summary>
        private McastSoc mcastSocket;
        private UdpSoc udpSocket;

        private BroadCastConverterObj converter;

        private bool withPointer;

        private System.ComponentModel.IContainer components = null;

        public IqsRelayForm(BroadCastConverterObj converterObj)
        {
            InitializeComponent();
            converter = converterObj;

            // The same table entry is assigned as the runtime license of all three TCP components.
            primaryConnection.RuntimeLicense = EmbeddedStringTable.ReadString(15621);
            iqsConnection.RuntimeLicense = EmbeddedStringTable.ReadString(15621);
            mirrorConnection.RuntimeLicense = EmbeddedStringTable.ReadString(15621);

            // Routes the components' events through this form, so the handlers below run in its
            // context.
            primaryConnection.InvokeThrough = this;
            iqsConnection.InvokeThrough = this;
            mirrorConnection.InvokeThrough = this;

            iqsConnection.Config(EmbeddedStringTable.ReadString(15879));
            primaryConnection.Config(EmbeddedStringTable.ReadString(15926));

            // Separate delegate instances bind the same byte-array overload of OnMulticastDataIn,
            // not the Mcast event overload.
            UdpOnDataAvailable mcastHandler = new UdpOnDataAvailable(OnMulticastDataIn);
            mcastSocket = new McastSoc(this, mcastHandler);
            UdpOnDataAvailable udpHandler = new UdpOnDataAvailable(OnMulticastDataIn);
            udpSocket = new UdpSoc(this, udpHandler);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            primaryConnection = new Ipport(components);
            multicast = new Mcast(components);
            iqsConnection = new Ipport(components);
            mirrorConnection = new Ipport(components);
            this.SuspendLayout();

            primaryConnection.About = EmbeddedStringTable.ReadString(15534);
            primaryConnection.OnConnected += new Ipport.OnConnectedHandler(OnPrimaryConnected);
            primaryConnection.OnDataIn += new Ipport.OnDataInHandler(OnPrimaryDataIn);
            primaryConnection.OnDisconnected += new Ipport.OnDisconnectedHandler(OnPrimaryDisconnected);
            primaryConnection.OnError += new Ipport.OnErrorHandler(OnPrimaryError);

            multicast.About = EmbeddedStringTable.ReadString(15534);
            multicast.TimeToLive = 2;
            multicast.OnDataIn += new Mcast.OnDataInHandler(OnMulticastDataIn);
            multicast.OnError += new Mcast.OnErrorHandler(OnMulticastError);

            iqsConnection.About = EmbeddedStringTable.ReadString(15534);
            iqsConnection.OnConnected += new Ipport.OnConnectedHandler(OnIqsConnected);
            iqsConnection.OnDataIn += new Ipport.OnDataInHandler(OnIqsDataIn);
            iqsConnection.OnDisconnected += new Ipport.OnDisconnectedHandler(OnIqsDisconnected);
            iqsConnection.OnError += new Ipport.OnErrorHandler(OnIqsError);

            mirrorConnection.About = EmbeddedStringTable.ReadString(15534);
            mirrorConnection.OnConnected += new Ipport.OnConnectedHandler(OnMirrorConnected);
            mirrorConnection.OnDataIn += new Ipport.OnDataInHandler(OnMirrorDataIn);
            mirrorConnection.OnDisconnected += new Ipport.OnDisconnectedHandler(OnMirrorDisconnected);
            mirrorConnection.OnError += new Ipport.OnErrorHandler(OnMirrorError);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(169, 49);
            this.Name = EmbeddedStringTable.ReadString(15585);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = EmbeddedStringTable.ReadString(15585);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Stores the callbacks and the client info before calling Connect, because
        /// OnPrimaryConnected reads clientInfo and connectionChanged as soon as the link comes up.
        /// </summary>
        public void ConnectPrimary(string host, int port, IClientInfoToIQSRecord info, BytesOutDelegate dataOut, IQSConnectedDisconnected connectedDisconnected)
        {
            connectionChanged = connectedDisconnected;
            primaryDataOut = dataOut;
            clientInfo = info;
            // Drops an existing link first, so calling this again reconnects to the new host and
            // port.
            if (primaryConnection.Connected)
            {
                primaryConnection.Disconnect();
            }

            primaryConnection.Connect(host, port);
        }

        internal void ConnectIqs(string host, int port, BytesOutDelegate dataOut)
        {
            iqsDataOut = dataOut;
            if (iqsConnection.Connected)
            {
                iqsConnection.Disconnect();
            }

            iqsConnection.Connect(host, port);
        }

        internal void ConnectMirror(string host, int port, BytesOutDelegate dataOut)
        {
            mirrorDataOut = dataOut;
            if (mirrorConnection.Connected)
            {
                mirrorConnection.Disconnect();
            }
            mirrorConnection.Connect(host, port);
        }

        /// <summary>
        /// Only the socket is reconnected if it is already active. The Mcast component wired in
        /// InitializeComponent is not used here.
        /// </summary>
        public void JoinMulticast(string host, int port, BytesOutDelegate dataOut)
        {
            multicastDataOut = dataOut;
            if (mcastSocket.Active)
            {
                mcastSocket.Disconnect();
            }

            mcastSocket.Connect(host, port);
        }

        /// <summary>
        /// Disconnects unconditionally, then listens on the given port.
        /// </summary>
        public void ListenUdp(int port, BytesOutDelegate dataOut)
        {
            multicastDataOut = dataOut;
            udpSocket.Disconnect();
            udpSocket.Connect(port);
        }

        /// <summary>
        /// In pointer mode this reports true without checking the socket, matching SendPrimary,
        /// which then does not use the socket.
        /// </summary>
        public bool IsPrimaryLinked
        {
            get
            {
                if (WithPointer)
                {
                    return true;
                }
                else
                {
                    return primaryConnection.Connected;
                }
            }
        }

        public bool IsIqsConnected
        {
            get
            {
                return iqsConnection.Connected;
            }
        }

        public bool IsMulticastActive
        {
            get
            {
                return mcastSocket.Active;
            }
        }

        public bool IsMirrorConnected
        {
            get
            {
                return mirrorConnection.Connected;
            }
        }

        public bool WithPointer
        {
            get { return withPointer; }
            set { withPointer = value; }
        }

        /// <summary>
        /// In pointer mode the bytes go to the converter as an IQS-type message. Otherwise they go
        /// out on the primary TCP link.
        /// </summary>
        public void SendPrimary(byte[] data)
        {
            if (this.WithPointer)
            {
                //User is a pointer. We should redirect data to the FB
                this.converter.MsgOut(TNewMsgTypeOut.IQS, data);
            }
            else
                this.primaryConnection.Send(data);
        }

        public void SendIqs(byte[] data)
        {
            iqsConnection.Send(data);
        }

        public void SendMirror(byte[] data)
        {
            mirrorConnection.Send(data);
        }

        /// <summary>
        /// A StatusCode of 0 is success. On success the serialized client info is sent before the
        /// callback reports true, so the peer receives it first. Any other code reports false.
        /// </summary>
        private void OnPrimaryConnected(object sender, IpportConnectedEventArgs e)
        {
            if (e.StatusCode == 0)
            {
                primaryConnection.Send(ErrorLogger.ToBytes((object)clientInfo));

                connectionChanged(true);
            }
            else
            {
                connectionChanged(false);
            }
        }

        /// <summary>
        /// Forwards the received bytes only when a callback is set. An exception from the callback
        /// is logged rather than passed back to the component.
        /// </summary>
        private void OnPrimaryDataIn(object sender, IpportDataInEventArgs e)
        {
            try
            {
                if (primaryDataOut != null)
                {
                    primaryDataOut(e.TextB);
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.LogError(ex);
            }
        }

        private void OnMulticastDataIn(object sender, McastDataInEventArgs e)
        {
            try
            {
                if (multicastDataOut != null)
                    multicastDataOut(e.DatagramB);
            }
            catch (Exception error)
            {
                ErrorLogger.LogError(error);
            }
        }

        /// <summary>
        /// Handler for the McastSoc and UdpSoc wrappers. It copies exactly length bytes so the
        /// consumer gets an array sized to the datagram. For example, length 64 yields a 64-byte
        /// array whatever the size of data.
        /// </summary>
        private void OnMulticastDataIn(byte[] data, int length)
        {
            byte[] datagram = new byte[length];
            Array.Copy(data, datagram, length);

            try
            {
                multicastDataOut(datagram);
            }
            catch (Exception error)
            {
                ErrorLogger.LogError(error);
            }
        }

        private void OnIqsDataIn(object sender, IpportDataInEventArgs e)
        {
            try
            {
                iqsDataOut(e.TextB);
            }
            catch (Exception error)
            {
                ErrorLogger.LogError(error);
            }
        }

        private void OnMirrorDataIn(object sender, IpportDataInEventArgs e)
        {
            try
            {
                mirrorDataOut(e.TextB);
            }
            catch (Exception error)
            {
                ErrorLogger.LogError(error);
            }
        }

        /// <summary>
        /// Any disconnect, including one started by ConnectPrimary's reconnect, reports false
        /// through the callback.
        /// </summary>
        private void OnPrimaryDisconnected(object sender, IpportDisconnectedEventArgs e)
        {
            connectionChanged(false);
        }

        private void OnPrimaryError(object sender, IpportErrorEventArgs e)
        {
        }

        private void OnMulticastError(object sender, McastErrorEventArgs e)
        {
        }

        #region MULTICAST

        /// <summary>
        /// Builds a login message on a successful IQS connect: a CodeRecord header followed by a
        /// QuoteRecord2 holding the local address, user ID and version. Any exception from building
        /// or sending is logged, and no login is sent.
        /// </summary>
        private void OnIqsConnected(object sender, IpportConnectedEventArgs e)
        {
            try
            {
                if (e.StatusCode != 0) return;

                List<byte> logMessage = new List<byte>();

                //Login part
                CodeRecord loginRequestRecord;
                loginRequestRecord.Side = 0;
                loginRequestRecord.Comment = EmbeddedStringTable.ReadString(10790).PadRight(20).ToCharArray();
                loginRequestRecord.Enabled = clientInfo.FEUserIDLength;
                loginRequestRecord.Symbol = clientInfo.FEUserID;
                // Rank carries the byte size of the payload struct that follows the header. The
                // same pattern appears in SendAckToMirror and SendPingToMirror.
                loginRequestRecord.Rank = (UInt16)Marshal.SizeOf(typeof(QuoteRecord2));
                loginRequestRecord.Priority = 101;

                //ClientInfo part
                var ipAddress = clientInfoString();
                QuoteRecord2 fbFeClientInfoRecord;
                // Level holds the unpadded length and Name the text padded to 15 characters. An
                // 11-character address gives Level 11 and four trailing spaces. PadRight never
                // shortens, so a longer string stays longer than 15.
                fbFeClientInfoRecord.Level = (byte)ipAddress.Length;
                fbFeClientInfoRecord.Name = ipAddress.PadRight(15).ToCharArray();
                fbFeClientInfoRecord.Price = 0;
                fbFeClientInfoRecord.Volume = 0;
                fbFeClientInfoRecord.Kind = clientInfo.FEUserIDLength;
                fbFeClientInfoRecord.Symbol = clientInfo.FEUserID;
                fbFeClientInfoRecord.Flags = clientInfo.VersionLength;
                fbFeClientInfoRecord.Code = clientInfo.Version;
                logMessage.AddRange(ErrorLogger.ToBytes((object)loginRequestRecord));
                logMessage.AddRange(ErrorLogger.ToBytes((object)fbFeClientInfoRecord));

                // Sends only while the link still reports connected.
                if (IsIqsConnected)
                    iqsConnection.Send(logMessage.ToArray());
            }
            catch (Exception ex)
            {
                ErrorLogger.LogError(ex);
            }
        }

        private void OnIqsDisconnected(object sender, IpportDisconnectedEventArgs e)
        {
        }

        private void OnIqsError(object sender, IpportErrorEventArgs e)
        {
        }

        /// <summary>
        /// Sends a header-only logoff message. It differs from the login by its Priority and a Rank
        /// of 0.
        /// </summary>
        internal void SendLogoffToIqs()
        {
            CodeRecord x;
            // Starting from default zeroes every field that is not set below, including Comment.
            x = default(CodeRecord);
            x.Side = 0;

            x.Enabled = clientInfo.FEUserIDLength;
            x.Symbol = clientInfo.FEUserID;
            x.Rank = 0;
            x.Priority = 102;

            if (IsIqsConnected)
                iqsConnection.Send(ErrorLogger.ToBytes((object)x));
        }

        /// <summary>
        /// Scans every address of the local host and keeps the last one whose address family name
        /// matches the table string. It returns null if none match.
        /// </summary>
        private string clientInfoString()
        {
            string localIP = null;
            System.Net.IPHostEntry host;
            host = System.Net.Dns.GetHostEntry(System.Net.Dns.GetHostName());
            foreach (System.Net.IPAddress ip in host.AddressList)
            {
                if (ip.AddressFamily.ToString() == EmbeddedStringTable.ReadString(15596))
                {
                    localIP = ip.ToString();
                }
            }
            return localIP;
        }

        /// <summary>
        /// Sends a CodeRecord header followed by a one-character CharCell payload holding 'A', with
        /// Rank set to the CharCell size. Nothing is sent unless the mirror link is connected.
        /// </summary>
        internal void SendAckToMirror()
        {
            List<byte> receivedMessageFb = new List<byte>();
            CodeRecord loginRequestRecord;
            loginRequestRecord.Side = 0;
            loginRequestRecord.Comment = EmbeddedStringTable.ReadString(10790).PadRight(20).ToCharArray();
            loginRequestRecord.Enabled = clientInfo.FEUserIDLength;
            loginRequestRecord.Symbol = clientInfo.FEUserID;
            loginRequestRecord.Rank = (UInt16)Marshal.SizeOf(typeof(CharCell));
            loginRequestRecord.Priority = 3;
            CharCell keepAliveRecord;
            keepAliveRecord.Symbol = 'A';
            receivedMessageFb.AddRange(ErrorLogger.ToBytes((object)loginRequestRecord));
            receivedMessageFb.AddRange(ErrorLogger.ToBytes((object)keepAliveRecord));
            if (IsMirrorConnected)
                mirrorConnection.Send(receivedMessageFb.ToArray());
        }

        /// <summary>
        /// Same header layout as SendAckToMirror but with a different Priority and an
        /// ExtendedKeyRecord payload whose fields are a space and zeros.
        /// </summary>
        internal void SendPingToMirror() {
            List<byte> receivedMessageFb = new List<byte>();
            CodeRecord loginRequestRecord;
            loginRequestRecord.Side = 0;
            loginRequestRecord.Comment = EmbeddedStringTable.ReadString(10790).PadRight(20).ToCharArray();
            loginRequestRecord.Enabled = clientInfo.FEUserIDLength;
            loginRequestRecord.Symbol = clientInfo.FEUserID;
            loginRequestRecord.Rank = (UInt16)Marshal.SizeOf(typeof(ExtendedKeyRecord));
            loginRequestRecord.Priority = 2;
            ExtendedKeyRecord iqsFbStatus;
            iqsFbStatus.Code = ' ';
            iqsFbStatus.Value = 0;
            iqsFbStatus.Column = 0;
            iqsFbStatus.Row = 0;
            iqsFbStatus.Extra = 0;

            receivedMessageFb.AddRange(ErrorLogger.ToBytes((object)loginRequestRecord));
            receivedMessageFb.AddRange(ErrorLogger.ToBytes((object)iqsFbStatus));
            if (IsMirrorConnected)
                mirrorConnection.Send(receivedMessageFb.ToArray());
        }

        #endregion

        #region Sockets

        /// <summary>
        /// Answers a successful mirror connect with the acknowledgement message. A nonzero status
        /// is ignored.
        /// </summary>
        private void OnMirrorConnected(object sender, IpportConnectedEventArgs e)
        {
            if (e.StatusCode != 0) return;
            SendAckToMirror();
        }

        private void OnMirrorDisconnected(object sender, IpportDisconnectedEventArgs e)
        {
        }

        private void OnMirrorError(object sender, IpportErrorEventArgs e)
        {
        }

        #endregion
    }
}
