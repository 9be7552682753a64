using System;

namespace WebRSSBuilder.Core
{
    /// <summary>
    /// One item of a feed. Strings start as null: SaveFeed writes an enclosure only when
    /// EnclosureUrl is set.
    /// </summary>
    public class RSSItem
    {
        public string Title { get; set; }

        public string Description { get; set; }

        public DateTime PubDate { get; set; }

        public string Identifier { get; set; }

        public bool IsPermaLink { get; set; }

        public string Link { get; set; }

        public int TimeOffset { get; set; }

        public string Valid { get; set; }

        public string Author { get; set; }

        public string Category { get; set; }

        public string Comments { get; set; }

        public string EnclosureUrl { get; set; }

        public string EnclosureType { get; set; }

        public string EnclosureLength { get; set; }

        public string GUID { get; set; }
    }
}
