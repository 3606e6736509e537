/*
 * Builds the new site's Site.config from the single PE_Config row of the old database. InitUpgrade
 * first looks up the default template project name from the source database and keeps it in a
 * field. InsertRecord then loads an embedded Site.config template and copies each old setting onto
 * its matching section. Some values are reshaped on the way: meta tags are reduced to their
 * content, combined strings are split, and message placeholders are renamed. The filled object is
 * serialized to Config/Site.config under the website path.
 */
using System;
using System.Text;
using System.Data.Common;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using System.Reflection;
using System.IO;
using System.Xml;
using DradeZo.Framework.Components;

namespace SiteFactory.UpgradeDatabase
{
    public class ConfigTable : AbstractTable
    {
        /// <summary>
        /// Matches a keywords meta tag whether name comes before or after content, with optional
        /// quotes and any case. The named group stops at the first quote or '&gt;'; for example,
        /// &lt;meta name="keywords" content="a,b"&gt; and &lt;meta content='a,b' name=keywords&gt;
        /// both give "a,b". ExplicitCapture keeps only the named group.
        /// </summary>
        private static readonly Regex m_KeyWordRegex = new Regex("<meta\\s*name\\s*=\\s*['\"]?keywords['\"]?\\s*content\\s*=\\s*['\"]?(?<KeyWords>[^'\">]*)['\"]?[^>]*>|<meta\\s*content\\s*=\\s*['\"]?(?<KeyWords>[^'\">]*)['\"]?\\s*name\\s*=\\s*['\"]?keywords['\"]?\\s*[^>]*>",
                                                      RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.ExplicitCapture);

        /// <summary>
        /// Same pattern as the keywords regex, but for name=description; the value is captured in
        /// the "description" group.
        /// </summary>
        private static readonly Regex m_DescriptionRegex = new Regex("<meta\\s*name\\s*=\\s*['\"]?description['\"]?\\s*content\\s*=\\s*['\"]?(?<description>[^'\">]*)['\"]?[^>]*>|<meta\\s*content\\s*=\\s*['\"]?(?<description>[^'\">]*)['\"]?\\s*name\\s*=\\s*['\"]?description['\"]?\\s*[^>]*>",
                                                     RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.ExplicitCapture);

        public override string NewTableName
        {
            get { return "PE_Config"; }
        }

        protected override string CountCommandText
        {
            get { return "SELECT COUNT(*) FROM PE_Config"; }
        }

        protected override string SelectCommandText
        {
            get { return "SELECT * FROM PE_Config"; }
        }

        /// <summary>
        /// Set by InitUpgrade and read by InsertRecord to build TemplateDir; null if no template
        /// project is marked default.
        /// </summary>
        string m_DefaultTemplateProject;
        /// <summary>
        /// InitUpgrade must run before base.Upgrade, because the records written during the base
        /// upgrade depend on m_DefaultTemplateProject.
        /// </summary>
        public override bool Upgrade()
        {
            LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /***升级网站信息配置....\r\n");
            InitUpgrade();
            return base.Upgrade();
        }

        protected void InitUpgrade()
        {
            ConnSource.Open();
            DbCommand cmdSource = ConnSource.CreateCommand();
            // SQL Server compares the flag column with 1, while other providers are given the
            // boolean literal true.
            if (SourceProvider == "System.Data.SqlClient")
            {
                cmdSource.CommandText = "SELECT TemplateProjectName FROM PE_TemplateProject WHERE IsDefault=1";
            }
            else
            {
                cmdSource.CommandText = "SELECT TemplateProjectName FROM PE_TemplateProject WHERE IsDefault=true";
            }
            // ExecuteScalar returns null when no row matches, and a null cast to string stays
            // null; in that case TemplateDir later becomes just "/Template/".
            m_DefaultTemplateProject = (string)cmdSource.ExecuteScalar();
            ConnSource.Close();
        }

        protected override void InsertRecord(DbCommand cmdTarget, NullableDataReader rdrSource)
        {
            // The template is read from the embedded resource on every call, so settings that the
            // old row does not supply keep their template defaults.
            Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("UpgradeDatabase.UpgradeConfig.Site.config");
            XmlSerializer xs = new XmlSerializer(typeof(SiteConfigInfo));
            SiteConfigInfo siteConfig = (SiteConfigInfo)xs.Deserialize(stream);
            stream.Close();

            // 设置网站基本信息
            SiteInfo siteInfo = siteConfig.SiteInfo;
            siteInfo.SiteName = rdrSource.GetString("SiteName");
            siteInfo.SiteTitle = rdrSource.GetString("SiteTitle");
            siteInfo.SiteUrl = rdrSource.GetString("SiteUrl");
            siteInfo.VirtualPath = rdrSource.GetString("InstallDir");
            siteInfo.LogoUrl = rdrSource.GetString("LogoUrl");
            siteInfo.BannerUrl = rdrSource.GetString("BannerUrl");
            siteInfo.Webmaster = rdrSource.GetString("WebmasterName");
            siteInfo.WebmasterEmail = rdrSource.GetString("WebmasterEmail");
            siteInfo.Copyright = rdrSource.GetString("Copyright");
            // Only the content of the old meta tag is kept; text that has no matching tag gives an
            // empty string, because a failed Match has an empty group value.
            siteInfo.MetaKeywords = GetMetaKeywords(rdrSource.GetString("Meta_Keywords"));
            siteInfo.MetaDescription = GetMetaDescription(rdrSource.GetString("Meta_Description"));

            SiteOption siteOption = siteConfig.SiteOption;
            siteOption.EnableSoftKey = rdrSource.GetBoolean("EnableSoftKey");
            siteOption.AdvertisementDir = rdrSource.GetString("ADDir");
            siteOption.HitsOfHot = rdrSource.GetInt32("HitsOfHot");
            siteOption.ManageDir = rdrSource.GetString("AdminDir");
            // A SiteUrlType of 0 means relative paths; any other value, such as 1 or 2, turns
            // absolute paths on.
            siteOption.IsAbsoluatePath = rdrSource.GetInt32("SiteUrlType") == 0 ? false : true;
            siteOption.TemplateDir = "/Template/" + m_DefaultTemplateProject;

            // IP过滤配置
            IPLockConfig ipLockConfig = siteConfig.IPLockConfig;
            ipLockConfig.LockIPType = rdrSource.GetInt32("LockIPType").ToString();

            string lockIP = rdrSource.GetString("LockIP");
            // The old column holds both lists joined by "|||". Without the separator, both lists
            // are cleared instead of one being guessed.
            if (lockIP.IndexOf("|||", StringComparison.CurrentCultureIgnoreCase) == -1)
            {
                ipLockConfig.LockIPWhite = "";
                ipLockConfig.LockIPBlack = "";
            }
            else
            {
                // For example, "a|||b" gives white list "a" and black list "b"; any segments after
                // the second are ignored.
                string[] arr1 = lockIP.Split(new string[] { "|||" }, StringSplitOptions.None);
                ipLockConfig.LockIPWhite = arr1[0];
                ipLockConfig.LockIPBlack = arr1[1];
            }

            // 用户设置
            UserConfig userConfig = siteConfig.UserConfig;
            userConfig.EnableUserReg = rdrSource.GetBoolean("EnableUserReg");
            userConfig.EmailCheckReg = rdrSource.GetBoolean("EmailCheckReg");
            userConfig.AdminCheckReg = rdrSource.GetBoolean("AdminCheckReg");
            userConfig.EnableMultiRegPerEmail = rdrSource.GetBoolean("EnableMultiRegPerEmail");
            userConfig.UserNameLimit = rdrSource.GetInt32("UserNameLimit");
            userConfig.UserNameMax = rdrSource.GetInt32("UserNameMax");
            userConfig.UserNameRegDisabled = rdrSource.GetString("UserName_RegDisabled");
            userConfig.RegFieldsMustFill = rdrSource.GetString("RegFields_MustFill");
            userConfig.EnableCheckCodeOfLogOn = rdrSource.GetBoolean("EnableCheckCodeOfLogin");
            userConfig.EnableCheckCodeOfReg = rdrSource.GetBoolean("EnableCheckCodeOfReg");
            userConfig.EnableQAofReg = rdrSource.GetBoolean("EnableQAofReg");

            // The old column holds three question/answer pairs joined by "$$$", for example
            // "Q1$$$A1$$$Q2$$$A2$$$Q3$$$A3".
            string qaReg = rdrSource.GetString("QAofReg");
            string[] qaRegArray = new string[0];
            if (!string.IsNullOrEmpty(qaReg))
            {
                qaRegArray = qaReg.Split(new string[] { "$$$" }, StringSplitOptions.None);
            }
            // Any other count falls back to the built-in defaults: an empty or null value (length
            // 0), or "Q1$$$A1" (length 2). This guarantees indexes 0 through 5 exist below.
            if (qaRegArray.Length != 6)
            {
                qaRegArray = new string[] { "问题一", "答案一", "问题二", "答案二", "问题三", "答案三" };
            }
            userConfig.RegQuestion1 = qaRegArray[0];
            userConfig.RegAnswer1 = qaRegArray[1];
            userConfig.RegQuestion2 = qaRegArray[2];
            userConfig.RegAnswer2 = qaRegArray[3];
            userConfig.RegQuestion3 = qaRegArray[4];
            userConfig.RegAnswer3 = qaRegArray[5];

            userConfig.PresentExp = rdrSource.GetDouble("PresentExp");
            userConfig.PresentMoney = rdrSource.GetDouble("PresentMoney");
            userConfig.PresentPoint = rdrSource.GetInt32("PresentPoint");
            userConfig.PresentValidNum = rdrSource.GetInt32("PresentValidNum");
            userConfig.PresentValidUnit = rdrSource.GetInt32("PresentValidUnit");
            userConfig.MoneyExchangePoint = rdrSource.GetDouble("MoneyExchangePoint");
            userConfig.MoneyExchangeValidDay = rdrSource.GetDouble("MoneyExchangeValidDay");
            userConfig.UserExpExchangePoint = rdrSource.GetDouble("UserExpExchangePoint");
            userConfig.UserExpExchangeValidDay = rdrSource.GetDouble("UserExpExchangeValidDay");
            userConfig.PresentExpPerLogin = Convert.ToDouble(rdrSource.GetValue("PresentExpPerLogin"));

            userConfig.PointName = rdrSource.GetString("PointName");
            userConfig.PointUnit = rdrSource.GetString("PointUnit");
            userConfig.EmailOfRegCheck = rdrSource.GetString("EmailOfRegCheck");

            // 邮件设置
            MailConfig mailConfig = siteConfig.MailConfig;
            mailConfig.MailServer = rdrSource.GetString("MailServer");
            mailConfig.MailServerPassWord = rdrSource.GetString("MailServerPassWord");
            mailConfig.MailServerUserName = rdrSource.GetString("MailServerUserName");

            // 图片生成设置
            ThumbsConfig thumbsConfig = siteConfig.ThumbsConfig;
            thumbsConfig.ThumbsWidth = rdrSource.GetInt32("Thumb_DefaultWidth");
            thumbsConfig.ThumbsHeight = rdrSource.GetInt32("Thumb_DefaultHeight");
            thumbsConfig.ThumbsMode = rdrSource.GetInt32("Thumb_Arithmetic");
            thumbsConfig.AddBackColor = rdrSource.GetString("Thumb_BackgroundColor");


            // 设置生成图片水印
            WaterMarkConfig waterMarkConfig = siteConfig.WaterMarkConfig;
            waterMarkConfig.WaterMarkType = rdrSource.GetInt32("Watermark_Type");

            WaterMarkText waterMarkText = waterMarkConfig.WaterMarkTextInfo;
            waterMarkText.Text = rdrSource.GetString("Watermark_Text");
            waterMarkText.FoneType = rdrSource.GetString("Watermark_Text_FontName");
            waterMarkText.FoneSize = rdrSource.GetInt32("Watermark_Text_FontSize");
            waterMarkText.FoneColor = rdrSource.GetString("Watermark_Text_FontColor");
            // The old bold flag becomes the style string "Bold", or an empty string when it is
            // false.
            waterMarkText.FoneStyle = rdrSource.GetBoolean("Watermark_Text_Bold") ? "Bold" : "";
            // The text and image watermark sections both take their position and offsets from the
            // same old columns.
            waterMarkText.WaterMarkPosition = rdrSource.GetInt32("Watermark_Position").ToString();
            waterMarkText.WaterMarkPositionX = rdrSource.GetInt32("Watermark_Position_X");
            waterMarkText.WaterMarkPositionY = rdrSource.GetInt32("Watermark_Position_Y");

            WaterMarkImage waterMarkImage = waterMarkConfig.WaterMarkImageInfo;
            waterMarkImage.ImagePath = rdrSource.GetString("Watermark_Images_FileName");
            waterMarkImage.WaterMarkPosition = rdrSource.GetInt32("Watermark_Position").ToString();
            waterMarkImage.WaterMarkPositionX = rdrSource.GetInt32("Watermark_Position_X");
            waterMarkImage.WaterMarkPositionY = rdrSource.GetInt32("Watermark_Position_Y");


            // 电子商务配置
            ShopConfig shopConfig = siteConfig.ShopConfig;
            shopConfig.EnableGuestBuy = rdrSource.GetBoolean("EnableGuestBuy");
            // The tax rate passes through its string form, so it parses whatever numeric type the
            // column holds.
            shopConfig.TaxRate = float.Parse(rdrSource.GetValue("TaxRate").ToString());
            shopConfig.PrefixOrderFormNum = rdrSource.GetString("Prefix_OrderFormNum");
            shopConfig.PrefixPaymentNum = rdrSource.GetString("Prefix_PaymentNum");
            // One specific stored country value is replaced by its longer form; any other value is
            // copied unchanged.
            shopConfig.Country = rdrSource.GetString("Country") == "中国" ? "中华人民共和国" : rdrSource.GetString("Country");
            shopConfig.Province = rdrSource.GetString("Province");
            shopConfig.City = rdrSource.GetString("City");
            shopConfig.PostCode = rdrSource.GetString("PostCode");
            // Every order, SMS and point/validity message below goes through ReplaceOrderFormNum,
            // so the old order-number placeholder is renamed throughout.
            shopConfig.EmailOfOrderConfirm = ReplaceOrderFormNum(rdrSource.GetString("EmailOfOrderConfirm"));
            shopConfig.EmailOfSendCard = ReplaceOrderFormNum(rdrSource.GetString("EmailOfSendCard"));
            shopConfig.EmailOfReceiptMoney = ReplaceOrderFormNum(rdrSource.GetString("EmailOfReceiptMoney"));
            shopConfig.EmailOfRefund = ReplaceOrderFormNum(rdrSource.GetString("MessageOfRefund"));
            shopConfig.EmailOfInvoice = ReplaceOrderFormNum(rdrSource.GetString("EmailOfInvoice"));
            shopConfig.EmailOfDeliver = ReplaceOrderFormNum(rdrSource.GetString("EmailOfDeliver"));

            // 短信平台
            SmsConfig smsConfig = siteConfig.SmsConfig;
            smsConfig.UserName = rdrSource.GetString("SMSUserName");
            smsConfig.MD5Key = rdrSource.GetString("SMSKey");
            smsConfig.AdminPhoneNumber = rdrSource.GetString("Mobiles");
            smsConfig.IsAutoSendMessage = rdrSource.GetBoolean("SendMessageToAdminWhenOrder");
            smsConfig.OrderMessage = ReplaceOrderFormNum(rdrSource.GetString("MessageOfOrder"));
            smsConfig.RemitMessage = ReplaceOrderFormNum(rdrSource.GetString("MessageOfAddRemit"));
            smsConfig.IncomeLogMessage = ReplaceOrderFormNum(rdrSource.GetString("MessageOfAddIncome"));
            smsConfig.PayoutLogMessage = ReplaceOrderFormNum(rdrSource.GetString("MessageOfAddPayment"));


            // 点券操作短信提示
            smsConfig.ExchangePointMessage = ReplaceOrderFormNum(rdrSource.GetString("MessageOfExchangePoint"));
            smsConfig.EncouragePointMessage = ReplaceOrderFormNum(rdrSource.GetString("MessageOfAddPoint"));
            smsConfig.PayoutPointMessage = ReplaceOrderFormNum(rdrSource.GetString("MessageOfMinusPoint"));

            // 有效期操作短信提示
            smsConfig.ExchangePeriodMessage = ReplaceOrderFormNum(rdrSource.GetString("MessageOfExchangeValid"));
            smsConfig.EncouragePeriodMessage = ReplaceOrderFormNum(rdrSource.GetString("MessageOfAddValid"));
            smsConfig.PayoutPeriodMessage = ReplaceOrderFormNum(rdrSource.GetString("MessageOfMinusValid"));


            ///////////////生成默认Site.config/////////////////////
            string configFile = "Site.config";
            // The site root comes from the "WebsitePath" AppDomain data, which has to be set
            // before this step runs.
            string xmlPath = System.IO.Path.Combine((string)AppDomain.CurrentDomain.GetData("WebsitePath"),
                                                     "Config/" + configFile);
            FileInfo fi = new FileInfo(xmlPath);
            // FileStream does not create missing folders, so the Config directory is created
            // first.
            if (!Directory.Exists(fi.DirectoryName)) Directory.CreateDirectory(fi.DirectoryName);
            XmlSerializer xz = new XmlSerializer(typeof(SiteConfigInfo));
            // FileMode.Create truncates an existing Site.config, so each call replaces the file
            // completely.
            using (FileStream fs = new FileStream(xmlPath, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                XmlTextWriter xtw = new XmlTextWriter(fs, Encoding.UTF8);
                xtw.Formatting = Formatting.Indented;
                XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
                // Registering an empty prefix and namespace stops XmlSerializer from writing the
                // default xsi/xsd declarations on the root element.
                namespaces.Add("", "");
                xz.Serialize(xtw, siteConfig, namespaces);
            }
        }

        /// <summary>
        /// Renames the placeholder {$OrderFormNum} to {$OrderNum}, for example "No.
        /// {$OrderFormNum}" becomes "No. {$OrderNum}". Null or empty input is returned unchanged.
        /// </summary>
        private static string ReplaceOrderFormNum(string input)
        {
            if (!string.IsNullOrEmpty(input))
            {
                return input.Replace("{$OrderFormNum}", "{$OrderNum}");
            }
            return input;
        }
        /// <summary>
        /// Returns the keyword content of the first matching meta tag in the text, or an empty
        /// string when none matches.
        /// </summary>
        private static string GetMetaKeywords(string metaKeywords)
        {
            return m_KeyWordRegex.Match(metaKeywords).Groups["KeyWords"].Value;
        }

        private static string GetMetaDescription(string metaDescription)
        {
            return m_DescriptionRegex.Match(metaDescription).Groups["description"].Value;
        }
    }
}
