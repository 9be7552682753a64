/*
 * Admin-only page that lists files in a grid and adds new ones through a DetailsView in a modal
 * popup. Button2 opens and clears the form; BtnSave inserts the record and refreshes the grid.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Security;

namespace WebRSSBuilder.ASP
{
    public partial class ManageFiles : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Non-admins get error 1; Response.Redirect ends the request, so no handler runs for
            // them.
            if (!User.IsInRole("Admin"))
            {
                Session["ErrorNo"] = 1;
                Response.Redirect("Error.aspx");
            }
        }
        
        protected void Button2_Click(object sender, EventArgs e)
        {
            DetailsView1.Visible = true;
            PopupPanel.Visible = true;
            // Shows the popup, then blanks the textbox at control index 1 of the value cell in the
            // first two DetailsView rows so each new entry starts empty.
            Button2_ModalPopupExtender.Show();
            ((TextBox)DetailsView1.Rows[0].Cells[1].Controls[1]).Text = "";
            ((TextBox)DetailsView1.Rows[1].Cells[1].Controls[1]).Text = "";
            UpdatePanel1.Update();
        }
       
        protected void BtnSave_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                // Validation already passed above, so InsertItem is told not to validate again.
                DetailsView1.InsertItem(false);
                PopupPanel.Visible = false;
                Button2_ModalPopupExtender.Hide();
                GridView1.DataBind();
                UpdatePanel1.Update();
            }
        }
    }
}
