/*
 * Holds one rule for converting a label: an id, a label type, the new label name, new parameter
 * names and values, a regex pattern, and a callback. MatchRegx builds its Regex from Pattern on
 * first read. ConvertLabelDefinition hands the rule instance to the callback, which can then read
 * or change its properties.
 */
using System.Text.RegularExpressions;
using System.Data.Common;

namespace PririFen.UpgradeDatabase
{
    public class LabelConvertInfo
    {
        string m_LabelType;
        string m_NewLabelName;
        string m_Pattern;
        string[] m_NewParameterNames;
        string[] m_NewParameterValues;
        /// <summary>
        /// Cache for MatchRegx. It stays null until first read, and it stays null if Pattern is
        /// empty at that time.
        /// </summary>
        Regex m_MatchRegx;
        ConvertLabelFun m_ConvertLabel;
        string m_Id;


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
        /// Once the Regex has been built, later changes to Pattern do not rebuild it.
        /// RegexOptions.Compiled makes construction slower in exchange for faster matching.
        /// </summary>
        public Regex MatchRegx
        {
            get
            {
                if (m_MatchRegx == null)
                {
                    if (!string.IsNullOrEmpty(Pattern))
                    {
                        m_MatchRegx = new Regex(Pattern, RegexOptions.Compiled);
                    }
                }
                return m_MatchRegx;
            }
        }

        /// <summary>
        /// Calls the delegate with this instance. If NewConvertLabelFun was never set, the call
        /// throws NullReferenceException.
        /// </summary>
        public void ConvertLabelDefinition()
        {
            m_ConvertLabel(this);
        }


        /// <summary>
        /// 定义标签方法指针
        /// </summary>
        public delegate void ConvertLabelFun(LabelConvertInfo labelConvertInfo);
    }
}
