/*
 * Holds one guest book category as a plain data record: an id, a name, intro text, an order value,
 * two integer access settings (one for topics, one for replies) and an auditing flag. Every
 * property reads and writes its own backing field with no checks, so any int or string, including
 * null, is stored as given.
 */
using System;

namespace DradeZo.Model.GuestBook
{
    public class GuestCategoryInfo : Nullable
    {
        #region private memebers...................
        int _categoryId;
		string _categoryName;
		string _categoryIntro;
		int _orderId;
		int _topicAccess;
		int _replyAccess;
		bool _needAuditing;		
        #endregion

        #region constructor...................
        /// <summary> 
        /// 构造函数。 
        /// </summary> 
        public GuestCategoryInfo(bool value)
        {
        	   // This is the only constructor, so callers must always pass the null flag; there is
        	   // no parameterless way to create an instance. The flag is stored in the inherited
        	   // IsNull.
        	   IsNull = value;
        }		
        #endregion
        
        public int CategoryId
		{
			get
			{
				return _categoryId;
			}
			set
			{
				_categoryId = value;
			}
		}
		public string CategoryName
		{
			get
			{
				return _categoryName;
			}
			set
			{
				_categoryName = value;
			}
		}
		public string CategoryIntro
		{
			get
			{
				return _categoryIntro;
			}
			set
			{
				_categoryIntro = value;
			}
		}
		public int OrderId
		{
			get
			{
				return _orderId;
			}
			set
			{
				_orderId = value;
			}
		}
		public int TopicAccess
		{
			get
			{
				return _topicAccess;
			}
			set
			{
				_topicAccess = value;
			}
		}
		public int ReplyAccess
		{
			get
			{
				return _replyAccess;
			}
			set
			{
				_replyAccess = value;
			}
		}
		public bool NeedAuditing
		{
			get
			{
				return _needAuditing;
			}
			set
			{
				_needAuditing = value;
			}
		}
    }
}
