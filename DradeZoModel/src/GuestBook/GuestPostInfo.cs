using System;
namespace DradeZo.Model.GuestBook
{
	/// <summary>
	/// GuestPost:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class GuestPostInfo:Nullable
	{
        /// <summary>
        /// Runs once per application domain, before the first instance is created or any static
        /// member is used, so DradeZoSecurity.Startup() has always been called before any post
        /// object exists.
        /// </summary>
        static GuestPostInfo()
        {
            DradeZoSecurity.Startup();
        }
        /// <summary>
        /// This is the only constructor, so every caller must say whether the instance stands for
        /// an empty record; IsNull comes from the Nullable base.
        /// </summary>
        public GuestPostInfo(bool value)
        {
            IsNull = value;
        }
		#region Model
		private int _postid;
		private int _categoryid;
		private int _rootid;
		/// <summary>
		/// A new post starts with no replies counted.
		/// </summary>
		private int _childnum=0;
		/// <summary>
		/// String fields stay null until assigned; no setter in this class trims, checks length or
		/// rejects null.
		/// </summary>
		private string _title;
		private string _body;
        private int _guestid;
		private string _guestname;
		/// <summary>
		/// Both times stay DateTime.MinValue until set, since DateTime is a value type; nothing
		/// here checks that LastReplyTime is not earlier than PostTime.
		/// </summary>
		private DateTime _posttime;
		private DateTime _lastreplytime;
		private string _lastreplyname;
		private string _lastreplyintro;
		private string _lastip;
        /// <summary>
        /// A new post starts unreviewed, not pinned, not featured and not hidden; callers must set
        /// these flags explicitly to change that.
        /// </summary>
        private bool _ispassed=false;
		private bool _istop=false;
		private bool _iselite=false;
        private bool _ishidden = false;
        /// <summary>
        /// Sex stays 0 when not given.
        /// </summary>
        private int _guestsex=0;
        private string _guestemail;
        private string _guestphone;
        private string _guesthomepage;
		private string _guestqq;
		private string _guestmsn;
		private string _emote;
		private string _adminname;
		private string _adminmsg;
		/// <summary>
		/// 编号
		/// </summary>
		public int PostId
		{
			set{ _postid=value;}
			get{return _postid;}
		}
		/// <summary>
		/// 版块ID
		/// </summary>
		public int CategoryId
		{
			set{ _categoryid=value;}
			get{return _categoryid;}
		}
		/// <summary>
		/// 根ID
		/// </summary>
		public int RootId
		{
			set{ _rootid=value;}
			get{return _rootid;}
		}
		/// <summary>
		/// 回复数
		/// </summary>
		public int ChildNum
		{
			set{ _childnum=value;}
			get{return _childnum;}
		}
        /// <summary>
        /// 留言人ID
        /// </summary>
        public int GuestId
        {
            set { _guestid = value; }
            get { return _guestid; }
        }
		/// <summary>
		/// 留言人
		/// </summary>
		public string GuestName
		{
			set{ _guestname=value;}
			get{return _guestname;}
		}
		/// <summary>
		/// 标题
		/// </summary>
		public string Title
		{
			set{ _title=value;}
			get{return _title;}
		}
		/// <summary>
		/// 内容
		/// </summary>
		public string Body
		{
			set{ _body=value;}
			get{return _body;}
		}
		/// <summary>
		/// 发表时间
		/// </summary>
		public DateTime PostTime
		{
			set{ _posttime=value;}
			get{return _posttime;}
		}
		/// <summary>
		/// 最后回复时间
		/// </summary>
		public DateTime LastReplyTime
		{
			set{ _lastreplytime=value;}
			get{return _lastreplytime;}
		}
		/// <summary>
		/// 最后回复人
		/// </summary>
		public string LastReplyName
		{
			set{ _lastreplyname=value;}
			get{return _lastreplyname;}
		}
		/// <summary>
		/// 最后回复预览
		/// </summary>
		public string LastReplyIntro
		{
			set{ _lastreplyintro=value;}
			get{return _lastreplyintro;}
		}
		/// <summary>
		/// 回复留言人IP
		/// </summary>
		public string LastIP
		{
			set{ _lastip=value;}
			get{return _lastip;}
		}
		/// <summary>
		/// 审核状态
		/// </summary>
		public bool IsPassed
		{
			set{ _ispassed=value;}
			get{return _ispassed;}
		}
		/// <summary>
		/// 置顶
		/// </summary>
		public bool IsTop
		{
			set{ _istop=value;}
			get{return _istop;}
		}
		/// <summary>
		/// 精华
		/// </summary>
		public bool IsElite
		{
			set{ _iselite=value;}
			get{return _iselite;}
		}
        /// <summary>
        /// 隐藏
        /// </summary>
        public bool IsHidden
        {
            set { _ishidden = value; }
            get { return _ishidden; }
        }
        /// <summary>
        /// 性别
        /// </summary>
        public int GuestSex
        {
            set { _guestsex = value; }
            get { return _guestsex; }
        }
        /// <summary>
        /// 邮箱
        /// </summary>
        public string GuestEmail
        {
            set { _guestemail = value; }
            get { return _guestemail; }
        }
        /// <summary>
        /// 电话
        /// </summary>
        public string GuestPhone
        {
            set { _guestphone = value; }
            get { return _guestphone; }
        }
        /// <summary>
        /// 个人主页
        /// </summary>
        public string GuestHomepage
        {
            set { _guesthomepage = value; }
            get { return _guesthomepage; }
        }
        /// <summary>
        /// QQ
        /// </summary>
        public string GuestQQ
        {
            set { _guestqq = value; }
            get { return _guestqq; }
        }
        /// <summary>
        /// MSN
        /// </summary>
        public string GuestMsn
        {
            set { _guestmsn = value; }
            get { return _guestmsn; }
        }
        /// <summary>
        /// 表情符
        /// </summary>
        public string Emote
        {
            set { _emote = value; }
            get { return _emote; }
        }
		/// <summary>
		/// 管理员
		/// </summary>
		public string AdminName
		{
			set{ _adminname=value;}
			get{return _adminname;}
		}
		/// <summary>
		/// 回复内容
		/// </summary>
		public string AdminMsg
		{
			set{ _adminmsg=value;}
			get{return _adminmsg;}
		}
		#endregion Model
	}
}
