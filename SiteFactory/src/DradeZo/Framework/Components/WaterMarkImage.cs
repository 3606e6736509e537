using System;

namespace DradeZo.Framework.Components
{
    /// <summary>
    /// 图片水印设置
    /// </summary>
    [Serializable]
    public class WaterMarkImage
    {
        /// <summary>
        /// 水印图片的路径，相对于网站根目录
        /// </summary>
        public string ImagePath { get; set; }

        /// <summary>
        /// 位置：1 到 9 为左上到右下的九宫格，其他为左上
        /// </summary>
        public string WaterMarkPosition { get; set; }

        /// <summary>
        /// 水平偏移
        /// </summary>
        public int WaterMarkPositionX { get; set; }

        /// <summary>
        /// 垂直偏移
        /// </summary>
        public int WaterMarkPositionY { get; set; }
    }
}
