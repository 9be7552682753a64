/*
 * Edits one RSS feed file chosen on Default.aspx, whose name, URL and required role arrive in
 * session. The first GET checks the role, builds an RSSObjectDataProvider over the URL, caches it
 * in Session["DataSource"] and fills the textboxes. Each postback takes the cached instance back,
 * and both ObjectDataSources are handed that same instance. Textbox edits reach the provider only
 * through SaveChanges, which runs before every item change and before Save.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using WebRSSBuilder.Core;
using System.IO;
using WebRSSBuilder.ASP;

namespace WebRSSBuilder.ASP
{
    public partial class ViewRss : System.Web.UI.Page
    {
        /// <summary>
        /// A page object lives for one request, so this field is refilled from Session on each
        /// postback and replaced whenever LoadDataProvider runs.
        /// </summary>
        private RSSObjectDataProvider rf;
       
        protected void Page_Load(object sender, EventArgs e)
        {
            
            if (!IsPostBack)
            {
                
                
                //default.aspx
                if (Session["FileName"] == null)
                {
                    // Response.Redirect ends the request, so the code below never runs without
                    // session data.
                    Response.Redirect("Default.aspx");
                }
                //roles
                else
                    if (!User.IsInRole(Session["Role"].ToString()))
                    {
                        // Stored as a string; Error.aspx parses it back to a number.
                        Session["ErrorNo"] = "1";
                        Response.Redirect("Error.aspx");
                    }

                

                string fileURL = Session["FileURL"].ToString();
                this.Page.Title = "View " + Session["FileName"].ToString();
                try
                {
                    rf = new RSSObjectDataProvider(fileURL, new RSSFeedXLinqController());
                    Session["DataSource"] = rf;
                    BindData();
                }
                catch (FileNotFoundException)
                {
                    // A missing feed file maps to error 2, for which Error.aspx has a fixed
                    // message.
                    Session["ErrorNo"] = "2";
                    Response.Redirect("Error.aspx");
                }
                catch (Exception ex)
                {
                    // Any other load failure maps to error 3, and Error.aspx shows the message
                    // saved alongside it.
                    Session["ErrorNo"] = "3";
                    Session["ErrorMsg"] = ex.Message;
                    Response.Redirect("Error.aspx");
                }
            }
            else
            {
                rf = (RSSObjectDataProvider)Session["DataSource"];
            }
        }

        

        private void LoadDataProvider()
        {
            // Convert.ToString yields an empty string instead of throwing when FileURL is absent.
            string fileURL = Convert.ToString(Session["FileURL"]);
            rf = new RSSObjectDataProvider(fileURL, new RSSFeedXLinqController());
            Session["DataSource"] = rf;
        }

       
        private void BindData()
        {
            TextBoxTitle.Text = rf.Title;
            TextBoxURL.Text = rf.WebURL;
            TextBoxCopyright.Text = rf.Copyright;
            TextBoxLanguage.Text = rf.Language;
            TextBoxEditor.Text = rf.Editor;
            TextBoxWebMaster.Text = rf.Webmaster;
            TextBoxDescription.Text = rf.Description;
            TextBoxSubject.Text = rf.Subject;
            // Dates use long day and month names; SaveChanges reads them back with DateTime.Parse,
            // so the text must stay parseable in the current culture.
            TextBoxPubDate.Text = rf.PubDate.ToString("dddd MMMM d, yyyy");
            TextBoxLastBuild.Text = rf.LastBuildDate.ToString("dddd MMMM d, yyyy");
            TextBoxImageURL.Text = rf.ImgURL;
            TextBoxImgTitle.Text = rf.ImgTitle;
            TextBoxImgLink.Text = rf.ImgLink;
            // Only the exact value "text/xsl" selects the first item; any other style type,
            // including null, selects the second.
            if (rf.StyleType == "text/xsl")
                DropDownListType.SelectedIndex = 0;
            else
                DropDownListType.SelectedIndex = 1;
            
           
        }
        
       
        protected void SaveChanges()
        {
            rf.Title = TextBoxTitle.Text;
            rf.WebURL = TextBoxURL.Text;
            rf.Copyright = TextBoxCopyright.Text;
            rf.Language = TextBoxLanguage.Text;
            rf.Editor = TextBoxEditor.Text;
            rf.Webmaster = TextBoxWebMaster.Text;
            rf.Description = TextBoxDescription.Text;
            rf.Subject = TextBoxSubject.Text;
            rf.PubDate = DateTime.Parse(TextBoxPubDate.Text);
            rf.LastBuildDate = DateTime.Parse(TextBoxLastBuild.Text);
            rf.ImgURL = TextBoxImageURL.Text;
            rf.ImgTitle = TextBoxImgTitle.Text;
            rf.ImgLink = TextBoxImgLink.Text;
            // Takes the item's display text, so choosing the first item round-trips through
            // BindData only if that text is "text/xsl".
            rf.StyleType = DropDownListType.SelectedItem.Text;
            
        }

        

        #region ODS events
        /// <summary>
        /// Supplies the cached provider instead of letting the data source construct its own, so
        /// the grids read and change the same object as the textboxes.
        /// </summary>
        protected void ObjectDataSource1_ObjectCreating(object sender, ObjectDataSourceEventArgs e)
        {
            e.ObjectInstance = rf;
        }

        protected void ObjectDataSource2_ObjectCreating(object sender, ObjectDataSourceEventArgs e)
        {
            e.ObjectInstance = rf;
        }
        protected void ObjectDataSource2_Inserting(object sender, ObjectDataSourceMethodEventArgs e)
        {
            // Copies the current textbox values into the provider before the item change runs.
            SaveChanges();
        }

        protected void ObjectDataSource2_Deleting(object sender, ObjectDataSourceMethodEventArgs e)
        {
            SaveChanges();
        }

        protected void ObjectDataSource2_Updating(object sender, ObjectDataSourceMethodEventArgs e)
        {
            SaveChanges();
        }



        
        protected void ObjectDataSource2_Deleted(object sender, ObjectDataSourceStatusEventArgs e)
        {
            // Re-creates the provider from the URL, dropping in-memory state, then rebinds so both
            // views show the reloaded items.
            LoadDataProvider();
            GridView2.DataBind();
            DetailsView1.DataBind();
                
        }

        protected void ObjectDataSource2_Updated(object sender, ObjectDataSourceStatusEventArgs e)
        {
            LoadDataProvider();
            GridView2.DataBind();
            DetailsView1.DataBind();
        }

        protected void ObjectDataSource2_Inserted(object sender, ObjectDataSourceStatusEventArgs e)
        {
            LoadDataProvider();
            GridView2.DataBind();
            DetailsView1.DataBind();
        }
        #endregion

        protected void ButtonSave_Click(object sender, EventArgs e)
        {
                SaveChanges();
                // Textbox values are copied first; otherwise rf still holds the values from the
                // last load or item change.
                rf.Save();
        }

        protected void ButtonCancel_Click(object sender, EventArgs e)
        {
            // Discards edits by reloading from the URL and refilling the textboxes.
            LoadDataProvider();
            BindData();
        }

    }
}
