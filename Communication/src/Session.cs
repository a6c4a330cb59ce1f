/*
 * Holds the settings for a form-based login session and posts login and logout requests to
 * GlobalURI with the configured Host, Content-Type and User-Agent headers. Login sends the escaped
 * Username and Passwd and treats any reply not containing "failed" as success. Its finally block
 * then calls KeepAliveInit on success or KeepAliveStop otherwise, while Logout always calls
 * KeepAliveStop, so the keep-alive state follows the outcome of the last call.
 */
using System;
using System.Net;
using System.Timers;

namespace Communication
{
    public partial class Session
    {
        private String username;

        public String Username
        {
            get { return username; }
            set { username = value; }
        }

        private String passwd;

        public String Passwd
        {
            get { return passwd; }
            set { passwd = value; }
        }

        private String encodingType;

        public String EncodingType
        {
            get { return encodingType; }
            set { encodingType = value; }
        }

        private String uA;

        public String UA
        {
            get { return uA; }
            set { uA = value; }
        }

        private String hostName;

        public String HostName
        {
            get { return hostName; }
            set { hostName = value; }
        }

        private String globalURI;

        public String GlobalURI
        {
            get { return globalURI; }
            set { globalURI = value; }
        }

        private Timer Keep_Alive = null;

        public String Login()
        {
            String output = "Not Able To Connect To Server";
            bool loggedIn = false;
            // Null credentials become empty strings before escaping, so a missing value never
            // throws here; for example, a user name of "a b" is sent as auth_user=a%20b.
            String data = String.Format("auth_user={0}&auth_pass={1}&accept=Login+%3E%3E", Uri.EscapeDataString(Username ?? ""), Uri.EscapeDataString(Passwd ?? ""));
            try
            {
                using (WebClient wc = new WebClient())
                {
                    wc.Headers[HttpRequestHeader.Host] = HostName;
                    wc.Headers[HttpRequestHeader.ContentType] = EncodingType;
                    wc.Headers[HttpRequestHeader.UserAgent] = UA;
                    output = wc.UploadString(GlobalURI, data);

                    // The test is a case-sensitive substring match, so a reply that reports an
                    // error without the exact word "failed" still counts as a login.
                    if (!output.Contains("failed"))
                    {
                        loggedIn = true;
                    }
                    else
                    {
                        loggedIn = false;
                    }
                }
            }
            catch (WebException)
            {
                // Every catch clears the flag and rethrows, so the finally block stops keep-alive
                // and the caller gets the exception instead of output.
                loggedIn = false;
                throw;
            }
            catch (ArgumentNullException)
            {
                loggedIn =false;
                throw;
            }
            catch (Exception)
            {
                loggedIn =false;
                throw;
            }
            finally
            {
                if (loggedIn)
                {
                    KeepAliveInit();
                }
                else
                {
                    KeepAliveStop();
                }
            }

            return output;
        }

        public String Logout()
        {
            String output = "Not Able To Connect To Server";
            // Logout identifies the session only by the escaped user name, with null sent as an
            // empty value.
            String data = String.Format("logout_id={0}&logout=Logout", Uri.EscapeDataString(Username ?? ""));
            try
            {
                using (WebClient wc = new WebClient())
                {
                    wc.Headers[HttpRequestHeader.Host] = HostName;
                    wc.Headers[HttpRequestHeader.ContentType] = EncodingType;
                    wc.Headers[HttpRequestHeader.UserAgent] = UA;
                    output = wc.UploadString(GlobalURI, data);
                }

            }
            catch (WebException)
            {
                throw;
            }
            catch (ArgumentNullException)
            {
                throw;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // Runs whether or not the request succeeded, so a failed logout still stops
                // keep-alive.
                KeepAliveStop();
            }

            return output;
        }
    }
}
