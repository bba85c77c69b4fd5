/*
 * Checks the main window itself. It covers which titles are listed at start, how the menu buttons
 * bring their screens forward, how a drag on the title bar moves the window, and that closing the
 * window releases a mounted drive. Private controls are reached by name through Field, and
 * protected mouse handlers are called through Raise.
 */
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using eLibrary.Classes;
using LTR.IO;
using Xunit;

namespace eLibrary.Tests
{
    public class WindowTests : ProgramTest
    {
        [Fact]
        public void StartListsTheSavedTitlesOrTheNoDiscsLabel()
        {
            AppForm empty = new AppForm();
            Assert.Empty(Items(empty));
            Assert.True(NoDataShown(empty));
            empty.Dispose();

            SavedTitle("AAA1", "AAA1", "a.iso");
            SavedTitle("BBB2", "BBB2", "b.exe");
            // A row kept with no state is listed as a title still to download.
            TitleDataTable titles = TitleDataTable.getInstance("ttitles", AppConfig.DataDirectory);
            // Rows[1] is BBB2, the second title saved. Clearing its state and flushing means the
            // new window reads a null state, which it lists as DOWNLOAD.
            titles.Rows[1]["state"] = System.DBNull.Value;
            titles.flush();
            AppForm app = new AppForm();

            Assert.True(app.Visible);
            Assert.Equal(FormBorderStyle.None, app.FormBorderStyle);
            // Names are sorted before the comparison, so only the set of titles is checked and not
            // the list order.
            Assert.Equal(new[] { "Title AAA1", "Title BBB2" }, Items(app).Select(i => i.TitleName).OrderBy(n => n));
            Assert.Equal(new[] { TitleListItem.TitleListItemType.DOWNLOADED, TitleListItem.TitleListItemType.DOWNLOAD },
                Items(app).OrderBy(i => i.TitleName).Select(i => i.ItemType).ToArray());
            Assert.False(NoDataShown(app));
        }

        [Fact]
        public void MenuButtonsBringTheirScreenForward()
        {
            AppForm app = new AppForm();
            Panel screens = Field<Panel>(app, "UIScreensParentContainer");
            Label header = Field<Label>(app, "labelFormHeader");

            Click(app, "btnShowSettings");
            // Child index 0 is the front of the parent's z-order, so the chosen screen sits on
            // top. The active menu button takes one color and the others keep the other.
            Assert.Equal(0, screens.Controls.GetChildIndex(Field<Panel>(app, "SettingsScreen")));
            Assert.Equal("Settings", header.Text.Trim());
            Assert.Equal(Color.FromArgb(204, 0, 0), Field<Button>(app, "btnShowSettings").BackColor);
            Assert.Equal(Color.FromArgb(21, 69, 93), Field<Button>(app, "btnShowLibrary").BackColor);

            Click(app, "btnShowAbout");
            Assert.Equal(0, screens.Controls.GetChildIndex(Field<Panel>(app, "AboutScreen")));
            Assert.Equal("About", header.Text.Trim());
            // label9 shows the same 1.1.2 that the update check compares with the server's
            // version.
            Assert.Equal("Version: 1.1.2", Field<Label>(app, "label9").Text);
            Assert.IsType<FeedbackForm>(Field<TabPage>(app, "tabPageFeedback").Controls[0]);
            Assert.IsType<UpdatePanel>(Field<TabPage>(app, "tabPageUpdates").Controls[0]);

            Click(app, "btnShowLibrary");
            Assert.Equal(0, screens.Controls.GetChildIndex(Field<Panel>(app, "TitleListScreen")));
            Assert.Equal("Library", header.Text.Trim());
        }

        [Fact]
        public void WindowDragsAndClosingFreesTheDrives()
        {
            string folder = SavedTitle("CCC3", "CCC3", "c.iso");
            System.IO.File.WriteAllText(System.IO.Path.Combine(folder, "c.iso"), "image");
            AppForm app = new AppForm();

            // Xvfb has no window manager to iconify the window, so only the drag and the close are
            // seen here.
            Panel titleBar = Field<Panel>(app, "panelTitleBar");
            Point start = app.Location;
            // The press at (10,10) and the move to (60,40) shift the window by their difference,
            // 50 across and 30 down.
            Raise(titleBar, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
            Raise(titleBar, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 60, 40, 0));
            Raise(titleBar, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 60, 40, 0));
            Assert.Equal(new Point(start.X + 50, start.Y + 30), app.Location);

            Click(Items(app)[0], "buttonMount");
            // DriveUtils keeps the mounted image in a private static field named mounted. It is
            // set after Mount and null after Close, which shows that closing the window unmounts
            // it.
            FieldInfo mounted = typeof(DriveUtils).GetField("mounted", BindingFlags.NonPublic | BindingFlags.Static);
            Assert.NotNull(mounted.GetValue(null));
            Click(app, "buttonClose");
            Assert.True(app.IsDisposed);
            Assert.Null(mounted.GetValue(null));
        }

        private static void Raise(Control control, string method, MouseEventArgs e)
        {
            // Calls the protected Control handler by reflection, so the control's own overrides
            // and event handlers run as they would for real mouse input.
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
        }
    }
}
