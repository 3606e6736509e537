namespace DradeZo.Framework.Database
{
    /// <summary>
    /// 按列名读取当前行，数据库空值读作该类型的默认值
    /// </summary>
    public interface INullableReader
    {
        bool GetBoolean(string name);

        int GetInt32(string name);

        string GetString(string name);
    }
}
