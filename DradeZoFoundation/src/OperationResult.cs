namespace DradeZo.Foundation
{
    /// <summary>
    /// 操作结果
    /// </summary>
    public class OperationResult
    {
        public bool Succeeded { get; set; }

        public string Message { get; set; }
    }
}
