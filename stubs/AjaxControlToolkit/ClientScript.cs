// Stand-in for AjaxControlToolkit: registers the one client script file of its controls and their start-up calls.
using System.Web;
using System.Web.UI;

namespace AjaxControlToolkit
{
    internal static class ClientScript
    {
        /// <summary>
        /// Registers the script file and a start-up call; through the page's ScriptManager where it
        /// has one, so both also run after a partial postback of an UpdatePanel.
        /// </summary>
        public static void Register(Control control, string startupCall)
        {
            if (ScriptManager.GetCurrent(control.Page) == null)
            {
                // Mono's ScriptManager registers nothing on a page without a ScriptManager.
                control.Page.ClientScript.RegisterClientScriptResource(typeof(ClientScript), "AjaxControlToolkit.AjaxControlToolkit.js");
                control.Page.ClientScript.RegisterStartupScript(typeof(ClientScript), control.UniqueID, startupCall, true);
                return;
            }
            ScriptManager.RegisterClientScriptResource(control, typeof(ClientScript), "AjaxControlToolkit.AjaxControlToolkit.js");
            ScriptManager.RegisterStartupScript(control, typeof(ClientScript), control.UniqueID, startupCall, true);
        }

        public static string Quote(string value)
        {
            return "'" + HttpUtility.JavaScriptStringEncode(value ?? string.Empty) + "'";
        }

        /// <summary>
        /// The client id of the control named by id, looked up from the extender's naming
        /// container outwards, as the toolkit does; the id itself when none is found.
        /// </summary>
        public static string ClientIdOf(Control from, string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return string.Empty;
            }
            for (Control c = from.NamingContainer; c != null; c = c.NamingContainer)
            {
                Control found = c.FindControl(id);
                if (found != null)
                {
                    return found.ClientID;
                }
            }
            return id;
        }
    }
}
