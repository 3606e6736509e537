/*
 * Holds one label conversion rule: the old label type, the new label name, a regex pattern, new
 * parameter names and values, and a callback that performs the conversion. Callers fill the
 * properties and then call ConvertLabelDefinition. That method passes this instance to the
 * callback so the callback can read those properties. Id tells instances apart when one shared
 * callback serves several rules.
 */
using System;
using System.Text.RegularExpressions;

namespace SiteFactory.UpgradeDatabase
{
    /// <summary>
    /// 标签转换类
    /// </summary>
    public class LabelConvertInfo
    {
        private string m_LabelType;
        private string m_NewLabelName;
        private String m_Pattern;
        private String[] m_NewParameterNames;
        private String[] m_NewParameterValues;
        private Regex m_MatchRegx;
        /// <summary>
        /// 转换回调委托
        /// </summary>
        /// <param name="labelConvertInfo"></param>
        public delegate void ConvertLabelFun(LabelConvertInfo labelConvertInfo);

        private ConvertLabelFun m_ConvertLabel;

        /// <summary>
        /// ID，用作静态方法调用时标志不同实例时会用到。
        /// </summary>
        private string m_Id;

        public string Id
        {
            get
            {
                return m_Id;
            }
            set
            {
                m_Id = value;
            }
        }
        public string LabelType
        {
            get
            {
                return m_LabelType;
            }
            set
            {
                m_LabelType = value;
            }
        }
        public string NewLabelName
        {
            get
            {
                return m_NewLabelName;
            }
            set
            {
                m_NewLabelName = value;
            }
        }
        public string Pattern
        {
            get
            {
                return m_Pattern;
            }
            set
            {
                m_Pattern = value;
            }
        }
        public string[] NewParameterValues
        {
            get
            {
                return m_NewParameterValues;
            }
            set
            {
                m_NewParameterValues = value;
            }
        }
        public string[] NewParameterNames
        {
            get
            {
                return m_NewParameterNames;
            }
            set
            {
                m_NewParameterNames = value;
            }
        }
        /// <summary>
        /// 标签转换方法
        /// </summary>
        public ConvertLabelFun NewConvertLabelFun
        {
            get
            {
                return m_ConvertLabel;
            }
            set
            {
                m_ConvertLabel = value;
            }
        }
        /// <summary>
        /// 标签的正则匹配类
        /// </summary>
        public Regex MatchRegx
        {
            get
            {
                // The regex is built on first read and cached, so changing Pattern afterwards does
                // not rebuild it. When Pattern is null or empty, the property returns null.
                if (m_MatchRegx == null)
                {
                    if (!String.IsNullOrEmpty(Pattern))
                    {
                        m_MatchRegx = new Regex(Pattern, RegexOptions.Compiled);
                    }
                }
                return m_MatchRegx;
            }
        }
        /// <summary>
        /// 转换标签定义
        /// </summary>
        public void ConvertLabelDefinition()
        {
            // NewConvertLabelFun must be set first; a null delegate throws NullReferenceException
            // here.
            m_ConvertLabel(this);
        }
        /// <summary>
        /// 标签转换类
        /// </summary>
        public LabelConvertInfo()
        {
        }
    }
}
