/*
 * Holds one template record: an id, a display name, a file name, the template kind from the
 * TemplateType enumeration, the content text and a deleted flag. Fields are exposed through plain
 * get/set pairs. DradeZo.Enumerations is imported only for TemplateType. The class does no loading
 * or saving itself; it only carries values between the code that fills it and the code that reads
 * it.
 */
using System;
using DradeZo.Enumerations;

namespace DradeZo.SiteFactory.Model.Templates
{
    public class TemplateInfo : DradeZo.Model.Nullable
    {
        #region private memebers...................
        int _templateId;
        string _templateName;
        string _fileName;
        /// <summary>
        /// Starts as the zero value of TemplateType until assigned, whether or not zero names a
        /// member.
        /// </summary>
        TemplateType _templateType;
        string _templateContent;		
		/// <summary>
		/// Starts false, so a new instance reads as not deleted until the flag is set.
		/// </summary>
		bool _deleted;
			
        #endregion

        #region constructor...................

        /// <summary> 
        /// 默认的构造函数。 
        /// </summary> 
        public TemplateInfo()
        {
        }

        /// <summary> 
        /// 构造函数。
        /// </summary> 
        public TemplateInfo(bool value)
        {
        	   IsNull = value;
        }		
        #endregion

        public int TemplateId
        {
            get { return _templateId; }
            set { _templateId = value; }
        }
        public string TemplateName
        {
            get { return _templateName; }
            set { _templateName = value; }
        }
        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }
        public TemplateType TemplateType
        {
            get { return _templateType; }
            set { _templateType = value; }
        }
        public string TemplateContent
        {
            get { return _templateContent; }
            set { _templateContent = value; }
        }
        public bool Deleted
        {
            get { return _deleted; }
            set { _deleted = value; }
        }
    }
}
