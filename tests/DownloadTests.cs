/*
 * Runs whole downloads from the title server into the cache and compares the result file by file.
 * AddTitle adds a title through the dialog, which also creates its downloads row. The item's
 * download button then fetches every catalog file except title.txt. On success the item and its
 * saved state become DOWNLOADED and the downloads row is removed. Further tests cover pausing and
 * restarting, restarting after the window is reopened, and failures that leave a retry.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using eLibrary.Classes;
using Xunit;

namespace eLibrary.Tests
{
    public class DownloadTests : ProgramTest
    {
        private TitleListItem AddTitle(AppForm app, string id)
        {
            AddNew(id);
            Click(app, "buttonAddNew");
            // The item appears only after the server has answered, so the test waits on Any before
            // taking Single.
            Until(() => Items(app).Any(i => i.TitleId == id), "the new item");
            return Items(app).Single(i => i.TitleId == id);
        }

        private void AssertSameFiles(string id)
        {
            // title.txt is left out because the cache never receives it. Both name lists are
            // sorted before they are compared, and then each file's bytes are checked.
            string[] expected = Directory.GetFiles(Path.Combine(Catalog, id)).Select(Path.GetFileName).Where(f => f != "title.txt").OrderBy(f => f).ToArray();
            string cache = Path.Combine(AppConfig.CacheDirectory, id);
            Assert.Equal(expected, Directory.GetFiles(cache).Select(Path.GetFileName).OrderBy(f => f));
            foreach (string file in expected)
                Assert.Equal(File.ReadAllBytes(Path.Combine(Catalog, id, file)), File.ReadAllBytes(Path.Combine(cache, file)));
        }

        private static TitleListItem.TitleListItemType SavedState(string id)
        {
            TitleDataTable titles = TitleDataTable.getInstance("ttitles", AppConfig.DataDirectory);
            // The state cell holds a short, so it is unboxed as short before the cast to the enum.
            // Single throws if the ID is missing or repeated.
            return (TitleListItem.TitleListItemType)(short)titles.Rows.Cast<System.Data.DataRow>().Single(r => (string)r["titleId"] == id)["state"];
        }

        private static int DownloadRows()
        {
            return DownloadsDataTable.getInstance("tdownloads", AppConfig.DataDirectory).Rows.Count;
        }

        [Fact]
        public void DownloadFetchesEveryFileAndTheTitleBecomesPlayable()
        {
            CatalogTitle("DL1", "Two Files", "game.iso", "game.iso", "start.exe", "thumb.jpg");
            AppForm app = new AppForm();
            TitleListItem item = AddTitle(app, "DL1");
            Assert.Equal(1, DownloadRows());

            Click(item, "buttonDownload");
            Until(() => item.ItemType == TitleListItem.TitleListItemType.DOWNLOADED, "the download");

            AssertSameFiles("DL1");
            // A finished download leaves the bar at 100 and swaps the Download button for Launch.
            Assert.Equal(100, Field<ProgressBar>(item, "progressBarDownload").Value);
            Assert.Equal(TitleListItem.TitleListItemType.DOWNLOADED, SavedState("DL1"));
            Assert.Equal(0, DownloadRows());
            Assert.True(Field<Button>(item, "buttonLaunch").Visible);
            Assert.False(Field<Button>(item, "buttonDownload").Visible);
            app.Dispose();

            // A fresh window reads the DOWNLOADED state back from the saved table.
            Assert.Equal(TitleListItem.TitleListItemType.DOWNLOADED, Items(new AppForm()).Single().ItemType);
        }

        [Fact]
        public void PausedDownloadStartsAgain()
        {
            CatalogTitle("DL2", "Paused", "game.iso");
            // Large enough to be still coming when the pause lands, so the server sees the client go.
            byte[] image = new byte[100 << 20];
            for (int i = 0; i < image.Length; i++) image[i] = (byte)(i * 7);
            File.WriteAllBytes(Path.Combine(Catalog, "DL2", "game.iso"), image);
            // The title server started as its users start it, so that a failure on one of its threads ends it.
            Process server = Process.Start(new ProcessStartInfo(typeof(TitleServer.TitleServer).Assembly.Location, "0 \"" + Catalog + "\"")
                { UseShellExecute = false, RedirectStandardOutput = true });
            // The piece at index 3 of the server's first output line, split on spaces and commas,
            // becomes the default proxy address, so the app's requests go to this server process.
            WebRequest.DefaultWebProxy = new WebProxy("http://" + server.StandardOutput.ReadLine().Split(' ', ',')[3]);
            try
            {
                AppForm app = new AppForm();
                TitleListItem item = AddTitle(app, "DL2");

                // Pauses at the first progress above 0, by a click queued behind it while the file is still coming.
                bool pauseQueued = false;
                Field<Label>(item, "labelStatus").TextChanged += (sender, e) =>
                {
                    // The flag limits the handler to one queued click. BeginInvoke holds that
                    // click back until the status update in progress has returned.
                    if (pauseQueued || Field<ProgressBar>(item, "progressBarDownload").Value == 0) return;
                    pauseQueued = true;
                    item.BeginInvoke((MethodInvoker)(() => Click(item, "buttonDownload")));
                };
                Click(item, "buttonDownload");
                Until(() => Status(item) == "Paused", "the pause");
                // These DoEvents calls let the messages still queued from the pause run before the
                // file is polled.
                for (int i = 0; i < 20; i++) Application.DoEvents();
                // The paused transfer lets its file go on a thread of its own; Start comes once it has.
                Until(() => { try { File.Open(Path.Combine(AppConfig.CacheDirectory, "DL2", "game.iso"), FileMode.Open, FileAccess.Write).Dispose(); return true; } catch (IOException) { return false; } }, "the file");
                Assert.Equal(TitleListItem.TitleListItemType.DOWNLOAD, item.ItemType);

                Click(item, "buttonDownload");
                Until(() => item.ItemType == TitleListItem.TitleListItemType.DOWNLOADED, "the download");
                AssertSameFiles("DL2");
                // The server process is still running, so the client leaving in the middle of a
                // transfer did not end it.
                Assert.False(server.HasExited);
            }
            finally
            {
                // The server is a separate process, so it is killed here even when an assertion
                // fails.
                if (!server.HasExited) server.Kill();
            }
        }

        [Fact]
        public void UnfinishedDownloadStartsAfterARestart()
        {
            CatalogTitle("DL3", "Later", "game.iso", "game.iso");
            // Closing the first window leaves the title saved with its downloads row and nothing
            // fetched, and the second window starts the download from there.
            AddTitle(new AppForm(), "DL3").FindForm().Dispose();

            AppForm app = new AppForm();
            TitleListItem item = Items(app).Single();
            Click(item, "buttonDownload");
            Until(() => item.ItemType == TitleListItem.TitleListItemType.DOWNLOADED, "the download");
            AssertSameFiles("DL3");
            Assert.Equal(TitleListItem.TitleListItemType.DOWNLOADED, SavedState("DL3"));
        }

        [Fact]
        public void FileMissingOnTheServerShowsItsErrorAndCanBeRetried()
        {
            CatalogTitle("DL4", "Broken", "game.iso", "a.bin", "game.iso");
            AppForm app = new AppForm();
            TitleListItem item = AddTitle(app, "DL4");
            // With game.iso moved out of its folder the server answers Not Found. The item stays
            // downloadable and keeps its downloads row.
            File.Move(Path.Combine(Catalog, "DL4", "game.iso"), Path.Combine(Catalog, "game.iso"));

            Click(item, "buttonDownload");
            Until(() => Status(item) == "Not Found.", "the error");
            Assert.Equal(TitleListItem.TitleListItemType.DOWNLOAD, item.ItemType);
            Assert.Equal(1, DownloadRows());

            File.Move(Path.Combine(Catalog, "game.iso"), Path.Combine(Catalog, "DL4", "game.iso"));
            // A file that can't be written, as one still held by a paused transfer, fails the download too.
            using (File.Open(Path.Combine(AppConfig.CacheDirectory, "DL4", "game.iso"), FileMode.Create, FileAccess.Write, FileShare.Read))
            {
                Click(item, "buttonDownload");
                Until(() => Field<Button>(item, "buttonDownload").Text == "Retry", "the error");
                Assert.Equal(TitleListItem.TitleListItemType.DOWNLOAD, item.ItemType);
            }
            // Once the file is released and back in place, the retry completes.
            Click(item, "buttonDownload");
            Until(() => item.ItemType == TitleListItem.TitleListItemType.DOWNLOADED, "the download");
        }
    }
}
