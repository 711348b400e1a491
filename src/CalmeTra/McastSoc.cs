/*
 * Receives UDP datagrams sent to an IPv4 multicast group on a given port and passes each one to a
 * caller-supplied delegate, running it on the owner control's thread when that is required.
 * Connect creates and binds the socket, joins the group and starts a single asynchronous receive.
 * Each completed receive delivers the bytes, clears the buffer and starts the next receive, so the
 * loop runs until a receive throws. Disconnect closes the socket, which ends that loop.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;

namespace CalmeTra
{
    public class McastSoc
    {
        Socket _sock;
        Control _Owner;
        UdpOnDataAvailable _onDataAvailable;
        /// <summary>
        /// One buffer serves every receive, and the delegate gets this same array. A handler that
        /// keeps bytes past its return must copy them, because the buffer is cleared and refilled
        /// afterwards.
        /// </summary>
        byte[] readArray = new byte[10240];  

 
        /// <summary>
        /// Set true once a Connect has started receiving and false after Disconnect. A receive loop
        /// that stops on an exception leaves it unchanged.
        /// </summary>
        public bool Active;


        public McastSoc(Control owner, UdpOnDataAvailable InDataDelegate)
        {
            _Owner = owner;
            _onDataAvailable = InDataDelegate;
        }


        public void Connect(string Ip,int port)
        {
            _sock = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            // ReuseAddress must be set before Bind to take effect. It lets other sockets bind the
            // same port.
            _sock.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            _sock.Bind(new IPEndPoint(IPAddress.Any,port));
            IPAddress ipOut = IPAddress.Parse(Ip);
            // Passing IPAddress.Any as the interface lets the OS choose where the group is joined.
            _sock.SetSocketOption(SocketOptionLevel.IP,SocketOptionName.AddMembership,new MulticastOption(ipOut,IPAddress.Any));
            IAsyncResult iar = _sock.BeginReceive(readArray, 0, readArray.Length, SocketFlags.None, new AsyncCallback(ReceiveAsyncCallbackProc), _sock);
            Active = true;

        }

        /// <summary>
        /// Works like the other overload, but joins the group on the local interface whose address
        /// is ReceiveInterface, and binds without ReuseAddress.
        /// </summary>
        public void Connect(string Ip, int port,string ReceiveInterface)
        {
            _sock = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            _sock.Bind(new IPEndPoint(IPAddress.Any, port));
            IPAddress rcvifc = IPAddress.Parse(ReceiveInterface);
            IPAddress ipOut = IPAddress.Parse(Ip);
            _sock.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.AddMembership, new MulticastOption(ipOut,rcvifc));
            _sock.BeginReceive(readArray, 0, readArray.Length, SocketFlags.None, new AsyncCallback(ReceiveAsyncCallbackProc), _sock);
            Active = true;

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

                
                // Control.Invoke is synchronous, so the handler finishes before the buffer is
                // cleared below. Handler exceptions are swallowed so that one failing packet does
                // not stop receiving.
                if (_Owner.InvokeRequired)
                {
                    try
                    {
                        object o=_Owner.Invoke(_onDataAvailable, new object[2] { readArray, n });
                    }
                    catch
                    {
                    }
                }
                else
                {
                    try
                    {
                        _onDataAvailable(readArray, n);
                    }
                    catch
                    {
                    }
                }
                

                
                // The next receive starts only after delivery, so datagrams are handled one at a
                // time. Any exception in this path, such as one after the socket is closed, ends
                // the loop silently.
                Array.Clear(readArray,0,readArray.Length);  
                // Clear receive buffer
                IAsyncResult asyncResult = sock.BeginReceive(readArray, 0, readArray.Length, SocketFlags. None, new AsyncCallback(ReceiveAsyncCallbackProc), sock);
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
                // Shutdown can throw on a connectionless socket. The exception is ignored so that
                // Close still runs.
                _sock.Shutdown(SocketShutdown.Both);
            }
            catch
            {
            }
            _sock.Close();
            Array.Clear(readArray, 0, readArray.Length);  
            // Clear receive buffer
            Active = false;
            
        }

    }
}
