/*
 * Serves RSS feeds over WCF, loading and saving the feed stored at a File's URL and allowing
 * access only to users in the role linked to that file. Each call creates a DomainServiceDB just
 * to look up the File with its role. It then checks the current HTTP user against that role's name
 * before passing the URL to RSSFeedXLinqController.
 */
using System.ServiceModel;
using System.ServiceModel.Activation;
using WebRSSBuilder.Core;

namespace WebRSSBuilder.Web {
    [ServiceContract(Namespace = "WebRSSBuilder.Web")]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class WCFRSSDataSource {
        [OperationContract]
        public RSSFeed GetRssFeed(int FileID) {
            DomainServiceDB db = new DomainServiceDB();
            File queryFile = db.GetFileByID(FileID);
            // An anonymous caller gets null back rather than an error, while a signed-in user
            // outside the file's role gets an exception.
            if (System.Web.HttpContext.Current.User.Identity.IsAuthenticated)
            {
                if (System.Web.HttpContext.Current.User.IsInRole(queryFile.aspnet_Roles.RoleName))
                {
                    RSSFeedXLinqController controller = new RSSFeedXLinqController();
                    return controller.LoadRss(queryFile.FileURL);
                }
                else
                {
                    throw new System.Exception("Access Denied");
                }
            }
            else
            {
                return null;
            }
        }

        [OperationContract]
        public bool UpdateRssFeed(RSSFeed feed, int FileID) {
            DomainServiceDB db = new DomainServiceDB();
            File queryFile = db.GetFileByID(FileID);
            if (System.Web.HttpContext.Current.User.Identity.IsAuthenticated)
            {
                if (System.Web.HttpContext.Current.User.IsInRole(queryFile.aspnet_Roles.RoleName))
                {
                    RSSFeedXLinqController controller = new RSSFeedXLinqController();
                    // The feed's FileName is replaced by the stored URL, so the client does not
                    // choose where SaveFeed writes.
                    feed.FileName = queryFile.FileURL;
                    controller.SaveFeed(feed);
                    return true;
                }
            }
            // Both anonymous callers and users outside the role end here, so true is the only
            // value ever returned.
            throw new System.Exception("Access Denied");
        }
    }
}
