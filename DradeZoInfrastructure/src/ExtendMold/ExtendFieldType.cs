namespace DradeZo.Infrastructure.ExtendMold
{
    /// <summary>
    /// 扩展字段的数据类型
    /// </summary>
    public enum ExtendFieldType
    {
        /// <summary>
        /// 文本
        /// </summary>
        Text = 0,

        /// <summary>
        /// 多选（值为 JSON 数组）
        /// </summary>
        MultipleSelection = 1,

        /// <summary>
        /// 表格（值为 JSON）
        /// </summary>
        GridView = 2,

        /// <summary>
        /// 上传图片
        /// </summary>
        Image = 3,

        /// <summary>
        /// 上传文件
        /// </summary>
        File = 4
    }
}
