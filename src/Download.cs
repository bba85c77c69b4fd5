/*
 * Runs one or more HTTP downloads in sequence on a single DownloadWebClient and reports progress
 * through a state property whose every assignment raises DownloadStateChanged. Items come from a
 * queue of DownloadDetails, popped one at a time by StartQueue, or from Url and downloadType when
 * the queue is empty. Create starts each item asynchronously, and the completion handler reads the
 * result or adds up the bytes, then pops the next item. Once the queue is empty the state becomes
 * Complete and SetDispose runs. Failures set MessageText and the Error state, and Cancel ends the
 * run with Canceled.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Net;
using System.ComponentModel;
using System.IO;

namespace eLibrary
{
    /// <summary>
    /// One queued item: the address, the target path for file items, and whether the body is kept
    /// as a string or saved to disk.
    /// </summary>
    class DownloadDetails
    {
        public string Url;
        public string LocalFileName;
        public long StartPosition;

        public Download.DownloadType Type;

        public DownloadDetails(string dlUrl, string dlLocalFileName, Download.DownloadType dlType, long position = 0)
        {
            Url = dlUrl;
            LocalFileName = dlLocalFileName;
            Type = dlType;
            StartPosition = position;
        }

    }

    class Download : IDisposable
    {

        static Logger logger = Logger.GetLogger(typeof(Download).FullName);

        public enum DownloadType { String,File };
        public enum State { Queued, Running, Stopped, Complete, Canceled, Error, Disposed };

        private State currentState;
        private DownloadWebClient _webClient;
        /// <summary>
        /// Waiting items in start order, and StartQueue takes from index 0. It is null until the
        /// first item is queued and again after SetDispose.
        /// </summary>
        private List<DownloadDetails> _downloadList;

        /// <summary>
        /// Bytes received for the file item in progress, taken from the latest progress event and
        /// reset when a file item starts.
        /// </summary>
        private long _bytesDownloadedPerfile;
        /// <summary>
        /// Bytes of file items already finished in this run. Start sets it to 0, and each
        /// successful file completion adds the per-file count.
        /// </summary>
        private long _bytesDownloaded;

        private string MyHash;

        public string MessageText;
        public EventHandler DownloadStateChanged;

        //public properties
        public object Tag { get; set; }

        public bool IsResuming { get; set; }
        public int PercentDownloaded { get; private set; }
        /// <summary>
        /// Divisor for PercentDownloaded. If it is still 0 at the first progress event it takes
        /// that file's size. A value set beforehand, such as the combined size of queued files, is
        /// kept instead.
        /// </summary>
        public long BytesTotal { get; set; }
        public long BytesDownloaded { get; protected set; }

        public string Url { get; set; }

        public string FileLocation { get; set; }

        public bool IsBusy
        {
            get
            {
                return (_webClient != null && _webClient.IsBusy);
            }
        }

        public DownloadType downloadType { get; set; }

        /// <summary>
        /// The setter raises DownloadStateChanged on every assignment, even when the value is
        /// unchanged, on the thread that assigns it.
        /// </summary>
        public State CurrentState
        {
            get
            {
                return currentState;
            }
            set
            {
                currentState = value;

                if (DownloadStateChanged != null)
                    DownloadStateChanged(this, new EventArgs());

            }

        }

        public Download() : this(null) { }
        public Download(string url)
        {
            Url = url;
            CurrentState = State.Queued;
            downloadType = DownloadType.String;
            IsResuming = false;
            PercentDownloaded = 0;
            BytesTotal = 0;
            BytesDownloaded = 0;
            _bytesDownloadedPerfile = 0;
            FileLocation = "";
            Tag = "";
            MessageText = "";
            MyHash = this.GetHashCode().ToString();
            DownloadStateChanged = null;

            // Tag is still the empty string here, so this line carries only the hash.
            Logger.Log("Download " + Tag.ToString() + MyHash + " Created");
        }

        /// <summary>
        /// Hands each state change to show on owner's thread, with the state it had when it was
        /// raised (a later change may replace it before show runs).
        /// </summary>
        public void ShowStateChangesOn(Control owner, Action<Download, State> show)
        {
            DownloadStateChanged += delegate
            {
                State state = CurrentState;
                if (owner.InvokeRequired)
                    owner.BeginInvoke(show, this, state);
                else
                    show(this, state);
            };
        }

        public void Start()
        {

            // Clears the bytes of files finished in an earlier run, so the percentage counts only
            // this run.
            _bytesDownloaded = 0;

            // StartQueue returns false when nothing is queued, and then Url and downloadType
            // describe the single item. A file item started this way gets an empty local name, so
            // Create reports Error.
            if (!StartQueue())
            {
                if(Url != null)
                    Create(Url, "", downloadType);
            }
            
        }

        /// <summary>
        /// The queue is started here only when this item is the first one in an empty list and no
        /// item is running; later items wait for the completion handler to pop them.
        /// </summary>
        public void AddToDownloadQueue(DownloadDetails details, bool autoStart = false)
        {
            if (_downloadList == null)
                _downloadList = new List<DownloadDetails>();

            _downloadList.Add(details);

            if (_downloadList.Count == 1 && autoStart && !IsBusy)
                StartQueue();
        }

        /// <summary>
        /// Cancels an active transfer and tears the instance down at once. Listeners see Canceled,
        /// and then SetDispose removes them before it assigns Disposed.
        /// </summary>
        public void Cancel()
        {
            if (IsBusy)
            {
                _webClient.CancelAsync();
            }

            CurrentState = State.Canceled;
            SetDispose();
        }

        public void Stop()
        {
        }

        /// <summary>
        /// Pops the first queued item and starts it through Create, or returns false, starting
        /// nothing, when the queue is null or empty. The item is removed before Create runs, so one
        /// that fails to start is not retried.
        /// </summary>
        private bool StartQueue()
        {

            if (_downloadList != null && _downloadList.Count > 0)
            {
                DownloadDetails nextDownload = _downloadList[0];
                _downloadList.RemoveAt(0);

                Create(nextDownload.Url, nextDownload.LocalFileName, nextDownload.Type);

                return true;
            }
            return false;

        }


        /// <summary>
        /// One web client is shared by every item of a type. Handlers are attached only when the
        /// client is created, so an item of another type closes it and starts on a new one.
        /// </summary>
        public void Create(string dlUrl, string dlLocalFileName, DownloadType dlType)
        {
            try
            {
                Uri uri = null;

                if (Uri.TryCreate(dlUrl, UriKind.Absolute, out uri))
                    CurrentState = State.Queued;
                else
                    throw new Exception("Cannot create Uri for " + dlUrl);

                // The old client is closed before downloadType takes the new value, because
                // closeWebclient chooses which handlers to remove by downloadType. Changing the
                // type first would leave the old type's handler attached.
                if (_webClient != null && downloadType != dlType)
                    closeWebclient();

                downloadType = dlType;
                // From here on Url holds the whole address of the item last started.
                Url = uri.AbsoluteUri;
                FileLocation = "";

                switch (downloadType)
                {
                    case DownloadType.String:

                        if (_webClient == null)
                        {
                            _webClient = new DownloadWebClient();
                            _webClient.DownloadStringCompleted += new DownloadStringCompletedEventHandler(OnDownloadCompleted);
                        }

                        _webClient.DownloadStringAsync(uri);
                        break;
                    case DownloadType.File:

                        // Each file starts its own count at 0, and progress adds it on top of the
                        // finished files' total.
                        _bytesDownloadedPerfile = 0;
                        FileLocation = dlLocalFileName;

                        if (dlLocalFileName == "")
                            throw new Exception("Local file name not set. " + dlUrl);

                        if (_webClient == null)
                        {
                            _webClient = new DownloadWebClient();
                            _webClient.DownloadFileCompleted += new AsyncCompletedEventHandler(OnDownloadCompleted);
                            _webClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(OnDownloadProgressChanged);
                            _webClient.OpenReadCompleted += new OpenReadCompletedEventHandler(OnOpenReadCompleted);
                        }

                        _webClient.DownloadFileAsync(uri, dlLocalFileName);

                        break;
                    default:
                        throw new Exception("DownloadType is either not set or is invalid.");
                }
            }
            catch (Exception err)
            {
                // An invalid address or an empty local file name ends here. The message is kept
                // for callers, the state becomes Error, and queued items are not started.
                MessageText = err.Message;
                CurrentState = State.Error;

                if (_webClient != null)
                    _webClient.Dispose();
            }
        }

        private void OnOpenReadCompleted(object sender, OpenReadCompletedEventArgs e)
        {

        }

        private void OnDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {

            if (BytesTotal == 0)
                BytesTotal = e.TotalBytesToReceive;

            _bytesDownloadedPerfile = e.BytesReceived;

            BytesDownloaded = _bytesDownloaded + _bytesDownloadedPerfile;
            // Example: BytesTotal is set to 1000, a first file of 400 bytes has finished and 150
            // bytes of the second have arrived. BytesDownloaded is then 550 and PercentDownloaded
            // is 55. The multiplication comes first, so integer division keeps the whole percent.
            PercentDownloaded = (int)(BytesDownloaded * 100 / BytesTotal);

            CurrentState = State.Running;
        }

        private void OnDownloadCompleted(object sender, AsyncCompletedEventArgs e)
        {
            try
            {
                // When the client has no response and holds a stored error, that error goes to the
                // handler below ahead of the cancellation check, so it is reported as Error.
                if (!_webClient.HasResponse && _webClient.LastError != null)
                    throw _webClient.LastError;

                if (e.Cancelled)
                {
                    closeWebclient();
                    CurrentState = State.Canceled;
                    return;
                }

                // Any other failure, such as a local file that can't be written, is rethrown too.
                if (e.Error != null)
                    throw e.Error;

                if (downloadType == DownloadType.String)
                {
                    // String completions arrive as DownloadStringCompletedEventArgs, a subclass of
                    // AsyncCompletedEventArgs, and the body text is kept in MessageText.
                    DownloadStringCompletedEventArgs stringArgs = e as DownloadStringCompletedEventArgs;

                    if (stringArgs != null)
                    {
                        MessageText = stringArgs.Result;
                    }
                }
                else
                {
                    // Only a successful file adds its count to the run total.
                    _bytesDownloaded += _bytesDownloadedPerfile;
                }

                // The next queued item starts on the same client. Complete is set only when
                // nothing is left, and SetDispose follows it.
                if(!StartQueue())
                {
                    CurrentState = State.Complete;
                    SetDispose();
                }

            }
            catch (Exception err)
            {
                String errMessage = "Unknown error!";

                if (err is WebException && !String.IsNullOrEmpty(err.Message))
                {
                    errMessage = err.Message;
                    HttpWebResponse response = (HttpWebResponse)(err as WebException).Response;

                    if (response != null)
                    {
                        // The message is cut by the length of the fixed text up to the status
                        // code, so "The remote server returned an error: (404) Not Found." becomes
                        // "Not Found.". Any three-digit code gives the same cut.
                        int cutLength = "The remote server returned an error: (404) ".Length;
                        errMessage = errMessage.Substring(cutLength, errMessage.Length - cutLength);
                    }
                    else
                    {
                        // A WebException with no response gets this fixed text, and any other
                        // exception keeps "Unknown error!".
                        errMessage = "No response was recieved. Please check the internet connection and try again.";
                    }
                }

                MessageText = errMessage;
                closeWebclient();
                CurrentState = State.Error;
            }
        }

        /// <summary>
        /// Removes the handlers for the current downloadType, disposes the client and clears the
        /// field, so the next Create builds a new client with handlers for its own type.
        /// </summary>
        private void closeWebclient()
        {
            if (_webClient != null)
            {
                if (downloadType != DownloadType.String)
                {
                    _webClient.DownloadProgressChanged -= new DownloadProgressChangedEventHandler(OnDownloadProgressChanged);
                    _webClient.OpenReadCompleted -= new OpenReadCompletedEventHandler(OnOpenReadCompleted);
                    _webClient.DownloadFileCompleted -= new AsyncCompletedEventHandler(OnDownloadCompleted);
                }
                else
                    _webClient.DownloadStringCompleted -= new DownloadStringCompletedEventHandler(OnDownloadCompleted);

                _webClient.Dispose();
                _webClient = null;
            }

        }

        /// <summary>
        /// Assigning CurrentState already raises DownloadStateChanged with empty EventArgs.
        /// Listeners are therefore called twice, and only the second call carries the status code
        /// and message.
        /// </summary>
        private void SendEvent(State state, string message = null, HttpStatusCode code = HttpStatusCode.OK)
        {
            DownloadEventArgs e = new DownloadEventArgs();
            e.StatusCode = code;
            e.StatusText = message;

            CurrentState = state;

            if (DownloadStateChanged != null)
                DownloadStateChanged(this, e);

        }

        /// <summary>
        /// The handlers are removed before Disposed is assigned, so no listener receives Disposed.
        /// The last state listeners see is Complete or Canceled.
        /// </summary>
        private void SetDispose()
        {
            if (_downloadList != null)
                _downloadList.Clear();

            _downloadList = null;

            closeWebclient();

            DownloadStateChanged = null;
            CurrentState = State.Disposed;
        }

        #region dispose pattern
        /// <summary>
        /// Only logs and closes the client, and leaves the queue, the handlers and the state as
        /// they are.
        /// </summary>
        public void Dispose()
        {
            Logger.Log("Download " + Tag.ToString() + MyHash + " Disposed");
            closeWebclient();
        }
        #endregion
    }



    class DownloadEventArgs : EventArgs
    {
        public HttpStatusCode StatusCode { get; set; }
        public string StatusText { get; set; }
        public string ResponseString { get; set; }
    }
}
