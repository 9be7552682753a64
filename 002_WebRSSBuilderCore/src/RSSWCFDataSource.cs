namespace WebRSSBuilder.Core
{
    public class RSSWCFDataSource
    {
        private RSSFeed feed;

         /// <summary>
         /// Loads the feed from a fixed file path on construction, so any load or parse failure
         /// surfaces as an exception thrown from this constructor.
         /// </summary>
         public RSSWCFDataSource()
         {
             feed =
               new RSSFeedXLinqController().LoadRss("C:\\Users\\feeduser\\documents\\visual studio 2010\\Projects\\BusinessApplication1\\BusinessApplication1.Web\\App_Data\\news.xml");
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
