/*
 * Plain data holder for one uploaded file record; each property only reads and writes its backing
 * field, with no checks, so callers must supply consistent values.
 */
using System;

namespace DradeZo.SiteFactory.Model.Accessories
{
    /// <summary>
    /// 上传的文件（PE_Files）
    /// </summary>
    public class AttachFileInfo
    {
        /// <summary>
        /// 初始化 AttachFileInfo 类的新实例。
        /// </summary>
        public AttachFileInfo()
        {
        }

        #region 属性

        private int m_Id;
        /// <summary>
        /// 文件ID
        /// </summary>
        public int Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }

        private string m_Name;
        /// <summary>
        /// 文件名
        /// </summary>
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        /// <summary>
        /// Relative to the upload directory, so a full location needs that directory prepended; on
        /// its own it is not a complete file system path.
        /// </summary>
        private string m_Path;
        /// <summary>
        /// 相对于上传目录的路径
        /// </summary>
        public string Path
        {
            get { return m_Path; }
            set { m_Path = value; }
        }

        /// <summary>
        /// Stored as long so sizes above int.MaxValue bytes (about 2 GB) still fit.
        /// </summary>
        private long m_Size;
        /// <summary>
        /// 文件大小（字节）
        /// </summary>
        public long Size
        {
            get { return m_Size; }
            set { m_Size = value; }
        }

        private string m_UserName;
        /// <summary>
        /// 上传者
        /// </summary>
        public string UserName
        {
            get { return m_UserName; }
            set { m_UserName = value; }
        }

        private string m_FileType;
        /// <summary>
        /// 文件类型说明，例如“jpg文件”
        /// </summary>
        public string FileType
        {
            get { return m_FileType; }
            set { m_FileType = value; }
        }

        /// <summary>
        /// Not nullable: an unset upload time reads as DateTime.MinValue rather than null.
        /// </summary>
        private DateTime m_UploadTime;
        /// <summary>
        /// 上传时间
        /// </summary>
        public DateTime UploadTime
        {
            get { return m_UploadTime; }
            set { m_UploadTime = value; }
        }

        #endregion
    }
}
