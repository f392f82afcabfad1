using System;
using System.Web;
using System.Web.UI;

namespace per.forever.project.studenthostel.Commom
{
    public class MessageBox
    {
        /// <summary>
        /// Shows the message as an alert on the current page, after full and UpdatePanel postbacks.
        /// </summary>
        public static void Show(String message)
        {
            Page page = (Page)HttpContext.Current.CurrentHandler;
            ScriptManager.RegisterStartupScript(page, typeof(MessageBox), Guid.NewGuid().ToString(), "alert(" + HttpUtility.JavaScriptStringEncode(message, true) + ");", true);
        }
    }
}
