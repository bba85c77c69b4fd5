using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using eLibrary.Classes;
using LTR.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace eLibrary.Tests
{
    /// <summary>
    /// Runs the program's windows on the test's thread as the program runs them (a WinForms
    /// synchronisation context, messages pumped), with its own data folders and a title server
    /// replacement on a catalog folder of its own. Modal boxes are answered by queued handlers.
    /// </summary>
    public abstract class ProgramTest : IDisposable
    {
        protected readonly string Catalog;
        protected readonly TitleServer.TitleServer Server;
        private readonly string root;
        private readonly Queue<KeyValuePair<Func<Form, bool>, Action<Form>>> dialogs = new Queue<KeyValuePair<Func<Form, bool>, Action<Form>>>();
        private readonly System.Windows.Forms.Timer dialogTimer = new System.Windows.Forms.Timer();
        private readonly Stopwatch unanswered = new Stopwatch();

        protected ProgramTest()
        {
            root = Path.Combine(Path.GetTempPath(), "elibrary-test-" + Guid.NewGuid().ToString("N"));
            Catalog = Path.Combine(root, "catalog");
            Directory.CreateDirectory(Catalog);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(root, "config"));
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            Server = new TitleServer.TitleServer(0, Catalog);
            Server.Start();
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + Server.Port);
            dialogTimer.Interval = 50;
            dialogTimer.Tick += AnswerDialog;
            dialogTimer.Start();
        }

        public void Dispose()
        {
            dialogTimer.Dispose();
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList()) form.Dispose();
            FormAddDownload.Instance.Dispose();
            typeof(DriveUtils).GetField("OnDriveUtilsEvent", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            Server.Stop();
            Directory.Delete(root, true);
        }

        /// <summary>
        /// The next modal box shown that matches is answered by answer, which runs outside the
        /// timer's tick so that a box it opens is answered in turn.
        /// </summary>
        protected void OnDialog(Func<Form, bool> match, Action<Form> answer)
        {
            dialogs.Enqueue(new KeyValuePair<Func<Form, bool>, Action<Form>>(match, answer));
        }

        private void AnswerDialog(object sender, EventArgs e)
        {
            Form box = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal);
            if (box == null) unanswered.Reset();
            else if (dialogs.Count > 0 && dialogs.Peek().Key(box)) box.BeginInvoke(dialogs.Dequeue().Value, box);
            else if (!unanswered.IsRunning) unanswered.Restart();
            // A box that no handler waits for is closed, so that the test fails instead of hanging.
            else if (unanswered.ElapsedMilliseconds > 15000) box.DialogResult = DialogResult.Cancel;
        }

        protected static string MessageText(Form box)
        {
            FieldInfo text = box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            return text == null ? null : (string)text.GetValue(box);
        }

        /// <summary>Answers the next message box with this caption, keeping its text.</summary>
        protected void Answer(string caption, DialogResult result, List<string> texts)
        {
            OnDialog(box => box.Text == caption && MessageText(box) != null, box =>
            {
                texts.Add(MessageText(box));
                box.DialogResult = result;
            });
        }

        /// <summary>Answers the next Add new dialog: types id, then presses the button.</summary>
        protected void AddNew(string id, string button = "buttonOk")
        {
            OnDialog(box => box is FormAddDownload, box =>
            {
                box.Controls["textBoxId"].Text = id;
                ((Button)box.Controls[button]).PerformClick();
            });
        }

        protected void AssertAllDialogsAnswered()
        {
            Assert.Empty(dialogs);
        }

        protected static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        protected static void Click(object owner, string button)
        {
            Field<Button>(owner, button).PerformClick();
        }

        protected static void Until(Func<bool> done, string what)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(watch.ElapsedMilliseconds < 20000, "timed out waiting for " + what);
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        protected static List<TitleListItem> Items(AppForm app)
        {
            return Field<Panel>(app, "TitleListScreen").Controls.OfType<TitleListItem>().ToList();
        }

        protected static bool NoDataShown(AppForm app)
        {
            return Field<Label>(app, "labelNoData").Visible;
        }

        protected static string Status(Control owner)
        {
            return Field<Label>(owner, "labelStatus").Text;
        }

        /// <summary>A title of the catalog: a folder named by its ID with its files and title.txt.</summary>
        protected void CatalogTitle(string id, string name, string launchFile, params string[] files)
        {
            string folder = Path.Combine(Catalog, id);
            Directory.CreateDirectory(folder);
            File.WriteAllLines(Path.Combine(folder, "title.txt"), new[] { name, "Garnet Games", launchFile });
            foreach (string file in files)
                File.WriteAllBytes(Path.Combine(folder, file), Enumerable.Range(0, 700000).Select(i => (byte)(i * 7 + file.Length)).ToArray());
        }

        /// <summary>A downloaded title as the program keeps it: its row and its content folder.</summary>
        protected static string SavedTitle(string titleId, string rootDir, string launchFile)
        {
            TitleDataTable titles = TitleDataTable.getInstance("ttitles", AppConfig.DataDirectory);
            System.Data.DataRow row = titles.NewRow();
            row["titleName"] = "Title " + titleId;
            row["state"] = TitleListItem.TitleListItemType.DOWNLOADED;
            row["publisher"] = "Garnet Games";
            row["size"] = "1 MB";
            row["titleId"] = titleId;
            row["rootDir"] = rootDir;
            row["launchFile"] = launchFile;
            titles.add(row);
            titles.flush();
            string folder = Path.Combine(AppConfig.CacheDirectory, rootDir);
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>An executable that writes its first argument into a marker file beside itself when it runs.</summary>
        protected static void Executable(string path, string marker)
        {
            File.WriteAllText(path, "#!/bin/sh\necho \"$1\" > \"$(dirname \"$0\")/" + marker + "\"\n");
            Process.Start("chmod", "+x \"" + path + "\"").WaitForExit();
        }
    }
}
