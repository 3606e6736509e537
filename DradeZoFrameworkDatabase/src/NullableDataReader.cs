using System;
using System.Data;

namespace DradeZo.Framework.Database
{
    /// <summary>
    /// 包装一个 IDataReader，可按列名读取当前行。数据库空值读作该类型的默认值（0、false、空串），
    /// GetNullableDateTime 读作 null；GetDateTime 要求列有值。值按所读类型转换，
    /// 例如 float 列可用 GetSingle 读取。关闭时关闭所包装的读取器及其连接。
    /// </summary>
    public class NullableDataReader : IDataReader, INullableReader
    {
        private readonly IDataReader m_Reader;

        public NullableDataReader(IDataReader dataReader)
        {
            m_Reader = dataReader;
        }

        #region 按列名读取

        public bool GetBoolean(string name)
        {
            object value = m_Reader[name];
            return value != DBNull.Value && Convert.ToBoolean(value);
        }

        public int GetInt32(string name)
        {
            object value = m_Reader[name];
            return value == DBNull.Value ? 0 : Convert.ToInt32(value);
        }

        public float GetSingle(string name)
        {
            object value = m_Reader[name];
            return value == DBNull.Value ? 0 : Convert.ToSingle(value);
        }

        public decimal GetDecimal(string name)
        {
            object value = m_Reader[name];
            return value == DBNull.Value ? 0 : Convert.ToDecimal(value);
        }

        public string GetString(string name)
        {
            object value = m_Reader[name];
            return value == DBNull.Value ? string.Empty : value.ToString();
        }

        public DateTime GetDateTime(string name)
        {
            return Convert.ToDateTime(m_Reader[name]);
        }

        public DateTime? GetNullableDateTime(string name)
        {
            object value = m_Reader[name];
            return value == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(value);
        }

        public object GetValue(string name)
        {
            return m_Reader[name];
        }

        #endregion

        #region IDataReader 成员

        public object this[int i]
        {
            get { return m_Reader[i]; }
        }

        public object this[string name]
        {
            get { return m_Reader[name]; }
        }

        public int Depth
        {
            get { return m_Reader.Depth; }
        }

        public bool IsClosed
        {
            get { return m_Reader.IsClosed; }
        }

        public int RecordsAffected
        {
            get { return m_Reader.RecordsAffected; }
        }

        public int FieldCount
        {
            get { return m_Reader.FieldCount; }
        }

        public bool Read()
        {
            return m_Reader.Read();
        }

        public bool NextResult()
        {
            return m_Reader.NextResult();
        }

        public void Close()
        {
            m_Reader.Close();
        }

        public void Dispose()
        {
            m_Reader.Dispose();
        }

        public DataTable GetSchemaTable()
        {
            return m_Reader.GetSchemaTable();
        }

        public bool GetBoolean(int i)
        {
            return m_Reader.GetBoolean(i);
        }

        public byte GetByte(int i)
        {
            return m_Reader.GetByte(i);
        }

        public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length)
        {
            return m_Reader.GetBytes(i, fieldOffset, buffer, bufferoffset, length);
        }

        public char GetChar(int i)
        {
            return m_Reader.GetChar(i);
        }

        public long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length)
        {
            return m_Reader.GetChars(i, fieldoffset, buffer, bufferoffset, length);
        }

        public IDataReader GetData(int i)
        {
            return m_Reader.GetData(i);
        }

        public string GetDataTypeName(int i)
        {
            return m_Reader.GetDataTypeName(i);
        }

        public DateTime GetDateTime(int i)
        {
            return m_Reader.GetDateTime(i);
        }

        public decimal GetDecimal(int i)
        {
            return m_Reader.GetDecimal(i);
        }

        public double GetDouble(int i)
        {
            return m_Reader.GetDouble(i);
        }

        public Type GetFieldType(int i)
        {
            return m_Reader.GetFieldType(i);
        }

        public float GetFloat(int i)
        {
            return m_Reader.GetFloat(i);
        }

        public Guid GetGuid(int i)
        {
            return m_Reader.GetGuid(i);
        }

        public short GetInt16(int i)
        {
            return m_Reader.GetInt16(i);
        }

        public int GetInt32(int i)
        {
            return m_Reader.GetInt32(i);
        }

        public long GetInt64(int i)
        {
            return m_Reader.GetInt64(i);
        }

        public string GetName(int i)
        {
            return m_Reader.GetName(i);
        }

        public int GetOrdinal(string name)
        {
            return m_Reader.GetOrdinal(name);
        }

        public string GetString(int i)
        {
            return m_Reader.GetString(i);
        }

        public object GetValue(int i)
        {
            return m_Reader.GetValue(i);
        }

        public int GetValues(object[] values)
        {
            return m_Reader.GetValues(values);
        }

        public bool IsDBNull(int i)
        {
            return m_Reader.IsDBNull(i);
        }

        #endregion
    }
}
