namespace WebRSSBuilder.ASP
{
    public partial class Error
    {
        protected global::System.Web.UI.WebControls.Label LabelErrorNo;

        protected global::System.Web.UI.WebControls.Label LabelMsg;
    }
}
