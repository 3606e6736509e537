using System;

namespace DradeZo.Framework.Components
{
    /// <summary>
    /// 缩略图设置
    /// </summary>
    [Serializable]
    public class ThumbsConfig
    {
        /// <summary>
        /// 缩略图宽
        /// </summary>
        public int ThumbsWidth { get; set; }

        /// <summary>
        /// 缩略图高
        /// </summary>
        public int ThumbsHeight { get; set; }

        /// <summary>
        /// 缩略图生成方式
        /// </summary>
        public int ThumbsMode { get; set; }

        /// <summary>
        /// 缩略图的背景色
        /// </summary>
        public string AddBackColor { get; set; }
    }
}
