using System;

namespace DradeZo.SiteFactory.Model.Contents
{
    /// <summary>
    /// 内容的心情指数计数（PE_Mood），M0 到 M19 为方案各选项的票数
    /// </summary>
    [Serializable]
    public class MoodInfo
    {
        #region 属性

        private int m_GeneralId;
        /// <summary>
        /// 内容ID
        /// </summary>
        public int GeneralId
        {
            get { return m_GeneralId; }
            set { m_GeneralId = value; }
        }

        private int m_MoodId;
        /// <summary>
        /// 心情指数方案ID
        /// </summary>
        public int MoodId
        {
            get { return m_MoodId; }
            set { m_MoodId = value; }
        }

        private int m_M0;
        /// <summary>
        /// 第 1 个选项的票数
        /// </summary>
        public int M0
        {
            get { return m_M0; }
            set { m_M0 = value; }
        }

        private int m_M1;
        /// <summary>
        /// 第 2 个选项的票数
        /// </summary>
        public int M1
        {
            get { return m_M1; }
            set { m_M1 = value; }
        }

        private int m_M2;
        /// <summary>
        /// 第 3 个选项的票数
        /// </summary>
        public int M2
        {
            get { return m_M2; }
            set { m_M2 = value; }
        }

        private int m_M3;
        /// <summary>
        /// 第 4 个选项的票数
        /// </summary>
        public int M3
        {
            get { return m_M3; }
            set { m_M3 = value; }
        }

        private int m_M4;
        /// <summary>
        /// 第 5 个选项的票数
        /// </summary>
        public int M4
        {
            get { return m_M4; }
            set { m_M4 = value; }
        }

        private int m_M5;
        /// <summary>
        /// 第 6 个选项的票数
        /// </summary>
        public int M5
        {
            get { return m_M5; }
            set { m_M5 = value; }
        }

        private int m_M6;
        /// <summary>
        /// 第 7 个选项的票数
        /// </summary>
        public int M6
        {
            get { return m_M6; }
            set { m_M6 = value; }
        }

        private int m_M7;
        /// <summary>
        /// 第 8 个选项的票数
        /// </summary>
        public int M7
        {
            get { return m_M7; }
            set { m_M7 = value; }
        }

        private int m_M8;
        /// <summary>
        /// 第 9 个选项的票数
        /// </summary>
        public int M8
        {
            get { return m_M8; }
            set { m_M8 = value; }
        }

        private int m_M9;
        /// <summary>
        /// 第 10 个选项的票数
        /// </summary>
        public int M9
        {
            get { return m_M9; }
            set { m_M9 = value; }
        }

        private int m_M10;
        /// <summary>
        /// 第 11 个选项的票数
        /// </summary>
        public int M10
        {
            get { return m_M10; }
            set { m_M10 = value; }
        }

        private int m_M11;
        /// <summary>
        /// 第 12 个选项的票数
        /// </summary>
        public int M11
        {
            get { return m_M11; }
            set { m_M11 = value; }
        }

        private int m_M12;
        /// <summary>
        /// 第 13 个选项的票数
        /// </summary>
        public int M12
        {
            get { return m_M12; }
            set { m_M12 = value; }
        }

        private int m_M13;
        /// <summary>
        /// 第 14 个选项的票数
        /// </summary>
        public int M13
        {
            get { return m_M13; }
            set { m_M13 = value; }
        }

        private int m_M14;
        /// <summary>
        /// 第 15 个选项的票数
        /// </summary>
        public int M14
        {
            get { return m_M14; }
            set { m_M14 = value; }
        }

        private int m_M15;
        /// <summary>
        /// 第 16 个选项的票数
        /// </summary>
        public int M15
        {
            get { return m_M15; }
            set { m_M15 = value; }
        }

        private int m_M16;
        /// <summary>
        /// 第 17 个选项的票数
        /// </summary>
        public int M16
        {
            get { return m_M16; }
            set { m_M16 = value; }
        }

        private int m_M17;
        /// <summary>
        /// 第 18 个选项的票数
        /// </summary>
        public int M17
        {
            get { return m_M17; }
            set { m_M17 = value; }
        }

        private int m_M18;
        /// <summary>
        /// 第 19 个选项的票数
        /// </summary>
        public int M18
        {
            get { return m_M18; }
            set { m_M18 = value; }
        }

        private int m_M19;
        /// <summary>
        /// 第 20 个选项的票数
        /// </summary>
        public int M19
        {
            get { return m_M19; }
            set { m_M19 = value; }
        }

        #endregion
    }
}
