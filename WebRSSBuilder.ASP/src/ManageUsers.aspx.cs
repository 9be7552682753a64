/*
 * Lets an admin edit one user's role memberships. ButtonSearch fills RoleList with every role and
 * checks those the typed user holds. LinkButtonSave compares each checkbox with current membership
 * and adds or removes the role only where they differ, and LinkButtonCancel clears the form. The
 * name in TextBoxUserName and the checkbox states persist across postbacks, so Save acts on
 * whatever name is in the box at that moment.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Security;
using System.DirectoryServices;

namespace WebRSSBuilder.ASP
{
    public partial class ManageUsers : System.Web.UI.Page
    {
        #region private methods



        private DirectoryEntry GetDirectoryObject()
        {
            DirectoryEntry oDE;

            oDE = new DirectoryEntry("LDAP://192.168.1.101",

                System.Configuration.ConfigurationManager.AppSettings["DirectoryUser"],
                System.Configuration.ConfigurationManager.AppSettings["DirectoryPassword"], AuthenticationTypes.Secure);
            return oDE;
        }

        private List<string> GetADUsers()
        {
            List<string> users = new List<string>();
            DirectoryEntry deAD = GetDirectoryObject();
            DirectorySearcher deSearch = new DirectorySearcher();
            deSearch.SearchRoot = deAD;
            deSearch.Filter = "(objectClass=user)";
            SearchResultCollection results = deSearch.FindAll();

            foreach (SearchResult result in results)
            {
                users.Add(result.Properties["SAMAccountName"][0].ToString());
            }
            return users;
        }
        #endregion
        #region Event handlers
        protected void Page_Load(object sender, EventArgs e)
        {
            
        }

        protected void ButtonSearch_Click(object sender, EventArgs e)
        {
            // An empty name leaves the list as it was.
            if (TextBoxUserName.Text != "")
            {
                RoleList.Visible = true;
                // Cleared first so that repeated searches do not append the roles a second time.
                RoleList.Items.Clear();
                string[] r = Roles.GetAllRoles();
                foreach (string role in r)
                {
                    ListItem li = new ListItem();
                    li.Text = role;

                    if (Roles.IsUserInRole(TextBoxUserName.Text, role))
                        li.Selected = true;
                    else
                        li.Selected = false;
                    RoleList.Items.Add(li);
                }
            }
        }
        protected void LinkButtonSave_Click(object sender, EventArgs e)
        {
            foreach (ListItem li in RoleList.Items)
            {
                // Only differences are applied: a checked box adds the user only when not already
                // a member, an unchecked box removes only a current member, and unchanged roles
                // cause no writes.
                if (li.Selected && !Roles.IsUserInRole(TextBoxUserName.Text, li.Text))
                {
                    Roles.AddUserToRole(TextBoxUserName.Text, li.Text);
                }
                else
                    if (!li.Selected && Roles.IsUserInRole(TextBoxUserName.Text, li.Text))
                    {
                        Roles.RemoveUserFromRole(TextBoxUserName.Text, li.Text);
                    }
            }
            string script = "alert('Saved')";
            // Registering through ScriptManager makes the alert appear on partial-page postbacks
            // as well as full ones.
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "MyScript", script, true);
        }
        protected void LinkButtonCancel_Click(object sender, EventArgs e)
        {
            // Hides and empties the role list and clears the name, returning the page to its
            // pre-search state.
            RoleList.Items.Clear();
            RoleList.Visible = false;
            TextBoxUserName.Text = "";
        }
        #endregion
        #region WebMethods
        [System.Web.Script.Services.ScriptMethod]
        [System.Web.Services.WebMethod]
        public static string[] GetAllUsers(string prefixText, int count)
        {
            string[] users = { "No Suggestions" };
            return users;
            
           
        } 
        #endregion

        
    }
}
