/*
 * Tests whether a TCP connection to a host and port can be opened within a time limit, and closes
 * the socket in either case.
 */
using System;
using System.Net.Sockets;

namespace Alrinor.ObtaVia.Core
{
    public static class TcpHelper
    {
        public static bool CheckConnection(string host, int port, int waitMiliSeconds)
        {
            TcpClient client = null;
            System.Threading.WaitHandle wh = null;

            try
            {
                client = new TcpClient();
                IAsyncResult ar = client.BeginConnect(host, port, null, null);
                wh = ar.AsyncWaitHandle;

                // A timeout returns false. If the connect fails before the timeout, EndConnect
                // throws, and the exception reaches the caller after the finally block has closed
                // everything.
                if (!ar.AsyncWaitHandle.WaitOne(waitMiliSeconds, false))
                {
                    return false;
                }
                client.EndConnect(ar);

                return true;
            }
            finally
            {
                if (wh != null)
                    wh.Close();
                if (client != null)
                    client.Close();
            } 
        }
    }
}
