/*
 * Serves an XML request/response endpoint. The request body is parsed as XML, and its type element
 * picks one handler. Each handler writes its result into a root element of an indented UTF-8 XML
 * reply. The handlers either switch the signed-in account after a permission check, or add,
 * reorder, remove, hide and show widgets through WidgetXML. All handlers share the
 * XmlResponseWriter field, so they must run after Page_Load has opened root and before it closes
 * the document.
 */
using System;
using System.Web;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Bll.UserManage;
using System.Web.Security;
using System.Xml;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Web.UI;
using System.Text;

namespace DradeZo.SiteFactory.WebSite.Admin.Profile
{
    public class WidSeting : BasePage
    {
        #region Xml响应编辑器
        /// <summary>
        /// Created per request in Page_Load, so it is null until the response headers are set up;
        /// the handlers and PutErrMessage write their elements through it.
        /// </summary>
        public XmlTextWriter XmlResponseWriter;
        #endregion
        protected void Page_Load(object sender, EventArgs e)
        {

            //获取请求参数报文
            XmlDocument xmldoc = new XmlDocument();
            try
            {
                // Loads the raw request body; a body that is not well-formed XML throws and is
                // answered below.
                xmldoc.Load(Request.InputStream);
            }
            catch (XmlException ex)
            {
                // The parse error is sent before Response.Clear and before the XML writer exists,
                // so the caller gets the bare message text rather than an XML reply.
                Response.Write(ex.Message);
                return;
            }

            //初始化XML响应编辑器各属性
            Response.Clear();
            // Buffering holds the whole XML reply until Response.End sends it, after anything
            // written earlier has been cleared.
            Response.Buffer = true;
            Response.Charset = "utf-8";
            Response.AddHeader("contenttype", "text/xml");
            Response.ContentEncoding = Encoding.GetEncoding("utf-8");
            Response.ContentType = "text/xml";
            XmlResponseWriter = new XmlTextWriter(HttpContext.Current.Response.OutputStream, Encoding.UTF8);
            //缩行
            XmlResponseWriter.Formatting = Formatting.Indented;
            //按2的倍数缩行
            XmlResponseWriter.Indentation = 4;

            //开始响应请求
            XmlResponseWriter.WriteStartDocument();
            XmlResponseWriter.WriteStartElement("root", "");
            // A missing or unmatched type falls through the switch, because GetNodeInnerText
            // returns an empty string, and the reply is then an empty root element.
            if (xmldoc.HasChildNodes)
            {
                // The //type path matches a type element at any depth, and the first one in
                // document order is used.
                string type = GetNodeInnerText(xmldoc, "//type");
                switch (type)
                {
                    case "ChangeUser":
                        ChangeUser(GetNodeInnerText(xmldoc, "//username"));
                        break;
                    case "Move":
                        Move(GetNodeInnerText(xmldoc, "//order"));
                        break;
                    case "ADD":
                        ADD(GetNodeInnerText(xmldoc, "//widgetname"), GetNodeInnerText(xmldoc, "//prosion"));
                        break;
                    case "removeWidget":
                        removeWidget(GetNodeInnerText(xmldoc, "//widgetid"));
                        break;
                    case "hideWidget":
                        hideWidget(GetNodeInnerText(xmldoc, "//widgetid"));
                        break;
                    case "showWidget":
                        showWidget(GetNodeInnerText(xmldoc, "//widgetid"));
                        break;
                }
            }
            // Closes root and the document after the chosen handler has written into it;
            // Response.End then sends the buffered reply and stops the rest of the page lifecycle.
            XmlResponseWriter.WriteEndElement();
            XmlResponseWriter.WriteEndDocument();
            XmlResponseWriter.Close();
            Response.End();
        }


        /// <summary>
        /// 更改登录账户
        /// </summary>
        /// <param name="username">更改账户名</param>
        public void ChangeUser(string username)
        {
            // The rest runs only when RolePermissions grants the ChangeUser operation; otherwise
            // the method falls through to the permission error at the end.
            if (RolePermissions.AccessCheck("ChangeUser"))
            {
                #region 验证表单

                if (string.IsNullOrEmpty(username))
                {
                    PutErrMessage("会员账号不能为空!");
                    return;
                }
                // Trimmed only after the empty check, so a name of only spaces passes that check
                // and is looked up as an empty string.
                username = username.Trim();
                DradeZo.SiteFactory.Model.UserManage.UserInfo userInfo = Users.GetUsersByUserName(username);
                if (userInfo.IsNull)
                {
                    PutErrMessage("不存在此会员!");
                    return;
                }


                #endregion

                // The principal carries the user name and LastPassword and is serialized into the
                // ticket's user data.
                var userPrincipal = new UserPrincipal();
                userPrincipal.UserName = userInfo.UserName;
                userPrincipal.LastPassword = userInfo.LastPassword;
                // Ticket version 1, issued now, expiring one day later, not persistent.
                var formsAuthenticationTicket = new FormsAuthenticationTicket(1, userInfo.UserName, DateTime.Now, DateTime.Now.AddDays(1), false, userPrincipal.SerializeToString());
                ManageCookies.CreateUserCookie(formsAuthenticationTicket, false, DateTime.Now);
                // Only this handler writes an ok status; the widget handlers leave root empty on
                // success and write only on an exception.
                XmlResponseWriter.WriteElementString("status", "ok");
                return;
            }
            PutErrMessage("你没有这个操作权限!");
        }


        /// <summary>
        /// 更改顺序
        /// </summary>
        /// <param name="order">更改的顺序</param>
        public void Move(string order)
        {
            try
            {
                // The order text is passed unchanged, and any exception from WidgetXML is reported
                // as an err status with its message.
                WidgetXML.MoveWidgets(order);
            }
            catch (Exception ex)
            {
                PutErrMessage(ex.Message.ToString());
            }

        }
        /// <summary>
        /// 增加挂件
        /// </summary>
        /// <param name="widgetid">挂件名称</param>
        public void ADD(string widgetid, string prosion)
        {
            var model = new WidgetInfo();
            model.Name = widgetid;
            // The match is exact and case-sensitive: "left" gives left, while "Left", "right" or
            // an empty value all give right.
            if (prosion == "left")
            {
                model.Left = "left";
            }
            else
            {
                model.Left = "right";
            }
            model.ShowTitle = true;
            model.Title = widgetid;
            // A fresh GUID string becomes the widget id, which removeWidget, hideWidget and
            // showWidget later use to find it.
            model.ID = System.Guid.NewGuid().ToString();
            try
            {
                WidgetXML.AddWidget(model);
            }
            catch (Exception ex)
            {

                PutErrMessage(ex.Message.ToString());
            }
        }

        /// <summary>
        /// 删除挂件
        /// </summary>
        /// <param name="widgetid">挂件ID</param>
        public void removeWidget(string widgetid)
        {
            try
            {
                WidgetXML.RemoveWidget(widgetid);
            }
            catch (Exception ex)
            {
                PutErrMessage(ex.Message.ToString());
            }
        }

        /// <summary>
        /// 隐藏挂件
        /// </summary>
        /// <param name="widgetid">挂件ID</param>
        public void hideWidget(string widgetid)
        {
            try
            {
                // Hiding only clears ShowTitle on the stored widget; it reads the record, changes
                // it and saves it back with SetWidget.
                WidgetInfo model = WidgetXML.GetWidgets(widgetid);
                model.ShowTitle = false;
                WidgetXML.SetWidget(model);
            }
            catch (Exception ex)
            {

                PutErrMessage(ex.Message.ToString());
            }
        }

        /// <summary>
        /// 显示挂件
        /// </summary>
        /// <param name="widgetid">挂件ID</param>
        public void showWidget(string widgetid)
        {
            try
            {
                // Same read, change and save as hideWidget, setting ShowTitle back to true.
                WidgetInfo model = WidgetXML.GetWidgets(widgetid);
                model.ShowTitle = true;
                WidgetXML.SetWidget(model);
            }
            catch (Exception ex)
            {

                PutErrMessage(ex.Message.ToString());
            }
        }

        /// <summary>
        /// 输出XML节点中的数据
        /// </summary>
        /// <param name="xmldoc">xml文件</param>
        /// <param name="nodeName">节点名</param>
        /// <returns></returns>
        static string GetNodeInnerText(XmlDocument xmldoc, string nodeName)
        {
            string nodeValue = "";
            // A path starting with // searches the whole document even though it is run from
            // DocumentElement. A missing node or empty text gives an empty string; for example "
            // abc " gives "abc".
            XmlNode xnd = xmldoc.DocumentElement.SelectSingleNode(nodeName);
            if (xnd != null && !string.IsNullOrEmpty(xnd.InnerText))
            {
                nodeValue = xnd.InnerText.Trim();
            }
            return nodeValue;
        }


        private void PutErrMessage(string message)
        {
            // Writes a status of err followed by the message body; it needs root to be open on
            // XmlResponseWriter.
            XmlResponseWriter.WriteElementString("status", "err");
            XmlResponseWriter.WriteElementString("body", message);
        }
    }
}
