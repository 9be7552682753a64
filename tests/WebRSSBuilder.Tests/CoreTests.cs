/*
 * Tests the RSS core: the XLinq controller that reads a feed file into an RSSFeed and writes it
 * back, the data provider that edits a feed through that controller, the feed's change events, and
 * the WCF data source that reads the application's news file. Most tests write a small channel
 * into a temp file with WriteFeed, act on it, then check the outcome by loading the file again
 * with a fresh controller. Other tests pin down the defaults for missing or unreadable elements
 * and how items that share a title are matched.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using WebRSSBuilder.Core;
using Xunit;

namespace WebRSSBuilder.Tests
{
    public class CoreTests
    {
        /// <summary>
        /// Wraps the channel content in an rss 2.0 root and writes it to a new GUID-named file in
        /// the temp directory, so no two calls share a file. It is internal because ServicesTests
        /// builds its feeds with it too. The files are left in place.
        /// </summary>
        internal static string WriteFeed(string channelXml)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            System.IO.File.WriteAllText(path, "<rss version=\"2.0\"><channel>" + channelXml + "</channel></rss>");
            return path;
        }

        /// <summary>
        /// Gives every item the same fixed PubDate. The provider finds the item to update or delete
        /// by title, so only title and description vary between these items.
        /// </summary>
        static RSSItem Item(string title, string description)
        {
            return new RSSItem { Title = title, Description = description, PubDate = new DateTime(2020, 5, 6, 7, 8, 9) };
        }

        [Fact]
        public void LoadRssReadsChannelImageCloudAndItems()
        {
            // The first item carries guid, isPermenentLink, timeOffset and an enclosure with url,
            // type and length attributes. The second has only a title, so two items are loaded.
            string path = WriteFeed(
                "<title>News</title><link>http://a/</link><language>de</language><pubDate>2021-02-03T04:05:06</pubDate>" +
                "<image><url>http://a/i.png</url><title>Logo</title><link>http://a/home</link></image>" +
                "<cloud><domain>rpc.a</domain><port>80</port><path>/RPC2</path><registerProcedure>ping</registerProcedure><protocol>xml-rpc</protocol></cloud>" +
                "<item><title>One</title><guid>g1</guid><isPermenentLink>false</isPermenentLink><timeOffset>3</timeOffset>" +
                "<enclosure url=\"http://a/1.mp3\" type=\"audio/mpeg\" length=\"42\" /></item><item><title>Two</title></item>");

            RSSFeed feed = new RSSFeedXLinqController().LoadRss(path);

            // LoadRss records the path it read as FileName, and SaveFeed later writes to that same
            // path.
            Assert.Equal(path, feed.FileName);
            Assert.Equal("News", feed.Title);
            Assert.Equal("de", feed.Language);
            Assert.Equal(new DateTime(2021, 2, 3, 4, 5, 6), feed.PubDate);
            Assert.Equal(new[] { "http://a/i.png", "Logo", "http://a/home" }, new[] { feed.ImgURL, feed.ImgTitle, feed.ImgLink });
            Assert.Equal(new[] { "rpc.a", "80", "/RPC2", "ping", "xml-rpc" },
                new[] { feed.CloudDomain, feed.CloudPort, feed.CloudPath, feed.CloudRegisterProcedure, feed.CloudProtocol });
            Assert.Equal(new[] { "One", "Two" }, feed.Items.Select(i => i.Title));
            RSSItem one = feed[0];
            Assert.Equal("g1", one.GUID);
            Assert.False(one.IsPermaLink);
            Assert.Equal(3, one.TimeOffset);
            Assert.Equal(new[] { "http://a/1.mp3", "audio/mpeg", "42" }, new[] { one.EnclosureUrl, one.EnclosureType, one.EnclosureLength });
            // An index past the last item yields null instead of throwing.
            Assert.Null(feed[2]);
        }

        [Fact]
        public void SavedFeedLoadsBackUnchanged()
        {
            var c = new RSSFeedXLinqController();
            RSSFeed feed = new RSSFeed { FileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml") };
            // Each string property except FileName is set to its own name plus " value". A swapped
            // or dropped element then shows up as a mismatch. FileName stays the path that
            // SaveFeed writes to.
            var strings = typeof(RSSFeed).GetProperties().Where(p => p.PropertyType == typeof(string) && p.Name != "FileName").ToList();
            foreach (var p in strings)
                p.SetValue(feed, p.Name + " value");
            feed.PubDate = new DateTime(2019, 1, 2, 3, 4, 5);
            feed.LastBuildDate = new DateTime(2019, 6, 7, 8, 9, 10);
            RSSItem item = new RSSItem();
            foreach (var p in typeof(RSSItem).GetProperties().Where(p => p.PropertyType == typeof(string)))
                p.SetValue(item, p.Name + " value");
            item.PubDate = new DateTime(2018, 1, 1, 12, 0, 0);
            item.IsPermaLink = false;
            item.TimeOffset = 7;
            feed.Items.Add(item);

            c.SaveFeed(feed);
            RSSFeed back = c.LoadRss(feed.FileName);

            foreach (var p in strings)
                Assert.Equal(p.GetValue(feed), p.GetValue(back));
            Assert.Equal(feed.PubDate, back.PubDate);
            Assert.Equal(feed.LastBuildDate, back.LastBuildDate);
            // Every RSSItem property is compared, including the date, the bool and the int, not
            // just the strings.
            foreach (var p in typeof(RSSItem).GetProperties())
                Assert.Equal(p.GetValue(item), p.GetValue(back.Items.Single()));
            // The saved channel must hold exactly one cloud and one subject element.
            XElement channel = XElement.Load(feed.FileName).Element("channel");
            Assert.Single(channel.Elements("cloud"));
            Assert.Single(channel.Elements("subject"));
        }

        [Fact]
        public void DataProviderEditsChannelAndItemsAndSavesEachChange()
        {
            string path = WriteFeed("<title>Old</title><item><title>A</title><description>first</description></item>");
            var provider = new RSSObjectDataProvider(path, new RSSFeedXLinqController());
            // A fresh controller on each call, so every check sees the file on disk and not the
            // provider's copy.
            Func<RSSFeed> onDisk = () => new RSSFeedXLinqController().LoadRss(path);

            provider.Title = "New";
            provider.Save();
            Assert.Equal("New", onDisk().Title);

            // Add saves at once, without a call to Save, and puts the new item first. A was the
            // only item, so the list becomes B, A.
            Assert.True(provider.Add(Item("B", "second")));
            Assert.Equal(new[] { "B", "A" }, onDisk().Items.Select(i => i.Title));

            // Update finds the item by title, replaces its fields and saves. A is now at index 1
            // behind B.
            Assert.True(provider.Update(Item("A", "changed")));
            Assert.Equal("changed", onDisk().Items[1].Description);

            // Delete also matches only by title, so a null description is enough.
            Assert.True(provider.Delete(Item("B", null)));
            Assert.Equal(new[] { "A" }, onDisk().Items.Select(i => i.Title));

            provider.Title = "Unsaved";
            // Load rereads the file, which drops the unsaved title change.
            provider.Load();
            Assert.Equal("New", provider.Title);
            Assert.Equal("changed", provider.GetItem("A").Description);
            // GetItem returns the very instance held in GetAllItems.
            Assert.Same(provider.GetAllItems()[0], provider.GetItem("A"));
        }

        [Fact]
        public void FeedRaisesPropertyChangedForPropertiesAndItems()
        {
            var feed = new RSSFeed();
            var names = new List<string>();
            feed.PropertyChanged += (s, e) => names.Add(e.PropertyName);

            feed.ManagiongEditor = "ed";
            feed.Items.Add(new RSSItem());
            feed.Items.RemoveAt(0);

            // Property changes report the property's own name, and both adding and removing an
            // item report Items.
            Assert.Equal(new[] { "ManagiongEditor", "Items", "Items" }, names);
        }

        [Fact]
        public void WcfDataSourceLoadsTheNewsFileOfTheApplicationsDataDirectory()
        {
            // Start has to run first, because the data source reads news.xml from the directory
            // that TestDatabase.Directory names.
            TestDatabase.Start();
            System.IO.File.WriteAllText(Path.Combine(TestDatabase.Directory, "news.xml"), "<rss version=\"2.0\"><channel><title>App news</title></channel></rss>");
            Assert.Equal("App news", new RSSWCFDataSource().Feed.Title);
        }

        [Fact]
        public void MissingOrUnreadableValuesGetTheirDefaults()
        {
            // Neither "not a date" nor "x" parses, and language, link, image and enclosure are
            // absent.
            string path = WriteFeed("<title>T</title><pubDate>not a date</pubDate><item><title>I</title><timeOffset>x</timeOffset></item>");
            var c = new RSSFeedXLinqController();

            RSSFeed feed = c.LoadRss(path);

            Assert.Null(feed.Language);
            Assert.Null(feed.Link);
            // With no image element, ImgURL comes back empty, while language and link come back
            // null.
            Assert.Equal("", feed.ImgURL);
            Assert.Equal(DateTime.MinValue, feed.PubDate);
            // An absent isPermenentLink reads as true, and an unparsable timeOffset reads as 0.
            Assert.True(feed.Items[0].IsPermaLink);
            Assert.Equal(0, feed.Items[0].TimeOffset);
            Assert.Null(feed.Items[0].EnclosureUrl);
            // Saving leaves out pubDate when it is MinValue, language when it is null, and the
            // enclosure when its url is null.
            c.SaveFeed(feed);
            XElement channel = XElement.Load(path).Element("channel");
            Assert.Null(channel.Element("pubDate"));
            Assert.Null(channel.Element("language"));
            Assert.Null(channel.Element("item").Element("enclosure"));
        }

        [Fact]
        public void ItemsAreMatchedByTheFirstEqualTitle()
        {
            // The two items share the title Same and differ only by description.
            string path = WriteFeed("<item><title>Same</title><description>1</description></item><item><title>Same</title><description>2</description></item>");
            var provider = new RSSObjectDataProvider(path, new RSSFeedXLinqController());

            Assert.Equal("1", provider.GetItem("Same").Description);
            // Title matching is case sensitive.
            Assert.Null(provider.GetItem("same"));
            provider.Update(Item("Same", "one"));
            Assert.Equal(new[] { "one", "2" }, provider.GetAllItems().Select(i => i.Description));
            // Delete removes only the first match, then saves the file.
            provider.Delete(Item("Same", null));
            Assert.Equal(new[] { "2" }, new RSSFeedXLinqController().LoadRss(path).Items.Select(i => i.Description));

            // The write time shows whether the next calls touch the file at all.
            DateTime written = System.IO.File.GetLastWriteTimeUtc(path);
            provider.Title = "not saved";
            // Update returns false when no title matches, and Delete returns true. Neither writes
            // the file, so the unsaved title never reaches disk.
            Assert.False(provider.Update(Item("None", "x")));
            Assert.True(provider.Delete(Item("None", null)));
            Assert.Equal(written, System.IO.File.GetLastWriteTimeUtc(path));
            Assert.NotEqual("not saved", new RSSFeedXLinqController().LoadRss(path).Title);
        }
    }
}
