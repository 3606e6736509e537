namespace DradeZo.SiteFactory.Bll.Upgrade
{
    #region << 使用到的命名空间 >>

    using System;
    using System.IO;
    using System.Xml;
    using System.Xml.Serialization;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;

    using DradeZo.Framework.Common;
    using DradeZo.Framework.Components;

    #endregion

    /// <summary>
    /// 升级2.5.3.0->2.9.0.0，需要手工处理的请继续添加到派生类OnUpgrade里面。
    /// 在执行升级时，SiteFactory自动判断当前数据库版本，并且在数据库连接字符串配置文件中
    /// 的ConnectionStrings节点下添加一条新的升级字符串，连接字符串的name统一为：SiteFactoryUpgradeDataSource
    /// 重要提示：请传送数据库使用Server.Transer方法传送到升级路径，升级失败时便于恢复 。
    /// </summary>
    public class Upgrade2530_2900 : UpgradeBase
    {
        /// <summary>
        /// 目标版本
        /// </summary>
        public override string DestinationVersion
        {
            get
            {
                // Must agree with the target version passed to DBHelper.UpgradeScripts and with
                // the script step marker in OnUpgrading.
                return "2.9.0.0";
            }
        }

        /// <summary>
        /// 允许升级至本版本的版本号列表
        /// </summary>
        public override List<string> UpgradeableVersion
        {
            get
            {
                return new List<string> { "2.5.3.0" };
            }
        }

        #region 升级处理
        /// <summary>
        /// 升级处理
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnUpgrading(EventArgs e)
        {
            /*
             * 1.必须执行base.OnUpgrading(e)方法。
             * 2.数据库脚本处理。
             * 3.配置文件处理。
             * 4.特殊处理。
             */
            base.OnUpgrading(e);
            // The script marker embeds both versions. If the scripts report failure, the exception
            // stops OnUpgrading here, so none of the config or data steps below run and the marker
            // stays unset for the next attempt.
            if (!CheckUpgradeStepIsRun("UpgradeScripts_2.5.3.0-2.9.0.0")) {
                //数据库脚本处理。
                if (DBHelper.UpgradeScripts("2.5.3.0", "2.9.0.0", SqlServerVersion))
                {
                    UpgradeStepRuned("UpgradeScripts_2.5.3.0-2.9.0.0");
                }
                else {
                    throw (new Exception("执行升级到\"2.9.0.0\"的数据库脚本出错，退出升级。"));
                }
            }
            else {
                ResponseMessage("<font color='green'>已执行升级到\"2.9.0.0\"的数据库脚本，跳过。</font>");
            }
            //配置文件处理。
            UpgradeUserConsumeLog();
            // Order matters here: this step reads the upload keys from SiteOption.config before
            // UpgradeSiteOption writes its new elements into that same file.
            UpgradeUploadFilesConfig();
            UpgradeSiteOption();
            UpgradeApiFile();

            if (VersionHelper.IsPririFen) {
                // Runs before UpgradeShopConfig, which reads and rewrites two of the same template
                // elements, OrderFormat and ConsignmentFormat.
                UpgradeShopConfigCData();
                // The status shifts in this step are not idempotent, so its marker is what keeps a
                // rerun from shifting the values again.
                UpgradeDeliverStatus();
                UpgradeOrderItem();
                UpgradeDeliverItemDetails();
                UpgradeShopConfig();
                UpgradeFieldDefault();
                UpgradeDictionaryData();
                UpgradeCourierData();
            }

            // This is checked separately from IsPririFen, so both groups run when both are true.
            if (VersionHelper.IsSmartGov) {
                UpgradeGovMultiLevelTree();
            }
        }

        #endregion
        /// <summary>
        ///  整合API配置文件到Config目录下
        /// </summary>
        private void UpgradeApiFile()
        {
            // Each file is copied and its source then deleted, and only when the source still
            // exists. A rerun after a partial move therefore leaves a file already moved into
            // Config untouched.
            if (!CheckUpgradeStepIsRun("UpgradeApiFile"))
            {
                // The message and the marker sit inside the try. Any exception from the path or
                // file calls falls into the empty catch, so the step reports nothing, stays
                // unmarked and is tried again on the next run, while OnUpgrading carries on with
                // the next step.
                try
                {
                    string sourceFileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"API\API.config");
                    string destFileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config\\API.config");
                    if (System.IO.File.Exists(sourceFileName)) {
                        FileSystemObject.CopyFile(sourceFileName, destFileName);
                        FileSystemObject.Delete(sourceFileName, FsoMethod.File);
                    }
                    // The second file is moved the same way. If neither source is present, the
                    // step still reports success and is marked done.
                    sourceFileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"API\API_UC.config");
                    destFileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Config\API_UC.config");
                    if (System.IO.File.Exists(sourceFileName))
                    {
                        FileSystemObject.CopyFile(sourceFileName, destFileName);
                        FileSystemObject.Delete(sourceFileName, FsoMethod.File);
                    }
                    ResponseMessage("<font color='green'>升级整合API配置文件成功。</font>");
                    //记录升级状态。
                    UpgradeStepRuned("UpgradeApiFile");
                }
                catch {
                }
            }
            else
            {
                ResponseMessage("<font color='green'>已执行升级整合API配置文件，跳过。</font>");

            }
        }
        /// <summary>
        /// 升级站点配置文件
        /// </summary>
        private void UpgradeSiteOption()
        {
            if (!CheckUpgradeStepIsRun("UpgradeSiteOption"))
            {
                string fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Config\SiteOption.config");
                ConfigHelper.WriteSubConfigElement(fileName, "SiteOption", "SiteStatus", "true", false);
                ConfigHelper.WriteSubConfigElement(fileName, "SiteOption", "IsCheckNewVersion", "true", false);
                ConfigHelper.WriteSubConfigElement(fileName, "SiteOption", "SkinDirConfig", "", false);
                ConfigHelper.WriteSubConfigElement(fileName, "SiteOption", "SiteMaintainDescription", "<div style=\"margin: 150px; text-align: center; font-size: 14px\"><p>网站维护中，请您稍后再来...</p></div>", false, true);
                ConfigHelper.WriteSubConfigElement(fileName, "SiteOption", "UpgradeIdentifyingCode", "9999", false);
                ConfigHelper.WriteSubConfigElement(fileName, "SiteOption", "CodeSnippetConfig", "代码段库", false);
                ConfigHelper.WriteSubConfigElement(fileName, "SiteOption", "RefreshQueueSize", "100", true);
                //将站点配置选项写入缓存
                DradeZo.Framework.Components.SiteOption _siteOption = new DradeZo.Framework.Components.SiteOption();
                // Reloading the file after the writes makes the cached SiteOption reflect the new
                // elements. Deserialization throws if the file is missing or does not fit the
                // SiteOption type, and the marker is then not recorded.
                using (XmlTextReader xmlTextReader = new XmlTextReader(fileName)) {
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(DradeZo.Framework.Components.SiteOption));
                    _siteOption = (DradeZo.Framework.Components.SiteOption)xmlSerializer.Deserialize(xmlTextReader);
                }
                SiteConfig.UpdateConfig(_siteOption);

                ResponseMessage("<font color='green'>升级站点配置文件成功。</font>");
                //记录升级状态。
                UpgradeStepRuned("UpgradeSiteOption");
            }
            else
            {
                ResponseMessage("<font color='green'>已执行升级站点配置文件，跳过。</font>");

            }
        }
        /// <summary>
        /// 升级上传配置文件
        /// </summary>
        private void UpgradeUploadFilesConfig()
        {

            if (!CheckUpgradeStepIsRun("UpgradeUploadFilesConfig"))
            {
                string fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Config\UploadFilesConfig.config");
                // A missing UploadFilesConfig.config is first built from the resource text and
                // passed to ConfigHelper.CreateSiteConfig, before any element is written to that
                // path.
                if (System.IO.File.Exists(fileName)==false)
                {
                    UploadFilesConfig _UploadFilesConfig = new UploadFilesConfig();
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(UploadFilesConfig));
                    StringReader sr = new StringReader(Resources.UploadFilesConfig);
                    _UploadFilesConfig = (UploadFilesConfig)xmlSerializer.Deserialize(sr);
                    ConfigHelper.CreateSiteConfig(_UploadFilesConfig);
                }

                // Three upload settings get fixed values. The four keys handled below are carried
                // over from older config files instead.
                ConfigHelper.WriteSubConfigElement(fileName, "UploadFilesConfig", "BlogFileType", "gif|png|jpeg|jpg|bmp", false);
                ConfigHelper.WriteSubConfigElement(fileName, "UploadFilesConfig", "BlogFilePath", "BlogPic", false);
                ConfigHelper.WriteSubConfigElement(fileName, "UploadFilesConfig", "UploadFileExts", "gif|jpg|jpeg|bmp|png|rar", false);
                string fileNameSiteOption = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Config\SiteOption.config");
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(fileNameSiteOption);
                // Each of the four keys is taken from SiteOption.config first, then from
                // Site.config, then from a fixed default. For example, with UploadFileMaxSize
                // absent from SiteOption.config and no Site.config, the value written is 1024.
                string[] keys = ("EnableUploadFiles|UploadFilePathRule|UploadFileMaxSize|UploadDir").Split('|');
                foreach (string key in keys)
                {
                    XmlNode xmlNode = xmlDoc.SelectSingleNode("SiteOption/" + key);
                    if (xmlNode != null)
                    {
                        ConfigHelper.WriteSubConfigElement(fileName, "UploadFilesConfig", key, xmlNode.InnerText, false);
                    }
                    else
                    {
                        // Site.config is looked up per key, so keys found in SiteOption.config
                        // never consult it, while the others do.
                        string siteConfigPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Config\Site.config");
                        if (System.IO.File.Exists(siteConfigPath))
                        {
                            ConfigHelper.WriteSubConfigElement(fileName, "UploadFilesConfig", key, ConfigHelper.ReadSiteConfigElement(siteConfigPath, key), false);
                        }

                        else
                        {
                            // Reached only when neither file supplies the key. The switch covers
                            // exactly the four listed keys, so a key added to the list without a
                            // case here gets no value in this branch.
                            switch (key)
                            {
                                case "EnableUploadFiles":
                                    ConfigHelper.WriteSubConfigElement(fileName, "UploadFilesConfig", key, "true", false);
                                    break;
                                case "UploadFilePathRule":
                                    ConfigHelper.WriteSubConfigElement(fileName, "UploadFilesConfig", key, "{$RootDir}/{$Year}/{$Month}", false);
                                    break;
                                case "UploadFileMaxSize":
                                    ConfigHelper.WriteSubConfigElement(fileName, "UploadFilesConfig", key, "1024", false);
                                    break;
                                case "UploadDir":
                                    ConfigHelper.WriteSubConfigElement(fileName, "UploadFilesConfig", key, "UploadFiles", false);
                                    break;
                            }
                        }
                    }
                }

                //将配置转入缓存
                UploadFilesConfig _uploadFilesConfig = new UploadFilesConfig();
                // Deserializing the finished file pushes the merged upload settings into the cache
                // through SiteConfig.UpdateConfig.
                using (XmlTextReader xmlTextReader = new XmlTextReader(fileName))
                {
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(UploadFilesConfig));
                    _uploadFilesConfig = (UploadFilesConfig)xmlSerializer.Deserialize(xmlTextReader);
                }
                DradeZo.Framework.Components.SiteConfig.UpdateConfig(_uploadFilesConfig);

                ResponseMessage("<font color='green'>升级上传配置文件成功。</font>");
                //记录升级状态。
                UpgradeStepRuned("UpgradeUploadFilesConfig");
            }
            else
            {
                ResponseMessage("<font color='green'>已执行升级上传配置文件，跳过。</font>");

            }
        }

        /// <summary>
        /// Rewrites six ShopConfig template elements as CDATA. Each element's text is decoded, its
        /// children and attributes are removed, and the decoded text is appended as a single CDATA
        /// child. Elements missing from the file are skipped.
        /// </summary>
        private void UpgradeShopConfigCData() {
            if (!CheckUpgradeStepIsRun("UpgradeShopConfigCData"))
            {
                string fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Config\ShopConfig.config");
                // XmlDocument.Load throws if ShopConfig.config is missing, which ends OnUpgrading
                // before the marker is set.
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(fileName);

                string[] keys = ("OrderFormat|ConsignmentFormat|EmailOfSendOutOfStockLog|ConfirmSubscribeEmail|UnsubscribeEmail|FillProductFormat").Split('|');
                foreach (string key in keys)
                {
                    XmlNode xmlNode = xmlDoc.SelectSingleNode("ShopConfig/" + key);
                    if (xmlNode != null)
                    {
                        // InnerText has to be read before RemoveAll, because RemoveAll discards
                        // the child nodes that hold that text.
                        string coonValue = DataSecurity.HtmlDecode(xmlNode.InnerText);
                        xmlNode.RemoveAll();
                        XmlCDataSection CDataNode = xmlDoc.CreateCDataSection(coonValue);
                        xmlNode.AppendChild(CDataNode);
                    }
                }
                // The whole document is written back as indented UTF-8, overwriting the file,
                // before the reload below reads it.
                using (XmlTextWriter xmlTextWriter = new XmlTextWriter(fileName, System.Text.Encoding.UTF8))
                {
                    xmlTextWriter.Formatting = Formatting.Indented;
                    xmlDoc.Save(xmlTextWriter);
                    xmlTextWriter.Flush();
                    xmlTextWriter.Close();
                }

                //将配置转入缓存
                ShopConfig _ShopConfig = new ShopConfig();
                using (XmlTextReader xmlTextReader = new XmlTextReader(fileName))
                {
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(ShopConfig));
                    _ShopConfig = (ShopConfig)xmlSerializer.Deserialize(xmlTextReader);
                }
                DradeZo.Framework.Components.SiteConfig.UpdateConfig(_ShopConfig);

                ResponseMessage("<font color='green'>转换配置文件为CData节成功。</font>");
                //记录升级状态。
                UpgradeStepRuned("UpgradeShopConfigCData");
            }
            else
            {
                ResponseMessage("<font color='green'>已执行转换配置文件为CData节，跳过。</font>");
            }

        }
        //升级配置文件 ShopConfig.config
        private void UpgradeShopConfig()
        {
            // This marker carries a 2900 prefix and must match the name recorded at the end of
            // this method, or the step would run on every upgrade attempt.
            if (!CheckUpgradeStepIsRun("2900UpgradeShopConfig"))
            {
                string fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Config\ShopConfig.config");
                ConfigHelper.WriteSubConfigElement(fileName, "ShopConfig", "ShoppingCartPage", "ShoppingCart.aspx", true);
                ConfigHelper.WriteSubConfigElement(fileName, "ShopConfig", "CouponDeliverPay", "false", true);
                ConfigHelper.WriteSubConfigElement(fileName, "ShopConfig", "DiscountBasePriceComputeType", "0", true);
                ConfigHelper.WriteSubConfigElement(fileName, "ShopConfig", "AgentPaymentComputType", "0", true);
                ConfigHelper.WriteSubConfigElement(fileName, "ShopConfig", "AgentPammentDeductMoneyType", "0", true);
                ConfigHelper.WriteSubConfigElement(fileName, "ShopConfig", "AllowDownloadOvertime", "false", true);
                ConfigHelper.WriteSubConfigElement(fileName, "ShopConfig", "DefaultArea", "中华人民共和国,广东省,广州市", true);

                ConfigHelper.WriteSubConfigElement(fileName, "ShopConfig", "CreditOrderFormat", Resources.ShopConfigCreditOrderFormat, true, true);
                ConfigHelper.WriteSubConfigElement(fileName, "ShopConfig", "CreditConsignmentFormat", Resources.ShopConfigCreditConsignmentFormat, true, true);


                //订单格式
                string coonValue = ConfigHelper.ReadSiteConfigElement(fileName, "OrderFormat");
                // Turns placeholder element pairs into HTML comments; for example,
                // <foreachstart></foreachstart> becomes <!--foreachstart-->. String.Replace leaves
                // text without these pairs unchanged.
                coonValue = coonValue.Replace("<foreachstart></foreachstart>", "<!--foreachstart-->").Replace("<foreachend></foreachend>", "<!--foreachend-->");
                coonValue = coonValue.Replace("<orderoptionforeachstart></orderoptionforeachstart>", "<!--orderoptionforeachstart-->").Replace("<orderoptionforeachend></orderoptionforeachend>", "<!--orderoptionforeachend-->");
                ConfigHelper.WriteSubConfigElement(fileName, "ShopConfig", "OrderFormat", coonValue, true);

                //发货单格式
                coonValue = ConfigHelper.ReadSiteConfigElement(fileName, "ConsignmentFormat");
                // The same four replacements are applied to the consignment template.
                coonValue = coonValue.Replace("<foreachstart></foreachstart>", "<!--foreachstart-->").Replace("<foreachend></foreachend>", "<!--foreachend-->");
                coonValue = coonValue.Replace("<orderoptionforeachstart></orderoptionforeachstart>", "<!--orderoptionforeachstart-->").Replace("<orderoptionforeachend></orderoptionforeachend>", "<!--orderoptionforeachend-->");
                ConfigHelper.WriteSubConfigElement(fileName, "ShopConfig", "ConsignmentFormat", coonValue, true);

                //将配置转入缓存
                ShopConfig _ShopConfig = new ShopConfig();
                // Reloaded only after all the writes, so the cache sees both the new elements and
                // the rewritten templates.
                using (XmlTextReader xmlTextReader = new XmlTextReader(fileName))
                {
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(ShopConfig));
                    _ShopConfig = (ShopConfig)xmlSerializer.Deserialize(xmlTextReader);
                }
                SiteConfig.UpdateConfig(_ShopConfig);
                ResponseMessage("<font color='green'>升级配置文件ShopConfig成功。</font>");
                UpgradeStepRuned("2900UpgradeShopConfig");
            }
            else
            {
                ResponseMessage("<font color='green'>已执行升级配置文件ShopConfig，跳过。</font>");

            }
        }

        /// <summary>
        /// 更新消费积分、金额以及点券消费情况
        /// </summary>
        private void UpgradeUserConsumeLog()
        {
            if (!CheckUpgradeStepIsRun("UpgradeUserConsumeLog"))
            {
                // The SQL comes from resource text and runs as one batch. CommandTimeout is in
                // seconds, so 3000 allows 50 minutes, and the using block disposes the connection
                // even if the command throws.
                using (SqlConnection conn = new SqlConnection(ConnectionString))
                {
                    SqlCommand cmd = new SqlCommand();
                    conn.Open();
                    cmd.Connection = conn;
                    cmd.CommandText = Resources.UpgradeUserConsumeLogSqlText;
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandTimeout = 3000;
                    cmd.ExecuteNonQuery();
                }
                // Reached only after ExecuteNonQuery returns. A failing batch propagates out of
                // OnUpgrading with the marker unset.
                ResponseMessage("<font color='green'>消费点券、资金、积分升级成功。</font>");
                //记录升级状态。
                UpgradeStepRuned("UpgradeUserConsumeLog");
            }
            else
            {
                ResponseMessage("<font color='green'>消费点券、资金、积分已升级，跳过。</font>");

            }
        }

        /// <summary>
        /// 更新型变字段默认值
        /// </summary>
        private void UpgradeFieldDefault()
        {
            if (!CheckUpgradeStepIsRun("UpgradeFieldDefault"))
            {
                using (SqlConnection conn = new SqlConnection(ConnectionString))
                {
                    SqlCommand cmd = new SqlCommand();
                    conn.Open();
                    cmd.Connection = conn;
                    // Each statement touches only NULL rows, so existing values are kept. For
                    // example, a PE_Orders row with OrderKind NULL becomes 0, while one holding 2
                    // stays 2.
                    cmd.CommandText = "UPDATE PE_Nodes SET ConfigType=0 WHERE ConfigType IS NULL;" +
                        "UPDATE PE_Orders SET OrderKind=0 WHERE OrderKind IS NULL;" +
                        "UPDATE PE_Present SET PresentType=0 WHERE PresentType IS NULL";
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandTimeout = 3000;
                    cmd.ExecuteNonQuery();
                }
                ResponseMessage("<font color='green'>更新节点表新增字段默认值成功。</font>");
                //记录升级状态。
                UpgradeStepRuned("UpgradeFieldDefault");
            }
            else
            {
                ResponseMessage("<font color='green'>更新节点表新增字段默认值已执行，跳过。</font>");
            }
        }

        /// <summary>
        /// 升级订单物流状态
        /// </summary>
        private void UpgradeDeliverStatus()
        {
            if (!CheckUpgradeStepIsRun("UpgradeDeliverStatus"))
            {
                using (SqlConnection conn = new SqlConnection(ConnectionString))
                {
                    SqlCommand cmd = new SqlCommand();
                    conn.Open();
                    cmd.Connection = conn;
                    // The +3 shift runs first so that rows moved from 0 to 2 by the second
                    // statement are not shifted again: 0 becomes 2, 1 becomes 4 and 2 becomes 5.
                    // Swapping the statements would turn an original 0 into 5, and running the
                    // batch twice would shift an original 0 on to 5 as well.
                    cmd.CommandText = "UPDATE PE_Orders SET DeliverStatus =DeliverStatus +3 WHERE  Deliverstatus IN (1,2);" +
                        "UPDATE PE_Orders SET DeliverStatus =DeliverStatus +2 WHERE  Deliverstatus = 0";
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandTimeout = 3000;
                    cmd.ExecuteNonQuery();
                }
                ResponseMessage("<font color='green'>升级订单物流状态成功。</font>");
                //记录升级状态。
                UpgradeStepRuned("UpgradeDeliverStatus");
            }
            else
            {
                ResponseMessage("<font color='green'>升级订单物流状态已执行，跳过。</font>");
            }
        }

        /// <summary>
        /// 升级订单明细表新增字段真实单价和金额
        /// </summary>
        private void UpgradeOrderItem()
        {
            if (!CheckUpgradeStepIsRun("UpgradeOrderItem"))
            {
                using (SqlConnection conn = new SqlConnection(ConnectionString))
                {
                    SqlCommand cmd = new SqlCommand();
                    conn.Open();
                    cmd.Connection = conn;
                    // There is no WHERE clause, so every order item row gets its current Amount
                    // and SubTotal copied into the True columns.
                    cmd.CommandText = "UPDATE PE_OrderItem SET TrueAmount=Amount,TrueSubTotal=SubTotal";
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandTimeout = 3000;
                    cmd.ExecuteNonQuery();
                }
                ResponseMessage("<font color='green'>升级订单明细表成功。</font>");
                //记录升级状态。
                UpgradeStepRuned("UpgradeOrderItem");
            }
            else
            {
                ResponseMessage("<font color='green'>升级订单明细表已执行，跳过。</font>");
            }
        }

        /// <summary>
        /// 升级发货明细信息
        /// </summary>
        private void UpgradeDeliverItemDetails()
        {
            if (!CheckUpgradeStepIsRun("UpgradeDeliverItemDetails"))
            {
                using (SqlConnection conn = new SqlConnection(ConnectionString))
                {
                    SqlCommand cmd = new SqlCommand();
                    string sqlText = Resources.UpgradeDeliverItemDetailsSqlText;
                    conn.Open();
                    cmd.Connection = conn;
                    cmd.CommandText = sqlText;
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandTimeout = 3000;
                    cmd.ExecuteNonQuery();
                }
                ResponseMessage("<font color='green'>升级发货明细信息成功。</font>");
                //记录升级状态。
                UpgradeStepRuned("UpgradeDeliverItemDetails");
            }
            else
            {
                ResponseMessage("<font color='green'>升级发货明细信息已执行，跳过。</font>");
            }
        }
        /// <summary>
        /// 升级数据字典数据
        /// </summary>
        private void UpgradeDictionaryData()
        {
            if (!CheckUpgradeStepIsRun("UpgradeDictionaryData"))
            {
                using (SqlConnection conn = new SqlConnection(ConnectionString))
                {
                    SqlCommand cmd = new SqlCommand();
                    conn.Open();
                    cmd.Connection = conn;
                    // The inserts have no existence check, so only the step marker keeps a rerun
                    // from adding the two dictionary rows a second time.
                    cmd.CommandText = "INSERT [dbo].[PE_Dictionary] ([Title], [TableName], [FieldName], [FieldValue]) VALUES (N'厂商分类', N'PE_Producer', N'ProducerType', N'大陆厂商|1|1$港台厂商|1|0$日韩厂商|1|0$欧美厂商|1|0$其他厂商|1|0$');" +
                                      "INSERT [dbo].[PE_Dictionary] ([Title], [TableName], [FieldName], [FieldValue]) VALUES (N'品牌分类', N'PE_Trademark', N'TrademarkType', N'大陆品牌|1|1$港台品牌|1|0$日韩品牌|1|0$欧美品牌|1|0$其他品牌|1|0$')";
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandTimeout = 3000;
                    cmd.ExecuteNonQuery();
                }
                ResponseMessage("<font color='green'>升级数据字典数据成功。</font>");
                //记录升级状态。
                UpgradeStepRuned("UpgradeDictionaryData");
            }
            else
            {
                ResponseMessage("<font color='green'>升级数据字典数据已执行，跳过。</font>");
            }
        }
        /// <summary>
        /// 升级物流数据
        /// </summary>
        private void UpgradeCourierData()
        {
            if (!CheckUpgradeStepIsRun("UpgradeCourierData"))
            {
                using (SqlConnection conn = new SqlConnection(ConnectionString))
                {
                    SqlCommand cmd = new SqlCommand();
                    // Follows the same pattern as the other SQL steps: the SQL comes from resource
                    // text, each step opens its own connection, and the timeout is 3000 seconds.
                    string sqlText = Resources.UpgradeCourierDataSqlText;
                    conn.Open();
                    cmd.Connection = conn;
                    cmd.CommandText = sqlText;
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandTimeout = 3000;
                    cmd.ExecuteNonQuery();
                }
                ResponseMessage("<font color='green'>升级物流表成功。</font>");
                //记录升级状态。
                UpgradeStepRuned("UpgradeCourierData");
            }
            else
            {
                ResponseMessage("<font color='green'>升级物流表已执行，跳过。</font>");
            }
        }

        /// <summary>
        /// Runs the catalog step, then the theme step, each with its own marker. If the theme step
        /// throws, the catalog step stays recorded and only the theme step is retried.
        /// </summary>
        private void UpgradeGovMultiLevelTree()
        {
            UpgradePublicCatalog();
            UpgradePublicInfoTheme();
        }

        /// <summary>
        /// 对PE_GV_PublicCatalog表做一些特殊处理
        /// </summary>
        private void UpgradePublicCatalog()
        {
            if (!CheckUpgradeStepIsRun("UpgradePublicCatalog"))
            {
                using (SqlConnection conn = new SqlConnection(ConnectionString))
                {
                    SqlCommand cmd = new SqlCommand();

                    conn.Open();
                    cmd.Connection = conn;
                    // Root rows (ParentId 0) are made to point at themselves and take their RootId
                    // as OrderId. For example, a root row with PublicCatalogId 7 and RootId 3 ends
                    // with ParentId 7 and OrderId 3.
                    cmd.CommandText = "UPDATE [dbo].[PE_GV_PublicCatalog] SET ParentId = PublicCatalogId, OrderId = RootId WHERE ParentId = 0";
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandTimeout = 3000;
                    cmd.ExecuteNonQuery();

                    // Must run after the update above, which reads RootId, because this statement
                    // drops RootId along with three other columns.
                    cmd.CommandText = @"ALTER TABLE [dbo].[PE_GV_PublicCatalog] DROP COLUMN [arrChild], COLUMN [Depth], COLUMN [ParentPath], COLUMN [RootId]";
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandTimeout = 3000;
                    cmd.ExecuteNonQuery();
                }

                ResponseMessage("<font color='green'>更新PE_GV_PublicCatalog表结构以及数据内容成功。</font>");
                //记录升级状态。
                UpgradeStepRuned("UpgradePublicCatalog");
            }
            else
            {
                ResponseMessage("<font color='green'>更新PE_GV_PublicCatalog表结构以及数据内容已执行，跳过。</font>");
            }
        }

        /// <summary>
        /// 对PE_GV_PublicInfoTheme表做一些特殊处理
        /// </summary>
        private void UpgradePublicInfoTheme()
        {
            if (!CheckUpgradeStepIsRun("UpgradePublicInfoTheme"))
            {
                using (SqlConnection conn = new SqlConnection(ConnectionString))
                {
                    SqlCommand cmd = new SqlCommand();
                    conn.Open();
                    cmd.Connection = conn;

                    // COL_LENGTH returns NULL when the column is absent, so the update is skipped
                    // on a table without RootId. Wrapping the update in EXEC means the inner
                    // statement is compiled only when it runs, so a missing RootId does not fail
                    // the batch.
                    cmd.CommandText = "IF COL_LENGTH('dbo.PE_GV_PublicInfoTheme', 'RootId') IS NOT NULL EXEC('UPDATE [dbo].[PE_GV_PublicInfoTheme] SET OrderId = RootId WHERE ParentId = ThemeId')";
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandTimeout = 3000;
                    cmd.ExecuteNonQuery();

                    // RootId is dropped only after the update that reads it, under the same guard.
                    cmd.CommandText = "IF COL_LENGTH('dbo.PE_GV_PublicInfoTheme', 'RootId') IS NOT NULL EXEC('ALTER TABLE [dbo].[PE_GV_PublicInfoTheme] DROP COLUMN [RootId]')";
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandTimeout = 3000;
                    cmd.ExecuteNonQuery();

                    // A primary key column may not allow NULL, so ThemeId is made NOT NULL before
                    // the constraint is added. This statement fails if any row still holds NULL in
                    // ThemeId.
                    cmd.CommandText = "ALTER TABLE [dbo].[PE_GV_PublicInfoTheme] ALTER COLUMN [ThemeId] INT NOT NULL";
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandTimeout = 3000;
                    cmd.ExecuteNonQuery();

                    // Adds a clustered primary key on ThemeId. The four commands share one
                    // connection and command object, and each runs only after the previous one
                    // returns.
                    cmd.CommandText = "ALTER TABLE [dbo].[PE_GV_PublicInfoTheme] ADD CONSTRAINT [PK_PE_GV_PublicInfoTheme] \r\n" +
                                            "PRIMARY KEY CLUSTERED ([ThemeId] ASC)";
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandTimeout = 3000;
                    cmd.ExecuteNonQuery();
                }
                ResponseMessage("<font color='green'>更新PE_GV_PublicInfoTheme表结构以及数据内容成功。</font>");
                //记录升级状态。
                UpgradeStepRuned("UpgradePublicInfoTheme");
            }
            else
            {
                ResponseMessage("<font color='green'>更新PE_GV_PublicInfoTheme表结构以及数据内容已执行，跳过。</font>");
            }
        }
    }
}
