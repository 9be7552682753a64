/*
 * Lists RSS files in a grid and hides each row whose file's role the current user lacks. Selecting
 * a row stores that file's name, URL and role name in session and sends the user to ViewRss.aspx,
 * which reads those three keys.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Linq.Expressions;

namespace WebRSSBuilder.ASP
{
    public partial class _Default : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
           
           SourceDataContext dc = new SourceDataContext(System.Configuration.ConfigurationManager.ConnectionStrings[0].ConnectionString);
           // The Count check skips the row scan entirely when the Files table is empty.
           if (dc.Files.Count() > 0)
           {
               File file;
               for (int i = 0; i < GridView1.Rows.Count; i++)
               {
                   // The second cell holds the FileID as text; First throws if no file has that
                   // ID.
                   file = dc.Files.Where(fi => fi.FileID == int.Parse(GridView1.Rows[i].Cells[1].Text)).First();
                   if (!User.IsInRole(file.aspnet_Role.RoleName))
                       GridView1.Rows[i].Visible = false;
               }
           }
        }
        protected void GridView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            SourceDataContext db = new SourceDataContext(System.Configuration.ConfigurationManager.ConnectionStrings[0].ConnectionString);
            File file = db.Files.Where(fi => fi.FileID == int.Parse(GridView1.SelectedValue.ToString())).First();

            // Values are trimmed before ViewRss uses the URL to load the feed and the role name to
            // check access.
            Session["FileName"] = file.FileName.Trim();
            Session["FileURL"] = file.FileURL.Trim();
            Session["Role"] = file.aspnet_Role.RoleName.Trim();
            Response.Redirect("ViewRss.aspx");
        }
    }
}
