namespace Resources {
    /// <summary>
    ///   一个强类型的资源类，用于查找本地化的字符串等。
    /// </summary>
    // 此类是由 StronglyTypedResourceBuilder
    // 类通过类似于 ResGen 或 Visual Studio 的工具自动生成的。
    // 若要添加或移除成员，请编辑 .ResX 文件，然后重新运行 ResGen
    // (以 /str 作为命令选项)，或重新生成 VS 项目。
    internal partial class DynamicPageResources {
        
        /// <summary>
        ///   查找类似 注册时间： {0} 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentExcerpt_llExRegisterTime {
            get {
                return ResourceManager.GetString("Comment_CommentExcerpt_llExRegisterTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 本站已发表评论 {0} 条 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentExcerpt_llExReleasedNum {
            get {
                return ResourceManager.GetString("Comment_CommentExcerpt_llExReleasedNum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 您正在对【{0}】发表评论，共 {1} 条评论 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentExcerpt_llExTitle {
            get {
                return ResourceManager.GetString("Comment_CommentExcerpt_llExTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 所属分类：{0} 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentExcerpt_llPosition {
            get {
                return ResourceManager.GetString("Comment_CommentExcerpt_llPosition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 您可以 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentExcerpt_llScore {
            get {
                return ResourceManager.GetString("Comment_CommentExcerpt_llScore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 尊敬的 {0}，您好！ 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentExcerpt_llUserName {
            get {
                return ResourceManager.GetString("Comment_CommentExcerpt_llUserName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 [1级]鉴定员 [升级说明] 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentExcerpt_RadlPositionItem1 {
            get {
                return ResourceManager.GetString("Comment_CommentExcerpt_RadlPositionItem1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 [2级]评论员 [升级说明] 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentExcerpt_RadlPositionItem2 {
            get {
                return ResourceManager.GetString("Comment_CommentExcerpt_RadlPositionItem2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 [3级]评论家 [升级说明] 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentExcerpt_RadlPositionItem3 {
            get {
                return ResourceManager.GetString("Comment_CommentExcerpt_RadlPositionItem3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 · 我要发表 · 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentExcerpt_SendMessage {
            get {
                return ResourceManager.GetString("Comment_CommentExcerpt_SendMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 添加评论成功！ 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentExcerpt_SuccessAddComment {
            get {
                return ResourceManager.GetString("Comment_CommentExcerpt_SuccessAddComment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 评论必须在1-6位之间！ 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentExcerpt_ValrCommentRestore {
            get {
                return ResourceManager.GetString("Comment_CommentExcerpt_ValrCommentRestore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 评论标题必须在1-30位之间！ 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentExcerpt_ValrCommentTitle {
            get {
                return ResourceManager.GetString("Comment_CommentExcerpt_ValrCommentTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 邮箱必须在1-50位之间！ 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentExcerpt_ValrEmail {
            get {
                return ResourceManager.GetString("Comment_CommentExcerpt_ValrEmail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 用户名必须在1-25位之间！ 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentExcerpt_ValrUserName {
            get {
                return ResourceManager.GetString("Comment_CommentExcerpt_ValrUserName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 对不起，您要访问的评论不存在 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_AlarmNotExistComment {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_AlarmNotExistComment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 重 置 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_BtnResetEx {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_BtnResetEx", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 您目前申请的是正方观点： 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_ELblpkasq {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_ELblpkasq", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 您目前申请的是反方观点： 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_ELblpkbsq {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_ELblpkbsq", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 您目前申请的是中立观点： 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_ELblpkcsq {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_ELblpkcsq", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 &lt; 首页 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_FirstPageText {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_FirstPageText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 {0}/PkMeasurement/NeutralL.gif 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_ImgPKNeutral {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_ImgPKNeutral", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 {0}/PkMeasurement/NeutralH.gif 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_ImgPKNeutralUrl {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_ImgPKNeutralUrl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 {0}/PkMeasurement/OppositionL.gif 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_ImgPKOpposition {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_ImgPKOpposition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 {0}/PkMeasurement/OppositionH.gif 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_ImgPKOppositionUrl {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_ImgPKOppositionUrl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 {0}/PkMeasurement/SupportL.gif 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_ImgPKSupport {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_ImgPKSupport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 {0}/PkMeasurement/SupportH.gif 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_ImgPKSupportUrl {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_ImgPKSupportUrl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 对不起，访问的地址不存在！ 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_InvalidPageIndexErrorString {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_InvalidPageIndexErrorString", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 末页 &gt; 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_LastPageText {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_LastPageText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 评论观点请在1-300字之间 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_llCommentRestore {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_llCommentRestore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 【目前PK结果】： 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_llCurrently {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_llCurrently", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 【PK主题】：{0} 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_llExTitle {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_llExTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 &lt;li&gt;欢迎参加PK，你会在这里显示你的观点和别人的评论支持！&lt;/li&gt; 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_llHead {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_llHead", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 &lt;span id=&quot;centerPk&quot; style=&quot;color:#FF0000&quot;&gt;中立POINT：&lt;/span&gt;{0}&lt;font color=&quot;gray&quot;&gt;({1} PK值)&lt;/font&gt; &lt;script type=&quot;text/javascript&quot;&gt;var allPk=parseInt(document.getElementById(&apos;objCenterPk&apos;).value); var hidepk=allPk/2;var iocn=parseInt({1}); document.getElementById(&apos;neutralpk&apos;).style.width=(({1}+hidepk)*100/allPk)+&apos;%&apos;;&lt;/script&gt; 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_llNeutral {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_llNeutral", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 &lt;span id=&quot;oppPk&quot; style=&quot;color:#FF0000&quot;&gt;反方POINT：&lt;/span&gt;{0}&lt;font color=&quot;gray&quot;&gt;({1} PK值)&lt;/font&gt; &lt;script type=&quot;text/javascript&quot;&gt;var allPk=parseInt(document.getElementById(&apos;objCenterPk&apos;).value); document.getElementById(&apos;oppositionpk&apos;).style.width=(({1})*100/allPk)+&apos;%&apos;;&lt;/script&gt; 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_llOpposition {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_llOpposition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 发起人：{0} &lt;br&gt;浏览量：{1} &lt;br&gt;开始时间：{2} &lt;br&gt;结束时间：{3} 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_llPKFrom {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_llPKFrom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 &lt;img class=&quot;position&quot; alt=&quot;CurrentPosition&quot; &lt;img class=&quot;position&quot; alt=&quot;CurrentPosition&quot; 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_llPKPosition {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_llPKPosition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 声明：{0} 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_llPKStatement {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_llPKStatement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 {0} &lt;br&gt;{1} 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_llPKTime {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_llPKTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 验证码：&lt;img src=&quot;{0}&quot; alt=&quot;验证码&quot;&gt;&lt;input id=&quot;vcode&quot; type=&quot;text&quot; maxlength=&quot;4&quot; style=&quot;width:60px;height:20px&quot; name=&quot;vcode&quot; onmouseover=&quot;this.focus()&quot;/&gt; &lt;small&gt;&lt;font color=&quot;red&quot;&gt;*&lt;/font&gt; 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_llPKValidCode {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_llPKValidCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 评论 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_llPKView {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_llPKView", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 来自 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_llQuote {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_llQuote", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 &lt;strong&gt;PK内容：&lt;/strong&gt; 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_llSpeech {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_llSpeech", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 &lt;span id=&quot;rightPk&quot; style=&quot;color:#FF0000&quot;&gt;正方POINT：&lt;/span&gt;{0}&lt;font color=&quot;gray&quot;&gt;({1} PK值)&lt;/font&gt; &lt;script type=&quot;text/javascript&quot;&gt;var allPk=parseInt(document.getElementById(&apos;objCenterPk&apos;).value); document.getElementById(&apos;supportpk&apos;).style.width=(({1})*100/allPk)+&apos;%&apos;;&lt;/script&gt; 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_llSupport {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_llSupport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 【PK主题】：{0} 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_llTheme {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_llTheme", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 {0} / {1} 页 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_NavigationToolTipTextFormatString {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_NavigationToolTipTextFormatString", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 下一页 &gt; 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_NextPageText {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_NextPageText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 对不起，不存在此页码的资源！ 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_PageIndexOutOfRangeErrorString {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_PageIndexOutOfRangeErrorString", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 新增PK主题 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_PKLabel2 {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_PKLabel2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 好 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_PKOkButton {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_PKOkButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 PK主题 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_PKTitle {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_PKTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 &lt; 上一页 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_PrevPageText {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_PrevPageText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 我赞同正方观点,支持正方。 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_RadlPositionItem1 {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_RadlPositionItem1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 我反对正方观点,支持反方。 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_RadlPositionItem2 {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_RadlPositionItem2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 我中立，支持中立观点。 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_RadlPositionItem3 {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_RadlPositionItem3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 发表评论 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_SubmitButtonText {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_SubmitButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 新增PK主题成功，请等待管理员审核! 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_SuccessAddControvert {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_SuccessAddControvert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 谢谢发言! 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_ThanksForControvert {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_ThanksForControvert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 验证码错误 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_ValidCodeError {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_ValidCodeError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 管理员 的本地化字符串。
        /// </summary>
        internal static string Common_Administrator {
            get {
                return ResourceManager.GetString("Common_Administrator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 匿名者 的本地化字符串。
        /// </summary>
        internal static string Common_Anonymity {
            get {
                return ResourceManager.GetString("Common_Anonymity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 未验证会员 的本地化字符串。
        /// </summary>
        internal static string Common_AuditingLeaguer {
            get {
                return ResourceManager.GetString("Common_AuditingLeaguer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 中国 的本地化字符串。
        /// </summary>
        internal static string Common_China {
            get {
                return ResourceManager.GetString("Common_China", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 关闭 的本地化字符串。
        /// </summary>
        internal static string Common_Close {
            get {
                return ResourceManager.GetString("Common_Close", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 普通会员 的本地化字符串。
        /// </summary>
        internal static string Common_CommonLeaguer {
            get {
                return ResourceManager.GetString("Common_CommonLeaguer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 创建者 的本地化字符串。
        /// </summary>
        internal static string Common_Creator {
            get {
                return ResourceManager.GetString("Common_Creator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 邮件 的本地化字符串。
        /// </summary>
        internal static string Common_Email {
            get {
                return ResourceManager.GetString("Common_Email", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 游客 的本地化字符串。
        /// </summary>
        internal static string Common_Guest {
            get {
                return ResourceManager.GetString("Common_Guest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 返 回 的本地化字符串。
        /// </summary>
        internal static string Common_GuestWrite_BtnCancel {
            get {
                return ResourceManager.GetString("Common_GuestWrite_BtnCancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 错误的留言信息参数 的本地化字符串。
        /// </summary>
        internal static string Common_GuestWrite_CheckModel {
            get {
                return ResourceManager.GetString("Common_GuestWrite_CheckModel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 提 交 的本地化字符串。
        /// </summary>
        internal static string Common_GuestWrite_EBtnSubmit {
            get {
                return ResourceManager.GetString("Common_GuestWrite_EBtnSubmit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 网络繁忙，留言发表失败！ 的本地化字符串。
        /// </summary>
        internal static string Common_GuestWrite_FailMesage {
            get {
                return ResourceManager.GetString("Common_GuestWrite_FailMesage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 &lt;br /&gt; 的本地化字符串。
        /// </summary>
        internal static string Common_GuestWrite_Localize1 {
            get {
                return ResourceManager.GetString("Common_GuestWrite_Localize1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 对不起，文章发表失败请重新发表文章！！！ details：参数文章不存在，请按要求传入参数文章 的本地化字符串。
        /// </summary>
        internal static string Common_GuestWrite_NoCote {
            get {
                return ResourceManager.GetString("Common_GuestWrite_NoCote", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 节点不允许发表内容 的本地化字符串。
        /// </summary>
        internal static string Common_GuestWrite_NodeCanNotAddContent {
            get {
                return ResourceManager.GetString("Common_GuestWrite_NodeCanNotAddContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 对不起，文章发表失败请重新发表文章！！！ details：参数文章编号不存在，请按要求传入参数文章编号 的本地化字符串。
        /// </summary>
        internal static string Common_GuestWrite_NoID {
            get {
                return ResourceManager.GetString("Common_GuestWrite_NoID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 论坛未开放权限，无法发表文章 的本地化字符串。
        /// </summary>
        internal static string Common_GuestWrite_NoNoteID {
            get {
                return ResourceManager.GetString("Common_GuestWrite_NoNoteID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 对不起，文章发表失败请重新发表文章！！！ details：参数会员不存在 的本地化字符串。
        /// </summary>
        internal static string Common_GuestWrite_NoUser {
            get {
                return ResourceManager.GetString("Common_GuestWrite_NoUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 页 的本地化字符串。
        /// </summary>
        internal static string Common_GuestWrite_Page {
            get {
                return ResourceManager.GetString("Common_GuestWrite_Page", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 留言发表成功 的本地化字符串。
        /// </summary>
        internal static string Common_GuestWrite_SuccessAddCommentWitePass {
            get {
                return ResourceManager.GetString("Common_GuestWrite_SuccessAddCommentWitePass", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 留言发表成功 的本地化字符串。
        /// </summary>
        internal static string Common_GuestWrite_SuccessSent {
            get {
                return ResourceManager.GetString("Common_GuestWrite_SuccessSent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 验证码不正确 的本地化字符串。
        /// </summary>
        internal static string Common_GuestWrite_ValidateCode_ErrMsg {
            get {
                return ResourceManager.GetString("Common_GuestWrite_ValidateCode_ErrMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似  发送短信 的本地化字符串。
        /// </summary>
        internal static string Common_SentSMS {
            get {
                return ResourceManager.GetString("Common_SentSMS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 {R=NoSetTemplate.Description} 的本地化字符串。
        /// </summary>
        internal static string Common_ShowAuthorList_NoSetTemplate {
            get {
                return ResourceManager.GetString("Common_ShowAuthorList_NoSetTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 对不起，访问的作者不存在！ 的本地化字符串。
        /// </summary>
        internal static string Common_ShowAuthor_NoExistAuthor {
            get {
                return ResourceManager.GetString("Common_ShowAuthor_NoExistAuthor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 {R=NoSetTemplate.Description} 的本地化字符串。
        /// </summary>
        internal static string Common_ShowAuthor_NoSetTemplate {
            get {
                return ResourceManager.GetString("Common_ShowAuthor_NoSetTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 {R=NoSetTemplate.Description} 的本地化字符串。
        /// </summary>
        internal static string Common_ShowCopyFromList_NoSetTemplate {
            get {
                return ResourceManager.GetString("Common_ShowCopyFromList_NoSetTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 {R=NoSetTemplate.Description} 的本地化字符串。
        /// </summary>
        internal static string Common_ShowCopyFrom_NoSetTemplate {
            get {
                return ResourceManager.GetString("Common_ShowCopyFrom_NoSetTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 对不起，访问的来源不存在！ 的本地化字符串。
        /// </summary>
        internal static string Common_ShowCopyFrom_NotExist {
            get {
                return ResourceManager.GetString("Common_ShowCopyFrom_NotExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 错误邮箱： 的本地化字符串。
        /// </summary>
        internal static string Common_ShowDownloadError_BoundField2 {
            get {
                return ResourceManager.GetString("Common_ShowDownloadError_BoundField2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 关闭 的本地化字符串。
        /// </summary>
        internal static string Common_ShowDownloadError_EBtnCancle {
            get {
                return ResourceManager.GetString("Common_ShowDownloadError_EBtnCancle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 发 送 的本地化字符串。
        /// </summary>
        internal static string Common_ShowDownloadError_EBtnSubmit {
            get {
                return ResourceManager.GetString("Common_ShowDownloadError_EBtnSubmit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 文字内容 的本地化字符串。
        /// </summary>
        internal static string Common_ShowDownloadError_EgvDownloadError_ItemName {
            get {
                return ResourceManager.GetString("Common_ShowDownloadError_EgvDownloadError_ItemName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 内容错误位置 的本地化字符串。
        /// </summary>
        internal static string Common_ShowDownloadError_EgvDownloadError_ItemUnit {
            get {
                return ResourceManager.GetString("Common_ShowDownloadError_EgvDownloadError_ItemUnit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请填写错误信息！ 的本地化字符串。
        /// </summary>
        internal static string Common_ShowDownloadError_ErrorNoMessage {
            get {
                return ResourceManager.GetString("Common_ShowDownloadError_ErrorNoMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 错误的参数 的本地化字符串。
        /// </summary>
        internal static string Common_ShowDownloadError_ErrorParameter {
            get {
                return ResourceManager.GetString("Common_ShowDownloadError_ErrorParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 错误的参数 的本地化字符串。
        /// </summary>
        internal static string Common_ShowDownloadError_FailSent {
            get {
                return ResourceManager.GetString("Common_ShowDownloadError_FailSent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 &lt;br /&gt; 的本地化字符串。
        /// </summary>
        internal static string Common_ShowDownloadError_Localize1 {
            get {
                return ResourceManager.GetString("Common_ShowDownloadError_Localize1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 页 的本地化字符串。
        /// </summary>
        internal static string Common_ShowDownloadError_Page {
            get {
                return ResourceManager.GetString("Common_ShowDownloadError_Page", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 发送成功 的本地化字符串。
        /// </summary>
        internal static string Common_ShowDownloadError_SuccessSent {
            get {
                return ResourceManager.GetString("Common_ShowDownloadError_SuccessSent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 对不起，您要下载的文件含有非法字符，请联系网站管理员解决 的本地化字符串。
        /// </summary>
        internal static string Common_ShowDownloadUrl_ErrorFileFormats {
            get {
                return ResourceManager.GetString("Common_ShowDownloadUrl_ErrorFileFormats", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 对不起，访问的文件不存在！ 的本地化字符串。
        /// </summary>
        internal static string Common_ShowDownloadUrl_NoExistResource {
            get {
                return ResourceManager.GetString("Common_ShowDownloadUrl_NoExistResource", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 对不起，没有符合的下载地址！ 的本地化字符串。
        /// </summary>
        internal static string Common_ShowDownloadUrl_NotCriterion {
            get {
                return ResourceManager.GetString("Common_ShowDownloadUrl_NotCriterion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 对不起，没有合适的解压软件，请更换下载地址！ 的本地化字符串。
        /// </summary>
        internal static string Common_ShowDownloadUrl_NotExistPlayers {
            get {
                return ResourceManager.GetString("Common_ShowDownloadUrl_NotExistPlayers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 系统检测到您使用了错误的下载参数，您的本次操作已被记录，严禁使用错误的参数试探下载功能,否则后果自负！ 的本地化字符串。
        /// </summary>
        internal static string Common_ShowDownloadUrl_WrongDownParameter {
            get {
                return ResourceManager.GetString("Common_ShowDownloadUrl_WrongDownParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 缺少 moodId 参数 的本地化字符串。
        /// </summary>
        internal static string Content_Mood_RequireMoodId {
            get {
                return ResourceManager.GetString("Content_Mood_RequireMoodId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 单行内容 的本地化字符串。
        /// </summary>
        internal static string Controls_AttachFieldControl_ListItem1 {
            get {
                return ResourceManager.GetString("Controls_AttachFieldControl_ListItem1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 多行内容 的本地化字符串。
        /// </summary>
        internal static string Controls_AttachFieldControl_ListItem2 {
            get {
                return ResourceManager.GetString("Controls_AttachFieldControl_ListItem2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 单选列表 的本地化字符串。
        /// </summary>
        internal static string Controls_AttachFieldControl_ListItem3 {
            get {
                return ResourceManager.GetString("Controls_AttachFieldControl_ListItem3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 多选列表 的本地化字符串。
        /// </summary>
        internal static string Controls_AttachFieldControl_ListItem4 {
            get {
                return ResourceManager.GetString("Controls_AttachFieldControl_ListItem4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 图片 的本地化字符串。
        /// </summary>
        internal static string Controls_AttachFieldControl_ListItem5 {
            get {
                return ResourceManager.GetString("Controls_AttachFieldControl_ListItem5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 文件 的本地化字符串。
        /// </summary>
        internal static string Controls_AttachFieldControl_ListItem6 {
            get {
                return ResourceManager.GetString("Controls_AttachFieldControl_ListItem6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 字段的内容类型： 的本地化字符串。
        /// </summary>
        internal static string Controls_AttachFieldControl_Literal1 {
            get {
                return ResourceManager.GetString("Controls_AttachFieldControl_Literal1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 选项: 的本地化字符串。
        /// </summary>
        internal static string Controls_AttachFieldControl_Literal2 {
            get {
                return ResourceManager.GetString("Controls_AttachFieldControl_Literal2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 一行一个选项，都为空时则无选项，格式为： 的本地化字符串。
        /// </summary>
        internal static string Controls_AttachFieldControl_Literal3 {
            get {
                return ResourceManager.GetString("Controls_AttachFieldControl_Literal3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 删除全部 的本地化字符串。
        /// </summary>
        internal static string Controls_AuthorListControl_DelectAll {
            get {
                return ResourceManager.GetString("Controls_AuthorListControl_DelectAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 @outSql@ 的本地化字符串。
        /// </summary>
        internal static string Controls_AuthorListControl_DelectFinal {
            get {
                return ResourceManager.GetString("Controls_AuthorListControl_DelectFinal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 &lt;B&gt;&lt;font color=#C42500&gt;添加作者: &lt;/font&gt;&lt;/B&gt; 的本地化字符串。
        /// </summary>
        internal static string Controls_AuthorListControl_inputSelect {
            get {
                return ResourceManager.GetString("Controls_AuthorListControl_inputSelect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 &lt;script language=&quot;javascript &quot;type=&quot;text/javascript&quot;&gt;alert(&apos;@outSql&apos;)&lt;/script&gt; 的本地化字符串。
        /// </summary>
        internal static string Controls_AuthorListControl_JSAlert {
            get {
                return ResourceManager.GetString("Controls_AuthorListControl_JSAlert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 &lt;script language=&quot;javascript &quot;type=&quot;text/javascript&quot;&gt;loadFoot();&lt;/script&gt; 的本地化字符串。
        /// </summary>
        internal static string Controls_AuthorListControl_JSLoad {
            get {
                return ResourceManager.GetString("Controls_AuthorListControl_JSLoad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 , 的本地化字符串。
        /// </summary>
        internal static string Controls_AuthorListControl_Localize1 {
            get {
                return ResourceManager.GetString("Controls_AuthorListControl_Localize1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 , 的本地化字符串。
        /// </summary>
        internal static string Controls_AuthorListControl_Localize2 {
            get {
                return ResourceManager.GetString("Controls_AuthorListControl_Localize2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 姓名： 的本地化字符串。
        /// </summary>
        internal static string Controls_AuthorListControl_Localize3 {
            get {
                return ResourceManager.GetString("Controls_AuthorListControl_Localize3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 身份： 的本地化字符串。
        /// </summary>
        internal static string Controls_AuthorListControl_Localize4 {
            get {
                return ResourceManager.GetString("Controls_AuthorListControl_Localize4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 性别： 的本地化字符串。
        /// </summary>
        internal static string Controls_AuthorListControl_Localize5 {
            get {
                return ResourceManager.GetString("Controls_AuthorListControl_Localize5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 国籍： 的本地化字符串。
        /// </summary>
        internal static string Controls_AuthorListControl_Localize6 {
            get {
                return ResourceManager.GetString("Controls_AuthorListControl_Localize6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 邮件： 的本地化字符串。
        /// </summary>
        internal static string Controls_AuthorListControl_Localize7 {
            get {
                return ResourceManager.GetString("Controls_AuthorListControl_Localize7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 男 的本地化字符串。
        /// </summary>
        internal static string Controls_AuthorListControl_Man {
            get {
                return ResourceManager.GetString("Controls_AuthorListControl_Man", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 女 的本地化字符串。
        /// </summary>
        internal static string Controls_AuthorListControl_WoMan {
            get {
                return ResourceManager.GetString("Controls_AuthorListControl_WoMan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 浏览次数 的本地化字符串。
        /// </summary>
        internal static string Controls_ChargeTypeSetting_Literal1 {
            get {
                return ResourceManager.GetString("Controls_ChargeTypeSetting_Literal1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 使用时间 的本地化字符串。
        /// </summary>
        internal static string Controls_ChargeTypeSetting_Literal2 {
            get {
                return ResourceManager.GetString("Controls_ChargeTypeSetting_Literal2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 免费 的本地化字符串。
        /// </summary>
        internal static string Controls_ChargeTypeSetting_RadChargeType0 {
            get {
                return ResourceManager.GetString("Controls_ChargeTypeSetting_RadChargeType0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 付费 的本地化字符串。
        /// </summary>
        internal static string Controls_ChargeTypeSetting_RadChargeType1 {
            get {
                return ResourceManager.GetString("Controls_ChargeTypeSetting_RadChargeType1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 积分兑换 的本地化字符串。
        /// </summary>
        internal static string Controls_ChargeTypeSetting_RadChargeType2 {
            get {
                return ResourceManager.GetString("Controls_ChargeTypeSetting_RadChargeType2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 包月制 的本地化字符串。
        /// </summary>
        internal static string Controls_ChargeTypeSetting_RadChargeType3 {
            get {
                return ResourceManager.GetString("Controls_ChargeTypeSetting_RadChargeType3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 包年制 的本地化字符串。
        /// </summary>
        internal static string Controls_ChargeTypeSetting_RadChargeType4 {
            get {
                return ResourceManager.GetString("Controls_ChargeTypeSetting_RadChargeType4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 时段免费 的本地化字符串。
        /// </summary>
        internal static string Controls_ChargeTypeSetting_RadChargeType5 {
            get {
                return ResourceManager.GetString("Controls_ChargeTypeSetting_RadChargeType5", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 管理员回复 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_AdminReply {
            get {
                return ResourceManager.GetString("Controls_CommentManage_AdminReply", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 通过 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_Agree {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Agree", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 审 核 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_Audite {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Audite", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 评论时间：{0} 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_CommTime {
            get {
                return ResourceManager.GetString("Controls_CommentManage_CommTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 删 除 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_Delete {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Delete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 确定删除：{0} 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_DoDel {
            get {
                return ResourceManager.GetString("Controls_CommentManage_DoDel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请选择你要删除的评论！！！ 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_ErrorDelMessage {
            get {
                return ResourceManager.GetString("Controls_CommentManage_ErrorDelMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 摘要： 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_Excerpt {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Excerpt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 设置用户评论状态失败！ 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_FailToSetStatusComment {
            get {
                return ResourceManager.GetString("Controls_CommentManage_FailToSetStatusComment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 {0} 楼 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_FloorNum {
            get {
                return ResourceManager.GetString("Controls_CommentManage_FloorNum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 回复&lt;font color=&quot;#C42400&quot;&gt;{0}&lt;/font&gt;  的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_JS1 {
            get {
                return ResourceManager.GetString("Controls_CommentManage_JS1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 评论 &lt;font class=&quot;comment-positon&quot;&gt;{0}&lt;/font&gt; 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_JS2 {
            get {
                return ResourceManager.GetString("Controls_CommentManage_JS2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 , 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_Literal1 {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 [回复..1楼 于 2008-07-26 17:50:31 发表] 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_Literal10 {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal10", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 [回复..1楼  &lt;strong&gt;&lt;/strong&gt; 于 2008-07-26 17:50:31 发表] 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_Literal10Encode {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal10Encode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 [回复..1楼 于 2008-07-26 17:50:31 发表 管理员回复] 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_Literal11 {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal11", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 [回复..1楼  &lt;strong&gt;&lt;/strong&gt; 于 2008-07-26 17:50:31 发表 管理员回复] 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_Literal11Encode {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal11Encode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 [管理员内部操作 admin1次操作 2008-07-28 14:2501 发表管理员回复] 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_Literal12 {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal12", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 [管理员内部操作 admin1次操作 &lt;strong&gt;admin&lt;/strong&gt;于&lt;strong&gt;2008-07-28 14:25:01&lt;/strong&gt; 发表管理员回复] 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_Literal12Encode {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal12Encode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 [管理员内部操作 2008-07-28 14:2501 于 通过 [admin1]] 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_Literal13 {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal13", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 [管理员内部操作 &lt;strong&gt;2008-07-28 14:2501&lt;/strong&gt;于 通过 [admin1]] 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_Literal13Encode {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal13Encode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 删除 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_Literal14 {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal14", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 关闭回复 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_Literal14Encode {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal14Encode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 允许回复 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_Literal15 {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal15", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 &lt;br /&gt; 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_Literal2 {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 第一楼 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_Literal3 {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 查看隐藏内容 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_Literal4 {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 , 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_Literal5 {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 / 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_Literal6 {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 回复 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_Literal7 {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 [回复.. &lt;a href=&quot;javascript:void(0)&quot; class=&quot;comment-louAnchor&quot; title=&quot;点击查看该评论&quot;&gt;1&lt;/a&gt;楼 &lt;a href=&quot;javascript:void(0)&quot; class=&quot;comment-authorName&quot; title=&quot;{0}&quot;&gt;&lt;/a&gt; 于 &lt;a href=&quot;javascript:void(0)&quot; title=&quot;{1}&quot;&gt;2008-07-26 17:50:31&lt;/a&gt; 发表] 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_Literal8 {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 [回复.. &lt;a href=&quot;javascript:void(0)&quot; class=&quot;comment-louAnchor&quot; title=&quot;点击查看该评论&quot;&gt;1&lt;/a&gt;楼 &lt;a href=&quot;javascript:void(0)&quot; class=&quot;comment-authorName&quot; title=&quot;{0}&quot;&gt; &lt;strong&gt;&lt;/strong&gt; &lt;/a&gt; 于 &lt;a href=&quot;javascript:void(0)&quot; title=&quot;{1}&quot;&gt;&lt;strong&gt;2008-07-26 17:50:31&lt;/strong&gt; &lt;/a&gt;发表] 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_Literal8Encode {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal8Encode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 [回复..1楼 admin admin1次操作 2008-07-28 14:25:01发表管理员回复 于2008-07-28 14:28:18感谢支持] 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_Literal9 {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 [回复.. &lt;a href=&quot;javascript:void(0)&quot; class=&quot;comment-louAnchor&quot; title=&quot;点击查看该评论&quot;&gt;1&lt;/a&gt;楼 admin admin1次操作 &lt;strong&gt;2008-07-28 14:25:01&lt;/strong&gt;发表管理员回复 于&lt;strong&gt;2008-07-28 14:28:18&lt;/strong&gt;感谢支持] 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_Literal9Encode {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal9Encode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 邮件： 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_Mail {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Mail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 对不起，没有任何的评论！ 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_Message {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 3.4.3 回复&lt;font color=&quot;#C42400&quot;&gt;&lt;/font&gt; 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_NoComment {
            get {
                return ResourceManager.GetString("Controls_CommentManage_NoComment", resourceCulture);
            }
        }
    }
}
