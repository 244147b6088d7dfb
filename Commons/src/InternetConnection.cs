/*
 * Reports whether the machine appears online by asking the system connection state through wininet
 * and, if that says no, by requesting a fixed web address through the proxy that
 * Functions.GetProxySetting builds; setting CheckInternetConnection to false skips both checks and
 * reports connected.
 */
using System;
using System.Runtime.InteropServices;
using System.Net;

namespace Commons
{
    public class InternetConnection
    {
        [DllImport("wininet.dll")]
        private extern static bool InternetGetConnectedState(out int Description, int ReservedValue);
        /// <summary>
        /// Public switch, on by default; when false, IsConnectedToInternet returns true without any
        /// check.
        /// </summary>
        public static bool CheckInternetConnection = true;
        public static bool IsConnectedToInternet()
        {
            if (!CheckInternetConnection)
                return true;

            // The cheap local query runs first; the network request is tried only when it reports
            // no connection.
            if (CheckConnection1())
                return true;
            if (CheckConnection2())
                return true;
            return false;
        }
        static bool CheckConnection1()
        {
            System.Int32 dwFlags;
            if (InternetGetConnectedState(out dwFlags, 0))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        static bool CheckConnection2()
        {
            Uri url = new Uri("http://www.microsoft.com");

            WebRequest req = WebRequest.Create(url);
            // Uses the stored proxy settings so the check works behind a proxy; any failure, such
            // as a timeout or HTTP error, lands in the catch and counts as offline.
            req.Proxy = Functions.GetProxySetting();
            try
            {
                WebResponse result = req.GetResponse();
                result.Close();
                req = null;
                return true;
            }
            catch
            {
                req = null;
                return false;
            }

        }
    }
}
