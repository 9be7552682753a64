namespace WebRSSBuilder.ASP
{
    public partial class ViewRss
    {
        protected global::AjaxControlToolkit.ToolkitScriptManager ToolkitScriptManager1;

        protected global::System.Web.UI.UpdateProgress UpdateProgress1;

        protected global::System.Web.UI.WebControls.Button ButtonSave;

        protected global::System.Web.UI.WebControls.Button ButtonCancel;

        protected global::System.Web.UI.WebControls.Label LabelFeedTitle;

        protected global::System.Web.UI.WebControls.Label LabelTitle;

        protected global::System.Web.UI.WebControls.TextBox TextBoxTitle;

        protected global::System.Web.UI.WebControls.Label LabelURL;

        protected global::System.Web.UI.WebControls.TextBox TextBoxURL;

        protected global::System.Web.UI.WebControls.Label LabelCopyright;

        protected global::System.Web.UI.WebControls.TextBox TextBoxCopyright;

        protected global::System.Web.UI.WebControls.Label LabelLanguage;

        protected global::System.Web.UI.WebControls.TextBox TextBoxLanguage;

        protected global::System.Web.UI.WebControls.Label LabelEditor;

        protected global::System.Web.UI.WebControls.TextBox TextBoxEditor;

        protected global::System.Web.UI.WebControls.Label LabelWebMaster;

        protected global::System.Web.UI.WebControls.TextBox TextBoxWebMaster;

        protected global::System.Web.UI.WebControls.Label LabelDescription;

        protected global::System.Web.UI.WebControls.TextBox TextBoxDescription;

        protected global::System.Web.UI.WebControls.Label LabelSubject;

        protected global::System.Web.UI.WebControls.TextBox TextBoxSubject;

        protected global::System.Web.UI.WebControls.Label Label9;

        protected global::System.Web.UI.UpdatePanel UpdatePanel2;

        protected global::System.Web.UI.WebControls.TextBox TextBoxPubDate;

        protected global::AjaxControlToolkit.CalendarExtender TextBoxPubDate_CalendarExtender;

        protected global::System.Web.UI.WebControls.Label Label10;

        protected global::System.Web.UI.UpdatePanel UpdatePanel3;

        protected global::System.Web.UI.WebControls.TextBox TextBoxLastBuild;

        protected global::AjaxControlToolkit.CalendarExtender TextBoxLastBuild_CalendarExtender;

        protected global::System.Web.UI.WebControls.Label LabelImageTitle;

        protected global::System.Web.UI.WebControls.Label LabelImageURL;

        protected global::System.Web.UI.WebControls.TextBox TextBoxImageURL;

        protected global::System.Web.UI.WebControls.Label LabelImgTitle;

        protected global::System.Web.UI.WebControls.TextBox TextBoxImgTitle;

        protected global::System.Web.UI.WebControls.Label LabelImgLink;

        protected global::System.Web.UI.WebControls.TextBox TextBoxImgLink;

        protected global::System.Web.UI.WebControls.Label LabelStyleSheetTitle;

        protected global::System.Web.UI.WebControls.Label LabelType;

        protected global::System.Web.UI.WebControls.DropDownList DropDownListType;

        protected global::System.Web.UI.WebControls.Label LabelLink;

        protected global::System.Web.UI.WebControls.TextBox TextBoxLink;

        protected global::System.Web.UI.WebControls.ObjectDataSource ObjectDataSource2;

        protected global::System.Web.UI.WebControls.ObjectDataSource ObjectDataSource1;

        protected global::System.Web.UI.UpdatePanel UpdatePanel1;

        protected global::System.Web.UI.WebControls.GridView GridView2;

        protected global::System.Web.UI.WebControls.DetailsView DetailsView1;
    }
}
