using System;
using System.Net;
using System.Timers;

namespace Communication
{
    public partial class Session
    {
        /// <summary>
        /// Starts the keep-alive after a successful sign-in; a running one is left as it is.
        /// </summary>
        private void KeepAliveInit()
        {
            if (Keep_Alive == null)
            {
                Keep_Alive = new Timer();
                Keep_Alive.AutoReset = true; Keep_Alive.Interval = 300000; Keep_Alive.Elapsed += new ElapsedEventHandler(Keep_Alive_Elapsed);
                Keep_Alive.Start();
            }
        }

        // The elapsed event of the keep alive timer; the timer swallows the error that
        // Send_KeepAlive rethrows, after the keep-alive has stopped itself.
        private void Keep_Alive_Elapsed(object sender, ElapsedEventArgs e)
        {
            Send_KeepAlive();
        }

        private void KeepAliveStop()
        {
            if (Keep_Alive != null)
            {
                Keep_Alive.Stop();
                Keep_Alive.Dispose();
                // Clearing the field makes a later stop a no-op and lets the next
                // successful sign-in start a fresh timer.
                Keep_Alive = null;
            }
        }

        /// <summary>
        /// Returns the server's reply; when the request fails the keep-alive stops and the error reaches the caller.
        /// </summary>
        public String Send_KeepAlive()
        {
            String data = String.Format("alive=y&un={0}", Uri.EscapeDataString(Username ?? ""));
            try
            {
                using (WebClient wc = new WebClient())
                {
                    wc.Headers[HttpRequestHeader.Host] = HostName;
                    wc.Headers[HttpRequestHeader.ContentType] = EncodingType;
                    wc.Headers[HttpRequestHeader.UserAgent] = UA;
                    return wc.UploadString(GlobalURI, data);
                }
            }
            catch (Exception)
            {
                KeepAliveStop();
                throw;
            }
        }
    }
}
