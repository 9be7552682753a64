namespace WebRSSBuilder.Core
{
    /// <summary>
    /// Loads and saves feeds for RSSObjectDataProvider.
    /// </summary>
    public interface IRSSFeedController
    {
        RSSFeed LoadRss(string FileURI);

        void SaveFeed(RSSFeed Feed);
    }
}
