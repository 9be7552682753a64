namespace WebRSSBuilder.Core
{
    public class RSSWCFDataSource
    {
        private RSSFeed feed;

         /// <summary>
         /// Loads news.xml from the application's data directory (App_Data) on construction, so any
         /// load or parse failure surfaces as an exception thrown from this constructor.
         /// </summary>
         public RSSWCFDataSource()
         {
             feed =
               new RSSFeedXLinqController().LoadRss(System.IO.Path.Combine((string)System.AppDomain.CurrentDomain.GetData("DataDirectory"), "news.xml"));
         }
 
         public RSSFeed Feed
         {
             get
             {
                 return feed;
             }
             set
             {
                 feed = value;
             }
         }
 
    }
}
