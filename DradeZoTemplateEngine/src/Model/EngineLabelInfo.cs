using System.Collections.Specialized;
using System.Text;

namespace DradeZo.TemplateEngine.Model
{
    /// <summary>
    /// 一个标签的一次解析：模板中写下的属性、标签文件的定义、取值后的属性和数据，以及解析的结果。
    /// </summary>
    public class EngineLabelInfo
    {
        private NameValueCollection m_OriginalData = new NameValueCollection();
        private NameValueCollection m_LabelDefineData = new NameValueCollection();
        private NameValueCollection m_AttributesData = new NameValueCollection();
        private NameValueCollection m_AttributesType = new NameValueCollection();
        private StringBuilder m_LabelContent = new StringBuilder();

        /// <summary>
        /// 模板中标签上写下的属性，如 id（标签名）和各参数
        /// </summary>
        public NameValueCollection OriginalData
        {
            get { return m_OriginalData; }
        }

        /// <summary>
        /// 标签文件 root 下各元素的文本：LabelType、LabelDataType、LabelSqlString、LabelSqlCount、LabelSqlPage、
        /// LabelDataSource、PageMark、LabelTemplate、EnabelAjax 等
        /// </summary>
        public NameValueCollection LabelDefineData
        {
            get { return m_LabelDefineData; }
        }

        /// <summary>
        /// 标签参数的值：模板中写下的值，没有写时为参数的默认值
        /// </summary>
        public NameValueCollection AttributesData
        {
            get { return m_AttributesData; }
        }

        /// <summary>
        /// 标签参数的类型，如 sql.int、sql.string、supersql
        /// </summary>
        public NameValueCollection AttributesType
        {
            get { return m_AttributesType; }
        }

        /// <summary>
        /// 数据（查询结果的 XML）或解析结果；出错时为错误信息
        /// </summary>
        public StringBuilder LabelContent
        {
            get { return m_LabelContent; }
            set { m_LabelContent = value ?? new StringBuilder(); }
        }

        /// <summary>
        /// 错误：0 无，1 标签定义错误，2 数据源读取错误
        /// </summary>
        public int Error { get; set; }

        /// <summary>
        /// 当前页码
        /// </summary>
        public int Page { get; set; }

        /// <summary>
        /// 每页记录数；大于 0 时分页查询
        /// </summary>
        public int PageSize { get; set; }

        /// <summary>
        /// 总记录数
        /// </summary>
        public int TotalPub { get; set; }

        /// <summary>
        /// 网站根的物理路径
        /// </summary>
        public string RootPath { get; set; }

        /// <summary>
        /// 分页链接用的页面地址
        /// </summary>
        public string PageName { get; set; }
    }
}
