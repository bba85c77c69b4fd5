/*
 * Covers adding a title by its ID through the add dialog. AddNew queues the dialog's input before
 * the buttonAddNew click. The server lookup then either adds a list item and a saved row, or shows
 * the server's reason in an error box. Stopping the server covers the no-response path, and a
 * blank ID and a Cancel cover the refusals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using eLibrary.Classes;
using Xunit;

namespace eLibrary.Tests
{
    public class AddDiscTests : ProgramTest
    {
        [Fact]
        public void AddNewSavesTheTitleByItsId()
        {
            CatalogTitle("SQ2024", "Space Quest", "game.iso", "game.iso", "start.exe");
            AppForm app = new AppForm();

            // The entered "sq-20 24" is saved as SQ2024, so the dash and space are dropped and the
            // letters upper-cased before the lookup. The unknown-ID test shows the same, with
            // nope-1 reported as NOPE1.
            AddNew("sq-20 24");
            Click(app, "buttonAddNew");
            Until(() => Items(app).Count == 1, "the new item");

            TitleListItem item = Items(app)[0];
            Assert.Equal("Space Quest", item.TitleName);
            Assert.Equal(TitleListItem.TitleListItemType.DOWNLOAD, item.ItemType);
            Assert.False(NoDataShown(app));
            System.Data.DataRow row = TitleDataTable.getInstance("ttitles", AppConfig.DataDirectory).get(0);
            Assert.Equal("SQ2024", row["titleId"]);
            Assert.Equal("SQ2024", row["rootDir"]);
            Assert.Equal("game.iso", row["launchFile"]);
            Assert.Equal("1 MB", row["size"]);
            // The publisher cell is the catalog publisher, a newline, and today's date as
            // dd/MM/yyyy. The new row's state 0 matches the DOWNLOAD item type, and the dialog's
            // ID is cleared once the title is added.
            Assert.Equal("Garnet Games.\nDate added: " + DateTime.Now.ToString("dd/MM/yyyy"), row["publisher"]);
            Assert.Equal((short)0, row["state"]);
            Assert.Equal("", FormAddDownload.Instance.DownloadId);
        }

        [Fact]
        public void UnknownIdShowsTheServersReasonAndNoServerShowsNoResponse()
        {
            AppForm app = new AppForm();
            List<string> errors = new List<string>();

            AddNew("nope-1");
            Answer("Error", DialogResult.OK, errors);
            Click(app, "buttonAddNew");
            Until(() => errors.Count == 1, "the error box");
            Assert.Equal("Unknown title ID NOPE1.", errors[0]);

            Server.Stop();
            AddNew("SQ2024");
            Answer("Error", DialogResult.OK, errors);
            Click(app, "buttonAddNew");
            Until(() => errors.Count == 2, "the error box");
            Assert.StartsWith("No response was recieved.", errors[1]);
            Assert.Empty(Items(app));
            Assert.Equal(0, TitleDataTable.getInstance("ttitles", AppConfig.DataDirectory).Rows.Count);
        }

        [Fact]
        public void DialogRefusesAnEmptyIdAndCancelAddsNothing()
        {
            AppForm app = new AppForm();
            List<string> refusals = new List<string>();

            AddNew("  ");
            Answer("Add new", DialogResult.OK, refusals);
            // One click uses both queued answers. The blank ID is refused with a single box and
            // the dialog comes back, then Cancel closes it with no result, no download panel and
            // no item.
            AddNew("", "buttonCancel");
            Click(app, "buttonAddNew");

            Assert.Single(refusals);
            AssertAllDialogsAnswered();
            Assert.NotEqual(FormAddDownload.ACTION_OK, FormAddDownload.Instance.Result);
            Assert.False(Field<Panel>(app, "panelDownloadInfo").Visible);
            Assert.Empty(Items(app));
        }
    }
}
