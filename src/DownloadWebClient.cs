using System;
using System.Net;

namespace eLibrary
{
    /// <summary>
    /// The WebClient behind Download. Each request records whether it got a successful response
    /// and, when it did not, the WebException it ended in (an HTTP error status, or no answer).
    /// </summary>
    class DownloadWebClient : WebClient
    {
        public bool HasResponse { get; private set; }
        public WebException LastError { get; private set; }

        protected override WebRequest GetWebRequest(Uri address)
        {
            HasResponse = false;
            LastError = null;
            return base.GetWebRequest(address);
        }

        protected override WebResponse GetWebResponse(WebRequest request, IAsyncResult result)
        {
            try
            {
                WebResponse response = base.GetWebResponse(request, result);
                HasResponse = true;
                return response;
            }
            catch (WebException err)
            {
                LastError = err;
                throw;
            }
        }
    }
}
