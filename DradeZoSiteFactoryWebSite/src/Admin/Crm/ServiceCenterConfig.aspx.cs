/*
 * Edits the service-center settings kept in Config\Question.Config under the site root. On first
 * load, each list node becomes one textbox line per item, and the phone number is shown as it is
 * stored. User groups are bound to a checkbox list, with the stored group ids ticked. On save,
 * each textbox line becomes an Item element again, the ticked group ids replace the stored list,
 * and the file is written back. All reads and writes share one lazily loaded XmlDocument, which
 * needs the path set in Page_Load before first use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Web.UI;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;

namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public partial class ServiceCenterConfig : AdminPage
    {
        /// <summary>
        /// Static, so it is shared by every request; Page_Load resets it before any handler touches
        /// doc.
        /// </summary>
        private static string s_ProblemConfigFilePath;

        private XmlDocument m_doc;
        private XmlDocument doc
        {
            get
            {
                if (m_doc == null)
                {
                    m_doc = new XmlDocument();
                    // With no resolver, DTDs or external entities referenced by the file are not
                    // fetched while loading.
                    m_doc.XmlResolver = null;
                    m_doc.Load(s_ProblemConfigFilePath);
                }
                return m_doc;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Must run before doc is first read; postback click handlers fire after Page_Load, so
            // they see the path.
            s_ProblemConfigFilePath = Server.MapPath("~") + "\\Config\\Question.Config";

            if (!IsPostBack)
            {
                SmpNavigator.CurrentNode = "参数设置";
                
                TxtProductVersion.Text = GetXmlNodeList("ProductVersion");
                TxtDBType.Text = GetXmlNodeList("DBType");
                TxtSystemType.Text = GetXmlNodeList("SystemType");
                TxtDifficulty.Text = GetXmlNodeList("QuestionDifficulty");
                TxtQueryReplyText.Text = GetXmlNodeList("QueryReplyText");
                TxtPhoneNum.Text = doc.DocumentElement.SelectSingleNode("PhoneNum").InnerText;
                
                IList<UserGroupsInfo> list =UserGroups.GetUserGroupList(0, 0);
                ChkListGroup.DataSource = list;
                ChkListGroup.DataBind();
                // Group ids are stored as one comma-separated item, and any id with no matching
                // group in the list is ignored.
                string[] arr = GetXmlNodeList("GroupAllowQuestion").Split(new char[] { ',' });
                int count = 0;
                ListItem item;
                foreach (string str in arr)
                {
                    item = ChkListGroup.Items.FindByValue(str);
                    if (item != null)
                    { item.Selected = true; ++count; }
                }

                // The All box is ticked only when every group matched; with no groups at all, 0
                // equals 0, so it is ticked too.
                ChkAll.Checked = (count == ChkListGroup.Items.Count);
            }
        }

        protected void BtnSave_Click(object sender, EventArgs e)
        {
            if (IsValid)
            {
                UpdateValue("ProductVersion", TxtProductVersion.Text);
                UpdateValue("DBType", TxtDBType.Text);
                UpdateValue("SystemType", TxtSystemType.Text);
                UpdateValue("QuestionDifficulty", TxtDifficulty.Text);
                UpdateValue("QueryReplyText", TxtQueryReplyText.Text);
                UpdateValue("GroupAllowQuestion", GetGroupIdList());
                // The phone number is a plain text node, not a list of Item elements, so it is set
                // directly.
                doc.DocumentElement.SelectSingleNode("PhoneNum").InnerText=TxtPhoneNum.Text.Trim();

                try
                {
                    // Only XML and access errors are caught and shown; any other exception from
                    // saving propagates.
                    doc.Save(s_ProblemConfigFilePath);
                    WriteSuccessMsg("参数设置成功！", "ServiceCenterConfig.aspx");
                }
                catch (XmlException ex)
                {
                    WriteErrMsg(ex.Message);
                }
                catch (UnauthorizedAccessException ex)
                {
                    WriteErrMsg(ex.Message);
                }
            }
        }

        /// <summary>
        /// Collects the values of the ticked groups; Page_Load reads the saved result back by
        /// splitting on commas.
        /// </summary>
        private string GetGroupIdList()
        {
            StringBuilder sb = new StringBuilder();
            
            foreach (ListItem li in ChkListGroup.Items)
            {
                if (li.Selected)
                {
                    StringHelper.AppendString(sb, li.Value);
                }
            }

            return sb.ToString();
        }

        private void UpdateValue(string nodeName, string valueList)
        {
            // Each non-empty line becomes one item, so text A, a blank line, then B gives exactly
            // two items.
            string[] strArr = valueList.Trim()
                .Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

            XmlNode node = doc.DocumentElement.SelectSingleNode(nodeName);
            if (node == null)
            {
                // A missing node is created under the Config root, so the rewrite below always has
                // a target.
                node = doc.CreateElement(nodeName);
                doc["Config"].AppendChild(node);
            }
            // RemoveAll drops both the old children and the attributes, so the node ends up
            // holding only the new items.
            node.RemoveAll();
            
            if (nodeName == "QuestionDifficulty")
            {
                foreach (string str in strArr)
                {
                    string[] items = str.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

                    XmlElement element = doc.CreateElement("Item");
                    XmlAttribute textAttribute = doc.CreateAttribute("Text");
                    XmlAttribute valueAttribute = doc.CreateAttribute("Value");

                    textAttribute.Value = items[0];
                    // Lines read as Text|Value: "Hard|-20" gives Text Hard and Value -20. A line
                    // with no bar gives Value 0. Only Value is trimmed.
                    valueAttribute.Value = (items.Length >= 2) ? items[1].Trim() : "0";

                    element.Attributes.Append(textAttribute);
                    element.Attributes.Append(valueAttribute);

                    node.AppendChild(element);
                }
            }
            else
            {
                foreach (string str in strArr)
                {
                    XmlElement element = doc.CreateElement("Item");
                    XmlAttribute textAttribute = doc.CreateAttribute("Text");
                    textAttribute.Value = str.Trim();
                    element.Attributes.Append(textAttribute);

                    node.AppendChild(element);
                }
            }
        }

        private string GetXmlNodeList(string nodeName)
        {
            XmlNode node = doc.DocumentElement.SelectSingleNode(nodeName);
            StringBuilder sb = new StringBuilder(64);
            if (node != null)
            {
                if (nodeName == "QuestionDifficulty")
                {//格式为"显示文本|积分"，如:"20|-20"
                    foreach (XmlNode itemNode in node.ChildNodes)
                    {
                        sb.Append(itemNode.Attributes["Text"].Value).Append("|").Append(itemNode.Attributes["Value"].Value).Append("\n");
                    }
                }
                else
                {
                    foreach (XmlNode itemNode in node.ChildNodes)
                    {
                        sb.Append(itemNode.Attributes["Text"].Value).Append("\n");
                    }
                }
            }

            // Each item ends with a newline and the last one is trimmed, so items A and B give
            // "A\nB"; a missing node gives an empty string.
            return sb.ToString().TrimEnd(new char[] { '\n' });
        }

        protected void ChkListGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            int count=0;

            // The first unticked group clears the All box and returns, so reaching the end means
            // every group is ticked.
            foreach (ListItem li in ChkListGroup.Items)
            {
                if (li.Selected)
                { ++count; }
                else
                { ChkAll.Checked = false; return; }
            }
            ChkAll.Checked = (count == ChkListGroup.Items.Count);
        }

        protected void ChkAll_CheckedChanged(object sender, EventArgs e)
        {
            // Ticking or unticking All copies its state to every group.
            foreach(ListItem li in ChkListGroup.Items)
            { li.Selected = ChkAll.Checked; }
        }
    }
}
