/*
 * Loads an XML document embedded in this assembly on first use and keeps it in a static field.
 * Each static property returns the inner text of one child element of the root Resources element.
 * Every property goes through ResourcesXmlDoc, so whichever is read first triggers the load and
 * later reads reuse the same document.
 */
using System.Xml;
using System.IO;
using System.Reflection;

namespace DradeZo.SiteFactory.Bll.Upgrade
{
    /// <summary>
    /// 系统所有的脚本资源
    /// </summary>
    public class Resources
    {
        /// <summary>
        /// Shared by all callers for the lifetime of the application domain once it has been
        /// loaded.
        /// </summary>
        static XmlDocument _ResourcesXmlDoc;
        
        /// <summary>
        /// 获取所有被记录下的脚本
        /// </summary>
        public static XmlDocument ResourcesXmlDoc 
        {
            get  
            {
                if (_ResourcesXmlDoc == null)
                {
                    _ResourcesXmlDoc = new XmlDocument();
                    // The manifest resource name must match exactly. If it does not,
                    // GetManifestResourceStream returns null and the StreamReader constructor
                    // throws.
                    System.IO.Stream s = Assembly.GetExecutingAssembly().GetManifestResourceStream("DradeZo.SiteFactory.Bll.Upgrade.Common.Resources.xml");
                    string xmlStr = "";
                    using (System.IO.StreamReader sr = new System.IO.StreamReader(s))
                    {
                        xmlStr = sr.ReadToEnd();
                    }
                    _ResourcesXmlDoc.LoadXml(xmlStr);
                }
                return Resources._ResourcesXmlDoc;
            }
        }
        #region DataBase Identifying Code

        /// <summary>
        /// 1.5.1以下开始记录
        /// </summary>
        public static string ResponseHeader 
        { 
            get 
            {
                // Each property selects Resources/<name>. If that element is missing,
                // SelectSingleNode returns null and reading InnerText throws, so the property
                // names here and the element names in the XML must stay in step.
                return ResourcesXmlDoc.SelectSingleNode("Resources/ResponseHeader").InnerText;
            } 
        }

        /// <summary>
        /// 获得购物车添加积分订单的格式
        /// </summary>
        public static string ShopConfigCreditOrderFormat 
        {
            get 
            {
                return ResourcesXmlDoc.SelectSingleNode("Resources/ShopConfigCreditOrderFormat").InnerText;
            }
        }

        /// <summary>
        /// 获得购物车添加积分成交的格式
        /// </summary>
        public static string ShopConfigCreditConsignmentFormat 
        {
            get
            {
                return ResourcesXmlDoc.SelectSingleNode("Resources/ShopConfigCreditConsignmentFormat").InnerText;
            }
        }

        /// <summary>
        /// 获得CRM合并相同客户的语句
        /// </summary>
        public static string PR_Crm_Client_Merge 
        {
            get
            {
                return ResourcesXmlDoc.SelectSingleNode("Resources/PR_Crm_Client_Merge").InnerText;
            }
        }

        /// <summary>
        /// 获得CRM客户添加时间计划任务的语句
        /// </summary>
        public static string PR_Crm_Client_Add 
        {
            get 
            {
                return ResourcesXmlDoc.SelectSingleNode("Resources/PR_Crm_Client_Add").InnerText;
            }
        }

        public static string PE_SS_TemporarySchedule
        {
            get
            {
                return ResourcesXmlDoc.SelectSingleNode("Resources/PE_SS_TemporarySchedule").InnerText;
            }
        }

        /// <summary>
        /// 调整出库管理记录
        /// </summary>
        public static string UpgradeDeliverItemDetailsSqlText 
        {
            get 
            {
                return ResourcesXmlDoc.SelectSingleNode("Resources/UpgradeDeliverItemDetailsSqlText").InnerText;
            }
        }

        /// <summary>
        /// 获得快递CourierData的语句
        /// </summary>
        public static string UpgradeCourierDataSqlText 
        {
            get 
            {
                return ResourcesXmlDoc.SelectSingleNode("Resources/UpgradeCourierDataSqlText").InnerText;
            }
        }

        /// <summary>
        /// 获得会员中心消费记录DetailType语句
        /// </summary>
        public static string UpgradeUserConsumeLogSqlText 
        {
            get 
            {
                return ResourcesXmlDoc.SelectSingleNode("Resources/UpgradeUserConsumeLogSqlText").InnerText;
            }
        }

        /// <summary>
        /// 获得允许上传的格式语句
        /// </summary>
        public static string UploadFilesConfig 
        {
            get
            {
                return ResourcesXmlDoc.SelectSingleNode("Resources/UploadFilesConfig").InnerText;
            }
        }
        #endregion
    }
}
