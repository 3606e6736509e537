/*
 * Holds watermark settings: a mode number plus separate text and image settings objects. The
 * parameterless constructor and read/write properties give it a shape that XmlSerializer can read
 * and write.
 */
using System;
using System.Xml.Serialization;

namespace DradeZo.Framework.Components
{
    /// <summary>
    /// 水印配置文件类。
    /// </summary>
    [Serializable]
    public class WaterMarkConfig
    {
        /// <summary>
        /// 设置水印类型（1是文字水印，2是图片水印，其他不设水印）。
        /// </summary>
        private int m_WaterMarkType = 0;

        private WaterMarkText waterMarkTextInfo;

        private WaterMarkImage waterMarkImageInfo;

        /// <summary>
        /// XmlSerializer and plain construction both use this constructor. It fills both settings
        /// objects so callers can read them even when the XML omits those elements.
        /// </summary>
        public WaterMarkConfig()
        {
            if (waterMarkTextInfo == null)
            {
                waterMarkTextInfo = new WaterMarkText();
            }

            if (waterMarkImageInfo == null)
            {
                waterMarkImageInfo = new WaterMarkImage();
            }
        }

        /// <summary>
        /// This constructor only records the flag and leaves both settings objects null, so code
        /// using such an instance must check WaterMarkTextInfo and WaterMarkImageInfo before
        /// touching them.
        /// </summary>
        public WaterMarkConfig(bool value)
        {
            m_IsNull = value;
        }

        bool m_IsNull;
        public bool IsNull
        {
            get { return m_IsNull; }
        }


        /// <summary>
        /// 设置水印类型（1是文字水印，2是图片水印，其他不设水印）。
        /// </summary>
        public int WaterMarkType
        {
            get
            {
                return m_WaterMarkType;
            }
            set
            {
                m_WaterMarkType = value;
            }
        }

        /// <summary>
        /// 文字水印设置。
        /// </summary>
        public WaterMarkText WaterMarkTextInfo
        {
            get
            {
                return waterMarkTextInfo;
            }
            set
            {
                waterMarkTextInfo = value;
            }
        }
        /// <summary>
        /// 图片水印设置。
        /// </summary>
        public WaterMarkImage WaterMarkImageInfo
        {
            get
            {
                return waterMarkImageInfo;
            }
            set
            {
                waterMarkImageInfo = value;
            }
        }
    }
}
