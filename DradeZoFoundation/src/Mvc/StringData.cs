namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 以 { Data } 返回的文字
    /// </summary>
    public class StringData
    {
        public StringData(string data)
        {
            Data = data;
        }

        public string Data { get; }
    }
}
