/*
 * Fetches the latest version string with one download request and compares it with this assembly's
 * version. The button stays disabled until the request completes or fails. A reply that doesn't
 * parse as a Version gets its own message instead of a comparison.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace eLibrary
{
    /// <summary>
    /// The About screen's Updates tab: asks the title server for the latest version and tells
    /// whether this one is current.
    /// </summary>
    public class UpdatePanel : UserControl
    {
        private Button buttonCheck;
        private Label labelStatus;

        public UpdatePanel()
        {
            InitializeComponent();
        }

        private void OnButtonCheckClick(object sender, EventArgs e)
        {
            buttonCheck.Enabled = false;
            labelStatus.Text = "Checking for updates...";
            Download check = new Download("http://www.beldebex.example/infinity/version.php");
            check.ShowStateChangesOn(this, ShowResult);
            check.Start();
        }

        /// <summary>
        /// Runs on every state change, and only Complete and Error touch the panel. The code reads
        /// MessageText as the reply body on Complete and as the error text on Error.
        /// </summary>
        private void ShowResult(Download download, Download.State state)
        {
            Version current = Assembly.GetExecutingAssembly().GetName().Version;
            Version latest;
            switch (state)
            {
                case Download.State.Complete:
                    buttonCheck.Enabled = true;
                    if (!Version.TryParse(download.MessageText.Trim(), out latest))
                        labelStatus.Text = "The latest version could not be read.";
                    else if (latest > current)
                        labelStatus.Text = "A newer version (" + latest + ") is available.";
                    else
                        labelStatus.Text = "This version (" + current.ToString(3) + ") is up to date.";
                    break;
                case Download.State.Error:
                    buttonCheck.Enabled = true;
                    labelStatus.Text = download.MessageText;
                    break;
            }
        }

        private void InitializeComponent()
        {
            this.buttonCheck = new Button();
            this.labelStatus = new Label();
            this.SuspendLayout();
            // 
            // buttonCheck
            // 
            this.buttonCheck.Image = Properties.Resources.chk_updates;
            this.buttonCheck.Location = new Point(4, 8);
            this.buttonCheck.Name = "buttonCheck";
            this.buttonCheck.Size = new Size(150, 30);
            this.buttonCheck.Text = "Check for updates";
            this.buttonCheck.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.buttonCheck.Click += new EventHandler(this.OnButtonCheckClick);
            // 
            // labelStatus
            // 
            this.labelStatus.ForeColor = Color.SlateGray;
            this.labelStatus.Location = new Point(4, 46);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new Size(315, 44);
            // 
            // UpdatePanel
            // 
            this.BackColor = Color.White;
            this.Controls.Add(this.buttonCheck);
            this.Controls.Add(this.labelStatus);
            this.Dock = DockStyle.Fill;
            this.Name = "UpdatePanel";
            this.Size = new Size(323, 94);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
