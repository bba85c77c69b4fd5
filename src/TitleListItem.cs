/*
 * Shows one library title as a row and drives its download. While the item is DOWNLOAD, it keeps a
 * DownloadInfo and saves it in the tdownloads table under TitleId so that the download can be
 * restarted after the app restarts. It fetches every listed file into a folder under the cache
 * directory, with a progress bar and one button that starts, pauses, resumes or retries. On
 * completion it drops the saved row, switches to DOWNLOADED and raises TYPE_CHANGED. From then on
 * its buttons only raise events for the owner to act on. TitleId must be set before
 * SetDownloadInfo or StartDownload, since saved rows are matched by it.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using eLibrary.Classes;

namespace eLibrary
{
    /// <summary>
    /// Tells a handler which button or state change of a TitleListItem raised the event.
    /// </summary>
    public class TitleListItemEventArgs : EventArgs
    {
        public TitleListItem.TitleListItemEvent Type { get; private set; }

        public TitleListItemEventArgs(TitleListItem.TitleListItemEvent type)
        {
            Type = type;
        }
    }

    /// <summary>
    /// One title of the library. A DOWNLOAD item downloads the title's content files into the
    /// cache directory and then turns into a DOWNLOADED item, which launches, explores, mounts or
    /// deletes the title through its events.
    /// </summary>
    public class TitleListItem : UserControl
    {
        public enum TitleListItemType { DOWNLOAD, DOWNLOADED }
        public enum TitleListItemEvent { DELETED, TYPE_CHANGED, LAUNCH_FILE, EXPLORE_DIR, MOUNT_ONLY }

        /// <summary>
        /// The owner does all launching, exploring, mounting and deleting. The delete handler
        /// checks Parent right after raising DELETED to learn whether the owner removed the item.
        /// </summary>
        public event EventHandler<TitleListItemEventArgs> OnTitleListItemEvent;

        private PictureBox pictureBoxThumb;
        private Label labelTitle;
        private Label labelDisplayText;
        private Label labelSize;
        private Label labelStatus;
        private ProgressBar progressBarDownload;
        private FlowLayoutPanel panelButtons;
        private Button buttonDownload;
        private Button buttonLaunch;
        private Button buttonExplore;
        private Button buttonMount;
        private Button buttonDelete;

        private TitleListItemType _itemType;
        private string _thumbNailImageLocation;
        /// <summary>
        /// Set by SetDownloadInfo or, after a restart, read back from the tdownloads table by
        /// StartDownload.
        /// </summary>
        private DownloadInfo _downloadInfo;
        /// <summary>
        /// Non-null only while a download started here is running. Pause, error, completion and
        /// delete all clear it, and OnButtonDownloadClick relies on this to choose between starting
        /// and pausing.
        /// </summary>
        private Download _download;

        public int ID { get; set; }
        public string TitleId { get; set; }
        public string RootDirectory { get; set; }
        public string LaunchFile { get; set; }

        public string TitleName
        {
            get { return labelTitle.Text; }
            set { labelTitle.Text = value; }
        }

        public string DisplayText
        {
            get { return labelDisplayText.Text; }
            set { labelDisplayText.Text = value; }
        }

        public string TotalSize
        {
            get { return labelSize.Text; }
            set { labelSize.Text = value; }
        }

        public TitleListItemType ItemType
        {
            get { return _itemType; }
            // Shows the download button, progress bar and status label for DOWNLOAD, and launch,
            // explore and mount for DOWNLOADED; Delete stays visible in both.
            set
            {
                _itemType = value;
                bool downloaded = (value == TitleListItemType.DOWNLOADED);
                buttonDownload.Visible = !downloaded;
                progressBarDownload.Visible = !downloaded;
                labelStatus.Visible = !downloaded;
                buttonLaunch.Visible = downloaded;
                buttonExplore.Visible = downloaded;
                buttonMount.Visible = downloaded;
            }
        }

        /// <summary>
        /// The thumbnail's file name in the title's content folder; the nothumb image stands in
        /// while that file is missing.
        /// </summary>
        public string ThumbNailImageLocation
        {
            get { return _thumbNailImageLocation; }
            // The setter reloads the thumbnail at once from RootDirectory, so RootDirectory should
            // be set first or the path is built without it.
            set
            {
                _thumbNailImageLocation = value;
                ShowThumbNail();
            }
        }

        public TitleListItem()
        {
            InitializeComponent();
            ItemType = TitleListItemType.DOWNLOAD;
        }

        /// <summary>
        /// Keeps the details of a title to download, also in the downloads table so that the
        /// download can be started after a restart; autoStart starts it at once.
        /// </summary>
        public void SetDownloadInfo(DownloadInfo downloadInfo, bool autoStart)
        {
            _downloadInfo = downloadInfo;
            // Removing any row with this TitleId before adding keeps one row per title, so a
            // second call replaces the saved details instead of adding a second row.
            DownloadsDataTable table = RemoveDownloadRow();
            DataRow row = table.NewRow();
            row["titleId"] = TitleId;
            row["downloadInfo"] = downloadInfo.Serialize();
            table.Rows.Add(row);
            // The row is written before any download starts, so a download cut short by closing
            // the app can be started again from it.
            table.flush();
            if (autoStart) StartDownload();
        }

        private void StartDownload()
        {
            // After a restart the item has no DownloadInfo in memory, so it is rebuilt from the
            // row that SetDownloadInfo saved.
            if (_downloadInfo == null)
            {
                DataRow row = FindDownloadRow(DownloadsDataTable.getInstance("tdownloads", AppConfig.DataDirectory));
                if (row != null) _downloadInfo = DownloadInfo.DeserializeCreate((string)row["downloadInfo"]);
            }
            // With details neither in memory nor in the table, only the status changes and nothing
            // is queued.
            if (_downloadInfo == null)
            {
                labelStatus.Text = "The download details of this disc are missing.";
                return;
            }
            string contentDir = Path.Combine(AppConfig.CacheDirectory, _downloadInfo.contentFolder);
            // CreateDirectory does nothing when the folder already exists, so a restarted download
            // reuses it.
            Directory.CreateDirectory(contentDir);
            _download = new Download();
            _download.BytesTotal = Int64.Parse(_downloadInfo.totalSize);
            foreach (string url in _downloadInfo.files)
            {
                // LocalPath is unescaped and only its last segment is kept. A URL path ending in
                // /42/a%20b.iso is saved as "a b.iso" directly in contentDir.
                string localFile = Path.Combine(contentDir, Path.GetFileName(new Uri(url).LocalPath));
                _download.AddToDownloadQueue(new DownloadDetails(url, localFile, Download.DownloadType.File));
            }
            _download.ShowStateChangesOn(this, ShowDownloadState);
            // The button reads Pause while running, Resume after a pause and Retry after an error.
            // Each of these later clicks goes back through StartDownload.
            SetDownloadButton(Properties.Resources.pause_golden_16, "Pause");
            progressBarDownload.Value = 0;
            labelStatus.Text = "Starting, please wait...";
            _download.Start();
        }

        private void ShowDownloadState(Download download, Download.State state)
        {
            switch (state)
            {
                case Download.State.Running:
                    // Math.Min keeps the value within the ProgressBar's default Maximum of 100,
                    // since a larger Value makes the ProgressBar throw.
                    progressBarDownload.Value = Math.Min(100, download.PercentDownloaded);
                    labelStatus.Text = "Downloading... " + progressBarDownload.Value + "%";
                    break;
                // A pause has already cleared _download and set the Resume button in the click
                // handler, so only the text changes here.
                case Download.State.Canceled:
                    labelStatus.Text = "Paused";
                    break;
                case Download.State.Error:
                    // Clearing _download makes the next click call StartDownload, which builds a
                    // new Download from the full file list.
                    _download = null;
                    SetDownloadButton(Properties.Resources.retart_golden_16, "Retry");
                    labelStatus.Text = download.MessageText;
                    break;
                case Download.State.Complete:
                    _download = null;
                    // The saved row is removed and written, so StartDownload can no longer find
                    // this title in the downloads table.
                    RemoveDownloadRow().flush();
                    // The type is switched before TYPE_CHANGED is raised so that handlers already
                    // see DOWNLOADED. The thumbnail is reloaded now that the content files are on
                    // disk.
                    ItemType = TitleListItemType.DOWNLOADED;
                    RaiseEvent(TitleListItemEvent.TYPE_CHANGED);
                    ShowThumbNail();
                    break;
            }
        }

        private DataRow FindDownloadRow(DownloadsDataTable table)
        {
            foreach (DataRow row in table.Rows)
            {
                // Only the first row whose titleId matches is returned.
                if (TitleId == SerializedDataTable.CheckDbNull<string>(row["titleId"])) return row;
            }
            return null;
        }

        /// <summary>
        /// Loads the downloads table and removes this title's row from it, without writing it.
        /// </summary>
        private DownloadsDataTable RemoveDownloadRow()
        {
            DownloadsDataTable table = DownloadsDataTable.getInstance("tdownloads", AppConfig.DataDirectory);
            DataRow row = FindDownloadRow(table);
            if (row != null) table.Rows.Remove(row);
            return table;
        }

        private void ShowThumbNail()
        {
            // Null parts become empty strings. With both unset, Path.Combine returns the cache
            // directory itself, and File.Exists is false for a directory, so nothumb stays.
            string thumbFile = Path.Combine(AppConfig.CacheDirectory, RootDirectory ?? "", ThumbNailImageLocation ?? "");
            // The nothumb image is set first so that a missing or unreadable file leaves it
            // showing.
            pictureBoxThumb.Image = Properties.Resources.nothumb;
            if (!File.Exists(thumbFile)) return;
            try
            {
                // GDI+ needs the stream kept open for as long as an Image made from it lives.
                // Copying into a new Bitmap lets both the stream and the file be closed at once,
                // so the file can be replaced or deleted while the picture shows.
                using (FileStream stream = File.OpenRead(thumbFile))
                using (Image image = Image.FromStream(stream))
                    pictureBoxThumb.Image = new Bitmap(image);
            }
            catch (ArgumentException)
            {
                // A thumbnail that isn't an image leaves the nothumb image in place.
            }
        }

        private void RaiseEvent(TitleListItemEvent type)
        {
            // With no subscriber the event is dropped and nothing happens.
            if (OnTitleListItemEvent != null)
                OnTitleListItemEvent(this, new TitleListItemEventArgs(type));
        }

        private void OnButtonDownloadClick(object sender, EventArgs e)
        {
            // Start, Resume and Retry all take this path, since _download is null in each case.
            if (_download == null)
            {
                StartDownload();
                return;
            }
            // _download is cleared before Cancel, so the Canceled state and any later click
            // already see no running download; Cancel runs on the saved reference.
            Download running = _download;
            _download = null;
            SetDownloadButton(Properties.Resources.retart_golden_16, "Resume");
            running.Cancel();
        }

        private void OnButtonDeleteClick(object sender, EventArgs e)
        {
            // Handlers run synchronously inside RaiseEvent, so Parent can be checked right after.
            // An item still parented is kept with its download untouched.
            RaiseEvent(TitleListItemEvent.DELETED);
            // AppForm takes the item off the screen only when the user confirmed the deletion.
            if (this.Parent != null) return;
            // Cancelling and removing the saved row stop the download and keep it from being found
            // again after a restart.
            if (_download != null) _download.Cancel();
            _download = null;
            RemoveDownloadRow().flush();
        }

        private void OnButtonLaunchClick(object sender, EventArgs e)
        {
            RaiseEvent(TitleListItemEvent.LAUNCH_FILE);
        }

        private void OnButtonExploreClick(object sender, EventArgs e)
        {
            RaiseEvent(TitleListItemEvent.EXPLORE_DIR);
        }

        private void OnButtonMountClick(object sender, EventArgs e)
        {
            RaiseEvent(TitleListItemEvent.MOUNT_ONLY);
        }

        /// <summary>
        /// Builds the flat, borderless, auto-sized buttons of the row, with the image before the
        /// text and a hand cursor.
        /// </summary>
        private Button NewButton(string name, Image image, string text, EventHandler onClick)
        {
            Button button = new Button();
            button.Name = name;
            button.Image = image;
            button.Text = text;
            button.TextImageRelation = TextImageRelation.ImageBeforeText;
            button.AutoSize = true;
            button.FlatStyle = FlatStyle.Flat;
            button.FlatAppearance.BorderSize = 0;
            button.Cursor = Cursors.Hand;
            button.Click += onClick;
            return button;
        }

        private void SetDownloadButton(Image image, string text)
        {
            buttonDownload.Image = image;
            buttonDownload.Text = text;
        }

        /// <summary>
        /// panelButtons flows right to left, so Delete, added first, sits at the right edge and
        /// Download farthest left. Hidden buttons take no space in a FlowLayoutPanel, so the
        /// visible ones close up.
        /// </summary>
        private void InitializeComponent()
        {
            this.pictureBoxThumb = new PictureBox();
            this.labelTitle = new Label();
            this.labelDisplayText = new Label();
            this.labelSize = new Label();
            this.labelStatus = new Label();
            this.progressBarDownload = new ProgressBar();
            this.panelButtons = new FlowLayoutPanel();
            this.buttonDownload = NewButton("buttonDownload", Properties.Resources.download_golden_16, "Download", OnButtonDownloadClick);
            this.buttonLaunch = NewButton("buttonLaunch", Properties.Resources.play_golden_16, "Launch", OnButtonLaunchClick);
            this.buttonExplore = NewButton("buttonExplore", Properties.Resources.folder_rev, "Explore", OnButtonExploreClick);
            this.buttonMount = NewButton("buttonMount", Properties.Resources.cd_golden_16, "Mount", OnButtonMountClick);
            this.buttonDelete = NewButton("buttonDelete", Properties.Resources.delete_teal_16, "Delete", OnButtonDeleteClick);
            this.SuspendLayout();
            // 
            // pictureBoxThumb
            // 
            this.pictureBoxThumb.Location = new Point(5, 5);
            this.pictureBoxThumb.Size = new Size(80, 80);
            this.pictureBoxThumb.SizeMode = PictureBoxSizeMode.Zoom;
            // 
            // labels
            // 
            this.labelTitle.AutoSize = true;
            this.labelTitle.Font = new Font("Calibri", 11F, FontStyle.Bold);
            this.labelTitle.Location = new Point(95, 5);
            this.labelDisplayText.AutoSize = true;
            this.labelDisplayText.ForeColor = Color.SlateGray;
            this.labelDisplayText.Location = new Point(95, 27);
            this.labelSize.AutoSize = true;
            this.labelSize.Location = new Point(95, 65);
            this.labelStatus.AutoSize = true;
            this.labelStatus.ForeColor = Color.SlateGray;
            this.labelStatus.Location = new Point(180, 65);
            // 
            // progressBarDownload
            // 
            this.progressBarDownload.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.progressBarDownload.Location = new Point(95, 86);
            this.progressBarDownload.Size = new Size(440, 4);
            this.progressBarDownload.Style = ProgressBarStyle.Continuous;
            // 
            // panelButtons
            // 
            this.panelButtons.Dock = DockStyle.Right;
            this.panelButtons.FlowDirection = FlowDirection.RightToLeft;
            this.panelButtons.Padding = new Padding(0, 25, 0, 0);
            this.panelButtons.Size = new Size(370, 95);
            this.panelButtons.Controls.AddRange(new Control[] { buttonDelete, buttonMount, buttonExplore, buttonLaunch, buttonDownload });
            // 
            // TitleListItem
            // 
            this.BackColor = Color.White;
            this.Controls.Add(this.pictureBoxThumb);
            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.labelDisplayText);
            this.Controls.Add(this.labelSize);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.progressBarDownload);
            this.Controls.Add(this.panelButtons);
            this.Dock = DockStyle.Top;
            this.ForeColor = Color.FromArgb(21, 69, 93);
            this.Name = "TitleListItem";
            this.Size = new Size(720, 95);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
