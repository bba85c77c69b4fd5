/*
 * Sends the trimmed feedback text as the message parameter of a single download request and
 * reports the outcome in a status label. Send stays disabled from the click until the request
 * completes or fails, so one pending request can't be joined by another from the button. The text
 * box is cleared only on success, so a failed message stays in place to be sent again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace eLibrary
{
    /// <summary>
    /// The About screen's Feedback tab: sends the text written to the title server.
    /// </summary>
    public class FeedbackForm : UserControl
    {
        private TextBox textBoxFeedback;
        private Button buttonSend;
        private Label labelStatus;

        public FeedbackForm()
        {
            InitializeComponent();
        }

        private void OnButtonSendClick(object sender, EventArgs e)
        {
            string text = textBoxFeedback.Text.Trim();
            // Text made only of whitespace counts as empty, and nothing is sent.
            if (text.Length == 0)
            {
                MessageBox.Show("Please write your feedback first.", "Feedback", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            buttonSend.Enabled = false;
            labelStatus.Text = "Sending...";
            // EscapeDataString percent-encodes the text so that characters such as & or = in it
            // can't split the query string; for example, "a&b" is sent as a%26b.
            Download send = new Download("http://www.beldebex.example/infinity/feedback.php?message=" + Uri.EscapeDataString(text));
            send.ShowStateChangesOn(this, ShowResult);
            send.Start();
        }

        /// <summary>
        /// Only Complete and Error change the form; every other state leaves the button disabled
        /// and the status text as it is.
        /// </summary>
        private void ShowResult(Download download, Download.State state)
        {
            switch (state)
            {
                case Download.State.Complete:
                    textBoxFeedback.Clear();
                    labelStatus.Text = "Thank you for your feedback.";
                    buttonSend.Enabled = true;
                    break;
                case Download.State.Error:
                    labelStatus.Text = download.MessageText;
                    buttonSend.Enabled = true;
                    break;
            }
        }

        private void InitializeComponent()
        {
            this.textBoxFeedback = new TextBox();
            this.buttonSend = new Button();
            this.labelStatus = new Label();
            this.SuspendLayout();
            // 
            // textBoxFeedback
            // 
            this.textBoxFeedback.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxFeedback.Location = new Point(4, 4);
            this.textBoxFeedback.Multiline = true;
            this.textBoxFeedback.Name = "textBoxFeedback";
            this.textBoxFeedback.Size = new Size(315, 56);
            // 
            // buttonSend
            // 
            this.buttonSend.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonSend.Location = new Point(254, 64);
            this.buttonSend.Name = "buttonSend";
            this.buttonSend.Size = new Size(65, 25);
            this.buttonSend.Text = "Send";
            this.buttonSend.Click += new EventHandler(this.OnButtonSendClick);
            // 
            // labelStatus
            // 
            this.labelStatus.ForeColor = Color.SlateGray;
            this.labelStatus.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.labelStatus.Location = new Point(4, 64);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new Size(246, 28);
            // 
            // FeedbackForm
            // 
            this.BackColor = Color.White;
            this.Controls.Add(this.textBoxFeedback);
            this.Controls.Add(this.buttonSend);
            this.Controls.Add(this.labelStatus);
            this.Dock = DockStyle.Fill;
            this.Name = "FeedbackForm";
            this.Size = new Size(323, 94);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
