// Stand-in for .NET's ObjectDataSource where Mono's falls short: Mono's hands a select method's null
// result on as one null item, which bound fields cannot show. A select with a parameter still
// missing (no item chosen yet) is cancelled instead, so the bound control shows its empty data.
// Mono's bound fields also hand an empty text on as it is, which Mono's view then fails to convert
// (a date) or sets (an empty enclosure); as .NET turns it to null, the property keeps its default.
using System;
using System.Collections;
using System.Linq;
using System.Web.UI;

namespace WebFormsOnMono
{
    public class ObjectDataSource : System.Web.UI.WebControls.ObjectDataSource
    {
        View view;

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            Selecting += (sender, args) => args.Cancel |= args.InputParameters.Values.Cast<object>().Contains(null);
        }

        protected override DataSourceView GetView(string viewName)
        {
            return view ?? (view = new View(this, base.GetView(viewName)));
        }

        /// <summary>Hands each call on to Mono's view, the values posted empty left out of an insert or update.</summary>
        sealed class View : DataSourceView
        {
            readonly DataSourceView mono;

            public View(IDataSource owner, DataSourceView mono) : base(owner, mono.Name)
            {
                this.mono = mono;
                mono.DataSourceViewChanged += (sender, e) => OnDataSourceViewChanged(e);
            }

            public override bool CanInsert { get { return mono.CanInsert; } }

            public override bool CanUpdate { get { return mono.CanUpdate; } }

            public override bool CanDelete { get { return mono.CanDelete; } }

            public override void Select(DataSourceSelectArguments arguments, DataSourceViewSelectCallback callback)
            {
                mono.Select(arguments, callback);
            }

            public override void Insert(IDictionary values, DataSourceViewOperationCallback callback)
            {
                mono.Insert(WithoutEmpty(values), callback);
            }

            public override void Update(IDictionary keys, IDictionary values, IDictionary oldValues, DataSourceViewOperationCallback callback)
            {
                mono.Update(keys, WithoutEmpty(values), oldValues, callback);
            }

            public override void Delete(IDictionary keys, IDictionary oldValues, DataSourceViewOperationCallback callback)
            {
                mono.Delete(keys, oldValues, callback);
            }

            protected override IEnumerable ExecuteSelect(DataSourceSelectArguments arguments)
            {
                throw new NotSupportedException();
            }

            static IDictionary WithoutEmpty(IDictionary values)
            {
                foreach (object key in values.Keys.Cast<object>().Where(key => "".Equals(values[key])).ToList())
                    values.Remove(key);
                return values;
            }
        }
    }
}
