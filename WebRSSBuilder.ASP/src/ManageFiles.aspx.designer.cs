namespace WebRSSBuilder.ASP
{
    public partial class ManageFiles
    {
        protected global::AjaxControlToolkit.ToolkitScriptManager ScriptManager1;

        protected global::System.Web.UI.UpdatePanel UpdatePanel1;

        protected global::System.Web.UI.WebControls.Label Label2;

        protected global::System.Web.UI.WebControls.GridView GridView1;

        protected global::System.Web.UI.WebControls.Button Button2;

        protected global::AjaxControlToolkit.ModalPopupExtender Button2_ModalPopupExtender;

        protected global::System.Web.UI.WebControls.Panel PopupPanel;

        protected global::System.Web.UI.WebControls.DetailsView DetailsView1;

        protected global::System.Web.UI.WebControls.LinkButton btnSave;

        protected global::System.Web.UI.WebControls.LinkButton btnClose;

        protected global::System.Web.UI.WebControls.LinqDataSource LinqDataSource1;

        protected global::System.Web.UI.WebControls.LinqDataSource LinqDataSource2;
    }
}
