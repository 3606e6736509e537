namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 以 { Data } 返回的数据
    /// </summary>
    public class OutputData<T>
    {
        public OutputData(T data)
        {
            Data = data;
        }

        public T Data { get; }
    }
}
