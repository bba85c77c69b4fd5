/*
 * Main window of a disc library. It loads saved title rows into list items and lets the user
 * switch between the library, settings and about screens. New titles are added by querying a
 * details download, and titles are launched, mounted or deleted through DriveUtils. An add-new
 * click runs a modal dialog, then a Download whose state changes are marshalled to the UI thread,
 * where a completed result becomes a new table row and list item. List item events store the
 * requested action in _lastRequestedAction before asking DriveUtils to mount, and the later
 * mount-success event reads that field to decide whether to start a file or open the mount point.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using eLibrary.Classes;
using LTR.IO;

namespace eLibrary
{
    public class AppForm : Form
    {
        private System.ComponentModel.IContainer components = null;

        private TableLayoutPanel BaseFormLayout;
        private Button buttonMinimize;
        private Button buttonClose;
        private Label labelFormHeader;
        private Panel panelDownloadInfo;
        private Panel panel2;
        private Label labelStatus;
        private ProgressBar progressBarDownload;
        private Panel TitleListScreen;
        private Panel panel3;
        private Label label1;
        private TableLayoutPanel MenuButtonContainer;
        private Button buttonAddNew;
        private Button btnShowLibrary;
        private Button btnShowAbout;
        private Button button3;
        private Label label3;
        private ToolTip toolTip1;
        private Label label5;
        private Label label7;
        private Label label6;
        private Label labelNoData;
        private Panel panel1;
        private Panel panelTitleBar;
        private Label titleBarbottomBorder;
        private Button btnShowSettings;
        private Panel UIScreensParentContainer;
        private Panel AboutScreen;
        private Label label4;
        private PictureBox pictureBox1;
        private LinkLabel linkLabel1;
        private Label label8;
        private Label label9;
        private TabControl tabControlAbout;
        private TabPage tabPageFeedback;
        private TabPage tabPageUpdates;
        private Label label10;
        private Panel SettingsScreen;
        private Label label11;
        private Button button1;
        private Button button4;
        private Button button2;
        private Panel panel4;

        /// <summary>
        /// Shared dialog instance taken from FormAddDownload.Instance; it is reset after each
        /// accepted entry so the next ShowDialog starts empty.
        /// </summary>
        private FormAddDownload _frmAddNew;

        /// <summary>
        /// The details query in progress; replaced by each CreateNewDownload call.
        /// </summary>
        private Download _detailsQuery;

        /// <summary>
        /// Both tables are obtained once in Setup from AppConfig.DataDirectory; the title table is
        /// what the list items mirror, and it is flushed after every row change.
        /// </summary>
        private DownloadsDataTable _downloadsTable;
        private TitleDataTable _titleDataTable;
        /// <summary>
        /// Mapping from the most recent DriveUtils event; read on mount success for the mount
        /// point, file type and start file path.
        /// </summary>
        private DriveLetterMapping _lastUsedDriveMapping;
        /// <summary>
        /// Set by every list item event before any mount is requested, so the asynchronous
        /// mount-success event can tell launch, explore and mount-only requests apart.
        /// </summary>
        private TitleListItem.TitleListItemEvent _lastRequestedAction;

        #region Initialize
        public AppForm()
        {
            InitializeComponent();
            this.Hide();
            this.SuspendLayout();
            Application.DoEvents();
            // Worked example for a 1920x1040 working area: usable becomes 1536x832, is kept if
            // larger than the designer size, then capped to 900x625 and centred at (510, 207).
            float SCREEN_FACTOR = 0.80f; //80%
            //get the screen's working area
            System.Drawing.Rectangle desk = Screen.GetWorkingArea(this);
            //calculte workable region size as 64% of the screen
            System.Drawing.Rectangle usableArea = new System.Drawing.Rectangle(0, 0, (int)(desk.Width * SCREEN_FACTOR), (int)(desk.Height * SCREEN_FACTOR));
            // Never smaller than the current form size, so the cap below cannot shrink the form
            // below its designer layout unless 900x625 is smaller.
            usableArea = new System.Drawing.Rectangle(this.Left, this.Top, Math.Max(this.Width, usableArea.Width), Math.Max(this.Height, usableArea.Height));
            Size defSize = new System.Drawing.Size(Math.Min(900, usableArea.Width), Math.Min(625, usableArea.Height));
            StartPosition = FormStartPosition.Manual;
            Location = new System.Drawing.Point((desk.Width - defSize.Width) / 2, ((desk.Height - defSize.Height) / 2));
            Size = defSize;
            // The default size is also the minimum, so the user cannot shrink the window below it.
            MinimumSize = defSize;
            Setup();
            
            // Init runs after Setup has built the list, and the handler is attached afterwards so
            // mount results reach onDriveUtilsEvent.
            DriveUtils.Init();
            DriveUtils.OnDriveUtilsEvent += onDriveUtilsEvent;
        }

        /// <summary>
        /// Must run after InitializeComponent, since it docks the designer panels, wires handlers
        /// and fills TitleListScreen from the title table before showing the form.
        /// </summary>
        public void Setup()
        {
            // Setup
            // find and dock all the panels 
            foreach (Control c in this.UIScreensParentContainer.Controls)
            {
                // Docking every screen panel to Fill stacks them in the same area; BringToFront
                // then decides which one is visible.
                if (c is Panel) c.Dock = DockStyle.Fill;
            }
            this.TitleListScreen.BringToFront();


            // Bind events 
            this.panelTitleBar.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelTitleBar_MouseDown);

            // Initialize
            this.labelFormHeader.Text = "       Library";
            this.labelFormHeader.Image = eLibrary.Properties.Resources.library_ico_red;
            this.labelStatus.Text = String.Empty;
            this.progressBarDownload.Style = ProgressBarStyle.Continuous;

            this._frmAddNew = FormAddDownload.Instance;

            this._downloadsTable = DownloadsDataTable.getInstance("tdownloads", AppConfig.DataDirectory);
            this._titleDataTable = TitleDataTable.getInstance("ttitles", AppConfig.DataDirectory);
            Logger.Log(this._downloadsTable.FileLocation);

            buttonAddNew.Click += OnButtonClick;
            btnShowLibrary.Click += OnButtonClick;
            btnShowSettings.Click += OnButtonClick;
            btnShowAbout.Click += OnButtonClick;

            // Rows are added in table order; each AddNewItem call brings its item to the front.
            this.labelNoData.Visible = (this._titleDataTable.Rows.Count <= 0);
            for (int i = 0; i < this._titleDataTable.Rows.Count; i++)
            {
                this.AddNewItem(this._titleDataTable.Rows[i]);
            }
            // Only the highlight is set here, not MenuButtonContainer.Tag, so the first Library
            // click still runs SelectScreen.
            this.SetSelectedMenuButton(this.btnShowLibrary);
            this.tabPageFeedback.Controls.Add(new FeedbackForm());
            this.tabPageUpdates.Controls.Add(new UpdatePanel());
            this.ResumeLayout();
            Application.DoEvents();
            base.Show();
        }
        #endregion

        #region Auxillary functions

        private enum UIScreens { 
            Library,
            Settings,
            About,
        }

        /// <summary>
        /// Dispatches on the sender's Name, so renaming a menu button in the designer silently
        /// disables its case.
        /// </summary>
        void OnButtonClick(object sender, EventArgs e)
        {
            String name = (sender as Button).Name;
            switch (name)
            {
                case "buttonAddNew":
                    this.panelTitleBar.Focus();
                    this._frmAddNew.ShowDialog();
                    if (this._frmAddNew.Result == FormAddDownload.ACTION_OK)
                    {
                        this.progressBarDownload.Style = ProgressBarStyle.Marquee;
                        this.labelStatus.Text = "";
                        this.panelDownloadInfo.Visible = true;
                        // Spaces and dashes are stripped and the result upper-cased before it is
                        // used as the title id, e.g. "ab-12 34" becomes "AB1234".
                        this.CreateNewDownload(this._frmAddNew.DownloadId.Replace(" ", string.Empty).Replace("-", string.Empty).ToUpperInvariant());
                        this._frmAddNew.Reset();
                    }
                    this.panelTitleBar.Focus();
                    Application.DoEvents();
                    break;
                case "btnShowLibrary":
                    this.SelectScreen(UIScreens.Library);
                    break;
                case "btnShowSettings":
                    this.SelectScreen(UIScreens.Settings);
                    break;
                case "btnShowAbout":
                    this.SelectScreen(UIScreens.About);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// MenuButtonContainer.Tag remembers the current screen; a repeat request for the same
        /// screen returns early, and a null Tag lets the first request through.
        /// </summary>
        private void SelectScreen(UIScreens screenId)
        {
            //do not show again
            if (this.MenuButtonContainer.Tag!=null && this.MenuButtonContainer.Tag.Equals(screenId)) return;
            this.MenuButtonContainer.Tag = screenId;
            //set buttons
            this.TitleListScreen.Enabled = false;
            // All screens are disabled first, and only the chosen one is re-enabled, so hidden
            // panels cannot take input.
            this.SettingsScreen.Enabled = false;
            this.AboutScreen.Enabled = false;
            switch (screenId)
            {
                case UIScreens.Library:
                    this.TitleListScreen.Enabled = true;
                    this.labelFormHeader.Text = "       Library";
                    this.labelFormHeader.Image = eLibrary.Properties.Resources.library_ico_red;
                    this.TitleListScreen.BringToFront();                    
                    this.SetSelectedMenuButton(this.btnShowLibrary);
                    break;
                case UIScreens.Settings:
                    this.SettingsScreen.Enabled = true;
                    this.labelFormHeader.Text = "       Settings";
                    this.labelFormHeader.Image = eLibrary.Properties.Resources.settings_red;
                    this.SettingsScreen.BringToFront();
                    this.SetSelectedMenuButton(this.btnShowSettings);
                    break;
                case UIScreens.About:
                    this.AboutScreen.Enabled = true;
                    this.labelFormHeader.Text = "       About";
                    this.labelFormHeader.Image = eLibrary.Properties.Resources.about_red;
                    this.AboutScreen.BringToFront();
                    this.SetSelectedMenuButton(this.btnShowAbout);
                    break;                
            }
        }

        /// <summary>
        /// Every button in the menu, hidden ones included, is reset to the base colour. The chosen
        /// one is painted with equal hover and press colours, so it shows no hover effect and gets
        /// the default cursor.
        /// </summary>
        private void SetSelectedMenuButton(Button btn)
        {
            //reset all buttons
            foreach (Control c in this.MenuButtonContainer.Controls)
            {
                if (c is Button)
                {
                    c.BackColor = Color.FromArgb(21, 69, 93);
                    (c as Button).FlatAppearance.MouseDownBackColor = Color.Empty;
                    (c as Button).FlatAppearance.MouseOverBackColor = Color.Empty;
                    (c as Button).Cursor = Cursors.Hand;
                }
            }
            btn.BackColor = Color.FromArgb(204, 0, 0);
            btn.FlatAppearance.MouseDownBackColor = btn.BackColor;
            btn.FlatAppearance.MouseOverBackColor = btn.BackColor;
            btn.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Builds one list item from a title row, using CheckDbNull so null columns do not throw.
        /// di is passed only for freshly queried titles so the item can begin from that download
        /// info.
        /// </summary>
        private void AddNewItem(DataRow titleDataTableRow, DownloadInfo di = null)
        {
            TitleListItem tli = new TitleListItem();
            tli.ID = SerializedDataTable.CheckDbNull<int>(titleDataTableRow["ID"]);
            tli.DisplayText = SerializedDataTable.CheckDbNull<string>(titleDataTableRow["publisher"]);
            tli.TitleName = SerializedDataTable.CheckDbNull<string>(titleDataTableRow["titleName"]);
            // A state above zero means the title is already downloaded; zero or null means it
            // still needs downloading.
            tli.ItemType = SerializedDataTable.CheckDbNull<short>(titleDataTableRow["state"]) > 0 ? TitleListItem.TitleListItemType.DOWNLOADED : TitleListItem.TitleListItemType.DOWNLOAD;
            tli.TitleId = SerializedDataTable.CheckDbNull<string>(titleDataTableRow["titleId"]);
            tli.TotalSize = SerializedDataTable.CheckDbNull<string>(titleDataTableRow["size"]);
            tli.RootDirectory = SerializedDataTable.CheckDbNull<string>(titleDataTableRow["rootDir"]);
            tli.LaunchFile = SerializedDataTable.CheckDbNull<string>(titleDataTableRow["launchFile"]);
            tli.ThumbNailImageLocation = "thumb.jpg";
            tli.Padding = new Padding(5);
            tli.BackColor = Color.Transparent;
            // The control name is the title id, so several rows with one id give several controls
            // sharing a name.
            tli.Name = tli.TitleId;
            tli.OnTitleListItemEvent += OnTitleListItemEventHandler;
            if (di != null) tli.SetDownloadInfo(di, false);
            this.TitleListScreen.Controls.Add(tli);
            tli.BringToFront();
            this.labelNoData.Visible = this.TitleListScreen.Controls.Count <= 1;
        }
        /// <summary>
        /// After confirmation the last mounted disc is unmounted before the content folder is
        /// deleted, then the control and row are removed and the table flushed. Nothing happens if
        /// the row id is no longer in the table.
        /// </summary>
        private void DeleteItem(TitleListItem tli)
        {
            if (MessageBox.Show("Are you sure you want to delete '" + tli.TitleName + "'?", "Confirm Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                DataRow row = this._titleDataTable.FindRowById(tli.ID);
                Logger.Log(tli.ID);
                if (row != null)
                {
                    DriveUtils.UnMountLastDisc();
                    string contentDir = AppConfig.CacheDirectory + "\\" + tli.RootDirectory;
                    // A root directory that resolves to the cache directory itself, or to anywhere
                    // outside it, is never deleted.
                    if (IsWithinCacheDirectory(contentDir) && Directory.Exists(contentDir))
                        Directory.Delete(contentDir, true);
                    tli.Visible = false;                    
                    this.TitleListScreen.Controls.Remove(tli);
                    this._titleDataTable.Rows.Remove(row);
                    this._titleDataTable.flush();
                    // TitleListScreen always keeps panel1 and labelNoData, so a count of two or
                    // less means no title items remain.
                    this.labelNoData.Visible = this.TitleListScreen.Controls.Count <= 2;
                }
            }
        }


        /// <summary>
        /// Routes list item requests: delete and type change update the table, while launch,
        /// explore and mount-only act on the file at cache/rootDir/launchFile.
        /// </summary>
        void OnTitleListItemEventHandler(object sender, TitleListItemEventArgs e)
        {
            //wants to delete ?
            TitleListItem tli = (TitleListItem)sender;
            _lastRequestedAction = e.Type;
            String imagefile = AppConfig.CacheDirectory + "\\" + tli.RootDirectory + "\\" + tli.LaunchFile;
            switch (e.Type)
            {
                case TitleListItem.TitleListItemEvent.DELETED:
                    DeleteItem(tli);
                    break;

                case TitleListItem.TitleListItemEvent.TYPE_CHANGED:
                    DataRow dr = this._titleDataTable.FindRowById(tli.ID);
                    if (dr != null)
                    {
                        dr["state"] = tli.ItemType;
                        this._titleDataTable.flush();
                    }
                    break;

                case TitleListItem.TitleListItemEvent.LAUNCH_FILE:
                    if (!IsWithinCacheDirectory(imagefile)) break;
                    // The extension match is exact and case-sensitive, so any other extension,
                    // including an upper-case form of these, does nothing.
                    switch (Path.GetExtension(imagefile))
                    {
                        case ".exe":
                            StartFile(imagefile);
                            break;
                        case ".ddb":
                        case ".iso":
                        case ".bin":
                            // Mounting is asynchronous; the actual launch happens in
                            // onDriveUtilsEvent once MOUNT_SUCCESS arrives.
                            DriveUtils.MountDisc(tli.TitleId, imagefile, null);
                            break;
                    }
                    break;
                case TitleListItem.TitleListItemEvent.EXPLORE_DIR:
                case TitleListItem.TitleListItemEvent.MOUNT_ONLY:
                    if (!IsWithinCacheDirectory(imagefile)) break;
                    // Both actions mount the image; what follows the mount is chosen later from
                    // _lastRequestedAction.
                    DriveUtils.MountDisc(tli.TitleId, imagefile, null);
                    break;

            }
        }

        /// <summary>
        /// True only for paths strictly inside the cache directory, compared case-insensitively
        /// after full-path resolution. For a cache at C:\cache, C:\cache\a\b passes, while C:\cache
        /// itself and C:\cache\..\x (which resolves to C:\x) fail. Any exception from path
        /// resolution returns false.
        /// </summary>
        private static bool IsWithinCacheDirectory(string path)
        {
            try
            {
                string baseDir = Path.GetFullPath(AppConfig.CacheDirectory + Path.DirectorySeparatorChar);
                if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString())) baseDir += Path.DirectorySeparatorChar;
                string fullPath = Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar);
                // The trailing separator on baseDir stops a sibling such as C:\cache2 from
                // matching C:\cache.
                return fullPath.Length >= baseDir.Length
                    && fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Stores the event's mapping, then on MOUNT_SUCCESS acts on the action recorded when the
        /// mount was requested.
        /// </summary>
        private void onDriveUtilsEvent(object sender, LTR.IO.DriveUtilsEventArgs args)
        {
            _lastUsedDriveMapping = args.data as DriveLetterMapping;
            switch (args.eventCode)
            {
                case DriveUtils.DriveUtilsEventCode.MOUNT_SUCCESS:
                    switch (_lastRequestedAction)
                    {
                        case TitleListItem.TitleListItemEvent.LAUNCH_FILE:
                            if (_lastUsedDriveMapping.FileType == ".ddb")
                            {
                                Cursor.Current = Cursors.WaitCursor;
                                StartFile(_lastUsedDriveMapping.StartFilePath);
                            }
                            else
                            {
                                Cursor.Current = Cursors.WaitCursor;
                                // Images other than .ddb are launched from start.exe at the root
                                // of the mount point.
                                StartFile(_lastUsedDriveMapping.MountPoint + "\\start.exe");
                            }
                            break;
                        case TitleListItem.TitleListItemEvent.EXPLORE_DIR:
                            ExploreDir(_lastUsedDriveMapping.MountPoint);
                            break;
                        case TitleListItem.TitleListItemEvent.MOUNT_ONLY:                            
                            break;
                        default:
                            break;
                    }

                    break;
                case DriveUtils.DriveUtilsEventCode.DISC_IS_MOUNTED:
                    _lastUsedDriveMapping = args.data as DriveLetterMapping;
                    break;
                case DriveUtils.DriveUtilsEventCode.ERROR_MESSAGE:
                    Logger.Log("Error " + args.message);
                    MessageBox.Show("Error: " + args.message, "Mount Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    break;
                case DriveUtils.DriveUtilsEventCode.INFO_MESSAGE:
                    MessageBox.Show(args.message, "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    break;
                default:
                    break;
            }
        }

        #endregion
        #region Methods

        /// <summary>
        /// The title id is appended to a query URL; progress arrives through DownloadStateChanged
        /// before Start is called.
        /// </summary>
        private void CreateNewDownload(string downloadId)
        {
            this._detailsQuery = new Download("http://www.beldebex.example/infinity/download.php?title_id=" + downloadId + "&rtype=xml");
            this._detailsQuery.DownloadStateChanged += OnDownloadStateChange;            
            this._detailsQuery.Start();
        }

        protected delegate void QueryResultDelegate(object sender, EventArgs e);
        /// <summary>
        /// Download state events may arrive on another thread; BeginInvoke moves them onto the UI
        /// thread without blocking the sender.
        /// </summary>
        private void OnDownloadStateChange(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
                this.BeginInvoke(new QueryResultDelegate(QueryResult), sender, e);
            else
                QueryResult(sender, e);
        }

        /// <summary>
        /// Updates the status label while the query runs. On completion it turns the returned text
        /// into a title row and list item; on cancel or error it hides the info panel and releases
        /// the query.
        /// </summary>
        private void QueryResult(object sender, EventArgs e)
        {
            Download detailsQuery = (Download)sender;
            switch (detailsQuery.CurrentState)
            {
                case Download.State.Queued:
                    this.labelStatus.Text = "Starting, please wait...";                    
                    break;
                case Download.State.Running:
                    this.labelStatus.Text = "Retrieving information...";                    
                    break;
                case Download.State.Stopped:
                    break;
                case Download.State.Complete:
                    this.ShowPanelDownloadInfo(false);
                    this._detailsQuery.DownloadStateChanged -= OnDownloadStateChange;
                    DownloadInfo downloadInfo = DownloadInfo.DeserializeCreate(detailsQuery.MessageText);
                    // A null result from DeserializeCreate adds nothing, so the panel simply
                    // closes.
                    if (downloadInfo != null)
                    {
                        DataRow tableRow = this._titleDataTable.NewRow();
                        tableRow["titleName"] = downloadInfo.titleName;
                        tableRow["state"] = TitleListItem.TitleListItemType.DOWNLOAD;
                        tableRow["publisher"] = downloadInfo.publisher + ".\nDate added: " + DateTime.Now.ToString("dd/MM/yyyy");
                        // totalSize is parsed as a byte count and truncated to whole MiB, e.g.
                        // "5242880000" gives "5000 MB" and "1572864" gives "1 MB".
                        tableRow["size"] = ((int)(Int64.Parse(downloadInfo.totalSize) / 1048576)) + " MB";
                        tableRow["titleId"] = downloadInfo.titleid;
                        tableRow["rootDir"] = downloadInfo.contentFolder;
                        tableRow["launchFile"] = downloadInfo.launchFile;
                        this._titleDataTable.Rows.Add(tableRow);
                        this._titleDataTable.flush();
                        this.AddNewItem(tableRow, downloadInfo);
                    }
                    detailsQuery.Dispose();
                    detailsQuery = null;
                    break;
                case Download.State.Canceled:
                    this.ShowPanelDownloadInfo(false);
                    detailsQuery.DownloadStateChanged -= OnDownloadStateChange;
                    detailsQuery.Dispose();
                    break;
                case Download.State.Error:
                    this.ShowPanelDownloadInfo(false);
                    detailsQuery.DownloadStateChanged -= OnDownloadStateChange;
                    detailsQuery.Dispose();
                    MessageBox.Show(detailsQuery.MessageText, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    break;
            }
            Application.DoEvents();
        }

        private void ShowPanelDownloadInfo(bool yes)
        {   
            progressBarDownload.Style = yes?ProgressBarStyle.Marquee:ProgressBarStyle.Continuous;
            progressBarDownload.Value = 0;
            labelStatus.Text = "";
            this.panelDownloadInfo.Visible = yes;
        }

        /// <summary>
        /// Starts the file and blocks until its process exits, keeping the form minimized meanwhile
        /// and restoring it afterwards. A missing file or start failure is logged and shown in a
        /// message box.
        /// </summary>
        private void StartFile(String filePath)
        {
            try
            {
                Logger.Log("Starting file... " + filePath);
                if (!File.Exists(filePath))
                {
                    throw new Exception("Error: Could not start the file. The system cannot find the file specified.");
                }
                Process process = new Process();
                process.StartInfo = new ProcessStartInfo() { FileName = filePath};// arguments not applicable for now
                process.Start();
                Cursor.Current = Cursors.Default;
                this.WindowState = FormWindowState.Minimized;
                process.WaitForExit();
                this.WindowState = FormWindowState.Normal;
                process.Dispose();
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
                Cursor.Current = Cursors.Default;
                MessageBox.Show(ex.Message, "Start Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Opens the folder in explorer and, like StartFile, waits for that process to exit before
        /// restoring the window.
        /// </summary>
        private void ExploreDir(String dirPath)
        {
            try
            {
                if (!Directory.Exists(dirPath))
                {
                    throw new Exception("Error: Could not open the directory. The system cannot find the file specified.");
                }
                Process process = new Process();
                process.StartInfo = new ProcessStartInfo() { FileName = "explorer", Arguments = "\"" + dirPath + "\"" };
                process.Start();
                this.WindowState = FormWindowState.Minimized;
                process.WaitForExit();
                this.WindowState = FormWindowState.Normal;
                process.Dispose();
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
                MessageBox.Show(ex.Message, "Start Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion
        #region EventHandling
        private void OnButtonCloseClick(object sender, EventArgs e)
        {
            Close();
        }

        private void onbuttonMinimize(object sender, EventArgs e)
        {
            WindowState=FormWindowState.Minimized;
        }
        private void OnLabelFormHeaderMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.Tag = this.Location;
            this.labelFormHeader.Tag = e.Location;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Releases DriveUtils when the window closes.
        /// </summary>
        private void AppForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            DriveUtils.Free();
        }


        

        #region draggable title bar
        /// <summary>
        /// The form's top-left is stored in Tag and the pointer's screen position in
        /// panelTitleBar.Tag. Move and up handlers are attached only for the length of one drag.
        /// </summary>
        private void panelTitleBar_MouseDown(object sender, MouseEventArgs e)
        {
            Point pt = PointToScreen(e.Location);
            Tag=new Point(Left, Top);
            panelTitleBar.Tag = pt;
            this.panelTitleBar.MouseMove += new MouseEventHandler(panelTitleBar_MouseMove);
            this.panelTitleBar.MouseUp += new MouseEventHandler(panelTitleBar_MouseUp);
        }
        private void panelTitleBar_MouseMove(object sender, MouseEventArgs e)
        {
            Point pt = PointToScreen(e.Location);
            Point startpt = (Point)panelTitleBar.Tag;
            Point newLocation = (Point) Tag;
            // Worked example: form at (500,200), press at screen (100,10), pointer now at
            // (130,25), giving a new location of (530,215).
            newLocation.Offset(pt.X-startpt.X, pt.Y - startpt.Y);
            Location=newLocation;
        }
        private void panelTitleBar_MouseUp(object sender, MouseEventArgs e)
        {
            // Removal matches by method and target, so new delegate instances detach the handlers
            // attached in MouseDown.
            this.panelTitleBar.MouseMove -= new MouseEventHandler(panelTitleBar_MouseMove);
            this.panelTitleBar.MouseUp -= new MouseEventHandler(panelTitleBar_MouseUp);
        }
        #endregion

        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Builds a three-row layout with a 50-pixel title bar, a fill row holding the side menu
        /// and stacked screens, and an auto-sized download info strip that starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AppForm));
            this.BaseFormLayout = new System.Windows.Forms.TableLayoutPanel();
            this.panelDownloadInfo = new System.Windows.Forms.Panel();
            this.labelStatus = new System.Windows.Forms.Label();
            this.progressBarDownload = new System.Windows.Forms.ProgressBar();
            this.panel2 = new System.Windows.Forms.Panel();
            this.UIScreensParentContainer = new System.Windows.Forms.Panel();
            this.AboutScreen = new System.Windows.Forms.Panel();
            this.label10 = new System.Windows.Forms.Label();
            this.tabControlAbout = new System.Windows.Forms.TabControl();
            this.tabPageFeedback = new System.Windows.Forms.TabPage();
            this.tabPageUpdates = new System.Windows.Forms.TabPage();
            this.label9 = new System.Windows.Forms.Label();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.label8 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label4 = new System.Windows.Forms.Label();
            this.SettingsScreen = new System.Windows.Forms.Panel();
            this.label11 = new System.Windows.Forms.Label();
            this.TitleListScreen = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelNoData = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.button4 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.MenuButtonContainer = new System.Windows.Forms.TableLayoutPanel();
            this.btnShowSettings = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.btnShowAbout = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.btnShowLibrary = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panelTitleBar = new System.Windows.Forms.Panel();
            this.buttonMinimize = new System.Windows.Forms.Button();
            this.labelFormHeader = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonAddNew = new System.Windows.Forms.Button();
            this.titleBarbottomBorder = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.BaseFormLayout.SuspendLayout();
            this.panelDownloadInfo.SuspendLayout();
            this.panel2.SuspendLayout();
            this.UIScreensParentContainer.SuspendLayout();
            this.AboutScreen.SuspendLayout();
            this.tabControlAbout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SettingsScreen.SuspendLayout();
            this.TitleListScreen.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.MenuButtonContainer.SuspendLayout();
            this.panelTitleBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // BaseFormLayout
            // 
            this.BaseFormLayout.AutoSize = true;
            this.BaseFormLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BaseFormLayout.BackColor = System.Drawing.Color.Transparent;
            this.BaseFormLayout.ColumnCount = 1;
            this.BaseFormLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.BaseFormLayout.Controls.Add(this.panelDownloadInfo, 0, 2);
            this.BaseFormLayout.Controls.Add(this.panel2, 0, 1);
            this.BaseFormLayout.Controls.Add(this.panelTitleBar, 0, 0);
            this.BaseFormLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BaseFormLayout.Location = new System.Drawing.Point(0, 0);
            this.BaseFormLayout.Margin = new System.Windows.Forms.Padding(0);
            this.BaseFormLayout.Name = "BaseFormLayout";
            this.BaseFormLayout.RowCount = 3;
            this.BaseFormLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.BaseFormLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.BaseFormLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.BaseFormLayout.Size = new System.Drawing.Size(734, 511);
            this.BaseFormLayout.TabIndex = 0;
            // 
            // panelDownloadInfo
            // 
            this.panelDownloadInfo.BackColor = System.Drawing.Color.FromArgb(24, 34, 48);
            this.BaseFormLayout.SetColumnSpan(this.panelDownloadInfo, 2);
            this.panelDownloadInfo.Controls.Add(this.labelStatus);
            this.panelDownloadInfo.Controls.Add(this.progressBarDownload);
            this.panelDownloadInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelDownloadInfo.ForeColor = System.Drawing.Color.FromArgb(26, 35, 126);
            this.panelDownloadInfo.Location = new System.Drawing.Point(0, 483);
            this.panelDownloadInfo.Margin = new System.Windows.Forms.Padding(0);
            this.panelDownloadInfo.MinimumSize = new System.Drawing.Size(0, 17);
            this.panelDownloadInfo.Name = "panelDownloadInfo";
            this.panelDownloadInfo.Size = new System.Drawing.Size(734, 28);
            this.panelDownloadInfo.TabIndex = 2;
            this.panelDownloadInfo.TabStop = true;
            this.panelDownloadInfo.Visible = false;
            // 
            // labelStatus
            // 
            this.labelStatus.BackColor = System.Drawing.Color.FromArgb(236, 239, 241);
            this.labelStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelStatus.Location = new System.Drawing.Point(0, 0);
            this.labelStatus.Margin = new System.Windows.Forms.Padding(0);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Padding = new System.Windows.Forms.Padding(13, 0, 0, 0);
            this.labelStatus.Size = new System.Drawing.Size(734, 26);
            this.labelStatus.TabIndex = 0;
            this.labelStatus.Text = ">";
            this.labelStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // progressBarDownload
            // 
            this.progressBarDownload.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.progressBarDownload.Location = new System.Drawing.Point(0, 26);
            this.progressBarDownload.Margin = new System.Windows.Forms.Padding(0);
            this.progressBarDownload.MarqueeAnimationSpeed = 20;
            this.progressBarDownload.Name = "progressBarDownload";
            this.progressBarDownload.Size = new System.Drawing.Size(734, 2);
            this.progressBarDownload.TabIndex = 1;
            this.progressBarDownload.Value = 70;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Transparent;
            this.panel2.Controls.Add(this.UIScreensParentContainer);
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 50);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(734, 433);
            this.panel2.TabIndex = 3;
            // 
            // UIScreensParentContainer
            // 
            this.UIScreensParentContainer.BackColor = System.Drawing.Color.Transparent;
            this.UIScreensParentContainer.Controls.Add(this.AboutScreen);
            this.UIScreensParentContainer.Controls.Add(this.SettingsScreen);
            this.UIScreensParentContainer.Controls.Add(this.TitleListScreen);
            this.UIScreensParentContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.UIScreensParentContainer.Location = new System.Drawing.Point(170, 0);
            this.UIScreensParentContainer.Margin = new System.Windows.Forms.Padding(0);
            this.UIScreensParentContainer.Name = "UIScreensParentContainer";
            this.UIScreensParentContainer.Size = new System.Drawing.Size(564, 433);
            this.UIScreensParentContainer.TabIndex = 3;
            // 
            // AboutScreen
            // 
            this.AboutScreen.BackColor = System.Drawing.Color.FromArgb(230, 235, 236);
            this.AboutScreen.Controls.Add(this.label10);
            this.AboutScreen.Controls.Add(this.tabControlAbout);
            this.AboutScreen.Controls.Add(this.label9);
            this.AboutScreen.Controls.Add(this.linkLabel1);
            this.AboutScreen.Controls.Add(this.label8);
            this.AboutScreen.Controls.Add(this.pictureBox1);
            this.AboutScreen.Controls.Add(this.label4);
            this.AboutScreen.ForeColor = System.Drawing.Color.SlateGray;
            this.AboutScreen.Location = new System.Drawing.Point(35, 107);
            this.AboutScreen.Name = "AboutScreen";
            this.AboutScreen.Size = new System.Drawing.Size(373, 280);
            this.AboutScreen.TabIndex = 2;
            // 
            // label10
            // 
            this.label10.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.label10.BackColor = System.Drawing.Color.SlateGray;
            this.label10.Location = new System.Drawing.Point(83, 124);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(227, 1);
            this.label10.TabIndex = 6;
            this.label10.Text = "label10";
            // 
            // tabControlAbout
            // 
            this.tabControlAbout.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControlAbout.Controls.Add(this.tabPageFeedback);
            this.tabControlAbout.Controls.Add(this.tabPageUpdates);
            this.tabControlAbout.ItemSize = new System.Drawing.Size(69, 20);
            this.tabControlAbout.Location = new System.Drawing.Point(22, 141);
            this.tabControlAbout.Margin = new System.Windows.Forms.Padding(0);
            this.tabControlAbout.Name = "tabControlAbout";
            this.tabControlAbout.Padding = new System.Drawing.Point(0, 0);
            this.tabControlAbout.SelectedIndex = 0;
            this.tabControlAbout.Size = new System.Drawing.Size(331, 122);
            this.tabControlAbout.TabIndex = 5;
            // 
            // tabPageFeedback
            // 
            this.tabPageFeedback.BackColor = System.Drawing.Color.White;
            this.tabPageFeedback.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabPageFeedback.Location = new System.Drawing.Point(4, 24);
            this.tabPageFeedback.Margin = new System.Windows.Forms.Padding(0);
            this.tabPageFeedback.Name = "tabPageFeedback";
            this.tabPageFeedback.Padding = new System.Windows.Forms.Padding(2);
            this.tabPageFeedback.Size = new System.Drawing.Size(323, 94);
            this.tabPageFeedback.TabIndex = 0;
            this.tabPageFeedback.Text = "   Feedback   ";
            // 
            // tabPageUpdates
            // 
            this.tabPageUpdates.BackColor = System.Drawing.Color.White;
            this.tabPageUpdates.Location = new System.Drawing.Point(4, 24);
            this.tabPageUpdates.Margin = new System.Windows.Forms.Padding(0);
            this.tabPageUpdates.Name = "tabPageUpdates";
            this.tabPageUpdates.Padding = new System.Windows.Forms.Padding(2);
            this.tabPageUpdates.Size = new System.Drawing.Size(323, 94);
            this.tabPageUpdates.TabIndex = 1;
            this.tabPageUpdates.Text = "    Updates    ";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.ForeColor = System.Drawing.Color.Black;
            this.label9.Location = new System.Drawing.Point(119, 51);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(78, 14);
            this.label9.TabIndex = 4;
            this.label9.Text = "Version: 1.1.2";
            // 
            // linkLabel1
            // 
            this.linkLabel1.ActiveLinkColor = System.Drawing.Color.Black;
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkLabel1.ForeColor = System.Drawing.Color.Black;
            this.linkLabel1.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkLabel1.LinkColor = System.Drawing.Color.SlateGray;
            this.linkLabel1.Location = new System.Drawing.Point(119, 85);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(93, 14);
            this.linkLabel1.TabIndex = 3;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "www.velvedor.example";
            this.linkLabel1.VisitedLinkColor = System.Drawing.Color.SlateGray;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.ForeColor = System.Drawing.Color.Black;
            this.label8.Location = new System.Drawing.Point(119, 68);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(204, 14);
            this.label8.TabIndex = 2;
            this.label8.Text = "Copyright © 2017, Garnevio Pvt. Ltd.";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = eLibrary.Properties.Resources.digidisk_icon_final;
            this.pictureBox1.Location = new System.Drawing.Point(22, 27);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(80, 80);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Calibri", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.Black;
            this.label4.Location = new System.Drawing.Point(119, 31);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(144, 17);
            this.label4.TabIndex = 0;
            this.label4.Text = "VelveDor Disc Virtualizer";
            // 
            // SettingsScreen
            // 
            this.SettingsScreen.BackColor = System.Drawing.Color.FromArgb(230, 235, 236);
            this.SettingsScreen.Controls.Add(this.label11);
            this.SettingsScreen.ForeColor = System.Drawing.Color.SlateGray;
            this.SettingsScreen.Location = new System.Drawing.Point(121, 3);
            this.SettingsScreen.Name = "SettingsScreen";
            this.SettingsScreen.Size = new System.Drawing.Size(400, 246);
            this.SettingsScreen.TabIndex = 3;
            // 
            // label11
            // 
            this.label11.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(54, 115);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(293, 17);
            this.label11.TabIndex = 0;
            this.label11.Text = "No editable settings are available for this software.";
            // 
            // TitleListScreen
            // 
            this.TitleListScreen.AutoScroll = true;
            this.TitleListScreen.BackColor = System.Drawing.Color.FromArgb(230, 235, 236);
            this.TitleListScreen.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.TitleListScreen.Controls.Add(this.panel1);
            this.TitleListScreen.Controls.Add(this.labelNoData);
            this.TitleListScreen.ForeColor = System.Drawing.Color.FromArgb(21, 69, 93);
            this.TitleListScreen.Location = new System.Drawing.Point(76, 62);
            this.TitleListScreen.Margin = new System.Windows.Forms.Padding(0);
            this.TitleListScreen.Name = "TitleListScreen";
            this.TitleListScreen.Padding = new System.Windows.Forms.Padding(5);
            this.TitleListScreen.Size = new System.Drawing.Size(387, 308);
            this.TitleListScreen.TabIndex = 1;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(21, 69, 93);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.ForeColor = System.Drawing.Color.FromArgb(46, 112, 162);
            this.panel1.Location = new System.Drawing.Point(5, 5);
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(377, 25);
            this.panel1.TabIndex = 1;
            this.panel1.Visible = false;
            // 
            // labelNoData
            // 
            this.labelNoData.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.labelNoData.AutoSize = true;
            this.labelNoData.ForeColor = System.Drawing.Color.SlateGray;
            this.labelNoData.Location = new System.Drawing.Point(45, 142);
            this.labelNoData.Name = "labelNoData";
            this.labelNoData.Size = new System.Drawing.Size(302, 34);
            this.labelNoData.TabIndex = 0;
            this.labelNoData.Text = "No discs are available to show in the library.\r\nPlease click the 'Add new' button to download a disc.";
            this.labelNoData.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelNoData.Visible = false;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.FromArgb(21, 69, 93);
            this.panel3.Controls.Add(this.panel4);
            this.panel3.Controls.Add(this.MenuButtonContainer);
            this.panel3.Controls.Add(this.label1);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel3.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Margin = new System.Windows.Forms.Padding(0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(170, 433);
            this.panel3.TabIndex = 2;
            // 
            // panel4
            // 
            this.panel4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.panel4.BackgroundImage = eLibrary.Properties.Resources.social_links;
            this.panel4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panel4.Controls.Add(this.button4);
            this.panel4.Controls.Add(this.button1);
            this.panel4.Controls.Add(this.button2);
            this.panel4.Location = new System.Drawing.Point(0, 317);
            this.panel4.Margin = new System.Windows.Forms.Padding(0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(41, 118);
            this.panel4.TabIndex = 7;
            // 
            // button4
            // 
            this.button4.BackColor = System.Drawing.Color.White;
            this.button4.Cursor = System.Windows.Forms.Cursors.Hand;
            this.button4.FlatAppearance.BorderSize = 0;
            this.button4.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(244, 216, 55);
            this.button4.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(244, 216, 55);
            this.button4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button4.Image = eLibrary.Properties.Resources.facebook_link;
            this.button4.Location = new System.Drawing.Point(6, 81);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(24, 24);
            this.button4.TabIndex = 6;
            this.button4.UseVisualStyleBackColor = false;
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.White;
            this.button1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.button1.FlatAppearance.BorderSize = 0;
            this.button1.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(244, 216, 55);
            this.button1.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(244, 216, 55);
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button1.Image = eLibrary.Properties.Resources.website_link;
            this.button1.Location = new System.Drawing.Point(6, 19);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(24, 24);
            this.button1.TabIndex = 4;
            this.button1.UseVisualStyleBackColor = false;
            // 
            // button2
            // 
            this.button2.BackColor = System.Drawing.Color.White;
            this.button2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.button2.FlatAppearance.BorderSize = 0;
            this.button2.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(244, 216, 55);
            this.button2.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(244, 216, 55);
            this.button2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button2.Image = eLibrary.Properties.Resources.twitter_link;
            this.button2.Location = new System.Drawing.Point(6, 50);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(24, 24);
            this.button2.TabIndex = 5;
            this.button2.UseVisualStyleBackColor = false;
            // 
            // MenuButtonContainer
            // 
            this.MenuButtonContainer.BackColor = System.Drawing.Color.Transparent;
            this.MenuButtonContainer.ColumnCount = 1;
            this.MenuButtonContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.MenuButtonContainer.Controls.Add(this.btnShowSettings, 0, 2);
            this.MenuButtonContainer.Controls.Add(this.label7, 0, 5);
            this.MenuButtonContainer.Controls.Add(this.label6, 0, 3);
            this.MenuButtonContainer.Controls.Add(this.btnShowAbout, 0, 6);
            this.MenuButtonContainer.Controls.Add(this.button3, 0, 4);
            this.MenuButtonContainer.Controls.Add(this.btnShowLibrary, 0, 0);
            this.MenuButtonContainer.Controls.Add(this.label5, 0, 1);
            this.MenuButtonContainer.Dock = System.Windows.Forms.DockStyle.Top;
            this.MenuButtonContainer.Location = new System.Drawing.Point(0, 0);
            this.MenuButtonContainer.Margin = new System.Windows.Forms.Padding(0);
            this.MenuButtonContainer.MinimumSize = new System.Drawing.Size(0, 144);
            this.MenuButtonContainer.Name = "MenuButtonContainer";
            this.MenuButtonContainer.RowCount = 8;
            this.MenuButtonContainer.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.MenuButtonContainer.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.MenuButtonContainer.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.MenuButtonContainer.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.MenuButtonContainer.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.MenuButtonContainer.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.MenuButtonContainer.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.MenuButtonContainer.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.MenuButtonContainer.Size = new System.Drawing.Size(169, 151);
            this.MenuButtonContainer.TabIndex = 2;
            // 
            // btnShowSettings
            // 
            this.btnShowSettings.BackColor = System.Drawing.Color.FromArgb(21, 69, 93);
            this.btnShowSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnShowSettings.FlatAppearance.BorderSize = 0;
            this.btnShowSettings.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(16, 30, 43);
            this.btnShowSettings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnShowSettings.Image = eLibrary.Properties.Resources.settings_white;
            this.btnShowSettings.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnShowSettings.Location = new System.Drawing.Point(0, 31);
            this.btnShowSettings.Margin = new System.Windows.Forms.Padding(0);
            this.btnShowSettings.Name = "btnShowSettings";
            this.btnShowSettings.Padding = new System.Windows.Forms.Padding(15, 0, 0, 0);
            this.btnShowSettings.Size = new System.Drawing.Size(169, 30);
            this.btnShowSettings.TabIndex = 10;
            this.btnShowSettings.Text = "  Settings";
            this.btnShowSettings.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnShowSettings.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTip1.SetToolTip(this.btnShowSettings, "Search and download discs from online store.");
            this.btnShowSettings.UseVisualStyleBackColor = false;
            // 
            // label7
            // 
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label7.Image = ((System.Drawing.Image)(resources.GetObject("label7.Image")));
            this.label7.Location = new System.Drawing.Point(10, 92);
            this.label7.Margin = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(149, 1);
            this.label7.TabIndex = 9;
            this.label7.Visible = false;
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label6.Image = ((System.Drawing.Image)(resources.GetObject("label6.Image")));
            this.label6.Location = new System.Drawing.Point(10, 61);
            this.label6.Margin = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(149, 1);
            this.label6.TabIndex = 8;
            // 
            // btnShowAbout
            // 
            this.btnShowAbout.BackColor = System.Drawing.Color.FromArgb(21, 69, 93);
            this.btnShowAbout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnShowAbout.FlatAppearance.BorderSize = 0;
            this.btnShowAbout.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(16, 30, 43);
            this.btnShowAbout.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnShowAbout.Image = eLibrary.Properties.Resources.about;
            this.btnShowAbout.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnShowAbout.Location = new System.Drawing.Point(0, 93);
            this.btnShowAbout.Margin = new System.Windows.Forms.Padding(0);
            this.btnShowAbout.Name = "btnShowAbout";
            this.btnShowAbout.Padding = new System.Windows.Forms.Padding(15, 0, 0, 0);
            this.btnShowAbout.Size = new System.Drawing.Size(169, 30);
            this.btnShowAbout.TabIndex = 3;
            this.btnShowAbout.Text = "  About";
            this.btnShowAbout.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnShowAbout.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTip1.SetToolTip(this.btnShowAbout, "View application details.");
            this.btnShowAbout.UseVisualStyleBackColor = false;
            // 
            // button3
            // 
            this.button3.BackColor = System.Drawing.Color.FromArgb(21, 69, 93);
            this.button3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.button3.FlatAppearance.BorderSize = 0;
            this.button3.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(16, 30, 43);
            this.button3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button3.Image = eLibrary.Properties.Resources.store;
            this.button3.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button3.Location = new System.Drawing.Point(0, 62);
            this.button3.Margin = new System.Windows.Forms.Padding(0);
            this.button3.Name = "button3";
            this.button3.Padding = new System.Windows.Forms.Padding(15, 0, 0, 0);
            this.button3.Size = new System.Drawing.Size(169, 30);
            this.button3.TabIndex = 2;
            this.button3.Text = "  Virtual Store";
            this.button3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button3.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTip1.SetToolTip(this.button3, "Search and download discs from online store.");
            this.button3.UseVisualStyleBackColor = false;
            this.button3.Visible = false;
            // 
            // btnShowLibrary
            // 
            this.btnShowLibrary.BackColor = System.Drawing.Color.FromArgb(21, 69, 93);
            this.btnShowLibrary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnShowLibrary.FlatAppearance.BorderSize = 0;
            this.btnShowLibrary.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(16, 30, 43);
            this.btnShowLibrary.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnShowLibrary.Image = eLibrary.Properties.Resources.library_ico;
            this.btnShowLibrary.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnShowLibrary.Location = new System.Drawing.Point(0, 0);
            this.btnShowLibrary.Margin = new System.Windows.Forms.Padding(0);
            this.btnShowLibrary.Name = "btnShowLibrary";
            this.btnShowLibrary.Padding = new System.Windows.Forms.Padding(15, 0, 0, 0);
            this.btnShowLibrary.Size = new System.Drawing.Size(169, 30);
            this.btnShowLibrary.TabIndex = 0;
            this.btnShowLibrary.Text = "  Library";
            this.btnShowLibrary.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnShowLibrary.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTip1.SetToolTip(this.btnShowLibrary, "Show downloaded disks.");
            this.btnShowLibrary.UseVisualStyleBackColor = false;
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label5.Image = ((System.Drawing.Image)(resources.GetObject("label5.Image")));
            this.label5.Location = new System.Drawing.Point(10, 30);
            this.label5.Margin = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(149, 1);
            this.label5.TabIndex = 6;
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Right;
            this.label1.Location = new System.Drawing.Point(169, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(1, 433);
            this.label1.TabIndex = 0;
            this.label1.Text = "label1";
            // 
            // panelTitleBar
            // 
            this.panelTitleBar.Controls.Add(this.buttonMinimize);
            this.panelTitleBar.Controls.Add(this.labelFormHeader);
            this.panelTitleBar.Controls.Add(this.label3);
            this.panelTitleBar.Controls.Add(this.buttonClose);
            this.panelTitleBar.Controls.Add(this.buttonAddNew);
            this.panelTitleBar.Controls.Add(this.titleBarbottomBorder);
            this.panelTitleBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelTitleBar.Location = new System.Drawing.Point(0, 0);
            this.panelTitleBar.Margin = new System.Windows.Forms.Padding(0);
            this.panelTitleBar.Name = "panelTitleBar";
            this.panelTitleBar.Size = new System.Drawing.Size(734, 50);
            this.panelTitleBar.TabIndex = 4;
            // 
            // buttonMinimize
            // 
            this.buttonMinimize.BackColor = System.Drawing.Color.Transparent;
            this.buttonMinimize.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonMinimize.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(24, 34, 48);
            this.buttonMinimize.FlatAppearance.BorderSize = 0;
            this.buttonMinimize.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.buttonMinimize.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Orange;
            this.buttonMinimize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonMinimize.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonMinimize.ForeColor = System.Drawing.Color.DarkGray;
            this.buttonMinimize.Location = new System.Drawing.Point(654, 0);
            this.buttonMinimize.Margin = new System.Windows.Forms.Padding(0);
            this.buttonMinimize.Name = "buttonMinimize";
            this.buttonMinimize.Size = new System.Drawing.Size(40, 49);
            this.buttonMinimize.TabIndex = 0;
            this.buttonMinimize.Text = "_";
            this.buttonMinimize.UseVisualStyleBackColor = false;
            this.buttonMinimize.Click += new System.EventHandler(this.onbuttonMinimize);
            // 
            // labelFormHeader
            // 
            this.labelFormHeader.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.labelFormHeader.BackColor = System.Drawing.Color.Transparent;
            this.labelFormHeader.Font = new System.Drawing.Font("Calibri", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelFormHeader.ForeColor = System.Drawing.Color.FromArgb(204, 0, 0);
            this.labelFormHeader.Image = eLibrary.Properties.Resources.library_ico_red;
            this.labelFormHeader.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelFormHeader.Location = new System.Drawing.Point(325, 11);
            this.labelFormHeader.Margin = new System.Windows.Forms.Padding(0);
            this.labelFormHeader.Name = "labelFormHeader";
            this.labelFormHeader.Size = new System.Drawing.Size(85, 30);
            this.labelFormHeader.TabIndex = 2;
            this.labelFormHeader.Text = "       Library";
            this.labelFormHeader.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Calibri", 6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.White;
            this.label3.Image = eLibrary.Properties.Resources.digidisk_logo;
            this.label3.Location = new System.Drawing.Point(11, 9);
            this.label3.Margin = new System.Windows.Forms.Padding(0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(146, 30);
            this.label3.TabIndex = 3;
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // buttonClose
            // 
            this.buttonClose.BackColor = System.Drawing.Color.Transparent;
            this.buttonClose.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonClose.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(24, 34, 48);
            this.buttonClose.FlatAppearance.BorderSize = 0;
            this.buttonClose.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Firebrick;
            this.buttonClose.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Crimson;
            this.buttonClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonClose.ForeColor = System.Drawing.Color.DarkGray;
            this.buttonClose.Location = new System.Drawing.Point(694, 0);
            this.buttonClose.Margin = new System.Windows.Forms.Padding(0);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(40, 49);
            this.buttonClose.TabIndex = 1;
            this.buttonClose.Text = "x";
            this.buttonClose.UseVisualStyleBackColor = false;
            this.buttonClose.Click += new System.EventHandler(this.OnButtonCloseClick);
            // 
            // buttonAddNew
            // 
            this.buttonAddNew.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAddNew.BackColor = System.Drawing.Color.Black;
            this.buttonAddNew.BackgroundImage = eLibrary.Properties.Resources.btn_addnew;
            this.buttonAddNew.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonAddNew.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonAddNew.FlatAppearance.BorderSize = 0;
            this.buttonAddNew.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(204, 0, 0);
            this.buttonAddNew.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(204, 0, 0);
            this.buttonAddNew.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonAddNew.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonAddNew.Location = new System.Drawing.Point(568, 15);
            this.buttonAddNew.Margin = new System.Windows.Forms.Padding(0);
            this.buttonAddNew.Name = "buttonAddNew";
            this.buttonAddNew.Padding = new System.Windows.Forms.Padding(15, 0, 0, 0);
            this.buttonAddNew.Size = new System.Drawing.Size(81, 20);
            this.buttonAddNew.TabIndex = 1;
            this.buttonAddNew.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonAddNew.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTip1.SetToolTip(this.buttonAddNew, "Add new disc to library.");
            this.buttonAddNew.UseVisualStyleBackColor = false;
            // 
            // titleBarbottomBorder
            // 
            this.titleBarbottomBorder.BackColor = System.Drawing.Color.FromArgb(21, 69, 93);
            this.titleBarbottomBorder.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.titleBarbottomBorder.Location = new System.Drawing.Point(0, 49);
            this.titleBarbottomBorder.Margin = new System.Windows.Forms.Padding(0);
            this.titleBarbottomBorder.Name = "titleBarbottomBorder";
            this.titleBarbottomBorder.Size = new System.Drawing.Size(734, 1);
            this.titleBarbottomBorder.TabIndex = 2;
            this.titleBarbottomBorder.Text = "label2";
            // 
            // AppForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(734, 511);
            this.Controls.Add(this.BaseFormLayout);
            this.Font = new System.Drawing.Font("Calibri", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.White;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(41, 452);
            this.Name = "AppForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "VelveDor 1.0";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AppForm_FormClosing);
            this.BaseFormLayout.ResumeLayout(false);
            this.panelDownloadInfo.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.UIScreensParentContainer.ResumeLayout(false);
            this.AboutScreen.ResumeLayout(false);
            this.AboutScreen.PerformLayout();
            this.tabControlAbout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.SettingsScreen.ResumeLayout(false);
            this.SettingsScreen.PerformLayout();
            this.TitleListScreen.ResumeLayout(false);
            this.TitleListScreen.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.MenuButtonContainer.ResumeLayout(false);
            this.panelTitleBar.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
    }
