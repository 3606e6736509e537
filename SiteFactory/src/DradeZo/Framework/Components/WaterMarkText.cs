using System;

namespace DradeZo.Framework.Components
{
    /// <summary>
    /// 文字水印设置
    /// </summary>
    [Serializable]
    public class WaterMarkText
    {
        /// <summary>
        /// 水印文字
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// 字体
        /// </summary>
        public string FoneType { get; set; }

        /// <summary>
        /// 字号
        /// </summary>
        public int FoneSize { get; set; }

        /// <summary>
        /// 颜色，如 #FFFFFF
        /// </summary>
        public string FoneColor { get; set; }

        /// <summary>
        /// 字形，如 Bold
        /// </summary>
        public string FoneStyle { get; set; }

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
