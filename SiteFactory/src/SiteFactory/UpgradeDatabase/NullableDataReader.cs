using System;
using System.Data;
using System.Globalization;
using System.Web;

namespace SiteFactory.UpgradeDatabase
{
    /// <summary>
    /// 旧数据读取器：按列名读取，空值（DBNull）读作该类型的默认值；GetInsert 系列方法把值写成
    /// 插入语句中可直接使用的 SQL 值。旧系统的文字经 HTML 编码保存，String 读取时解码，
    /// UnHtmlDecode 系列（内容、简介等 HTML 字段）保持原样。
    /// </summary>
    public class NullableDataReader : IDisposable
    {
        private IDataReader m_Reader;

        public NullableDataReader(IDataReader reader)
        {
            m_Reader = reader;
        }

        public bool Read()
        {
            return m_Reader.Read();
        }

        public void Dispose()
        {
            m_Reader.Dispose();
        }

        public object this[int index]
        {
            get { return m_Reader[index]; }
        }

        public object this[string name]
        {
            get { return m_Reader[name]; }
        }

        public bool IsDBNull(string name)
        {
            return Convert.IsDBNull(m_Reader[name]);
        }

        public object GetValue(string name)
        {
            return m_Reader[name];
        }

        #region 按类型读取

        public bool GetBoolean(string name)
        {
            return !IsDBNull(name) && Convert.ToBoolean(m_Reader[name]);
        }

        public byte GetByte(string name)
        {
            return IsDBNull(name) ? (byte)0 : Convert.ToByte(m_Reader[name]);
        }

        public short GetInt16(string name)
        {
            return IsDBNull(name) ? (short)0 : Convert.ToInt16(m_Reader[name]);
        }

        public int GetInt32(string name)
        {
            return IsDBNull(name) ? 0 : Convert.ToInt32(m_Reader[name]);
        }

        public float GetFloat(string name)
        {
            return IsDBNull(name) ? 0 : Convert.ToSingle(m_Reader[name]);
        }

        public double GetDouble(string name)
        {
            return IsDBNull(name) ? 0 : Convert.ToDouble(m_Reader[name]);
        }

        public decimal GetDecimal(string name)
        {
            return IsDBNull(name) ? 0 : Convert.ToDecimal(m_Reader[name]);
        }

        public DateTime GetDateTime(string name)
        {
            return IsDBNull(name) ? DateTime.MinValue : Convert.ToDateTime(m_Reader[name]);
        }

        public Nullable<DateTime> GetNullableDateTime(string name)
        {
            return IsDBNull(name) ? (DateTime?)null : Convert.ToDateTime(m_Reader[name]);
        }

        /// <summary>
        /// 读取字符串并做 HTML 解码。
        /// </summary>
        public string GetString(string name)
        {
            return HttpUtility.HtmlDecode(GetUnHtmlDecodeString(name));
        }

        /// <summary>
        /// 读取字符串，不做 HTML 解码。
        /// </summary>
        public string GetUnHtmlDecodeString(string name)
        {
            return IsDBNull(name) ? string.Empty : Convert.ToString(m_Reader[name]);
        }

        #endregion

        #region 插入语句中的值

        /// <summary>
        /// '...'，单引号成对（要 Unicode 字符串时调用方在前面加 N）。
        /// </summary>
        public string GetInsertString(string name)
        {
            return ToSqlString(GetString(name));
        }

        public string GetUnHtmlDecodeInsertString(string name)
        {
            return ToSqlString(GetUnHtmlDecodeString(name));
        }

        /// <summary>
        /// '年-月-日 时:分:秒'，与区域设置无关。
        /// </summary>
        public string GetInsertDateTime(string name)
        {
            return "'" + GetDateTime(name).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'";
        }

        /// <summary>
        /// 空值为 null，否则同 GetInsertDateTime。
        /// </summary>
        public string GetInsertNullableDateTime(string name)
        {
            return IsDBNull(name) ? "null" : GetInsertDateTime(name);
        }

        /// <summary>
        /// 1 或 0。
        /// </summary>
        public string GetInsertBoolean(string name)
        {
            return GetBoolean(name) ? "1" : "0";
        }

        private static string ToSqlString(string value)
        {
            return "'" + value.Replace("'", "''") + "'";
        }

        #endregion
    }
}
