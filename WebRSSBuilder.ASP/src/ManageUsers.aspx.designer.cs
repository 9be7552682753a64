namespace WebRSSBuilder.ASP
{
    public partial class ManageUsers
    {
        protected global::AjaxControlToolkit.ToolkitScriptManager ScriptManager1;

        protected global::System.Web.UI.UpdatePanel updatepanel1;

        protected global::System.Web.UI.WebControls.Label Label1;

        protected global::System.Web.UI.WebControls.Label Label2;

        protected global::System.Web.UI.WebControls.TextBox TextBoxUserName;

        protected global::AjaxControlToolkit.AutoCompleteExtender autoComplete1;

        protected global::System.Web.UI.WebControls.Button ButtonSearch;

        protected global::System.Web.UI.WebControls.CheckBoxList RoleList;

        protected global::System.Web.UI.WebControls.LinkButton LinkButtonSave;

        protected global::System.Web.UI.WebControls.LinkButton LinkButtonCancel;
    }
}
