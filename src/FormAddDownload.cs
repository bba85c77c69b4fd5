/*
 * Provides one reusable modal dialog that collects a disc ID. Instance builds a new form only when
 * none exists or the last one was disposed. A form closed after Show is disposed and rebuilt,
 * while one closed after ShowDialog is kept with its old text and Result until Reset runs. Callers
 * read Result and DownloadId after the dialog closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace eLibrary
{
    /// <summary>
    /// The dialog that asks for the ID of a title to add. One instance serves every use: Result
    /// tells how it was closed and Reset clears it for the next use.
    /// </summary>
    public class FormAddDownload : Form
    {
        public const int ACTION_CANCEL = 0;
        public const int ACTION_OK = 1;

        private static FormAddDownload _instance;

        private Label labelId;
        private TextBox textBoxId;
        private Button buttonOk;
        private Button buttonCancel;

        public static FormAddDownload Instance
        {
            get
            {
                if (_instance == null || _instance.IsDisposed)
                    _instance = new FormAddDownload();
                return _instance;
            }
        }

        public int Result { get; private set; }

        public string DownloadId
        {
            get { return this.textBoxId.Text; }
        }

        private FormAddDownload()
        {
            InitializeComponent();
            Reset();
        }

        public void Reset()
        {
            this.textBoxId.Text = String.Empty;
            // Result starts as cancel so that closing with the title bar's close box, which runs
            // neither button handler, reads as a cancel.
            this.Result = ACTION_CANCEL;
        }

        private void OnButtonOkClick(object sender, EventArgs e)
        {
            // Only this check trims; DownloadId still returns the text as typed, surrounding
            // spaces included.
            if (this.textBoxId.Text.Trim().Length == 0)
            {
                MessageBox.Show("Please enter the ID of the disc.", "Add new", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            this.Result = ACTION_OK;
            this.Close();
        }

        private void OnButtonCancelClick(object sender, EventArgs e)
        {
            this.Result = ACTION_CANCEL;
            this.Close();
        }

        private void InitializeComponent()
        {
            this.labelId = new Label();
            this.textBoxId = new TextBox();
            this.buttonOk = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            // 
            // labelId
            // 
            this.labelId.AutoSize = true;
            this.labelId.Location = new Point(12, 15);
            this.labelId.Name = "labelId";
            this.labelId.Text = "Disc ID:";
            // 
            // textBoxId
            // 
            this.textBoxId.Location = new Point(12, 38);
            this.textBoxId.Name = "textBoxId";
            this.textBoxId.Size = new Size(296, 23);
            // 
            // buttonOk
            // 
            this.buttonOk.Location = new Point(152, 75);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new Size(75, 25);
            this.buttonOk.Text = "OK";
            this.buttonOk.Click += new EventHandler(this.OnButtonOkClick);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new Point(233, 75);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 25);
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new EventHandler(this.OnButtonCancelClick);
            // 
            // FormAddDownload
            // 
            this.AcceptButton = this.buttonOk;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(320, 112);
            this.Controls.Add(this.labelId);
            this.Controls.Add(this.textBoxId);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.Font = new Font("Calibri", 10F);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAddDownload";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Add new disc";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
