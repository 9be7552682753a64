/*
 * Shows an error number and message chosen from Session["ErrorNo"], which other pages set before
 * redirecting here. Without that key, both labels keep their markup text.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;


namespace WebRSSBuilder.ASP
{
    public partial class Error : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["ErrorNo"] != null)
            {
                // ToString followed by Parse accepts both the int 1 stored by ManageFiles and the
                // string "1" stored by ViewRss.
                int error = int.Parse(Session["ErrorNo"].ToString());
                LabelErrorNo.Text = "Error " + error.ToString();
                switch (error)
                {
                    case 1:
                        LabelMsg.Text = "You are not authorized to view the page";
                        break;
                    case 2:
                        LabelMsg.Text = "The file you requested is not found";
                        break;
                    // Any other number, such as 3 from ViewRss, shows the exception text saved in
                    // Session["ErrorMsg"].
                    default:
                        LabelMsg.Text = Session["ErrorMsg"].ToString();
                        break;
                        
                }
            }
        }
    }
}
