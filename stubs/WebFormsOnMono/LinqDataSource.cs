// Stand-in for the insert of .NET's LinqDataSource: Mono's sets the posted strings on the new row
// without converting them, looks its table up wrongly and never submits. Select stays Mono's.
using System;
using System.Collections;
using System.ComponentModel;
using System.Data.Linq;
using System.Reflection;
using System.Web;
using System.Web.UI.WebControls;

namespace WebFormsOnMono
{
    public class LinqDataSource : System.Web.UI.WebControls.LinqDataSource
    {
        protected override LinqDataSourceView CreateView()
        {
            return new View(this, HttpContext.Current);
        }

        sealed class View : LinqDataSourceView
        {
            public View(LinqDataSource owner, HttpContext context) : base(owner, "DefaultView", context)
            {
            }

            /// <summary>Inserts a row into the context's table named TableName, each value converted to its property's type.</summary>
            protected override int ExecuteInsert(IDictionary values)
            {
                var context = (DataContext)Activator.CreateInstance(ContextType);
                var table = (ITable)ContextType.GetProperty(TableName).GetValue(context, null);
                Type rowType = table.GetType().GetGenericArguments()[0];
                object row = Activator.CreateInstance(rowType);
                foreach (DictionaryEntry value in values)
                {
                    PropertyInfo property = rowType.GetProperty((string)value.Key);
                    bool convert = value.Value != null && !property.PropertyType.IsInstanceOfType(value.Value);
                    property.SetValue(row, convert ? TypeDescriptor.GetConverter(property.PropertyType).ConvertFrom(value.Value) : value.Value, null);
                }
                table.InsertOnSubmit(row);
                context.SubmitChanges();
                return 1;
            }
        }
    }
}
