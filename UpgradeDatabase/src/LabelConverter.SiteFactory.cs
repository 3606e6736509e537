/*
 * Rewrites legacy template markup, meaning `{$Name}` and `{$Name(args)}` labels, into the newer
 * `{PE.…}` tag syntax, using rules from an XML configuration embedded in the assembly. The
 * constructor loads every rule into a dictionary keyed by id and picks up shared lookup tables
 * that other code stored in AppDomain data. A caller assigns Template, ModuleType and
 * TemplateType, plus SkinId, ChannelId and ConnSourceTemp where the rules need them, and then
 * calls Convert. Convert reads the ordered list of rule ids configured for that module and
 * template pair and applies each rule in turn to one shared StringBuilder. ConvertLabelInfo
 * chooses the rewriting strategy from each rule's LabelType, and some strategies also query the
 * source database.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Text.RegularExpressions;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data.Odbc;
using System.IO;
using System.Reflection;

namespace SiteFactory.UpgradeDatabase
{
    public class LabelConverter
    {
        /// <summary>
        /// Source database connection used by ConvertMyLabel and the InfoDataSource rule;
        /// ExecuteReader needs it to be open when those run.
        /// </summary>
        private DbConnection m_ConnSourceTemp;

        //加载转换规则配置文件
        private Dictionary<string, LabelConvertInfo> m_LabelDic;
        /// <summary>
        /// Cache of rules built from the PE_Label table; it stays null until ConvertMyLabel first
        /// runs, and later calls on the same instance reuse it without querying again.
        /// </summary>
        private List<LabelConvertInfo> m_MyLabelList;

        /// <summary>
        /// Working copy of the template; every rule edits this buffer in place, so each rule sees
        /// the output of the rules that ran before it.
        /// </summary>
        private StringBuilder m_TemplateContent;

        /// <summary>
        /// Together with m_ModuleType, selects which ConvertConfig entry Convert reads its rule
        /// list from.
        /// </summary>
        private int m_TemplateType;

        private int m_ModuleType;

        /// <summary>
        /// Channel id used to find the channel-model relation and to query custom fields in the
        /// InfoDataSource rule.
        /// </summary>
        private int m_ChannelId;

        /// <summary>
        /// Key into m_SkinDic for the SkinCSS rule; an id with no entry falls back to
        /// DefaultSkin.css.
        /// </summary>
        private int m_SkinId;

        /// <summary>
        /// Skin id to stylesheet file name map taken from AppDomain data; it may be null, and the
        /// SkinCSS rule then uses the default stylesheet.
        /// </summary>
        private Dictionary<int, string> m_SkinDic;

        public LabelConverter()
        {
            // Rules are keyed by their id attribute; Dictionary.Add throws on a repeated key, so
            // ids in the config must be unique.
            this.m_LabelDic = new Dictionary<string, LabelConvertInfo>();
            xmlDoc = new XmlDocument();
            // The rule file is an embedded resource, so the resource name must match exactly; with
            // a wrong name the stream is null and Load fails.
            Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("UpgradeDatabase.UpgradeConfig.LabelConvertConfig.xml");
            xmlDoc.Load(stream);
            // The descendant axis `//` collects Label elements at any depth under Config, not just
            // direct children.
            XmlNodeList nodes = xmlDoc.SelectNodes("/Config//Label");
            // Both tables are read from AppDomain data that other code must store before
            // construction; a missing entry leaves the field null.
            m_SkinDic = (Dictionary<int, string>)AppDomain.CurrentDomain.GetData("SkinDic");
            m_ChannelModelRelationList = (List<ChannelModelRelation>)AppDomain.CurrentDomain.GetData("ChannelModelRelationList_Key");

            foreach (XmlNode node in nodes)
            {
                // GetXmlNodeAttributeValue returns an empty string for a missing attribute, so
                // absent attributes arrive here as "" rather than null.
                string m_LabelType = GetXmlNodeAttributeValue(node, "LabelType");
                string m_Id = GetXmlNodeAttributeValue(node, "id");
                string m_NewLabelName = GetXmlNodeAttributeValue(node, "NewLabelName");
                string m_NewParameterNames = GetXmlNodeAttributeValue(node, "NewParameterNames");
                string m_NewParameterValues = GetXmlNodeAttributeValue(node, "NewParameterValues");
                string m_Pattern = GetXmlNodeAttributeValue(node, "Pattern");

                LabelConvertInfo labelConvertInfo = new LabelConvertInfo();
                labelConvertInfo.Id = m_Id;
                labelConvertInfo.LabelType = m_LabelType;
                labelConvertInfo.NewLabelName = m_NewLabelName;
                // Splitting with StringSplitOptions.None keeps empty entries, so positions stay
                // aligned with the values list; for example "a,,c" gives three names. An empty or
                // missing attribute gives an empty array instead of null.
                labelConvertInfo.NewParameterNames = (!string.IsNullOrEmpty(m_NewParameterNames)) ? m_NewParameterNames.Split(new String[] { "," }, StringSplitOptions.None) : new String[] { };
                // Values are matched to names by index, so "1,2" pairs with names "a,b" as a=1,
                // b=2.
                labelConvertInfo.NewParameterValues = (!string.IsNullOrEmpty(m_NewParameterValues)) ? m_NewParameterValues.Split(new String[] { "," }, StringSplitOptions.None) : new String[] { };
                labelConvertInfo.Pattern = m_Pattern;

                m_LabelDic.Add(m_Id, labelConvertInfo);
            }
        }

        #region 属性定义
        //转换的模板类型
        public int TemplateType
        {
            get { return m_TemplateType; }
            set { m_TemplateType = value; }
        }

        //模板所属模块类型
        public int ModuleType
        {
            get { return m_ModuleType; }
            set { m_ModuleType = value; }
        }

        public int SkinId
        {
            get { return m_SkinId; }
            set { m_SkinId = value; }
        }

        public int ChannelId
        {
            get { return m_ChannelId; }
            set { m_ChannelId = value; }
        }

        public string Template
        {
            // Reading this before the setter has run fails, because m_TemplateContent is only
            // created by the setter.
            get { return m_TemplateContent.ToString(); }
            set 
            { 
                // Assigning a template starts a new buffer, so a converter can be reused for
                // another template; the m_MyLabelList cache is kept across templates.
                this.m_TemplateContent = new StringBuilder(value);
                // Unwraps labels hidden in HTML comments, so `<!--{$SiteName}-->` becomes
                // `{$SiteName}` before any rule looks for the bare form. The second replace
                // removes every "}-->" in the text, wherever it appears.
                m_TemplateContent.Replace("<!--{$", "{$");
                m_TemplateContent.Replace("}-->", "}");
            }
        }

        public DbConnection ConnSourceTemp
        {
            get { return m_ConnSourceTemp; }
            set { m_ConnSourceTemp = value; }
        }
        #endregion



        /// <summary>
        /// The parsed rule file is kept after construction because several strategies look up
        /// per-rule ParameterFiltering, Field and FilterToMultiLabel nodes while converting.
        /// </summary>
        private XmlDocument xmlDoc;

        /// <summary>
        /// 转换模板并返回转换之后的
        /// </summary>
        /// <returns></returns>
        public string Convert()
        {
            //首先获取需要转换的标签名
            string m_SelectPath = "/Config/ConvertConfig/ModuleType[@id='" + ModuleType + "']/TemplateType[@id='" + TemplateType + "']";
            // The numeric ModuleType and TemplateType are placed into the XPath as id attribute
            // values; if there is no matching node or its text is empty, the template is returned
            // with only the comment unwrapping from the setter applied.
            XmlNode nodeConvert = xmlDoc.SelectSingleNode(m_SelectPath);
            if (nodeConvert != null && !string.IsNullOrEmpty(nodeConvert.InnerText))
            {
                // The node text is a comma-separated, ordered list of rule ids; empty entries are
                // dropped, so "ConvertCommonLabel,,sys_SiteName" runs two steps.
                string[] labelid = nodeConvert.InnerText.Split(new string[] { ",", }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string id in labelid)
                {
                    // Three names select grouped conversions; any other id is looked up as a
                    // single rule. An id with no rule is skipped without error, and the order of
                    // the list is the order in which the buffer is rewritten.
                    switch (id)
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
                            if (this.m_LabelDic.ContainsKey(id))
                            {
                                ConvertLabelInfo(this.m_LabelDic[id]);
                            }
                            break;
                    }
                }
            }
            // Returns the rewritten buffer through the Template getter.
            return this.Template;
        }

        private void ConvertMyLabelContent()
        {
            // Delegates to ConvertCommonLabel, so this step runs the same database labels, site
            // config labels and common site labels.
            ConvertCommonLabel();
        }

        private void ConvertAllLabel()
        {
            // Applies every loaded rule in dictionary enumeration order.
            foreach (string id in this.m_LabelDic.Keys)
            {
                ConvertLabelInfo(this.m_LabelDic[id]);
            }
        }

        /// <summary>
        /// Runs the database-defined labels first, then site configuration labels, then the other
        /// shared site labels.
        /// </summary>
        private void ConvertCommonLabel()
        {
            ConvertMyLabel();
            ConvertSiteConfigLabel();
            ConvertCommonOtherLabel();
        }

        /// <summary>
        /// Channel-to-model relations from AppDomain data; the InfoDataSource rule searches this
        /// list with BinarySearch, so it must be non-null and sorted in ChannelIDComparer order.
        /// </summary>
        private List<ChannelModelRelation> m_ChannelModelRelationList;
        
        private void ConvertArticleCommon()
        {
            //转换响应的通用标签
            ConvertLabelInfo(m_LabelDic["articleCommon_ChannelID"]);
            ConvertLabelInfo(m_LabelDic["articleCommon_ChannelDir"]);
            ConvertLabelInfo(m_LabelDic["articleCommon_ChannelUrl"]);
            ConvertLabelInfo(m_LabelDic["articleCommon_ChannelPicUrl"]);
            ConvertLabelInfo(m_LabelDic["articleCommon_ChannelID"]);

            ConvertCommonLabel();

            ConvertLabelInfo(m_LabelDic["articleCommon_ChannelID"]);
            ConvertLabelInfo(m_LabelDic["articleCommon_ChannelDir"]);
            ConvertLabelInfo(m_LabelDic["articleCommon_ChannelUrl"]);
            ConvertLabelInfo(m_LabelDic["articleCommon_ChannelName"]);
            ConvertLabelInfo(m_LabelDic["articleCommon_ChannelShortName"]);
            ConvertLabelInfo(m_LabelDic["articleCommon_UploadDir"]);
            ConvertLabelInfo(m_LabelDic["articleCommon_ChannelPicUrl"]);
            ConvertLabelInfo(m_LabelDic["articleCommon_Meta_Keywords_Channel"]);
            ConvertLabelInfo(m_LabelDic["articleCommon_Meta_Description_Channel"]);

            // Menu, skin and navigation rules run last, after the channel value labels above have
            // been replaced.
            ConvertLabelInfo(m_LabelDic["articleCommon_MenuJS"]);
            ConvertLabelInfo(m_LabelDic["articleCommon_Skin_CSS"]);
            ConvertLabelInfo(m_LabelDic["articleCommon_ShowClassNavigation"]);
            ConvertLabelInfo(m_LabelDic["articleCommon_ShowChildClass"]);
        }

        private void ConvertMyLabel()
        {
            // The PE_Label query runs only once per converter instance; later templates reuse the
            // rules built from it.
            if (this.m_MyLabelList == null)
            {
                this.m_MyLabelList = new List<LabelConvertInfo>();
                DbCommand cmd = ConnSourceTemp.CreateCommand();
                // Priority and then LabelID fix the order of the generated rules, and therefore
                // the order in which the labels are replaced.
                cmd.CommandText = "select LabelName from PE_Label where LabelType=0 or LabelType=1 or LabelType=3 order by Priority asc,LabelID asc";
                using (NullableDataReader reader = new NullableDataReader(cmd.ExecuteReader()))
                {
                    while (reader.Read())
                    {
                        string name = reader.GetString("LabelName");
                        LabelConvertInfo noparameterlabel = new LabelConvertInfo();
                        // Literal pattern for the plain form: a row named "Top" turns "{$Top}"
                        // into `{PE.Label id="Top" /}` through the NoParameters case.
                        noparameterlabel.Pattern = "{$" + name + "}";
                        noparameterlabel.NewLabelName = name;
                        noparameterlabel.LabelType = "NoParameters";

                        LabelConvertInfo parameterslabel = new LabelConvertInfo();
                        // Regex for the call form; group 1 captures the text between the
                        // parentheses, so "{$Top(5,1)}" becomes `{PE.Label id="Top" input0="5"
                        // input1="1" /}` through the AutoParameters case.
                        parameterslabel.Pattern = @"\{\$" + name + @"\((.*?)\)\}";
                        parameterslabel.NewLabelName = name;
                        parameterslabel.LabelType = "AutoParameters";

                        // Both forms are added for each label name, the plain one first.
                        m_MyLabelList.Add(noparameterlabel);
                        m_MyLabelList.Add(parameterslabel);
                    }
                }
            }
            foreach (LabelConvertInfo labelConvertInfo in m_MyLabelList)
            {
                ConvertLabelInfo(labelConvertInfo);
            }
        }

        private void ConvertSiteConfigLabel()
        {
            // Each key must exist in the rule file; the dictionary indexer throws on a missing id.
            ConvertLabelInfo(this.m_LabelDic["sys_InstallDir"]);
            ConvertLabelInfo(this.m_LabelDic["sys_ADDir"]);
            ConvertLabelInfo(this.m_LabelDic["sys_SiteUrl"]);
            ConvertLabelInfo(this.m_LabelDic["sys_SiteName"]);
            ConvertLabelInfo(this.m_LabelDic["sys_WebmasterEmail"]);
            ConvertLabelInfo(this.m_LabelDic["sys_WebmasterName"]);
            ConvertLabelInfo(this.m_LabelDic["sys_Copyright"]);
            ConvertLabelInfo(this.m_LabelDic["sys_Meta_Keywords"]);
            ConvertLabelInfo(this.m_LabelDic["sys_Meta_Description"]);
        }

        private void ConvertCommonOtherLabel()
        {
            // These rule ids must all exist in the loaded dictionary, or this step throws
            // KeyNotFoundException.
            ConvertLabelInfo(this.m_LabelDic["sitecommon_Skin_CSS"]);
            ConvertLabelInfo(this.m_LabelDic["sitecommon_ShowLogo"]);
            ConvertLabelInfo(this.m_LabelDic["sitecommon_ShowBanner"]);
            ConvertLabelInfo(this.m_LabelDic["sitecommon_ShowAD"]);
            ConvertLabelInfo(this.m_LabelDic["sitecommon_ShowSiteCountAll"]);
            ConvertLabelInfo(this.m_LabelDic["sitecommon_ShowChannel"]);
            ConvertLabelInfo(this.m_LabelDic["sitecommon_ShowAdminLogin"]);
            ConvertLabelInfo(this.m_LabelDic["sitecommon_ShowVote"]);
            ConvertLabelInfo(this.m_LabelDic["sitecommon_parm_ShowChannel"]);
            ConvertLabelInfo(this.m_LabelDic["sitecommon_parm_ShowLogo"]);
            ConvertLabelInfo(this.m_LabelDic["sitecommon_parm_ShowBanner"]);
            ConvertLabelInfo(this.m_LabelDic["sitecommon_parm_ShowAD"]);
            ConvertLabelInfo(this.m_LabelDic["sitecommon_GetAD"]);

            ConvertLabelInfo(this.m_LabelDic["sitecommon_ShowTopUser"]);
            ConvertLabelInfo(this.m_LabelDic["sitecommon_ShowSpaceList"]);
            ConvertLabelInfo(this.m_LabelDic["sitecommon_ShowAuthorList"]);
            ConvertLabelInfo(this.m_LabelDic["sitecommon_ShowProducerList"]);
            ConvertLabelInfo(this.m_LabelDic["sitecommon_ShowFriendSite"]);
            ConvertLabelInfo(this.m_LabelDic["sitecommon__ShowAnnounce"]);
            ConvertLabelInfo(this.m_LabelDic["sitecommon_ShowSpecialList"]);
            ConvertLabelInfo(this.m_LabelDic["sitecommon_PopAnnouceWindow"]);
        }

        private void ConvertLabelInfo(LabelConvertInfo labelConvertInfo)
        {
            // Chooses the rewriting strategy from the rule's LabelType string; a type not listed
            // here leaves the template unchanged.
            switch (labelConvertInfo.LabelType)
            {
                case "SysConfig":
                    {
                        // Literal replacement of every occurrence: a rule with Pattern
                        // "{$SiteName}" and NewLabelName "SiteName" produces
                        // `{PE.SiteConfig.SiteName /}`.
                        this.m_TemplateContent.Replace(labelConvertInfo.Pattern, "{PE.SiteConfig." + labelConvertInfo.NewLabelName + " /}");
                        break;
                    }

                case "NoParameters":
                    {
                        StringBuilder parameters = new StringBuilder();
                        // Fixed attributes are added only when both arrays exist and have the same
                        // length; otherwise the tag gets just its id. These values are written
                        // without XmlEncode.
                        if (labelConvertInfo.NewParameterNames != null && labelConvertInfo.NewParameterValues != null
                            && labelConvertInfo.NewParameterNames.Length == labelConvertInfo.NewParameterValues.Length)
                        {
                            for (int i = 0; i < labelConvertInfo.NewParameterNames.Length; i++)
                            {
                                // Each pair adds ` name="value" `; for names "a,b" and values
                                // "1,2" the result is `{PE.Label id="X"  a="1"   b="2" /}`, with
                                // extra spaces that don't change the attributes.
                                parameters.Append(" " + labelConvertInfo.NewParameterNames[i] + "=\"" + labelConvertInfo.NewParameterValues[i] + "\" ");
                            }
                        }
                        //模板中出现的含参数的标签替换方式为"id='..' key1='..' [...]"
                        this.m_TemplateContent.Replace(labelConvertInfo.Pattern, "{PE.Label id=\"" + labelConvertInfo.NewLabelName + "\" " + parameters.ToString() + "/}");
                        break;
                    }

                case "Parameters":
                    {
                        // Matches are found in a snapshot of the buffer, and each replacement
                        // below rewrites every copy of the matched text, so repeated identical
                        // labels are all handled by the first match.
                        MatchCollection mches = labelConvertInfo.MatchRegx.Matches(m_TemplateContent.ToString());
                        foreach (Match m in mches)
                        {
                            string labeltext = "{PE.Label id=\"" + labelConvertInfo.NewLabelName + "\" ";
                            string patterntext = m.Groups[1].Value;
                            // Empty entries are kept so each position lines up with
                            // NewParameterNames; only the shorter of the two lists is used, so
                            // extra arguments are dropped.
                            string[] parametertexts = patterntext.Split(new string[] { "," }, StringSplitOptions.None);
                            int max = (parametertexts.Length <= labelConvertInfo.NewParameterNames.Length) ? parametertexts.Length : labelConvertInfo.NewParameterNames.Length;
                            for (int i = 0; i < max; i++)
                            {
                                // An empty argument is left out, so the new tag relies on that
                                // parameter's default.
                                if (string.IsNullOrEmpty(parametertexts[i])) continue;
                                // A Filter whose Value equals the argument text exactly maps that
                                // argument to its NewValue attribute.
                                XmlNode parameternode = xmlDoc.SelectSingleNode("Config/Label[@id='" + labelConvertInfo.Id + "']/ParameterFiltering/Parameter[@Name='" + labelConvertInfo.NewParameterNames[i] + "']/Filter[@Value='" + parametertexts[i] + "']");
                                // A parameter marked Type ChannelID has its ids shifted by the
                                // ClassMaxId offset from AppDomain data.
                                XmlNode parameterChannelIdNode = xmlDoc.SelectSingleNode("Config/Label[@id='" + labelConvertInfo.Id + "']/ParameterFiltering/Parameter[@Name='" + labelConvertInfo.NewParameterNames[i] + "'][@Type='ChannelID']");
                                if (parameternode == null)
                                {
                                    if (parameterChannelIdNode == null)
                                    {
                                        labeltext = labeltext + labelConvertInfo.NewParameterNames[i] + "=\"" + XmlEncode(parametertexts[i]) + "\" ";
                                    }
                                    else
                                    {
                                        int value = 0;
                                        // Text that isn't a number parses to 0, so "5" with
                                        // ClassMaxId 100 gives "105", and "x" gives "100".
                                        int.TryParse(parametertexts[i], out value);
                                        if (AppDomain.CurrentDomain.GetData("ClassMaxId") != null)
                                        {
                                            value = value + (int)AppDomain.CurrentDomain.GetData("ClassMaxId");
                                        }
                                        labeltext = labeltext + labelConvertInfo.NewParameterNames[i] + "=\"" + XmlEncode(value.ToString()) + "\" ";
                                    }
                                }
                                else
                                {
                                    labeltext = labeltext + labelConvertInfo.NewParameterNames[i] + "=\"" + XmlEncode(parameternode.Attributes["NewValue"].Value) + "\" ";
                                }
                            }

                            labeltext = labeltext + "/}";
                            this.m_TemplateContent.Replace(m.Groups[0].Value, labeltext);
                        }
                        break;
                    }
                case "AutoParameters":
                    {
                        // Reading Template converts the current buffer to a string, so matches
                        // reflect every rule applied so far.
                        MatchCollection mches = labelConvertInfo.MatchRegx.Matches(Template);
                        foreach (Match m in mches)
                        {
                            string labeltext = "{PE.Label id=\"" + labelConvertInfo.NewLabelName + "\" ";
                            string patterntext = m.Groups[1].Value;
                            // Empty entries are removed and the remaining arguments are numbered
                            // in order, so "a,,b" becomes input0="a" input1="b" and the positions
                            // shift.
                            string[] parametertexts = patterntext.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                            for (int i = 0; i < parametertexts.Length; i++)
                            {
                                labeltext = labeltext + "input" + i + "=\"" + XmlEncode(parametertexts[i]) + "\" ";
                            }

                            labeltext = labeltext + "/}";
                            this.m_TemplateContent.Replace(m.Groups[0].Value, labeltext);
                        }
                        break;
                    }
                //field不转换了，直接替换为{PE.Field id=通用是的Id fieldName=新模板的名字 /}
                case "Field":
                    {
                        // Fields are not mapped; the rule's own Id becomes the tag id and
                        // NewLabelName the field name.
                        this.m_TemplateContent.Replace(labelConvertInfo.Pattern, "{PE.Field id=\"" + labelConvertInfo.Id + "\" fieldName=\"" + labelConvertInfo.NewLabelName + "\" /}");
                        break;
                    }

                //针对复合的
                case "Complex":
                    {
                        // The rule object handles this itself; this method does not touch the
                        // buffer for this type.
                        labelConvertInfo.ConvertLabelDefinition();
                        break;
                    }

                //模板型标签
                case "Template":
                    {
                        MatchCollection mches = labelConvertInfo.MatchRegx.Matches(Template);
                        // Counts matches within this call so each occurrence gets its own id, for
                        // example ArticleList1 and ArticleList2 for a rule with Id ArticleList.
                        int tempCounts = 0;
                        foreach (Match m in mches)
                        {
                            tempCounts++;
                            string actualId = labelConvertInfo.Id + tempCounts.ToString();
                            // The numbered id names this tag, and the rule's NewLabelName becomes
                            // the datasource attribute.
                            string labeltext = "{PE.Label id=\"" + actualId + "\" datasource=\"" + labelConvertInfo.NewLabelName + "\" ";
                            string patterntext = m.Groups[1].Value;
                            // Group 1 holds the argument list and group 2 the repeated body;
                            // arguments map to NewParameterNames the same way as in the Parameters
                            // case.
                            string[] parametertexts = patterntext.Split(new string[] { "," }, StringSplitOptions.None);
                            int max = (parametertexts.Length <= labelConvertInfo.NewParameterNames.Length) ? parametertexts.Length : labelConvertInfo.NewParameterNames.Length;
                            for (int i = 0; i < max; i++)
                            {
                                if (string.IsNullOrEmpty(parametertexts[i])) continue;
                                XmlNode parameternode = xmlDoc.SelectSingleNode("Config/Label[@id='" + labelConvertInfo.Id + "']/ParameterFiltering/Parameter[@Name='" + labelConvertInfo.NewParameterNames[i] + "']/Filter[@Value='" + parametertexts[i] + "']");
                                XmlNode parameterChannelIdNode = xmlDoc.SelectSingleNode("Config/Label[@id='" + labelConvertInfo.Id + "']/ParameterFiltering/Parameter[@Name='" + labelConvertInfo.NewParameterNames[i] + "'][@Type='ChannelID']");
                                if (parameternode == null)
                                {
                                    if (parameterChannelIdNode == null)
                                    {
                                        labeltext = labeltext + labelConvertInfo.NewParameterNames[i] + "=\"" + XmlEncode(parametertexts[i]) + "\" ";
                                    }
                                    else
                                    {
                                        int value = 0;
                                        int.TryParse(parametertexts[i], out value);
                                        if (AppDomain.CurrentDomain.GetData("ClassMaxId") != null)
                                        {
                                            value = value + (int)AppDomain.CurrentDomain.GetData("ClassMaxId");
                                        }
                                        labeltext = labeltext + labelConvertInfo.NewParameterNames[i] + "=\"" + XmlEncode(value.ToString()) + "\" ";
                                    }
                                }
                                else
                                {
                                    labeltext = labeltext + labelConvertInfo.NewParameterNames[i] + "=\"" + XmlEncode(parameternode.Attributes["NewValue"].Value) + "\" ";
                                }
                            }

                            // The body is wrapped in a Repeat block bound to the same numbered id,
                            // with a fixed loop of 10.
                            string repeatText = "{PE.Repeat id=\"" + actualId + "\" loop=\"10\"}" + m.Groups[2].Value;
                            XmlNodeList fieldnodes = xmlDoc.SelectNodes("Config/Label[@id='" + labelConvertInfo.Id + "']//Field");
                            foreach (XmlNode fieldnode in fieldnodes)
                            {
                                // Each configured `{$FieldName}` inside the body becomes a
                                // PE.Field bound to this occurrence's id, so fields stay tied to
                                // their own data source.
                                repeatText = repeatText.Replace("{$" + GetXmlNodeAttributeValue(fieldnode, "FieldName") + "}", "{PE.Field id=\"" + actualId + "\" fieldname=\"" + GetXmlNodeAttributeValue(fieldnode, "NewFieldName") + "\" /}");
                            }

                            labeltext = labeltext + "/}";
                            // Output is the self-closed label tag followed by the Repeat block,
                            // and it replaces the whole matched text.
                            labeltext = labeltext + repeatText + "{/PE.Repeat}";
                            this.m_TemplateContent.Replace(m.Groups[0].Value, labeltext);
                        }
                        break;
                    }

                case "AddNew":
                    {
                        // A tag is added rather than converted: the rule's Id becomes the tag id
                        // and NewLabelName the data source.
                        string addtext = "{PE.Label id=\"" + labelConvertInfo.Id + "\" datasource=\"" + labelConvertInfo.NewLabelName + "\" ";
                        // NewParameterValues must have at least as many entries as
                        // NewParameterNames, or indexing past its end throws.
                        for (int i = 0; i < labelConvertInfo.NewParameterNames.Length; i++)
                        {
                            addtext = addtext + labelConvertInfo.NewParameterNames[i] + "=\"" + XmlEncode(labelConvertInfo.NewParameterValues[i]) + "\" ";
                        }
                        addtext = addtext + "/}";
                        // The tag is inserted at the start of the template; each time this rule
                        // runs it inserts another tag.
                        this.m_TemplateContent.Insert(0, addtext);
                        break;
                    }

                case "FilterToMultiLabel":
                    {
                        MatchCollection mches = labelConvertInfo.MatchRegx.Matches(m_TemplateContent.ToString());
                        foreach (Match m in mches)
                        {
                            string patterntext = m.Groups[1].Value;
                            // Empty entries are kept so FilterParameter can address a fixed
                            // argument position.
                            string[] parametertexts = patterntext.Split(new string[] { ",", }, StringSplitOptions.None);
                            // Each FilterToMultiLabel node names one argument position and value;
                            // a label whose argument matches is rewritten into that node's label,
                            // so one legacy label can become different new labels.
                            XmlNodeList filtertomultilabels = xmlDoc.SelectNodes("Config/Label[@id='" + labelConvertInfo.Id + "']/FilterToMultiLabel");
                            foreach (XmlNode node in filtertomultilabels)
                            {
                                int filterparameter = System.Convert.ToInt32(node.Attributes["FilterParameter"].Value);
                                // The position is checked against the argument count before use,
                                // and the comparison uses the untrimmed argument; for example
                                // FilterParameter 2 with FilterValue "1" matches "{$X(a,b,1)}".
                                if (filterparameter < parametertexts.Length && parametertexts[filterparameter] == node.Attributes["FilterValue"].Value)
                                {
                                    string labeltext = "{PE.Label id=\"" + node.Attributes["NewLabelName"].Value + "\" ";
                                    string[] newparameternames = node.Attributes["NewParameterNames"].Value.Split(new string[] { "," }, StringSplitOptions.None);
                                    int max = (parametertexts.Length <= newparameternames.Length) ? parametertexts.Length : newparameternames.Length;
                                    for (int i = 0; i < max; i++)
                                    {
                                        if (!string.IsNullOrEmpty(parametertexts[i]))
                                        {
                                            // Argument values are trimmed before the Filter lookup
                                            // and before output, unlike the comparison on
                                            // FilterParameter above.
                                            string parametervalue = parametertexts[i].Trim();
                                            XmlNode parameter = node.SelectSingleNode("ParameterFiltering/Parameter[@Name='" + newparameternames[i] + "']");
                                            if (parameter != null)
                                            {
                                                string parameterType = GetXmlNodeAttributeValue(parameter, "Type");
                                                XmlNode filter = node.SelectSingleNode("ParameterFiltering/Parameter[@Name='" + newparameternames[i] + "']/Filter[@Value='" + parametervalue + "']");
                                                switch (parameterType)
                                                {
                                                    // ChannelID parameters use a Filter's NewValue when
                                                    // one matches, or else the numeric value plus the
                                                    // ClassMaxId offset.
                                                    case "ChannelID":
                                                        if (filter != null)
                                                        {
                                                            labeltext = labeltext + newparameternames[i] + "=\"" + XmlEncode(filter.Attributes["NewValue"].Value) + "\" ";
                                                        }
                                                        else
                                                        {
                                                            int value = 0;
                                                            int.TryParse(parametervalue, out value);
                                                            if (AppDomain.CurrentDomain.GetData("ClassMaxId") != null)
                                                            {
                                                                value = value + (int)AppDomain.CurrentDomain.GetData("ClassMaxId");
                                                            }
                                                            labeltext = labeltext + newparameternames[i] + "=\"" + XmlEncode(value.ToString()) + "\" ";
                                                        }
                                                        break;
                                                    case "UsePage":
                                                        if (filter != null)
                                                        {
                                                            // A Filter with Value "True" switches the label to
                                                            // the filter's NewLabelName and replaces
                                                            // `{$ShowPage}` in the whole template with a PE.Page
                                                            // tag built from the filter's attributes; the paging
                                                            // argument itself is not written as an attribute.
                                                            if (filter.Attributes["Value"].Value == "True")
                                                            {
                                                                // Swaps the node's label name in the tag text built
                                                                // so far, so the attributes already added are kept
                                                                // under the new name.
                                                                labeltext = labeltext.Replace(node.Attributes["NewLabelName"].Value, filter.Attributes["NewLabelName"].Value);
                                                                m_TemplateContent.Replace("{$ShowPage}", "{PE.Page id=\"" + filter.Attributes["PagerLabelName"].Value + "\" datasource=\"" + filter.Attributes["PageDataSourceId"].Value + "\" unitname=\"" + filter.Attributes["UnitName"].Value + "\" /}");
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // With no matching Filter, the paging argument is
                                                            // written as an ordinary attribute; a matching
                                                            // Filter whose Value isn't "True" writes nothing.
                                                            labeltext = labeltext + newparameternames[i] + "=\"" + XmlEncode(parametervalue) + "\" ";
                                                        }
                                                        break;
                                                    default:
                                                        if (filter != null)
                                                        {
                                                            // Other parameter types use the Filter's NewValue
                                                            // when one matches, or else the trimmed argument.
                                                            labeltext = labeltext + newparameternames[i] + "=\"" + XmlEncode(filter.Attributes["NewValue"].Value) + "\" ";
                                                        }
                                                        else
                                                        {
                                                            labeltext = labeltext + newparameternames[i] + "=\"" + XmlEncode(parametervalue) + "\" ";
                                                        }
                                                        break;
                                                }
                                            }
                                            else
                                            {
                                                // Parameters with no ParameterFiltering entry are
                                                // passed through trimmed and XmlEncoded.
                                                labeltext = labeltext + newparameternames[i] + "=\"" + XmlEncode(parametervalue) + "\" ";
                                            }
                                        }
                                    }
                                    labeltext = labeltext + "/}";
                                    // Replaces every copy of the matched text; if a later node
                                    // also matches, the text is already gone and that replacement
                                    // changes nothing.
                                    this.m_TemplateContent.Replace(m.Groups[0].Value, labeltext);
                                }
                            }
                        }
                        break;
                    }
                case "ChildClassList":
                    {
                        MatchCollection mches = labelConvertInfo.MatchRegx.Matches(Template);
                        int tempCounts = 0;
                        foreach (Match m in mches)
                        {
                            tempCounts++;
                            String actualId = labelConvertInfo.Id + tempCounts.ToString();
                            // Child class lists become a DataSource tag whose parent id is taken
                            // from the request value "@Request_id", with per-occurrence ids
                            // numbered as in the Template case.
                            string labeltext = "{PE.DataSource id=\"" + actualId + "\" datasource=\"" + labelConvertInfo.NewLabelName + "\" parentid=\"@Request_id\" ";
                            // Group 1 is the body to repeat; its configured `{$FieldName}`
                            // placeholders are rebound below to this occurrence's id.
                            string repeatText = "{PE.Repeat id=\"" + actualId + "\" loop=\"10\"}" + m.Groups[1].Value;
                            XmlNodeList fieldnodes = xmlDoc.SelectNodes("Config/Label[@id='" + labelConvertInfo.Id + "']//Field");
                            foreach (XmlNode fieldnode in fieldnodes)
                            {
                                repeatText = repeatText.Replace("{$" + GetXmlNodeAttributeValue(fieldnode, "FieldName") + "}", "{PE.Field id=\"" + actualId + "\" fieldname=\"" + GetXmlNodeAttributeValue(fieldnode, "NewFieldName") + "\" /}");
                            }
                            labeltext = labeltext + "/}";
                            labeltext = labeltext + repeatText + "{/PE.Repeat}";
                            this.m_TemplateContent.Replace(m.Groups[0].Value, labeltext);
                        }
                        break;
                    }
                case "SkinCSS":
                    {
                        if (this.m_SkinDic != null)
                        {
                            // If m_SkinDic[3] is "Blue.css" and SkinId is 3, the href becomes
                            // `{PE.SiteConfig.ApplicationPath/}Skin/Blue.css`; an unknown id or a
                            // missing map gives DefaultSkin.css.
                            if (this.m_SkinDic.ContainsKey(m_SkinId))
                            {
                                m_TemplateContent.Replace(labelConvertInfo.Pattern, "<link href=\"{PE.SiteConfig.ApplicationPath/}Skin/" + this.m_SkinDic[m_SkinId] + "\" rel=\"stylesheet\" type=\"text/css\" />");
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
                        break;
                    }
                case "InfoDataSource":
                    {
                        // BinarySearch needs the list sorted in ChannelIDComparer order and
                        // returns a negative index when the channel isn't present.
                        int index = this.m_ChannelModelRelationList.BinarySearch(new ChannelModelRelation(this.ChannelId), new ChannelIDComparer());
                        ChannelModelRelation channelModelRelation=null;
                        if (index < 0)
                        {
                            // When the channel has no relation entry, a new relation built from
                            // ChannelId supplies the data source name and the custom field flag.
                            channelModelRelation = new ChannelModelRelation(this.ChannelId);
                        }
                        else
                        {
                            channelModelRelation = this.m_ChannelModelRelationList[index];
                        }
                        // The data source name comes from the channel's relation, so different
                        // channels bind to different content labels under the same rule Id.
                        string dataSourceText = "{PE.DataSource id=\"" + labelConvertInfo.Id + "\" datasource=\"" + channelModelRelation.ItemContentLabelName + "\" ";
                        for (int i = 0; i < labelConvertInfo.NewParameterNames.Length; i++)
                        {
                            dataSourceText = dataSourceText + labelConvertInfo.NewParameterNames[i] + "=\"" + XmlEncode(labelConvertInfo.NewParameterValues[i]) + "\" ";
                        }
                        dataSourceText = dataSourceText + "/}";

                        // The DataSource tag goes at the start of the template so the field tags
                        // below can refer to its id.
                        m_TemplateContent.Insert(0, dataSourceText);

                        XmlNodeList fieldnodes = xmlDoc.SelectNodes("Config/Label[@id='" + labelConvertInfo.Id + "']//Field");
                        foreach (XmlNode fieldnode in fieldnodes)
                        {
                            // Fields configured for the rule are replaced across the whole
                            // template, not inside a matched block.
                            m_TemplateContent.Replace("{$" + GetXmlNodeAttributeValue(fieldnode, "FieldName") + "}", "{PE.Field id=\"" + labelConvertInfo.Id + "\" fieldname=\"" + GetXmlNodeAttributeValue(fieldnode, "NewFieldName") + "\" /}");
                        }
                        // Custom fields of the channel are read from PE_Field in FieldID order,
                        // and each `{$FieldName}` becomes a PE.Field with the same name.
                        if (channelModelRelation.HasCustomField)
                        {
                            DbCommand cmd = ConnSourceTemp.CreateCommand();
                            cmd.CommandText = "SELECT * FROM PE_Field WHERE ChannelID=" + ChannelId.ToString() + " ORDER BY FieldID ASC";
                            using (NullableDataReader reader = new NullableDataReader(cmd.ExecuteReader()))
                            {
                                while (reader.Read())
                                {
                                    m_TemplateContent.Replace("{$" + reader.GetString("FieldName") + "}", "{PE.Field id=\"" + labelConvertInfo.Id + "\" fieldname=\"" + reader.GetString("FieldName") + "\" /}");
                                }
                            }
                        }
                        break;
                    }
            }

        }

        #region 从xmlnode获取属性值的便捷方式

        /// <summary>
        /// 从xmlnode获取属性值的便捷方式
        /// </summary>
        /// <param name="xmlNode"></param>
        /// <param name="attributeName"></param>
        /// <returns></returns>
        public static string GetXmlNodeAttributeValue(XmlNode xmlNode, string attributeName)
        {
            // Checks both the node and the attribute, so callers get an empty string instead of a
            // null result or an exception.
            if (xmlNode != null && xmlNode.Attributes[attributeName] != null)
            {
                return xmlNode.Attributes[attributeName].Value;
            }
            return "";
        }

        #endregion



        #region xml节点的安全化处理

        /// <summary>
        /// XML节点编码
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string XmlEncode(string str)
        {
            // Null and empty input are returned unchanged.
            if (!string.IsNullOrEmpty(str))
            {
                // The ampersand is encoded first so the entities added by the later replacements
                // aren't encoded twice: "a<b" becomes "a&lt;b", not "a&amp;lt;b".
                str = str.Replace("&", "&amp;");
                str = str.Replace("<", "&lt;");
                str = str.Replace(">", "&gt;");
                str = str.Replace("'", "&apos;");
                // Double quotes are removed rather than encoded, so the value can't end the
                // double-quoted attribute it is written into; `say "hi"` becomes `say hi`.
                str = str.Replace("\"", "");
            }
            return str;
        }

        #endregion
    }
}
