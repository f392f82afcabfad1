// Stand-in for DevExpress's ASPxPanel controls, built on the System.Web panel.
using System.Web.UI;
using System.Web.UI.WebControls;

namespace DevExpress.Web.ASPxPanel
{
    public class ASPxPanel : Panel
    {
    }

    public class PanelContent : Control
    {
    }
}
