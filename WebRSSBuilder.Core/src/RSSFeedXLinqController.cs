/*
 * Reads RSS 2.0-style XML into an RSSFeed and writes it back. LoadRss loads the document and takes
 * its channel element. It copies each named child's trimmed text into a feed property through
 * GetElement, reads the nested image and cloud blocks, and builds each item with LoadItem.
 * SaveFeed builds a channel with GenerateChannel, wraps it in an rss root marked version 2.0, and
 * saves it to Feed.FileName. Because LoadRss sets FileName to its input path, a load followed by a
 * save overwrites the source file.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using System.ComponentModel;

namespace WebRSSBuilder.Core
{
    public class RSSFeedXLinqController : IRSSFeedController
    {
        public RSSFeedXLinqController()
        {
        }

        public RSSFeed LoadRss(string FileURI)
        {
            DateTime temp;
            // Precondition: the root must contain a channel element. XChannel is used without a
            // null check, so a document without one throws NullReferenceException at the first
            // GetElement call.
            XElement XRss = XElement.Load(FileURI);
            
            XElement XChannel = XRss.Element("channel");
            RSSFeed Feed = new RSSFeed();
            // Recording the source path here is what lets SaveFeed write back to the place the
            // feed was read from.
            Feed.FileName = FileURI;
            // An absent child element yields null, which replaces the property's empty-string or
            // en-us default. GenerateChannel omits null channel fields, so an absent element stays
            // absent after a load and save.
            Feed.Title = GetElement(XChannel, "title");
            Feed.Link = GetElement(XChannel, "link");
            Feed.Description = GetElement(XChannel, "description");
            Feed.Language = GetElement(XChannel, "language");
            Feed.Copyright = GetElement(XChannel, "copyright");
            Feed.ManagiongEditor = GetElement(XChannel, "managingEditor");
            Feed.Webmaster = GetElement(XChannel, "webMaster");
            Feed.FtpSite = GetElement(XChannel, "ftpSite");
            // TryParse sets temp to DateTime.MinValue when it fails, so both branches give the
            // same value. A missing element passes null, which fails, so PubDate becomes MinValue,
            // and the writer then leaves it out.
            Feed.PubDate = DateTime.TryParse(GetElement(XChannel, "pubDate"), out temp) ? temp : temp;
            Feed.LastBuildDate = DateTime.TryParse(GetElement(XChannel, "lastBuildDate"), out temp) ? temp : temp;
            Feed.Category = GetElement(XChannel, "category");
            Feed.Generator = GetElement(XChannel, "generator");
            Feed.Docs = GetElement(XChannel, "docs");
            Feed.Ttl = GetElement(XChannel, "ttl");
            Feed.Rating = GetElement(XChannel, "rating");
            Feed.TextInput = GetElement(XChannel, "textInput");
            Feed.SkipHours = GetElement(XChannel, "skipHours");
            Feed.SkipDays = GetElement(XChannel, "skipDays");
            Feed.Editor = GetElement(XChannel, "editor");
            Feed.WebURL = GetElement(XChannel, "webURL");
            Feed.Subject = GetElement(XChannel, "subject");
            Feed.StyleSheet = GetElement(XChannel, "styleSheet");
            Feed.StyleType = GetElement(XChannel, "styleType");

            // Image fields are read only when an image element exists. Otherwise they keep their
            // initial values.
            if (XChannel.Element("image") != null)
            {
                Feed.ImgLink = GetElement(XChannel.Element("image"), "link");
                Feed.ImgURL = GetElement(XChannel.Element("image"), "url");
                Feed.ImgTitle = GetElement(XChannel.Element("image"), "title");
            }
            
            // Cloud settings are read as child elements of cloud, not as attributes, which matches
            // the way GenerateChannel writes them.
            if (XChannel.Element("cloud") != null)
            {
                Feed.CloudDomain=GetElement(XChannel.Element("cloud"),"domain");
                Feed.CloudPort=GetElement(XChannel.Element("cloud"),"port");       
                Feed.CloudPath=GetElement(XChannel.Element("cloud"),"path");
                Feed.CloudRegisterProcedure=GetElement(XChannel.Element("cloud"),"registerProcedure");
                Feed.CloudProtocol=GetElement(XChannel.Element("cloud"),"protocol");
            }

            // Selects every item child in document order. Items are added in that same order, so
            // Items[0] is the first item in the file, and each Add raises the feed's Items
            // notification.
            var items =
            from el in XChannel.Elements("item")
            select el;

            foreach (XElement item in items)
                Feed.Items.Add(LoadItem(item));
            return Feed;
        }

        /// <summary>
        /// Maps one item element to an RSSItem. Any child element that is missing becomes null, or
        /// the fallback value shown for the typed fields.
        /// </summary>
        private RSSItem LoadItem(XElement x)
        {
            RSSItem feedItem = new RSSItem();

            feedItem.Author = GetElement(x, "author");
            feedItem.Category = GetElement(x, "category");
            feedItem.Comments = GetElement(x, "comments");
            feedItem.Description = GetElement(x, "description");

            // Enclosure data lives in attributes, unlike every other item field, so it is read
            // with GetAttribute.
            if (x.Element("enclosure") != null)
            {
                feedItem.EnclosureLength = GetAttribute(x.Element("enclosure"), "length");
                feedItem.EnclosureType = GetAttribute(x.Element("enclosure"), "type");
                feedItem.EnclosureUrl = GetAttribute(x.Element("enclosure"), "url");
            }

            feedItem.GUID = GetElement(x, "guid");
            feedItem.Link = GetElement(x, "link");

            DateTime date;
            feedItem.PubDate = DateTime.TryParse(GetElement(x, "pubDate"),out date)? date:date;

            bool isPermaLink;
            // Reads the element named isPermenentLink, the same name GenerateChannel writes.
            // bool.TryParse ignores case, so False gives false, while a missing element or a value
            // such as yes falls back to true.
            feedItem.IsPermaLink = bool.TryParse(GetElement(x, "isPermenentLink"), out isPermaLink)?isPermaLink:true;
            

            feedItem.Identifier = GetElement(x, "identifier");

            int i;
            // A missing or non-integer offset becomes 0. A value of -5 is read as -5.
            feedItem.TimeOffset = int.TryParse(GetElement(x, "timeOffset"), out i)?i:0;

            feedItem.Title = GetElement(x, "title");
            feedItem.Valid = GetElement(x, "valid");

            return feedItem;
        }

        /// <summary>
        /// new XElement(XChannel) adds a copy of the generated channel under the rss root. Save
        /// replaces any existing file at Feed.FileName.
        /// </summary>
        public void SaveFeed(RSSFeed Feed)
        {
            XElement XChannel = GenerateChannel(Feed);

            XDocument XDoc = new XDocument(new XDeclaration("1.0", "utf-8", "yes"),
                new XElement("rss", new XAttribute("version", "2.0"),
                    new XElement(XChannel)));

            XDoc.Save(Feed.FileName);
        }

        /// <summary>
        /// Writes channel children in a fixed order, not the order of the source file. Each string
        /// field is written only when it is non-null, so an empty string still produces an empty
        /// element.
        /// </summary>
        private XElement GenerateChannel(RSSFeed Feed)
        {
            XElement XChannel = new XElement("channel");
           
            if (Feed.Category != null) XChannel.Add(new XElement("category", Feed.Category));

            if (Feed.Copyright != null) XChannel.Add(new XElement("copyright", Feed.Copyright));
            if (Feed.Description != null) XChannel.Add(new XElement("description", Feed.Description));
            if (Feed.Docs != null) XChannel.Add(new XElement("docs", Feed.Docs));
            if (Feed.Editor != null) XChannel.Add(new XElement("editor", Feed.Editor));
            if (Feed.FtpSite != null) XChannel.Add(new XElement("ftpSite", Feed.FtpSite));
            if (Feed.Generator != null) XChannel.Add(new XElement("generator", Feed.Generator));

            // The image block is controlled by ImgURL alone. Its title and link children are
            // written even when their values are null, in which case they come out as empty
            // elements.
            if (Feed.ImgURL != null) XChannel.Add(new XElement("image",
                new XElement("url", Feed.ImgURL),
                new XElement("title", Feed.ImgTitle),
                new XElement("link", Feed.ImgLink)));

            if (Feed.CloudDomain != null) XChannel.Add(new XElement("cloud",
                new XElement("domain", Feed.CloudDomain),
                new XElement("port", Feed.CloudPort),
                new XElement("path", Feed.CloudPath),
                new XElement("registerProcedure", Feed.CloudRegisterProcedure),
                new XElement("protocol", Feed.CloudProtocol)));

            if (Feed.Language != null) XChannel.Add(new XElement("language", Feed.Language));
            // LastBuildDate is written with DateTime.ToString(), which uses the current culture's
            // format. PubDate is passed as a DateTime, which LINQ to XML writes in XML date-time
            // format, so the two dates in one file use different formats.
            if (Feed.LastBuildDate != DateTime.MinValue) XChannel.Add(new XElement("lastBuildDate", Feed.LastBuildDate.ToString()));
            if (Feed.Link != null) XChannel.Add(new XElement("link", Feed.Link));
            if (Feed.ManagiongEditor != null) XChannel.Add(new XElement("managingEditor", Feed.ManagiongEditor));
            if (Feed.PubDate != DateTime.MinValue) XChannel.Add(new XElement("pubDate", Feed.PubDate));
            if (Feed.Rating != null) XChannel.Add(new XElement("rating", Feed.Rating));
            if (Feed.SkipDays != null) XChannel.Add(new XElement("skipDays", Feed.SkipDays));
            if (Feed.SkipHours != null) XChannel.Add(new XElement("skipHours", Feed.SkipHours));
            if (Feed.StyleSheet != null) XChannel.Add(new XElement("styleSheet", Feed.StyleSheet));
            if (Feed.StyleType != null) XChannel.Add(new XElement("styleType", Feed.StyleType));
            if (Feed.Subject != null) XChannel.Add(new XElement("subject", Feed.Subject));
            if (Feed.TextInput != null) XChannel.Add(new XElement("textInput", Feed.TextInput));
            if (Feed.Title != null) XChannel.Add(new XElement("title", Feed.Title));
            if (Feed.Ttl != null) XChannel.Add(new XElement("ttl", Feed.Ttl));
            if (Feed.Webmaster != null) XChannel.Add(new XElement("webMaster", Feed.Webmaster));
            if (Feed.WebURL != null) XChannel.Add(new XElement("webURL", Feed.WebURL));

            // Every item writes all of its children regardless of null, so empty elements appear
            // for unset fields. A boolean IsPermaLink is written as true or false, which LoadItem
            // reads back unchanged.
            foreach (var item in Feed.Items)
            {
                XElement XItem = new XElement("item",
                    new XElement("title", item.Title),
                    new XElement("description", item.Description),
                    new XElement("pubDate", item.PubDate.ToString()),
                    new XElement("identifier", item.Identifier),
                    new XElement("isPermenentLink", item.IsPermaLink),
                    new XElement("link", item.Link),
                    new XElement("timeOffset", item.TimeOffset),
                    new XElement("valid", item.Valid),
                    new XElement("author", item.Author),
                    new XElement("category", item.Category),
                    new XElement("comments", item.Comments),
                    new XElement("guid", item.GUID));

                // XAttribute rejects a null value, so once EnclosureUrl is set, EnclosureType and
                // EnclosureLength must also be non-null or this call throws.
                if (item.EnclosureUrl != null)
                    XItem.Add(new XElement("enclosure",
                        new XAttribute("url", item.EnclosureUrl),
                        new XAttribute("type", item.EnclosureType),
                        new XAttribute("length", item.EnclosureLength)));

                XChannel.Add(XItem);
            }

            return XChannel;
        }

        /// <summary>
        /// Only the first child with that name is used. Value joins the text of all its descendants
        /// before trimming, so an element that has its own child elements returns their combined
        /// text.
        /// </summary>
        private string GetElement(XElement x, string ElementName)
        {          
            XElement el = x.Element(ElementName);
            if (el == null) 
                return null;
            else
                return el.Value.Trim();
        }

        /// <summary>
        /// Same rule as GetElement: a missing attribute gives null, and a present one gives its
        /// trimmed value.
        /// </summary>
        private string GetAttribute(XElement x, string AttributeName)
        {
            XAttribute attribute = x.Attribute(AttributeName);
            if (attribute == null) 
                return null;
            else 
                return attribute.Value.Trim();
        }
    }
}
