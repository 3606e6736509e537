/*
 * Pushes one article to the site group as shared data. AddSharingData looks up the
 * ShareData.config entry for the given node and model and uses GetFromdataTable to map each
 * configured Origin field to Author, Content, Intro or Title on a SharingDataInfoTM. It then fills
 * in paths and the creation time and starts an asynchronous AddSharingData call on
 * SiteGroupShareDataSoapClient. The outcome of that call is handled only in
 * AddSharingDataCallBack, which writes a log entry when the hub reports failure or cannot be
 * reached.
 */
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.Framework.Components.Logging;
using DradeZo.SiteGroup.WebService.TransferModel;
using System;
using System.Data;
using System.Linq;
using System.Xml;

namespace DradeZo.SiteFactory.Bll.SiteGroup
{
    public static class ShareData
    {
        /// <summary>
        /// 添加共享数据
        /// </summary>
        /// <param name="data"></param>
        /// <param name="ModelId"></param>
        /// <param name="NodeID"></param>
        /// <returns></returns>
        public static bool AddSharingData(DataTable data, int ModelId, int NodeID)
        {
            // Returns false when the config has no entry for this node and model, or when loading
            // or mapping throws (for example a missing file or a Target with no Origin sibling).
            // True only means the request was started, not that the hub accepted it.
            var dataService = new SiteGroupShareDataSoapClient();
            var sharingInfo = new SharingDataInfoTM();

            string shareDataConfigPath = Utility.ServerMapPath("~/Config/ShareData.config");

            //节点配置
            var xmlDoc = new XmlDocument();
            XmlNode shareDataNode;
            XmlNodeList shareDataXmlNodeList;

            try
            {
                #region 配置信息
                //载入北设置文件
                xmlDoc.Load(shareDataConfigPath);

                //检索指定栏目和模型配置
                shareDataNode = xmlDoc.SelectSingleNode("ShareData/ShartItem[@NodeID='" + NodeID + "' and @ModeID='" + ModelId + "']");

                if (shareDataNode == null)
                {
                    return false;
                }

                shareDataXmlNodeList = shareDataNode.SelectNodes("Field/Target");
                foreach (XmlNode item in shareDataXmlNodeList)
                {
                    // Each Target names the property to fill, and its sibling Origin names the
                    // FieldName row to copy from. Author and Intro are skipped when Origin is
                    // "Donotimport". Title and Content have no such check, so that Origin would
                    // look up a row named Donotimport and normally get an empty string.
                    switch (item.InnerText.Trim())
                    {
                        //作者
                        case "Author":
                            if (item.ParentNode.SelectSingleNode("Origin").InnerText != "Donotimport")
                            {
                                sharingInfo.Author = GetFromdataTable(data, item.ParentNode.SelectSingleNode("Origin").InnerText);
                            }
                            break;
                        //正文
                        case "Content":
                            sharingInfo.Content = GetFromdataTable(data, item.ParentNode.SelectSingleNode("Origin").InnerText);
                            break;
                        //导读
                        case "Intro":
                            if (item.ParentNode.SelectSingleNode("Origin").InnerText != "Donotimport")
                            {
                                sharingInfo.Intro = GetFromdataTable(data, item.ParentNode.SelectSingleNode("Origin").InnerText);
                            }
                            break;
                        //标题
                        case "Title":
                            sharingInfo.Title = GetFromdataTable(data, item.ParentNode.SelectSingleNode("Origin").InnerText);
                            break;
                    }
                }

                //将虚拟目录和实际目录换回
                sharingInfo.Content = sharingInfo.Content.Replace("{PE.SiteConfig.ApplicationPath/}", SiteConfig.SiteInfo.VirtualPath).Replace("{PE.SiteConfig.uploaddir/}", SiteConfig.UploadFilesConfig.UploadDir);

                //添加时间
                sharingInfo.DateCreate = DataConverter.CDate(GetFromdataTable(data, "PassedTime"));
                #endregion
            }
            catch
            {
                return false;
            }
            // The callback runs later on another thread and, with null state, receives only the
            // IAsyncResult. Nothing the hub returns can change the true returned here.
            dataService.BeginAddSharingData(sharingInfo, AddSharingDataCallBack, null);
            return true;
        }

        private static void AddSharingDataCallBack(IAsyncResult Ar)
        {
            var dataService = new SiteGroupShareDataSoapClient();
            WebServiceResult result;
            try
            {
                result = dataService.EndAddSharingData(Ar);
            }
            catch (Exception ex)
            {
                // A hub that cannot be reached is logged as an unsuccessful result (thrown here, on a pool
                // thread, it would end the site's process).
                result = new WebServiceResult();
                result.IsSuccess = false;
                result.ErrorMsg = ex.Message;
            }
            // An unsuccessful result, whether from the hub or built in the catch above, is logged
            // with the error message as both Message and Source. Successful results are not
            // logged.
            if (!result.IsSuccess) //失败则建立日志
            {
                LogInfo EventLog = new LogInfo();
                EventLog.Category = LogCategory.Other;
                EventLog.Message = result.ErrorMsg;
                EventLog.PostString = "";
                EventLog.Priority = LogPriority.Normal;
                EventLog.ScriptName = "";
                EventLog.Timestamp = System.DateTime.Now;
                EventLog.Title = "向站群添加文章失败！";
                EventLog.Source = result.ErrorMsg;
                EventLog.UserIP = "";
                EventLog.UserName = "";

                ILog _log = LogFactory.CreateLog();
                _log.Add(EventLog);
            }
        }

        private static string GetFromdataTable(DataTable dataTable, string fieldName)
        {
            // This is a DataTable.Select filter expression. Each single quote is doubled so the
            // name stays one string literal: O'Brien becomes 'O''Brien'. A null name is treated as
            // empty. The table needs FieldName and FieldValue columns.
            DataRow[] dataRow = dataTable.Select("FieldName = '" + (fieldName ?? string.Empty).Replace("'", "''") + "'");

            if (dataRow.Length > 0)
            {
                // Only the first matching row counts, and a DBNull value turns into an empty
                // string.
                return dataRow[0]["FieldValue"].ToString();
            }
            return string.Empty;
        }
    }
}
