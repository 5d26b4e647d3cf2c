/*
 * Checks the main form against the shared feed fixture. Each test builds a Main, waits through
 * Start until the list holds the expected number of rows and no download is running, then clicks
 * menu items found by their text. It checks the outcome through the list titles, private fields
 * read with Feed.Field, or the modal forms that a Feed.WhileModal callback inspects and closes.
 * Start(11) stands for the first page: ten posters and the trailing "Więcej..." row. The
 * constructor and Dispose both reset the feed, the proxy and the cache-on-card setting, so the
 * process-wide proxy and setting are restored both before and after each test.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace PocketDemotywatory.Tests
{
    public class MainTests : IClassFixture<Feed>, System.IDisposable
    {
        /// <summary>
        /// Text of the last row, which loads the next page; expected title lists end with it.
        /// </summary>
        private static readonly string[] More = { "Więcej..." };
        private readonly Feed _feed;

        public MainTests(Feed feed)
        {
            _feed = feed;
            // Runs the same reset before the test as after it, so a proxy or setting left by an
            // earlier test does not leak in.
            Dispose();
        }

        public void Dispose()
        {
            _feed.Reset();
            // Tests that point requests at an unreachable proxy would otherwise break every later
            // test.
            WebRequest.DefaultWebProxy = _feed.Proxy;
            SettingsHelper.Set(SettingsHelper.Keys.CacheOnCard, false);
        }

        /// <summary>
        /// The caller owns the returned form and disposes it, except where the program closes it
        /// itself.
        /// </summary>
        internal static Main Start(int rows)
        {
            Main main = new Main();
            main.Show();
            Wait(main, rows);
            return main;
        }

        static void Wait(Main main, int rows)
        {
            // Both conditions are needed, because the row count can match while a download still
            // runs and changes the list afterwards.
            Feed.Pump(() => Titles(main).Count == rows && !Feed.Field<bool>(main, "_downloading"));
        }

        static ListView List(Main main)
        {
            return main.Controls.OfType<ListView>().Single();
        }

        static List<string> Titles(Main main)
        {
            return List(main).Items.Cast<ListViewItem>().Select(i => i.Text).ToList();
        }

        static MenuItem Item(Form form, string text)
        {
            // Looks only at top-level menu items and their direct children; Single throws when a
            // text is missing or appears twice.
            return form.Menu.MenuItems.Cast<MenuItem>().SelectMany(m => new[] { m }.Concat(m.MenuItems.Cast<MenuItem>())).Single(m => m.Text == text);
        }

        [Fact]
        public void Start_ListsTheFirstPageAndTheMoreRow()
        {
            // Eleven rows: the first ten feed titles followed by the "Więcej..." row.
            using (Main main = Start(11))
                Assert.Equal(_feed.Titles().Take(10).Concat(More), Titles(main));
        }

        [Fact]
        public void Start_WarnsWhenTheFeedIsUnreachable()
        {
            // Points requests at a local address, so the first fetch fails.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:9");
            using (Main main = new Main())
            {
                Assert.Equal("Błąd pobierania.", Feed.MessageOf(main.Show));
                // After the failure, Refresh must become usable again while the list stays empty.
                Feed.Pump(() => Item(main, "Odśwież").Enabled);
                Assert.Empty(Titles(main));
            }
        }

        [Fact]
        public void More_AppendsTheNextPageWithoutPostersAlreadyListed()
        {
            using (Main main = Start(11))
            {
                MenuItem show = Feed.Field<MenuItem>(main, "_miShow");
                // Selecting the "Więcej..." row relabels the show item; selecting a poster row
                // turns it back to "Pokaż".
                List(main).Items[10].Selected = true;
                Assert.Equal("Więcej...", show.Text);
                // A new poster moves the pages on, so the next page begins with the last one listed.
                _feed.Add("26\t300x400\tNowy");
                show.PerformClick();
                Wait(main, 20);
                // After Add the feed's first title is the new poster, so the original page is
                // titles 1 to 10. The next page starts by repeating title 10, which is not listed
                // again, so the list holds titles 1 to 19 plus "Więcej...", 20 rows in all.
                Assert.Equal(_feed.Titles().Skip(1).Take(19).Concat(More), Titles(main));
                List(main).Items[0].Selected = true;
                Assert.Equal("Pokaż", show.Text);
            }
        }

        [Fact]
        public void Refresh_PutsNewPostersOnTopInFeedOrder()
        {
            using (Main main = Start(11))
            {
                string[] before = _feed.Titles();
                _feed.Add("26\t300x400\tNowy", "27\t400x300\tNajnowszy");
                Item(main, "Odśwież").PerformClick();
                Wait(main, 13);
                // Both new posters go above the old page, in the feed's own order, so the list
                // grows from 11 to 13 rows.
                Assert.Equal(new[] { "Najnowszy", "Nowy" }.Concat(before.Take(10)).Concat(More), Titles(main));
            }
        }

        [Fact]
        public void Show_FitsThePictureOrSaysItIsUnavailableThenTheRowShowsTheThumbnail()
        {
            // This poster has "-" in place of a size and is added before Start, so it becomes row
            // 0, with a normal poster in row 1.
            _feed.Add("26\t-\tBez obrazka");
            using (Main main = Start(11))
            {
                List<string> states = new List<string>();
                Rectangle shown = Rectangle.Empty, area = Rectangle.Empty;
                // Row 1 is shown first, so the expected states read Ready, then Error.
                foreach (int row in new[] { 1, 0 })
                {
                    List(main).Items[row].Selected = true;
                    Feed.WhileModal(Feed.Field<MenuItem>(main, "_miShow").PerformClick, form =>
                    {
                        // Forms other than View are counted as downloading; returning false keeps
                        // waiting for the viewer.
                        string state = form is View ? Feed.Field<object>(form, "_state").ToString() : "Downloading";
                        if (state == "Downloading")
                            return false;
                        states.Add(state);
                        shown = Feed.Field<Rectangle>(form, "_destRect");
                        area = new Rectangle(Point.Empty, Feed.Field<Size>(form, "_drawableSize"));
                        form.Close();
                        return true;
                    });
                    if (row == 1)
                    {
                        // Fitting keeps the picture inside the drawable area and makes it touch
                        // the area in at least one dimension.
                        Assert.True(area.Contains(shown), shown + " outside " + area);
                        Assert.True(shown.Width == area.Width || shown.Height == area.Height);
                    }
                }
                Assert.Equal(new[] { "Ready", "Error" }, states);
                // Row 1 gets a thumbnail index after being shown, while the row with no picture
                // keeps index 0.
                Assert.NotEqual(0, List(main).Items[1].ImageIndex);
                Assert.Equal(0, List(main).Items[0].ImageIndex);
            }
        }

        [Fact]
        public void Show_ClosedWhileDownloading_ReleasesThePicturesAndTheProgramGoesOn()
        {
            // A very large picture keeps the viewer in the Downloading state long enough to be
            // closed mid-download.
            _feed.Add("26\t5000x7000\tWielki");
            using (Main main = Start(11))
            {
                View view = null;
                string state = null;
                List(main).Items[0].Selected = true;
                Feed.WhileModal(Feed.Field<MenuItem>(main, "_miShow").PerformClick, form =>
                {
                    if (!(form is View))
                        return false;
                    view = (View)form;
                    state = Feed.Field<object>(form, "_state").ToString();
                    form.Close();
                    return true;
                });
                Assert.Equal("Downloading", state);
                // The big picture may be released a little later, so the test pumps until it is;
                // the thumbnail must already be released by then.
                Feed.Pump(() => Released(Feed.Field<Image>(view, "_imgBig")));
                Assert.True(Released(Feed.Field<Image>(view, "_imgThumb")));
            }
        }

        /// <summary>
        /// Reading Width of a disposed GDI+ Image throws ArgumentException, which counts as
        /// released. A live image never has a negative width, and null counts as not released.
        /// </summary>
        static bool Released(Image image)
        {
            try
            {
                return image != null && image.Width < 0;
            }
            catch (System.ArgumentException)
            {
                return true;
            }
        }

        [Fact]
        public void Random_ShowsAPosterOfTheFeedOrWarnsWhenTheFetchFails()
        {
            using (Main main = Start(11))
            {
                string title = null;
                Feed.WhileModal(Item(main, "Losuj").PerformClick, form =>
                {
                    // Waits for a Random form that has finished downloading, then records the
                    // poster it shows.
                    if (!(form is Random) || Feed.Field<object>(form, "_state").ToString() == "Downloading")
                        return false;
                    title = Feed.Field<Demotywator>(form, "_demotywator").Title;
                    form.Close();
                    return true;
                });
                Assert.Contains(title, _feed.Titles());

                // A failed fetch must show the error, leave no Random form open and keep the main
                // window's title.
                WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:9");
                Assert.Equal("Błąd pobierania.", Feed.MessageOf(Item(main, "Losuj").PerformClick));
                Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is Random);
                Assert.Equal("Pocket Demotywatory", main.Text);
            }
        }

        [Fact]
        public void CacheChoice_IsStoredReadBackAtStartAndPicksTheFolder()
        {
            // Folder used when the cache is kept on the device.
            string device = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), "Pocket Demotywatory");
            using (Main main = Start(11))
            {
                Item(main, "Cache na karcie").PerformClick();
                Assert.True(Item(main, "Cache na karcie").Checked);
                Assert.False(Item(main, "Cache na urządzeniu").Checked);
                // With the card option chosen, Add must write into the card folder.
                CacheManager.Common.Add("karta.jpg", new Bitmap(4, 4));
                Assert.True(File.Exists("/Storage Card/Pocket Demotywatory/karta.jpg"));
                // A new Main reads the stored choice back at start.
                using (Main again = new Main())
                    Assert.True(Item(again, "Cache na karcie").Checked);

                Item(main, "Cache na urządzeniu").PerformClick();
                Assert.False(Item(main, "Cache na karcie").Checked);
                CacheManager.Common.Add("urzadzenie.jpg", new Bitmap(4, 4));
                Assert.True(File.Exists(Path.Combine(device, "urzadzenie.jpg")));
                Assert.NotNull(CacheManager.Common.Get("urzadzenie.jpg"));
                using (Main again = new Main())
                    Assert.True(Item(again, "Cache na urządzeniu").Checked);
            }
        }

        [Fact]
        public void ClearCache_EmptiesBothFolders()
        {
            using (Main main = Start(11))
            {
                // a.jpg lands in the device folder, because Dispose left the card option off, and
                // b.jpg lands on the card. One clear must empty both folders, which the check on
                // a.jpg after switching back confirms.
                CacheManager.Common.Add("a.jpg", new Bitmap(4, 4));
                Item(main, "Cache na karcie").PerformClick();
                CacheManager.Common.Add("b.jpg", new Bitmap(4, 4));
                Item(main, "Wyczyść cache").PerformClick();
                Assert.Null(CacheManager.Common.Get("b.jpg"));
                Assert.Empty(Directory.GetFiles("/Storage Card/Pocket Demotywatory"));
                Item(main, "Cache na urządzeniu").PerformClick();
                Assert.Null(CacheManager.Common.Get("a.jpg"));

                // Without a card its folder is missing, and the device's folder is still emptied.
                CacheManager.Common.Add("c.jpg", new Bitmap(4, 4));
                Directory.Delete("/Storage Card/Pocket Demotywatory");
                try
                {
                    Item(main, "Wyczyść cache").PerformClick();
                    Assert.Null(CacheManager.Common.Get("c.jpg"));
                }
                finally
                {
                    // Recreates the card folder so that later tests can write to it.
                    Directory.CreateDirectory("/Storage Card/Pocket Demotywatory");
                }
            }
        }

        [Fact]
        public void About_ShowsNameVersionAuthorAndSiteUntilOk()
        {
            using (Main main = Start(11))
            {
                List<string> texts = null;
                Feed.WhileModal(Item(main, "Informacje...").PerformClick, form =>
                {
                    if (!(form is About))
                        return false;
                    texts = form.Controls.Cast<Control>().Select(c => c.Text).ToList();
                    // Closes the dialog through its Ok menu item; the check below proves that no
                    // About form is left open.
                    Item(form, "Ok").PerformClick();
                    return true;
                });
                Assert.Contains("Pocket Demotywatory", texts);
                Assert.Contains("Wersja: " + typeof(Main).Assembly.GetName().Version, texts);
                Assert.Contains("Autor: Studio Przykład", texts);
                Assert.Contains("www.demotywatory.pl", texts);
                Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is About);
            }
        }

        [Fact]
        public void Exit_ClosesTheProgram()
        {
            // No using block here, because Exit must dispose the form itself.
            Main main = Start(11);
            Item(main, "Zamknij").PerformClick();
            Assert.True(main.IsDisposed);
        }

        [Fact]
        public void Service_ReturnsAnEmptyListPastTheLastPage()
        {
            // Page 100 is past the feed's last page, where the service returns an empty list
            // rather than failing.
            Assert.Empty(new DemotywatoryService().GetMain(100));
        }
    }
}
