namespace WebRSSBuilder.ASP
{
    public partial class _Default
    {
        protected global::System.Web.UI.WebControls.GridView GridView1;

        protected global::System.Web.UI.WebControls.LinqDataSource LinqDataSource1;
    }
}
