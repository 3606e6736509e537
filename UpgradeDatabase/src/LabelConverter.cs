/*
 * Rewrites a page template from the older tag syntax, such as {$Name} and {$Name(args)}, into
 * {PE.Label}, {PE.Field}, {PE.DataSource}, {PE.Repeat} and {PE.SiteConfig} tags. The constructor
 * loads an embedded XML config into a dictionary of conversion entries keyed by id. It also picks
 * up a skin map and a channel-model list from AppDomain data. Callers set Template, ModuleType and
 * TemplateType, and for some entry types also ChannelId, SkinId and ConnSourceTemp, then call
 * Convert. Convert reads the list of step ids configured for that module and template pair and
 * applies each one in order. ConvertLabelInfo dispatches each entry on its LabelType, and every
 * step edits one shared StringBuilder in place, so each step sees the output of the steps before
 * it.
 */
#region

using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using UpgradeDatabase;

#endregion

namespace UpgradeDatabase
{
    public class LabelConverter
    {
        /// <summary>
        /// Used only for the queries in ConvertMyLabel and in the InfoDataSource case. It must be
        /// assigned and open before those run, because ExecuteReader needs an open connection.
        /// </summary>
        private System.Data.Common.DbConnection m_ConnSourceTemp;
        /// <summary>
        /// Keyed by each Label's id attribute. Dictionary.Add throws on a repeated key, so a config
        /// that lists the same id twice makes the constructor fail.
        /// </summary>
        private Dictionary<string, LabelConvertInfo> m_LabelDic;
        /// <summary>
        /// Filled on the first ConvertMyLabel call and reused afterwards. The PE_Label query
        /// therefore runs once per converter instance, however many templates it converts.
        /// </summary>
        private List<LabelConvertInfo> m_MyLabelList;
        /// <summary>
        /// The working copy of the template that every conversion step edits. It stays null until
        /// Template is set, and Convert or any step called before that throws a
        /// NullReferenceException.
        /// </summary>
        private StringBuilder m_TemplateContent;
        private int m_TemplateType;
        private int m_ModuleType;
        private int m_ChannelId;
        private int m_SkinId;
        /// <summary>
        /// Kept after construction because the conversion steps query it again by XPath for step
        /// lists, parameter filters, field maps and FilterToMultiLabel rules.
        /// </summary>
        private XmlDocument xmlDoc;
        /// <summary>
        /// Maps a skin id to a stylesheet file name for the SkinCSS case. It is null when the
        /// "SkinDic" AppDomain slot was never set.
        /// </summary>
        private Dictionary<int, string> m_SkinDic;
        /// <summary>
        /// List.BinarySearch in the InfoDataSource case only gives correct results if this list is
        /// sorted in the order ChannelIDComparer defines. If the AppDomain slot is unset the field
        /// is null, and that case then throws.
        /// </summary>
        private List<ChannelModelRelation> m_ChannelModelRelationList;

        public LabelConverter()
        {
            m_LabelDic = new Dictionary<string, LabelConvertInfo>();
            xmlDoc = new XmlDocument();
            // GetManifestResourceStream returns null when no resource has this name, and the Load
            // call on the next line then throws, so the config must be embedded under exactly this
            // name.
            Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("UpgradeDatabase.UpgradeConfig.LabelConvertConfig.xml");
            xmlDoc.Load(stream);
            // The "//Label" step selects Label elements at any depth under Config, not only its
            // direct children.
            XmlNodeList nodeList = xmlDoc.SelectNodes("/Config//Label");

            // AppDomain.GetData returns null for an unset slot, so these fields may be null. A
            // slot that holds a value of another type makes the cast throw.
            m_SkinDic = (Dictionary<int, string>)AppDomain.CurrentDomain.GetData("SkinDic");
            m_ChannelModelRelationList = (List<ChannelModelRelation>)AppDomain.CurrentDomain.GetData("ChannelModelRelationList_Key");

            foreach (XmlNode xmlNode in nodeList)
            {
                // A missing attribute comes back as an empty string, never null, so every field of
                // the entry is filled in.
                string labelType = GetXmlNodeAttributeValue(xmlNode, "LabelType");
                string id = GetXmlNodeAttributeValue(xmlNode, "id");
                string newLabelName = GetXmlNodeAttributeValue(xmlNode, "NewLabelName");
                string newParameterNames = GetXmlNodeAttributeValue(xmlNode, "NewParameterNames");
                string newParameterValues = GetXmlNodeAttributeValue(xmlNode, "NewParameterValues");
                string pattern = GetXmlNodeAttributeValue(xmlNode, "Pattern");
                LabelConvertInfo labelConvertInfo = new LabelConvertInfo
                {
                    Id = id,
                    LabelType = labelType,
                    NewLabelName = newLabelName,
                    Pattern = pattern,
                    NewParameterNames = string.IsNullOrEmpty(newParameterNames) ? new string[] { } : newParameterNames.Split(new string[] { "," },
                        StringSplitOptions.None),
                    NewParameterValues = string.IsNullOrEmpty(newParameterValues) ? new string[] { } : newParameterValues.Split(new string[] { "," },
                        StringSplitOptions.None)
                };
                // A second Label with an id already in the dictionary throws ArgumentException
                // here.
                m_LabelDic.Add(id, labelConvertInfo);
            }
        }

        public int TemplateType
        {
            get { return m_TemplateType; }
            set
            {
                m_TemplateType = value;
            }
        }

        public int ModuleType
        {
            get { return m_ModuleType; }
            set
            {
                m_ModuleType = value;
            }
        }

        public int SkinId
        {
            get { return m_SkinId; }
            set
            {
                m_SkinId = value;
            }
        }

        public int ChannelId
        {
            get { return m_ChannelId; }
            set
            {
                m_ChannelId = value;
            }
        }

        /// <summary>
        /// The getter builds a fresh string from the builder each time, so it reflects every
        /// replacement made so far.
        /// </summary>
        public string Template
        {
            get { return m_TemplateContent.ToString(); }
            set
            {
                m_TemplateContent = new StringBuilder(value);
                // Unwraps tags hidden inside HTML comments so the literal patterns and regexes
                // match them. For example, "<!--{$SiteName}-->" becomes "{$SiteName}". The second
                // replace acts on every "}-->" in the text, not only those closing a tag.
                m_TemplateContent.Replace("<!--{$", "{$");
                m_TemplateContent.Replace("}-->", "}");
            }
        }

        public System.Data.Common.DbConnection ConnSourceTemp
        {
            get { return m_ConnSourceTemp; }
            set
            {
                m_ConnSourceTemp = value;
            }
        }

        /// <summary>
        /// Applies the configured steps to the template and returns the result. When no config node
        /// exists for this ModuleType and TemplateType, or the node is empty, the template comes
        /// back with only the comment unwrapping applied.
        /// </summary>
        public string Convert()
        {
            // ModuleType and TemplateType are ints, so the id values written into the XPath are
            // plain digits. A config node whose id has padding or leading zeros will not match.
            string xPath = "/Config/ConvertConfig/ModuleType[@id='" + ModuleType + "']/TemplateType[@id='" + TemplateType + "']";
            XmlNode xmlNode = xmlDoc.SelectSingleNode(xPath);
            if (xmlNode != null)
            {
                if (!string.IsNullOrEmpty(xmlNode.InnerText))
                {
                    // RemoveEmptyEntries ignores a trailing comma or a doubled comma. Ids are not
                    // trimmed, so "a, b" looks up " b" with a leading space.
                    string[] labelIdList = xmlNode.InnerText.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string labelId in labelIdList)
                    {

                        // Three names run composite routines. Any other id is looked up as a
                        // single entry, and an id missing from the dictionary is skipped without
                        // error.
                        switch (labelId)
                        {
                            case "ConvertCommonLabel":
                                ConvertCommonLabel();
                                break;
                            case "ConvertArticleCommon":
                                ConvertArticleCommon();
                                break;
                            case "ConvertMyLabelContent":
                                ConvertMyLabelContent();
                                break;
                            default:
                                #region 单标签转换

                                if (m_LabelDic.ContainsKey(labelId))
                                {
                                    ConvertLabelInfo(m_LabelDic[labelId]);
                                }
                                #endregion

                                break;
                        }
                    }
                }
            }
            return Template;
        }

        /// <summary>
        /// Currently performs exactly the same conversions as ConvertCommonLabel.
        /// </summary>
        private void ConvertMyLabelContent()
        {
            ConvertCommonLabel();
        }

        private void ConvertAllLabel()
        {
            foreach (string key in m_LabelDic.Keys)
            {
                ConvertLabelInfo(m_LabelDic[key]);
            }
        }


        /// <summary>
        /// Custom labels are converted first, then site settings, then the common site labels. A
        /// custom label named like a site or common label is therefore claimed by the custom-label
        /// patterns.
        /// </summary>
        private void ConvertCommonLabel()
        {
            ConvertMyLabel();//转换自定义标签
            ConvertSiteConfigLabel();//转换系统配置参数标签
            ConvertCommonOtherLabel();//转换常用标签
        }

        /// <summary>
        /// Each indexer throws KeyNotFoundException if the config lacks the id. The channel entries
        /// run both before and after the common labels, so the common labels see the template with
        /// those entries already converted.
        /// </summary>
        private void ConvertArticleCommon()
        {
            ConvertLabelInfo(m_LabelDic["articleCommon_ChannelID"]);
            ConvertLabelInfo(m_LabelDic["articleCommon_ChannelDir"]);
            ConvertLabelInfo(m_LabelDic["articleCommon_ChannelUrl"]);
            ConvertLabelInfo(m_LabelDic["articleCommon_ChannelPicUrl"]);
            ConvertLabelInfo(m_LabelDic["articleCommon_ChannelID"]);

            //文章通用模板
            ConvertCommonLabel();

            //转换频道信息
            ConvertLabelInfo(m_LabelDic["articleCommon_ChannelID"]);
            ConvertLabelInfo(m_LabelDic["articleCommon_ChannelDir"]);
            ConvertLabelInfo(m_LabelDic["articleCommon_ChannelUrl"]);
            ConvertLabelInfo(m_LabelDic["articleCommon_ChannelName"]);
            ConvertLabelInfo(m_LabelDic["articleCommon_ChannelShortName"]);
            ConvertLabelInfo(m_LabelDic["articleCommon_UploadDir"]);
            ConvertLabelInfo(m_LabelDic["articleCommon_ChannelPicUrl"]);
            ConvertLabelInfo(m_LabelDic["articleCommon_Meta_Keywords_Channel"]);
            ConvertLabelInfo(m_LabelDic["articleCommon_Meta_Description_Channel"]);
            ConvertLabelInfo(m_LabelDic["articleCommon_MenuJS"]);
            ConvertLabelInfo(m_LabelDic["articleCommon_Skin_CSS"]);

            //指定分类为当前频道面包导航中的分类
            //指定子分类为当前目录下分类列表

            ConvertLabelInfo(m_LabelDic["articleCommon_ShowClassNavigation"]);
            ConvertLabelInfo(m_LabelDic["articleCommon_ShowChildClass"]);

        }
        #region 转换自定义标签
        /// <summary>
        /// Turns each custom label from the source database into two entries. The first is an exact
        /// "{$Name}" match converted as NoParameters. The second is a regex for "{$Name(args)}"
        /// converted as AutoParameters.
        /// </summary>
        private void ConvertMyLabel()
        {
            if (m_MyLabelList == null)
            {
                m_MyLabelList = new List<LabelConvertInfo>();

                //获取当前数据库中的自定义标签,遍历目标模块模板，查找是否包含，有则替换为全站的自定义标签
                System.Data.Common.DbCommand dbCommand = ConnSourceTemp.CreateCommand();
                // Only label types 0, 1 and 3 are taken. The ordering fixes the order in which the
                // labels are converted, because entries are added and applied in query order.
                dbCommand.CommandText = "select LabelName from PE_Label where LabelType=0 or LabelType=1 or LabelType=3 order by Priority asc,LabelID asc";
                using (NullableDataReader rdr = new NullableDataReader(dbCommand.ExecuteReader()))
                {
                    while (rdr.Read())
                    {
                        string labelName = rdr.GetString("LabelName");
                        LabelConvertInfo labelConvertInfo1 = new LabelConvertInfo();
                        // This pattern is used with StringBuilder.Replace, so it matches
                        // literally. For a label named Nav it matches only "{$Nav}".
                        labelConvertInfo1.Pattern = "{$" + labelName + "}";
                        labelConvertInfo1.NewLabelName = labelName;
                        labelConvertInfo1.LabelType = "NoParameters";

                        LabelConvertInfo labelConvertInfo2 = new LabelConvertInfo();
                        // Regex form of the same name. Group 1 lazily captures the text inside the
                        // parentheses, so "{$Nav(1,2)}" gives "1,2".
                        labelConvertInfo2.Pattern = @"\{\$" + labelName + @"\((.*?)\)\}";
                        labelConvertInfo2.NewLabelName = labelName;
                        labelConvertInfo2.LabelType = "AutoParameters";
                        m_MyLabelList.Add(labelConvertInfo1);
                        m_MyLabelList.Add(labelConvertInfo2);
                    }
                }
            }
            // Runs on every call, including when the list came from an earlier call.
            foreach (LabelConvertInfo labelConvertInfo in m_MyLabelList)
            {
                ConvertLabelInfo(labelConvertInfo);
            }
        }
        #endregion
        private void ConvertSiteConfigLabel()
        {
            ConvertLabelInfo(m_LabelDic["sys_InstallDir"]);
            ConvertLabelInfo(m_LabelDic["sys_ADDir"]);
            ConvertLabelInfo(m_LabelDic["sys_SiteUrl"]);
            ConvertLabelInfo(m_LabelDic["sys_SiteName"]);
            ConvertLabelInfo(m_LabelDic["sys_WebmasterEmail"]);
            ConvertLabelInfo(m_LabelDic["sys_WebmasterName"]);
            ConvertLabelInfo(m_LabelDic["sys_Copyright"]);
            ConvertLabelInfo(m_LabelDic["sys_Meta_Keywords"]);
            ConvertLabelInfo(m_LabelDic["sys_Meta_Description"]);
        }

        private void ConvertCommonOtherLabel()
        {
            ConvertLabelInfo(m_LabelDic["sitecommon_Skin_CSS"]);
            ConvertLabelInfo(m_LabelDic["sitecommon_ShowLogo"]);
            ConvertLabelInfo(m_LabelDic["sitecommon_ShowBanner"]);
            ConvertLabelInfo(m_LabelDic["sitecommon_ShowAD"]);
            ConvertLabelInfo(m_LabelDic["sitecommon_ShowSiteCountAll"]);
            ConvertLabelInfo(m_LabelDic["sitecommon_ShowChannel"]);
            ConvertLabelInfo(m_LabelDic["sitecommon_ShowAdminLogin"]);
            ConvertLabelInfo(m_LabelDic["sitecommon_ShowVote"]);
            ConvertLabelInfo(m_LabelDic["sitecommon_parm_ShowChannel"]);
            ConvertLabelInfo(m_LabelDic["sitecommon_parm_ShowLogo"]);
            ConvertLabelInfo(m_LabelDic["sitecommon_parm_ShowBanner"]);
            ConvertLabelInfo(m_LabelDic["sitecommon_parm_ShowAD"]);
            ConvertLabelInfo(m_LabelDic["sitecommon_GetAD"]);
            ConvertLabelInfo(m_LabelDic["sitecommon_ShowTopUser"]);
            ConvertLabelInfo(m_LabelDic["sitecommon_ShowSpaceList"]);
            ConvertLabelInfo(m_LabelDic["sitecommon_ShowAuthorList"]);
            ConvertLabelInfo(m_LabelDic["sitecommon_ShowProducerList"]);
            ConvertLabelInfo(m_LabelDic["sitecommon_ShowFriendSite"]);
            ConvertLabelInfo(m_LabelDic["sitecommon__ShowAnnounce"]);
            ConvertLabelInfo(m_LabelDic["sitecommon_ShowSpecialList"]);
            ConvertLabelInfo(m_LabelDic["sitecommon_PopAnnouceWindow"]);
        }



        /// <summary>
        /// Rewrites the template for one entry according to its LabelType. An unrecognised type
        /// leaves the template unchanged. Every case edits m_TemplateContent in place, except
        /// Complex, which does not touch the template here.
        /// </summary>
        private void ConvertLabelInfo(LabelConvertInfo labelConvertInfo)
        {
            string labelType = labelConvertInfo.LabelType;
            switch (labelType)
            {
                case "SysConfig":
                    #region 转换系统配置参数类型
                    // Literal replace of every occurrence. For example, Pattern "{$SiteName}" with
                    // NewLabelName "SiteName" becomes "{PE.SiteConfig.SiteName /}".
                    m_TemplateContent.Replace(labelConvertInfo.Pattern, "{PE.SiteConfig." + labelConvertInfo.NewLabelName + " /}");
                    #endregion
                    break;
                case "NoParameters":
                    #region 转换无参数标签类型
                    StringBuilder stringBuilder = new StringBuilder();
                    // Attributes are emitted only when both arrays exist and have the same length.
                    // Otherwise the tag has only an id. With names [a,b] and values [1,2] the text
                    // is ' a="1"  b="2" ', and the values are not passed through XmlEncode here.
                    if (labelConvertInfo.NewParameterNames != null && labelConvertInfo.NewParameterValues != null)
                    {
                        if (labelConvertInfo.NewParameterNames.Length == labelConvertInfo.NewParameterValues.Length)
                        {
                            for (int i = 0; i < labelConvertInfo.NewParameterNames.Length; i++)
                            {
                                stringBuilder.Append(" " + labelConvertInfo.NewParameterNames[i] + "=\"" + labelConvertInfo.NewParameterValues[i] +
                                                     "\" ");
                            }
                        }
                    }
                    m_TemplateContent.Replace(labelConvertInfo.Pattern, "{PE.Label id=\"" + labelConvertInfo.NewLabelName + "\" " + stringBuilder + "/}");
                    #endregion

                    break;
                case "Parameters":
                    #region 转换带参数标签类型
                    // Matches are taken from a snapshot of the template. StringBuilder.Replace
                    // then swaps every copy of the matched text, so a tag written twice is
                    // converted by its first match, and the later Replace finds nothing.
                    MatchCollection MC = labelConvertInfo.MatchRegx.Matches(m_TemplateContent.ToString());
                    foreach (Match M in MC)
                    {
                        string match = "{PE.Label id=\"" + labelConvertInfo.NewLabelName + "\" ";

                        string attributeValue = M.Groups[1].Value;
                        string[] arrayParameterValues = attributeValue.Split(new string[] { "," },
                                                                             StringSplitOptions.None);

                        // Arguments pair with NewParameterNames by position, up to the shorter of
                        // the two lists. Empty arguments keep their position and are skipped, so
                        // {$X(1,,3)} pairs "3" with the third name.
                        int count = arrayParameterValues.Length <= labelConvertInfo.NewParameterNames.Length ? arrayParameterValues.Length : labelConvertInfo.NewParameterNames.Length;
                        for (int i = 0; i < count; i++)
                        {
                            if (string.IsNullOrEmpty(arrayParameterValues[i])) continue;
                            // Picks the value of one attribute. A Filter whose Value equals the
                            // argument supplies its NewValue. Otherwise a Parameter typed
                            // ChannelID offsets the number. Otherwise the argument is copied
                            // through. The argument is compared untrimmed, so " 5" does not match
                            // a filter for "5".
                            XmlNode xmlNode = xmlDoc.SelectSingleNode("Config/Label[@id='" + labelConvertInfo.Id + "']/ParameterFiltering/Parameter[@Name='" + labelConvertInfo.NewParameterNames[i] + "']/Filter[@Value='" + arrayParameterValues[i] + "']");
                            XmlNode xmlNodeTemp = xmlDoc.SelectSingleNode("Config/Label[@id='" + labelConvertInfo.Id + "']/ParameterFiltering/Parameter[@Name='" + labelConvertInfo.NewParameterNames[i] + "'][@Type='ChannelID']");
                            if (xmlNode == null)
                            {
                                if (xmlNodeTemp == null)
                                {
                                    //不替换
                                    match = match + labelConvertInfo.NewParameterNames[i] + "=\"" + XmlEncode(arrayParameterValues[i]) + "\" ";
                                }
                                else
                                {
                                    //替换
                                    int channelId = 0;
                                    // TryParse leaves 0 on failure. With argument "5" and
                                    // ClassMaxId 100 the attribute becomes "105". A non-numeric
                                    // argument becomes "100", or "0" when the slot is unset.
                                    int.TryParse(arrayParameterValues[i], out channelId);
                                    if (AppDomain.CurrentDomain.GetData("ClassMaxId") != null)
                                    {
                                        // The slot must hold a boxed int; any other type makes
                                        // this unboxing cast throw.
                                        channelId = channelId + (int)AppDomain.CurrentDomain.GetData("ClassMaxId");
                                    }
                                    match = match + labelConvertInfo.NewParameterNames[i] + "=\"" + XmlEncode(channelId.ToString()) + "\" ";
                                }
                            }
                            else
                            {
                                //替换
                                match = match + labelConvertInfo.NewParameterNames[i] + "=\"" + XmlEncode(xmlNode.Attributes["NewValue"].Value) + "\" ";
                            }

                        }
                        // The tag is always closed, even when no argument produced an attribute,
                        // which leaves just the id.
                        match = match + "/}";
                        m_TemplateContent.Replace(M.Groups[0].Value, match);

                    }
                    #endregion

                    break;
                case "AutoParameters":
                    #region 带自动标签参数

                    // Arguments are renamed by position as input0, input1 and so on.
                    // RemoveEmptyEntries drops empty arguments first, so "{$Nav(a,,b)}" yields
                    // input0="a" input1="b". This differs from Parameters, where an empty argument
                    // keeps its slot.
                    MatchCollection mcAutoParameters = labelConvertInfo.MatchRegx.Matches(Template);
                    foreach (Match M in mcAutoParameters)
                    {
                        string match = "{PE.Label id=\"" + labelConvertInfo.NewLabelName + "\" ";

                        string attributeValue = M.Groups[1].Value;
                        string[] arrayParameterValues = attributeValue.Split(new string[] { "," },
                                                                             StringSplitOptions.RemoveEmptyEntries);

                        for (int i = 0; i < arrayParameterValues.Length; i++)
                        {
                            match = match + "input" + i + "=\"" + XmlEncode(arrayParameterValues[i]) + "\" ";

                        }
                        match = match + "/}";
                        m_TemplateContent.Replace(M.Groups[0].Value, match);

                    }
                    #endregion
                    break;
                case "Field":
                    #region 转换字段类型
                    // Emits the entry Id as the field's id and NewLabelName as its fieldName, for
                    // every literal occurrence of Pattern.
                    m_TemplateContent.Replace(labelConvertInfo.Pattern,
                                              "{PE.Field id=\"" + labelConvertInfo.Id + "\" fieldName=\"" + labelConvertInfo.NewLabelName + "\" /}");
                    #endregion
                    break;
                case "Complex":
                    #region 转换复杂类型
                    // Works only through the entry's own method; nothing from the call is written
                    // into m_TemplateContent here.
                    labelConvertInfo.ConvertLabelDefinition();

                    #endregion
                    break;
                case "Template":
                    #region 转换数据模板类型
                    // Group 1 holds the argument list and group 2 the body between the tags. Each
                    // match gets its own id by appending a running count to the entry Id, so the
                    // third match of entry "list" uses "list3".
                    MatchCollection MC4 = labelConvertInfo.MatchRegx.Matches(Template);
                    int count_template = 0;
                    foreach (Match M2 in MC4)
                    {
                        count_template++;
                        string id = labelConvertInfo.Id + count_template.ToString();
                        string match = "{PE.Label id=\"" + id + "\" datasource=\"" + labelConvertInfo.NewLabelName + "\" ";

                        string attributeValue = M2.Groups[1].Value;
                        string[] arrayParameterValues = attributeValue.Split(new string[] { "," },
                                                                             StringSplitOptions.None);

                        // Argument handling matches the Parameters case: pairing by position up to
                        // the shorter list, skipping empty arguments, and the same filter and
                        // ChannelID rules.
                        int count = arrayParameterValues.Length <= labelConvertInfo.NewParameterNames.Length ? arrayParameterValues.Length : labelConvertInfo.NewParameterNames.Length;
                        for (int i = 0; i < count; i++)
                        {
                            if (string.IsNullOrEmpty(arrayParameterValues[i])) continue;
                            XmlNode xmlNode = xmlDoc.SelectSingleNode("Config/Label[@id='" + labelConvertInfo.Id + "']/ParameterFiltering/Parameter[@Name='" + labelConvertInfo.NewParameterNames[i] + "']/Filter[@Value='" + arrayParameterValues[i] + "']");
                            XmlNode xmlNodeTemp = xmlDoc.SelectSingleNode("Config/Label[@id='" + labelConvertInfo.Id + "']/ParameterFiltering/Parameter[@Name='" + labelConvertInfo.NewParameterNames[i] + "'][@Type='ChannelID']");
                            if (xmlNode == null)
                            {
                                if (xmlNodeTemp == null)
                                {
                                    //不替换
                                    match = match + labelConvertInfo.NewParameterNames[i] + "=\"" + XmlEncode(arrayParameterValues[i]) + "\" ";
                                }
                                else
                                {
                                    //替换
                                    int channelId = 0;
                                    int.TryParse(arrayParameterValues[i], out channelId);
                                    if (AppDomain.CurrentDomain.GetData("ClassMaxId") != null)
                                    {
                                        channelId = channelId + (int)AppDomain.CurrentDomain.GetData("ClassMaxId");
                                    }
                                    match = match + labelConvertInfo.NewParameterNames[i] + "=\"" + XmlEncode(channelId.ToString()) + "\" ";
                                }
                            }
                            else
                            {
                                //替换
                                match = match + labelConvertInfo.NewParameterNames[i] + "=\"" + XmlEncode(xmlNode.Attributes["NewValue"].Value) + "\" ";
                            }
                        }

                        // The body is wrapped in a Repeat that shares the match's id, with loop
                        // fixed at 10.
                        string datasoucetemp = "{PE.Repeat id=\"" + id + "\" loop=\"10\"}" + M2.Groups[2].Value;
                        XmlNodeList xmlNL = xmlDoc.SelectNodes("Config/Label[@id='" + labelConvertInfo.Id + "']//Field");
                        foreach (XmlNode xmlNode in xmlNL)
                        {
                            // Here each configured FieldName is wrapped as "{$FieldName}" before
                            // replacing, so the config lists bare names. ChildClassList and
                            // InfoDataSource instead replace the FieldName text exactly as
                            // configured.
                            datasoucetemp = datasoucetemp.Replace("{$" + GetXmlNodeAttributeValue(xmlNode, "FieldName") + "}", "{PE.Field id=\"" + id + "\" fieldname=\"" + GetXmlNodeAttributeValue(xmlNode, "NewFieldName") + "\" /}");
                        }
                        match = match + "/}";
                        // The result is the Label tag followed immediately by the Repeat block,
                        // and it replaces the whole matched source, tags and body together.
                        match = match + datasoucetemp + "{/PE.Repeat}";
                        m_TemplateContent.Replace(M2.Groups[0].Value, match);
                    }
                    #endregion
                    break;

                case "AddNew":
                    #region 添加新内容（后加上去的）
                    {
                        // Does not depend on template content. Each call prepends one more tag at
                        // position 0, so calling the same entry twice adds two tags.
                        string strAttribute = "{PE.Label id=\"" + labelConvertInfo.Id + "\" datasource=\"" +
                                                      labelConvertInfo.NewLabelName + "\" ";

                        // NewParameterValues must have at least as many items as
                        // NewParameterNames, or the indexer throws IndexOutOfRangeException.
                        for (int i = 0; i < labelConvertInfo.NewParameterNames.Length; i++)
                        {
                            strAttribute = strAttribute + labelConvertInfo.NewParameterNames[i] + "=\"" +
                                           XmlEncode(labelConvertInfo.NewParameterValues[i]) + "\" ";
                        }
                        strAttribute = strAttribute + "/}";
                        m_TemplateContent.Insert(0, strAttribute);
                    }

                    #endregion
                    break;
                case "FilterToMultiLabel":
                    #region 对一个标签进行过滤来替换为不同的标签
                    // This is a second reference to the same builder, not a copy, so replacements
                    // made through it change the template directly.
                    StringBuilder strInfoTemplate2 = m_TemplateContent;
                    MatchCollection MC2 = labelConvertInfo.MatchRegx.Matches(strInfoTemplate2.ToString());
                    foreach (Match M in MC2)
                    {
                        string attributeValue = M.Groups[1].Value;
                        string[] arrayParameterValues = attributeValue.Split(new string[] { "," },
                                                                             StringSplitOptions.None);

                        // Every FilterToMultiLabel rule is tried in document order. The first rule
                        // whose selector matches rewrites all copies of the tag text. Later rules
                        // then find nothing to replace, so the first matching rule wins.
                        XmlNodeList xmlNodeList =
                            xmlDoc.SelectNodes("Config/Label[@id='" + labelConvertInfo.Id + "']/FilterToMultiLabel");
                        foreach (XmlNode xmlNode in xmlNodeList)
                        {
                            // Convert.ToInt32 throws when the attribute is not a number, and a
                            // missing attribute makes the .Value access throw.
                            int parameterIndex = System.Convert.ToInt32(xmlNode.Attributes["FilterParameter"].Value);
                            // FilterParameter is a zero-based index into the arguments. A tag with
                            // fewer arguments than that index does not match. The selector compares the
                            // untrimmed argument, while the parameters below use trimmed values.
                            if (parameterIndex < arrayParameterValues.Length && arrayParameterValues[parameterIndex] == xmlNode.Attributes["FilterValue"].Value)
                            {

                                string match2 = "{PE.Label id=\"" + xmlNode.Attributes["NewLabelName"].Value + "\" ";


                                // The attribute names come from the matching rule, not from the
                                // Label entry, so each rule can map the same arguments onto a
                                // different label's parameters.
                                string[] newParameterNames = xmlNode.Attributes["NewParameterNames"].Value.Split(new string[] { "," }, StringSplitOptions.None);

                                int count = arrayParameterValues.Length <= newParameterNames.Length ? arrayParameterValues.Length : newParameterNames.Length;
                                for (int i = 0; i < count; i++)
                                {

                                    // An empty argument is skipped but keeps its position, so
                                    // later arguments still pair with the right names.
                                    if (!string.IsNullOrEmpty(arrayParameterValues[i]))
                                    {
                                        string arrayParameterValue = arrayParameterValues[i].Trim();

                                        // With no Parameter config for this name, the trimmed
                                        // argument is copied through as is.
                                        XmlNode parameterNode = xmlNode.SelectSingleNode("ParameterFiltering/Parameter[@Name='" + newParameterNames[i] + "']");

                                        //判断类型
                                        if (parameterNode != null)
                                        {
                                            string strType = GetXmlNodeAttributeValue(parameterNode, "Type");
                                            // Filters are matched against the trimmed argument,
                                            // unlike the selector comparison above.
                                            XmlNode filterNode = xmlNode.SelectSingleNode("ParameterFiltering/Parameter[@Name='" + newParameterNames[i] + "']/Filter[@Value='" + arrayParameterValue + "']");
                                            switch (strType)
                                            {
                                                // An explicit filter's NewValue takes precedence.
                                                // Otherwise the value is offset by ClassMaxId as in
                                                // the Parameters case, so "7" with ClassMaxId 100
                                                // becomes "107".
                                                case "ChannelID":
                                                    //替换
                                                    if (filterNode != null)
                                                    {
                                                        match2 = match2 + newParameterNames[i] + "=\"" + XmlEncode(filterNode.Attributes["NewValue"].Value) + "\" ";
                                                    }
                                                    else
                                                    {
                                                        int channelId = 0;
                                                        int.TryParse(arrayParameterValue, out channelId);
                                                        if (AppDomain.CurrentDomain.GetData("ClassMaxId") != null)
                                                        {
                                                            channelId = channelId + (int)AppDomain.CurrentDomain.GetData("ClassMaxId");
                                                        }
                                                        match2 = match2 + newParameterNames[i] + "=\"" + XmlEncode(channelId.ToString()) + "\" ";

                                                    }

                                                    break;
                                                case "UsePage":
                                                    if (filterNode == null)
                                                    {
                                                        //添加到标签参数
                                                        match2 = match2 + newParameterNames[i] + "=\"" + XmlEncode(arrayParameterValue) + "\" ";
                                                    }
                                                    else
                                                    {
                                                        // The filter was found by Value equal to the
                                                        // argument, so this branch runs when the argument is
                                                        // "True". It then adds no attribute for this
                                                        // parameter, and a filter with any other Value adds
                                                        // nothing either.
                                                        if (filterNode.Attributes["Value"].Value == "True")
                                                        {
                                                            //启用分页
                                                            //修改标签后缀，如教材列表 -》 CourseList1,CourseList2
                                                            match2 = match2.Replace(xmlNode.Attributes["NewLabelName"].Value, filterNode.Attributes["NewLabelName"].Value);

                                                            //添加分页标签-》

                                                            strInfoTemplate2.Replace("{$ShowPage}", "{PE.Page id=\"" + filterNode.Attributes["PagerLabelName"].Value + "\" datasource=\"" + filterNode.Attributes["PageDataSourceId"].Value + "\" unitname=\"" + filterNode.Attributes["UnitName"].Value + "\" /}");
                                                        }
                                                    }

                                                    break;
                                                default:
                                                    // Any other Type behaves like an untyped parameter
                                                    // with filtering: NewValue when a filter matches,
                                                    // otherwise the trimmed argument.
                                                    if (filterNode == null)
                                                    {

                                                        match2 = match2 + newParameterNames[i] + "=\"" + XmlEncode(arrayParameterValue) + "\" ";
                                                    }
                                                    else
                                                    {
                                                        //替换内容
                                                        match2 = match2 + newParameterNames[i] + "=\"" + XmlEncode(filterNode.Attributes["NewValue"].Value) + "\" ";
                                                    }

                                                    break;
                                            }

                                        }
                                        else
                                        {
                                            match2 = match2 + newParameterNames[i] + "=\"" + XmlEncode(arrayParameterValue) + "\" ";
                                        }

                                    }
                                }
                                match2 = match2 + "/}";
                                strInfoTemplate2.Replace(M.Groups[0].Value, match2);
                            }
                        }
                    }
                    #endregion
                    break;
                case "ChildClassList":
                    #region 转换带参数标签的子栏目列表标签
                    // Group 1 is the body to repeat. Ids are numbered per match as in the Template
                    // case, and parentid is always the fixed "@Request_id".
                    MatchCollection MC3 = labelConvertInfo.MatchRegx.Matches(Template);
                    int count_channel = 0;
                    foreach (Match M2 in MC3)
                    {
                        count_channel++;
                        string id = labelConvertInfo.Id + count_channel.ToString();
                        string match = "{PE.DataSource id=\"" + id + "\" datasource=\"" + labelConvertInfo.NewLabelName + "\" parentid=\"@Request_id\" ";

                        string datasoucetemp = "{PE.Repeat id=\"" + id + "\" loop=\"10\"}" + M2.Groups[1].Value;
                        XmlNodeList xmlNL = xmlDoc.SelectNodes("Config/Label[@id='" + labelConvertInfo.Id + "']//Field");
                        foreach (XmlNode xmlNode in xmlNL)
                        {
                            // FieldName is replaced exactly as configured, so the config must hold
                            // the complete legacy token including any braces.
                            datasoucetemp = datasoucetemp.Replace(GetXmlNodeAttributeValue(xmlNode, "FieldName"), "{PE.Field id=\"" + id + "\" fieldname=\"" + GetXmlNodeAttributeValue(xmlNode, "NewFieldName") + "\" /}");
                        }
                        match = match + "/}";
                        match = match + datasoucetemp + "{/PE.Repeat}";
                        m_TemplateContent.Replace(M2.Groups[0].Value, match);
                    }
                    #endregion
                    break;

                case "SkinCSS":
                    #region 转换皮肤样式
                    // Resolves the stylesheet in three ways. A known SkinId uses its mapped file.
                    // An unknown SkinId or a missing map falls back to DefaultSkin.css.
                    if (m_SkinDic != null)
                    {
                        if (m_SkinDic.ContainsKey(m_SkinId))
                        {
                            m_TemplateContent.Replace(labelConvertInfo.Pattern, "<link href=\"{PE.SiteConfig.ApplicationPath/}Skin/" + m_SkinDic[m_SkinId] + "\" rel=\"stylesheet\" type=\"text/css\" />");
                        }
                        else
                        {
                            m_TemplateContent.Replace(labelConvertInfo.Pattern, "<link href=\"{PE.SiteConfig.ApplicationPath/}Skin/DefaultSkin.css\" rel=\"stylesheet\" type=\"text/css\" />");
                        }
                    }
                    else
                    {
                        m_TemplateContent.Replace(labelConvertInfo.Pattern, "<link href=\"{PE.SiteConfig.ApplicationPath/}Skin/DefaultSkin.css\" rel=\"stylesheet\" type=\"text/css\" />");
                    }
                    #endregion
                    break;

                case "InfoDataSource":
                    #region 转换信息类型信息(文章，视频等数据信息)
                    // BinarySearch returns a negative number when ChannelId is not found. In that
                    // case a new relation built from the id alone is used instead.
                    int CmrLevel = m_ChannelModelRelationList.BinarySearch(new ChannelModelRelation(ChannelId), new ChannelIDComparer());
                    ChannelModelRelation cmr = null;
                    if (CmrLevel < 0)
                    {
                        cmr = new ChannelModelRelation(ChannelId);
                    }
                    else
                    {
                        cmr = m_ChannelModelRelationList[CmrLevel];
                    }


                        string match = "{PE.DataSource id=\"" + labelConvertInfo.Id + "\" datasource=\"" + cmr.ItemContentLabelName + "\" ";

                        for (int i = 0; i < labelConvertInfo.NewParameterNames.Length; i++)
                        {
                            match = match + labelConvertInfo.NewParameterNames[i] + "=\"" + XmlEncode(labelConvertInfo.NewParameterValues[i]) + "\" ";
                        }
                        match = match + "/}";
                        // The DataSource tag goes at the very start of the template, and its
                        // attributes come from the entry's configured name and value lists.
                        m_TemplateContent.Insert(0, match);
                        XmlNodeList xmlNL = xmlDoc.SelectNodes("Config/Label[@id='" + labelConvertInfo.Id + "']//Field");
                        foreach (XmlNode xmlNode in xmlNL)
                        {
                            // Replaces each configured FieldName text across the whole template
                            // and binds it to this entry's DataSource id.
                            m_TemplateContent.Replace(GetXmlNodeAttributeValue(xmlNode, "FieldName"), "{PE.Field id=\"" + labelConvertInfo.Id + "\" fieldname=\"" + GetXmlNodeAttributeValue(xmlNode, "NewFieldName") + "\" /}");
                        }

                        // Only channels flagged with custom fields query PE_Field. This needs
                        // ConnSourceTemp, and each row turns "{$FieldName}" into a PE.Field tag
                        // under the same id, in FieldID order.
                        if (cmr.HasCustomField)
                        {
                            //自定义字段处理
                            System.Data.Common.DbCommand dbCommand = ConnSourceTemp.CreateCommand();
                            dbCommand.CommandText = "SELECT * FROM PE_Field WHERE ChannelID=" + ChannelId +
                                                    " ORDER BY FieldID ASC";
                            using (NullableDataReader rdr = new NullableDataReader(dbCommand.ExecuteReader()))
                            {
                                while (rdr.Read())
                                {
                                    m_TemplateContent.Replace("{$" + rdr.GetString("FieldName") + "}", "{PE.Field id=\"" + labelConvertInfo.Id + "\" fieldname=\"" + rdr.GetString("FieldName") + "\" /}");
                                }
                            }
                        }
                    #endregion
                    break;
                default:

                    break;
            }

        }


        /// <summary>
        /// Never returns null: a null node and a missing attribute both give an empty string.
        /// Callers therefore cannot tell a missing attribute from an empty one.
        /// </summary>
        public static string GetXmlNodeAttributeValue(XmlNode xmlNode, string attributeName)
        {
            if (xmlNode != null)
            {
                if (xmlNode.Attributes[attributeName] != null)
                {
                    return xmlNode.Attributes[attributeName].Value;
                }
                else
                {
                    return "";
                }
            }
            else
            {
                return "";
            }

        }

        /// <summary>
        /// Null and empty input are returned unchanged. "&amp;" is escaped first so the entities
        /// added by the later replaces are not escaped again. Double quotes are removed rather than
        /// escaped, which keeps a value from closing the surrounding attribute. For example,
        /// a&lt;"b"&amp;c becomes a&amp;lt;b&amp;amp;c.
        /// </summary>
        public static string XmlEncode(string str)
        {
            if (!string.IsNullOrEmpty(str))
            {
                str = str.Replace("&", "&amp;");
                str = str.Replace("<", "&lt;");
                str = str.Replace(">", "&gt;");
                str = str.Replace("'", "&apos;");
                str = str.Replace("\"", "");
            }
            return str;

        }
    }
}
