/*
 * Uses the same receive loop as the multicast class, but listens on a plain UDP port with no group
 * membership and no Active flag. Connect binds to all local IPv4 addresses and starts one
 * asynchronous receive. Each callback passes the buffer and byte count to the delegate, on the
 * owner's thread if needed, then clears the buffer and starts the next receive.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;

namespace CalmeTra
{
    public class UdpSoc
    {
        Socket _sock;
        Control _Owner;
        UdpOnDataAvailable _onDataAvailable;
        /// <summary>
        /// This buffer is shared by every receive. Handlers must copy any bytes they keep, because
        /// the buffer is cleared after each delivery.
        /// </summary>
        byte[] readArray = new byte[10240];

        public UdpSoc(Control owner,UdpOnDataAvailable InDataDelegate)
        {
            _Owner = owner;
            _onDataAvailable = InDataDelegate;
        }

        public void Connect(int port)
        {
            _sock = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            // ReuseAddress is given as the integer 1 and set before Bind, so other sockets can
            // bind this port too.
            _sock.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, 1);
            IPEndPoint ipep = new IPEndPoint(IPAddress.Any, port);
            _sock.Bind(ipep);
            IAsyncResult iar = _sock.BeginReceive(readArray, 0, readArray.Length, SocketFlags.None, new AsyncCallback(ReceiveAsyncCallbackProc), _sock);
        }

        void ReceiveAsyncCallbackProc(IAsyncResult ar)
        {
            try
            {
                Socket sock = (Socket)ar.AsyncState;
                int n = sock.EndReceive(ar);
                if (n < 0)
                {
                    return;
                }

                // Invoke blocks until the handler returns, so the clear below cannot overwrite
                // data the handler is still reading. Handler exceptions are dropped so receiving
                // continues.
                if (_Owner.InvokeRequired)
                {
                    try{_Owner.Invoke(_onDataAvailable, new object[2] { readArray, n });}catch{}
                }
                else
                {
                    try{_onDataAvailable(readArray, n);}catch{}
                }
                // Starting the next receive after delivery keeps exactly one receive outstanding.
                // If it or EndReceive throws, the loop stops silently.
                Array.Clear(readArray, 0, readArray.Length);
                // Clear receive buffer
                IAsyncResult asyncResult = sock.BeginReceive(readArray, 0, readArray.Length, SocketFlags.None, new AsyncCallback(ReceiveAsyncCallbackProc), sock);
            }
            catch
            {
            }

        }


        public void Disconnect()
        {
            if (_sock == null)
            {
                return;
            }

            try
            {
                _sock.Shutdown(SocketShutdown.Both);
            }
            catch
            {
            }
            finally
            {
                // Close sits in the finally block, so it runs even when Shutdown throws on this
                // connectionless socket.
                _sock.Close();
            }
            Array.Clear(readArray, 0, readArray.Length);
            // Clear receive buffer
        }

    }
}
