// Stand-in for .NET's ObjectDataSource where Mono's falls short: Mono's hands a select method's null
// result on as one null item, which bound fields cannot show. A select with a parameter still
// missing (no item chosen yet) is cancelled instead, so the bound control shows its empty data.
using System;
using System.Linq;

namespace WebFormsOnMono
{
    public class ObjectDataSource : System.Web.UI.WebControls.ObjectDataSource
    {
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            Selecting += (sender, args) => args.Cancel |= args.InputParameters.Values.Cast<object>().Contains(null);
        }
    }
}
