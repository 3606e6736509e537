/*
 * Binds a download-server field to a DownServerControl and can remember its last entry in a
 * per-model cookie. Settings[0] gives the column width, Settings[1] switches the cookie on, and an
 * optional Settings[2] gives the model id appended to the cookie name. A postback copies the
 * control text into FieldValue and saves the cookie. A first load shows FieldValue and reads the
 * cookie only when that leaves the box empty.
 */
using System;
using System.Web;
using DradeZo.Framework.Common;

namespace DradeZo.SiteFactory.WebSite.Controls.FieldControl
{
    public class DownServerType : DradeZo.SiteFactory.ExtendedControls.BaseFieldControl
    {
        protected string m_ModelId;
        protected DradeZo.SiteFactory.ModelControls.DownServerControl TxtDownServer;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ReqTxtDownServer;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Settings.Count > 2)
            {
                // Without a third setting m_ModelId stays null, so the cookie name is just
                // "PredefinedField".
                m_ModelId = Settings[2];
            }

            TxtDownServer.Columns = DataConverter.CLng(Settings[0]);
            TxtDownServer.IsAdminManage = IsAdminManage;
            if (EnableNull)
            {
                ReqTxtDownServer.Visible = true;
            }

            if (IsPostBack)
            {
                FieldValue = TxtDownServer.Text;
                #region SaveToCookie
                if (Settings.Count > 1 && DataConverter.CBoolean(Settings[1]))
                {
                    // The text is URL-encoded into the "DownServer" subkey and decoded again when
                    // read on a later first load; the cookie expires one year after each save.
                    Response.Cookies["PredefinedField" + m_ModelId]["DownServer"] = HttpUtility.UrlEncode(TxtDownServer.Text);
                    Response.Cookies["PredefinedField" + m_ModelId].Expires = DateTime.Now.AddYears(1);
                }
                #endregion
            }
            else
            {
                if (!string.IsNullOrEmpty(FieldValue))
                    TxtDownServer.Text = FieldValue;

                #region GetFromCookie
                if (string.IsNullOrEmpty(TxtDownServer.Text) && Settings.Count > 1 && DataConverter.CBoolean(Settings[1]) && Request.Cookies["PredefinedField" + m_ModelId] != null)
                {
                    TxtDownServer.Text = HttpUtility.UrlDecode(Request.Cookies["PredefinedField" + m_ModelId]["DownServer"]);
                }
                #endregion
            }
        }
    }
}
