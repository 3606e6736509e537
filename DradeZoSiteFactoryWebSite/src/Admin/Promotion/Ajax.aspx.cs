/*
 * Answers XML requests from promotion admin pages. The body is parsed first; if that fails, the
 * text of ~/Temp/ajaxnote.txt is written as plain text, or the parse error when that file is
 * missing. A parsed request gets an err status when the Host header differs from the request URL's
 * authority, or when an earlier stage left a non-empty ErrorStatus in HttpContext.Items. Otherwise
 * the type element chooses the handler; only Promotion is handled. It totals commissions for a
 * list of ids and writes the sum and a grand total.
 */
using System;
using System.Web;
using DradeZo.SiteFactory.Bll.Promotion;
using System.Xml;
using DradeZo.SiteFactory.Web.UI;
using System.Text;
using System.IO;
using DradeZo.Framework.Common;

namespace DradeZo.SiteFactory.WebSite.Admin.Promotion
{
    public class Ajax : BasePage
    {
        #region Xml响应编辑器
        public XmlTextWriter XmlResponseWriter;

        #endregion
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        private static readonly object _lock = new object();

        protected void Page_Load(object sender, EventArgs e)
        {
            string actionType = Request["type"];
            //获取请求参数报文
            var xmldoc = new XmlDocument();
            try
            {
                xmldoc.Load(Request.InputStream);
            }

            catch (XmlException ex)
            {

                const string fileName = "~/Temp/ajaxnote.txt";
                var filePath = HttpContext.Current.Server.MapPath(fileName);
                // When the note file exists, its contents replace the parse error message in the
                // plain-text reply.
                if (File.Exists(filePath))
                {
                    Response.Write(File.ReadAllText(filePath));
                }
                else
                {
                    Response.Write(ex.Message);
                }

                return;
            }




            //初始化XML响应编辑器各属性
            Response.Clear();
            Response.Buffer = true;
            Response.Charset = "utf-8";
            Response.AddHeader("contenttype", "text/xml");
            Response.ContentEncoding = Encoding.GetEncoding("utf-8");
            Response.ContentType = "text/xml";
            XmlResponseWriter = new XmlTextWriter(HttpContext.Current.Response.OutputStream, Encoding.UTF8)
            {
                //缩行
                Formatting = Formatting.Indented,
                //按2的倍数缩行
                Indentation = 4
            };

            //开始响应请求
            XmlResponseWriter.WriteStartDocument();
            XmlResponseWriter.WriteStartElement("root", "");
            // HTTP_HOST holds the Host header the client sent. It is compared with
            // Request.Url.Authority, ignoring case, and a mismatch ends the reply here with an err
            // status and a body.
            if (string.Compare(Request.ServerVariables["HTTP_HOST"], Request.Url.Authority, StringComparison.OrdinalIgnoreCase) != 0)
            {
                XmlResponseWriter.WriteElementString("status", "err");
                XmlResponseWriter.WriteElementString("body", "禁止跨域访问本文件");
                XmlResponseWriter.WriteEndElement();
                XmlResponseWriter.WriteEndDocument();
                XmlResponseWriter.Close();
                Response.End();

                return;
            }

            // ErrorStatus is read from the per-request Items collection; any non-empty value
            // produces a bare err status with no body.
            var isErr = HttpContext.Current.Items["ErrorStatus"] as string;
            if (!string.IsNullOrEmpty(isErr))
            {
                XmlResponseWriter.WriteElementString("status", "err");
                XmlResponseWriter.WriteEndElement();
                XmlResponseWriter.WriteEndDocument();
                XmlResponseWriter.Close();
                Response.End();
                return;
            }




            string type;

            if (xmldoc.HasChildNodes)
            {
                // //type finds the first type element anywhere in the request; an empty or unknown
                // value leaves root empty.
                type = GetNodeInnerText(xmldoc, "//type");
                if (xmldoc.DocumentElement != null)
                {
                    XmlNodeList xnlist = xmldoc.DocumentElement.FirstChild.ChildNodes;
                    switch (type)
                    {
                        case "Promotion":
                            PromotionGetCommissionSum(xmldoc);
                            break;
                    }
                }
            }
            XmlResponseWriter.WriteEndElement();
            XmlResponseWriter.WriteEndDocument();
            XmlResponseWriter.Close();
            Response.End();
        }


        /// <summary>
        /// 输出XML节点中的数据
        /// </summary>
        /// <param name="xmldoc">xml文件</param>
        /// <param name="nodeName">节点名</param>
        /// <returns></returns>
        private static string GetNodeInnerText(XmlDocument xmldoc, string nodeName)
        {
            var nodeValue = "";
            if (xmldoc.DocumentElement != null)
            {
                XmlNode xnd = xmldoc.DocumentElement.SelectSingleNode(nodeName);
                if (xnd != null && !string.IsNullOrEmpty(xnd.InnerText))
                {
                    nodeValue = xnd.InnerText.Trim();
                }
            }
            return nodeValue;
        }

        /// <summary>
        /// typeid 1 sums through CommissionDetailManage and adds the users value, while typeid 2
        /// sums through RegisterPromotionManage and adds the shop value. With no ids the sum is
        /// 0.00, but the total still adds users or shop. Any other typeid gives 0.00 for both.
        /// </summary>
        private void PromotionGetCommissionSum(XmlDocument xmldoc)
        {
            decimal getCommissionSum = 0.00M;
            decimal CommissionSum = 0.00M;
            string id = "";
            string[] idList = GetNodeInnerText(xmldoc, "//id").Split(',');
            string typeId = GetNodeInnerText(xmldoc, "//typeid");
            string shop = GetNodeInnerText(xmldoc, "//shop");
            string ucharge = GetNodeInnerText(xmldoc, "//users");
            // Empty entries are dropped and each kept id gets a leading comma, so "3,,5" becomes
            // ",3,5".
            for (int i = 0; i < idList.Length; i++)
            {
                if (idList[i].ToString() != "")
                {
                    id += "," + idList[i].ToString();
                }
            }
            if (id != "")
            {
                // Every kept id is prefixed with a comma, so this holds whenever id is non-empty.
                // The A0 marker then lets Replace remove the leading comma, turning ",3,5" into
                // "3,5".
                if (id.IndexOf(',', 0, 1) != -1 && id.IndexOf(',', 0, 1) == 0)
                {
                    id = "A0" + id;
                    id = id.Replace("A0,", "");
                }
                switch (typeId)
                {
                    case "1":
                        getCommissionSum = CommissionDetailManage.GetSumCommissionById(id);
                        break;
                    case "2":
                        getCommissionSum = RegisterPromotionManage.GetSumCommissionById(id);
                        break;
                }
            }

            else
            {
                getCommissionSum = 0.00M;
            }

            switch (typeId)
            {
                case "1":
                    // DataConverter.CDecimal turns the users text into the amount added; for
                    // example, a sum of 12.5 with users "7.5" gives a total of 20.00.
                    CommissionSum = getCommissionSum + DataConverter.CDecimal(ucharge);
                    break;
                case "2":

                    CommissionSum = DataConverter.CDecimal(shop) + getCommissionSum;
                    break;
            }
            // Both values are written with two decimals, so a total of 20 is sent as 20.00.
            XmlResponseWriter.WriteElementString("sum", getCommissionSum.ToString("0.00"));
            XmlResponseWriter.WriteElementString("totalsum", CommissionSum.ToString("0.00"));
        }

    }
}
