/*
 * Checks the Launch, Mount, Explore and Delete buttons on titles already saved in the cache.
 * SavedTitle creates a cache folder and a stored row for each title. Executable writes a runnable
 * file that leaves a marker file behind when it runs. Each test clicks a button on the item found
 * by its ID, then looks for the marker, the recorded drive mapping, a DriveUtils event or a
 * captured error box. A title whose root directory climbs out of the cache shows that neither
 * launch nor mount runs a file outside it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using eLibrary.Classes;
using LTR.IO;
using Xunit;

namespace eLibrary.Tests
{
    public class DiscActionTests : ProgramTest
    {
        /// <summary>
        /// Single throws if no item, or more than one item, carries the ID, so each test keeps its
        /// IDs distinct.
        /// </summary>
        private static TitleListItem Item(AppForm app, string titleId)
        {
            return Items(app).Single(i => i.TitleId == titleId);
        }

        [Fact]
        public void LaunchStartsAnExeOrTheStartFileOfTheMountedImage()
        {
            string exeDir = SavedTitle("EXE1", "EXE1", "app.exe");
            Executable(Path.Combine(exeDir, "app.exe"), "app-ran");
            string isoDir = SavedTitle("ISO1", "ISO1", "disc.iso");
            File.WriteAllText(Path.Combine(isoDir, "disc.iso"), "image");
            Executable(Path.Combine(isoDir, "start.exe"), "start-ran");
            string ddbDir = SavedTitle("DDB1", "DDB1", "disc.ddb");
            File.WriteAllText(Path.Combine(ddbDir, "disc.ddb"), "image");
            Executable(Path.Combine(ddbDir, "start.exe"), "ddb-ran");
            AppForm app = new AppForm();

            // An .exe launch file is run directly. For .iso and .ddb files the image is mounted
            // and the start.exe beside it is run, and each leaves its own marker. The window stays
            // in its normal state after each launch.
            Click(Item(app, "EXE1"), "buttonLaunch");
            Assert.True(File.Exists(Path.Combine(exeDir, "app-ran")));
            Click(Item(app, "ISO1"), "buttonLaunch");
            Assert.True(File.Exists(Path.Combine(isoDir, "start-ran")));
            Click(Item(app, "DDB1"), "buttonLaunch");
            Assert.True(File.Exists(Path.Combine(ddbDir, "ddb-ran")));
            Assert.Equal(FormWindowState.Normal, app.WindowState);
        }

        [Fact]
        public void LaunchReportsAMissingFileAndRefusesPathsOutsideTheCache()
        {
            SavedTitle("GONE", "GONE", "app.exe");
            // A rootDir of .. would put the launch file in the cache's parent folder. A runnable
            // outside.exe is planted there, so any launch of it would leave its marker.
            SavedTitle("OUT1", "..", "outside.exe");
            string outside = Path.Combine(AppConfig.CacheDirectory, "..", "outside.exe");
            Executable(outside, "outside-ran");
            AppForm app = new AppForm();
            List<string> errors = new List<string>();

            Answer("Start Error", DialogResult.OK, errors);
            Click(Item(app, "GONE"), "buttonLaunch");
            Assert.Equal(new[] { "Error: Could not start the file. The system cannot find the file specified." }, errors);

            // Neither launching nor mounting this title runs the outside file, and no drive
            // mapping is recorded.
            Click(Item(app, "OUT1"), "buttonLaunch");
            Click(Item(app, "OUT1"), "buttonMount");
            Assert.False(File.Exists(Path.Combine(AppConfig.CacheDirectory, "..", "outside-ran")));
            Assert.Null(Field<DriveLetterMapping>(app, "_lastUsedDriveMapping"));
        }

        [Fact]
        public void MountOnlyMountsAndExploreHandsTheMountedFolderOn()
        {
            string dir = SavedTitle("ISO2", "ISO2", "disc.iso");
            File.WriteAllText(Path.Combine(dir, "disc.iso"), "image");
            List<DriveUtilsEventArgs> events = new List<DriveUtilsEventArgs>();
            DriveUtils.OnDriveUtilsEvent += (sender, e) => events.Add(e);
            AppForm app = new AppForm();

            // Mount raises exactly one MOUNT_SUCCESS event and records a mapping whose mount point
            // is the title's full cache path.
            Click(Item(app, "ISO2"), "buttonMount");
            Assert.Equal(DriveUtils.DriveUtilsEventCode.MOUNT_SUCCESS, events.Single().eventCode);
            Assert.Equal(Path.GetFullPath(dir), Field<DriveLetterMapping>(app, "_lastUsedDriveMapping").MountPoint);

            // stubs/explorer hands the folder to xdg-open, here one that writes down its argument.
            string bin = Path.Combine(Catalog, "..", "bin");
            Directory.CreateDirectory(bin);
            Executable(Path.Combine(bin, "xdg-open"), "opened");
            string path = Environment.GetEnvironmentVariable("PATH");
            // The stubs folder is four levels above the test binary folder. bin is placed ahead of
            // it on PATH so that the recording xdg-open is found first.
            string stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "stubs"));
            List<string> errors = new List<string>();
            try
            {
                Environment.SetEnvironmentVariable("PATH", bin + ":" + stubs + ":" + path);
                Click(Item(app, "ISO2"), "buttonExplore");
                // Explore adds one more DriveUtils event and then passes on the mounted folder's
                // full path.
                Assert.Equal(2, events.Count);
                Assert.Equal(Path.GetFullPath(dir), File.ReadAllText(Path.Combine(bin, "opened")).Trim());
                Assert.Equal(FormWindowState.Normal, app.WindowState);

                // With the original PATH restored, the explorer stubs are gone and Explore ends in
                // a single Start Error box.
                Environment.SetEnvironmentVariable("PATH", path);
                Answer("Start Error", DialogResult.OK, errors);
                Click(Item(app, "ISO2"), "buttonExplore");
                Assert.Single(errors);
            }
            finally
            {
                // PATH is shared by the whole process, so it is restored even when an assertion
                // fails, and later tests never see the stub folders.
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }

        [Fact]
        public void MountErrorShowsTheMountErrorBox()
        {
            SavedTitle("ISO3", "ISO3", "removed.iso");
            AppForm app = new AppForm();
            List<string> errors = new List<string>();

            Answer("Mount Error", DialogResult.OK, errors);
            // ISO3's image is never written, so Explore fails at its mount step and shows a Mount
            // Error box that names the file.
            Click(Item(app, "ISO3"), "buttonExplore");
            Assert.StartsWith("Error: ", errors.Single());
            Assert.Contains("removed.iso", errors.Single());
        }

        [Fact]
        public void DeleteRemovesTheFolderTheRowAndTheItemOnceConfirmed()
        {
            string dir = SavedTitle("DEL1", "DEL1", "disc.iso");
            File.WriteAllText(Path.Combine(dir, "disc.iso"), "image");
            CatalogTitle("DEL2", "Not yet downloaded", "game.iso", "game.iso");
            AppForm app = new AppForm();
            AddNew("DEL2");
            Click(app, "buttonAddNew");
            Until(() => Items(app).Count == 2, "the new item");
            List<string> asked = new List<string>();

            // DEL2 was added through the dialog and so also has a downloads row. Answering No
            // keeps DEL1's files and both items.
            Answer("Confirm Delete", DialogResult.No, asked);
            Click(Item(app, "DEL1"), "buttonDelete");
            Assert.True(File.Exists(Path.Combine(dir, "disc.iso")));
            Assert.Equal(2, Items(app).Count);

            Answer("Confirm Delete", DialogResult.Yes, asked);
            Click(Item(app, "DEL1"), "buttonDelete");
            // The confirmation names the title's display name, which SavedTitle makes from "Title"
            // and the ID.
            Assert.Equal("Are you sure you want to delete 'Title DEL1'?", asked[1]);
            Assert.False(Directory.Exists(dir));
            Assert.Equal(new[] { "DEL2" }, Items(app).Select(i => i.TitleId));
            Assert.False(NoDataShown(app));

            Answer("Confirm Delete", DialogResult.Yes, asked);
            Click(Item(app, "DEL2"), "buttonDelete");
            Assert.Empty(Items(app));
            // Removing the last item brings back the no-discs label and leaves both the titles and
            // the downloads tables empty.
            Assert.True(NoDataShown(app));
            Assert.Equal(0, TitleDataTable.getInstance("ttitles", AppConfig.DataDirectory).Rows.Count);
            Assert.Equal(0, DownloadsDataTable.getInstance("tdownloads", AppConfig.DataDirectory).Rows.Count);
        }
    }
}
