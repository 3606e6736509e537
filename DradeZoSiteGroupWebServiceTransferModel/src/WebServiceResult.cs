namespace DradeZo.SiteGroup.WebService.TransferModel
{
    /// <summary>
    /// 站群 WebService 调用结果
    /// </summary>
    public class WebServiceResult
    {
        private bool m_IsSuccess;
        private string m_ErrorMsg;

        /// <summary>
        /// 是否成功
        /// </summary>
        public bool IsSuccess
        {
            get { return this.m_IsSuccess; }
            set { this.m_IsSuccess = value; }
        }

        /// <summary>
        /// 失败时的错误信息
        /// </summary>
        public string ErrorMsg
        {
            get { return this.m_ErrorMsg; }
            set { this.m_ErrorMsg = value; }
        }
    }

    /// <summary>
    /// 带返回数据的站群 WebService 调用结果
    /// </summary>
    public class WebServiceResult<T> : WebServiceResult
    {
        private T m_Data;

        /// <summary>
        /// 返回的数据
        /// </summary>
        public T Data
        {
            get { return this.m_Data; }
            set { this.m_Data = value; }
        }
    }
}
