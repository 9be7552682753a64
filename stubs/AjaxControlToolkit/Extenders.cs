// Stand-in for AjaxControlToolkit (not served here): plain server controls with only the members
// the site's pages use. They render no script; the modal popup is shown and hidden on the server.
using System.Web.UI;

namespace AjaxControlToolkit
{
    public class ToolkitScriptManager : ScriptManager
    {
    }

    public abstract class ExtenderControlBase : Control
    {
        public string TargetControlID { get; set; }
    }

    public class ModalPopupExtender : ExtenderControlBase
    {
        public string PopupControlID { get; set; }

        public void Show()
        {
            NamingContainer.FindControl(PopupControlID).Visible = true;
        }

        public void Hide()
        {
            NamingContainer.FindControl(PopupControlID).Visible = false;
        }
    }

    public class CalendarExtender : ExtenderControlBase
    {
    }

    public class AutoCompleteExtender : ExtenderControlBase
    {
        public string ServiceMethod { get; set; }
    }
}
