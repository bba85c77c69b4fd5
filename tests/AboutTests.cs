/*
 * Exercises the About screen's feedback and update tabs against the title server that serves the
 * test catalog. The tests check both the server's answers and the messages shown once the server
 * is stopped. Each test reaches its panel through Tab and then reads the panel's status text with
 * Until, because the reply comes in after Click has returned.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace eLibrary.Tests
{
    public class AboutTests : ProgramTest
    {
        /// <summary>
        /// The About button is clicked first so that the tab control is showing, then the named
        /// page is selected. The page's first child is returned cast to T, and the cast throws if
        /// that child is not a T.
        /// </summary>
        private static T Tab<T>(AppForm app, string tabPage) where T : Control
        {
            Click(app, "btnShowAbout");
            Field<TabControl>(app, "tabControlAbout").SelectedTab = Field<TabPage>(app, tabPage);
            return (T)Field<TabPage>(app, tabPage).Controls[0];
        }

        [Fact]
        public void FeedbackIsSentToTheTitleServer()
        {
            FeedbackForm feedback = Tab<FeedbackForm>(new AppForm(), "tabPageFeedback");
            TextBox text = Field<TextBox>(feedback, "textBoxFeedback");

            text.Text = "Great discs & more? 100%";
            Click(feedback, "buttonSend");
            Until(() => Status(feedback) == "Thank you for your feedback.", "the thanks");
            // The sent text reaches feedback.txt in the catalog unchanged, with the ampersand,
            // question mark and percent sign intact and one newline after it. The box is emptied
            // once the thanks appears.
            Assert.Equal("Great discs & more? 100%" + System.Environment.NewLine, File.ReadAllText(Path.Combine(Catalog, "feedback.txt")));
            Assert.Equal("", text.Text);
        }

        [Fact]
        public void FeedbackRefusesEmptyTextAndReportsNoServer()
        {
            FeedbackForm feedback = Tab<FeedbackForm>(new AppForm(), "tabPageFeedback");
            List<string> refusals = new List<string>();

            Answer("Feedback", DialogResult.OK, refusals);
            Field<TextBox>(feedback, "textBoxFeedback").Text = "  ";
            Click(feedback, "buttonSend");
            Assert.Single(refusals);

            // Once the server is stopped, the same send ends in the no-response message and no
            // feedback.txt is written.
            Server.Stop();
            Field<TextBox>(feedback, "textBoxFeedback").Text = "Hello";
            Click(feedback, "buttonSend");
            Until(() => Status(feedback).StartsWith("No response was recieved."), "the error");
            Assert.False(File.Exists(Path.Combine(Catalog, "feedback.txt")));
        }

        [Fact]
        public void CheckForUpdatesSaysCurrentOrNamesTheNewerVersion()
        {
            UpdatePanel updates = Tab<UpdatePanel>(new AppForm(), "tabPageUpdates");

            // version.txt holds the server's version. With its trailing newline it still matches
            // 1.1.2, the version the app reports as its own.
            File.WriteAllText(Path.Combine(Catalog, "version.txt"), "1.1.2\n");
            Click(updates, "buttonCheck");
            Until(() => Status(updates) == "This version (1.1.2) is up to date.", "the answer");

            File.WriteAllText(Path.Combine(Catalog, "version.txt"), "1.2.0");
            Click(updates, "buttonCheck");
            Until(() => Status(updates) == "A newer version (1.2.0) is available.", "the answer");

            Server.Stop();
            Click(updates, "buttonCheck");
            Until(() => Status(updates).StartsWith("No response was recieved."), "the error");
        }
    }
}
