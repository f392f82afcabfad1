// Stand-in for DevExpress's ASPxPopupControl: a panel drawn as a dialog box under its header.
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace DevExpress.Web.ASPxPopupControl
{
    public class ASPxPopupControl : Panel
    {
        public String HeaderText
        {
            get { return (String)ViewState["HeaderText"] ?? ""; }
            set { ViewState["HeaderText"] = value; }
        }

        /// <summary>
        /// While false the dialog is hidden with display:none, so its fields still post.
        /// </summary>
        public bool ShowOnPageLoad
        {
            get { return (bool)(ViewState["ShowOnPageLoad"] ?? false); }
            set { ViewState["ShowOnPageLoad"] = value; }
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            base.AddAttributesToRender(writer);
            writer.AddStyleAttribute("position", "fixed");
            writer.AddStyleAttribute("top", "5%");
            writer.AddStyleAttribute("left", "20%");
            writer.AddStyleAttribute("background", "#fff");
            writer.AddStyleAttribute("border", "1px solid #888");
            writer.AddStyleAttribute("padding", "8px");
            if (!ShowOnPageLoad)
            {
                writer.AddStyleAttribute("display", "none");
            }
        }

        /// <summary>
        /// Writes only the header text above the content, with no close button, unlike DevExpress's
        /// popup, whose header shows one by default.
        /// </summary>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.Write("<h3>" + HttpUtility.HtmlEncode(HeaderText) + "</h3>");
            base.RenderContents(writer);
        }
    }

    public class PopupControlContentControl : Control
    {
    }
}
