/*
 * Edits a user group's purview settings through form controls: checkboxes, text boxes and radio
 * buttons. The PurviewInfo setter copies each field of a UserPurviewInfo into its control, and the
 * getter builds a new UserPurviewInfo from the controls' current state. A host page sets it to
 * display the settings and reads it to save them. Each typed property reads or writes its control
 * directly, so after a postback it returns the posted value. On the first request only, Page_Load
 * shows or hides whole setting rows based on site modules, the GroupId query value and the
 * point/money option, and fills in the upload label text.
 */
using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Controls
{
	public class UserIndividuation : BaseUserControl
	{
		#region 控件定义

		/// <summary>
		/// The Pnl* table rows group related settings so that Page_Load can hide an entire section
		/// at once.
		/// </summary>
		protected HtmlTableRow PnlComment;
		protected CheckBox ChkEnableComment;
		protected CheckBox ChkCommentNeedCheck;
		protected CheckBox ChkIsAllSupervisionComment;
		protected HtmlTableRow PnlUpload;
		protected CheckBox ChkEnableUpload;
		protected TextBox TxtFileUploadSize;
		protected RangeValidator VallgFileUploadSize;
		protected HtmlTableRow PnlHeadUpload;
		protected CheckBox ChkHeadEnableUpload;
		protected TextBox TxtUploadCondition;
		protected Label LblPointName;
		protected RangeValidator ValHeadEnableUpload;
		protected HtmlTableRow PnlShop;
		protected TextBox TxtDiscount;
		protected RangeValidator ValTxtDiscount;
		protected TextBox TxtOverdraft;
		protected RangeValidator ValTxtOverdraft;
		protected HtmlTableRow PnlCharge;
		protected RadioButton RadChargeByPoint;
		protected ShowPointName ShowPointName;
		protected ShowPointName ShowPointName1;
		protected ShowPointName ShowPointName4;
		protected RadioButton RadChargeByValidDate;
		protected ShowPointName ShowPointName2;
		protected ShowPointName ShowPointName5;
		protected RadioButton RadChargeByPointOrValidDate;
		protected ShowPointName ShowPointName3;
		protected ShowPointName ShowPointName6;
		protected RadioButton RadChargeByPointAndValidDate;
		protected ShowPointName ShowPointName7;
		protected ShowPointName ShowPointName8;
		protected HtmlTableRow PnlMinusPoint;
		protected ShowPointName ShowPointName9;
		protected RadioButton RadNotMinusPointNotWriteToLog;
		protected ShowPointName ShowPointName10;
		protected RadioButton RadWriteToLog;
		protected ShowPointName ShowPointName11;
		protected RadioButton RadMinusPoint;
		protected ShowPointName ShowPointName12;
		protected TextBox TxtTotalViewInfoNumber;
		protected RangeValidator ValTotalViewInfoNumber;
		protected TextBox TxtViewInfoNumberOneDay;
		protected RangeValidator ValViewInfoNumberOneDay;

		#endregion
        
		#region Form 事件

		protected void Page_Load(object sender, EventArgs e)
		{
			// Visibility and label text are set only on the first request; on postbacks this block
			// does not run and they are not recomputed.
			if (!Page.IsPostBack)
			{
				// The supervision checkbox appears only when the module is enabled and the product
				// name equals "SmartGov" exactly, since this comparison is case-sensitive.
				if (SiteConfig.CheckModule(ModuleOptions.EnableSupervisionComment) && SiteConfig.SiteInfo.Product == "SmartGov")
				{
					ChkIsAllSupervisionComment.Visible = true;
				}
				var groupId = RequestInt32("GroupId");
				// GroupId -2 hides the comment, shop, charge, deduction and avatar-upload rows,
				// leaving the file-upload row and the view-count fields. For any other value, the
				// shop row follows IseShop.
				if (groupId == -2)
				{
					PnlComment.Visible = false;
					PnlShop.Visible = false;
					PnlCharge.Visible = false;
					PnlMinusPoint.Visible = false;
					PnlHeadUpload.Visible = false;
				}
				else
				{
					PnlShop.Visible = IseShop;
				}

				// These rows are hidden with CSS display:none rather than Visible, so they are
				// still rendered to the client. For GroupId -2 they are already invisible from the
				// block above.
				if (SiteConfig.SiteOption.EnablePointMoneyExp == false)
				{
					PnlCharge.Style.Add("display", "none");
					PnlMinusPoint.Style.Add("display", "none");
				}

				// The label is built around fixed Chinese text. It says how many points
				// (configured unit and name) a user needs before uploading an avatar, counted as
				// consumed plus remaining points.
				LblPointName.Text = SiteConfig.UserConfig.PointUnit + "的" + SiteConfig.UserConfig.PointName + "数才能上传头像（此数量为消费" + SiteConfig.UserConfig.PointName + "加剩余" + SiteConfig.UserConfig.PointName + "的总和）";
			}
		}

		#endregion

		#region 公共属性

		/// <summary>
		/// The setter copies 18 fields and throws NullReferenceException on a null value. The
		/// getter returns a fresh object on each call, so changing the result does not touch the
		/// controls. Members not listed keep the parameterless constructor's values.
		/// </summary>
		public UserPurviewInfo PurviewInfo
		{
			set
			{
				EnableComment = value.EnableComment;
				CommentNeedCheck = value.CommentNeedCheck;
                IsAllSupervisionComment = value.IsAllSupervisionComment;
				EnableUpload = value.EnableUpload;
				UploadSize = value.UploadSize;
				EnableUploadUserPic = value.EnableUploadUserPic;
				UploadCondition = value.UploadCondition;
				Discount = value.Discount;
				Overdraft = value.Overdraft;
				ChargeByPoint = value.ChargeByPoint;
				ChargeByValidDate = value.ChargeByValidDate;
				ChargeByPointOrValidDate = value.ChargeByPointOrValidDate;
				ChargeByPointAndValidDate = value.ChargeByPointAndValidDate;
				NotMinusPointNotWriteToLog = value.NotMinusPointNotWriteToLog;
				WriteToLog = value.WriteToLog;
				MinusPoint = value.MinusPoint;
				TotalViewInfoNumber = value.TotalViewInfoNumber;
				ViewInfoNumberOneDay = value.ViewInfoNumberOneDay;
			}
			get
			{
				var purviewInfo = new UserPurviewInfo();
				{
					purviewInfo.EnableComment = EnableComment;
					purviewInfo.CommentNeedCheck = CommentNeedCheck;
                    purviewInfo.IsAllSupervisionComment = IsAllSupervisionComment;
					purviewInfo.EnableUpload = EnableUpload;
					purviewInfo.UploadSize = UploadSize;
					purviewInfo.EnableUploadUserPic = EnableUploadUserPic;
					purviewInfo.UploadCondition = UploadCondition;
					purviewInfo.Discount = Discount;
					purviewInfo.Overdraft = Overdraft;
					purviewInfo.ChargeByPoint = ChargeByPoint;
					purviewInfo.ChargeByValidDate = ChargeByValidDate;
					purviewInfo.ChargeByPointOrValidDate = ChargeByPointOrValidDate;
					purviewInfo.ChargeByPointAndValidDate = ChargeByPointAndValidDate;
					purviewInfo.NotMinusPointNotWriteToLog = NotMinusPointNotWriteToLog;
					purviewInfo.WriteToLog = WriteToLog;
					purviewInfo.MinusPoint = MinusPoint;
					purviewInfo.TotalViewInfoNumber = TotalViewInfoNumber;
					purviewInfo.ViewInfoNumberOneDay = ViewInfoNumberOneDay;
				}

				return purviewInfo;
			}
		}

		/// <summary>
		/// The properties have no backing fields; each one reads or writes one control's state.
		/// </summary>
		public bool EnableComment
		{
			get { return ChkEnableComment.Checked; }
			set { ChkEnableComment.Checked = value; }
		}

		public bool CommentNeedCheck
		{
			get { return ChkCommentNeedCheck.Checked; }
			set { ChkCommentNeedCheck.Checked = value; }
		}

		public bool IsAllSupervisionComment
		{
			get { return ChkIsAllSupervisionComment.Checked; }
			set { ChkIsAllSupervisionComment.Checked = value; }
		}

		public bool EnableUpload
		{
			get { return ChkEnableUpload.Checked; }
			set { ChkEnableUpload.Checked = value; }
		}

		/// <summary>
		/// Numbers are parsed from free-typed text with DataConverter.CLng, and the setter writes
		/// them back with int.ToString().
		/// </summary>
		public int UploadSize
		{
			get { return DataConverter.CLng(TxtFileUploadSize.Text); }
			set { TxtFileUploadSize.Text = value.ToString(); }
		}

		public bool EnableUploadUserPic
		{
			get { return ChkHeadEnableUpload.Checked; }
			set { ChkHeadEnableUpload.Checked = value; }
		}

		public int UploadCondition
		{
			get { return DataConverter.CLng(TxtUploadCondition.Text); }
			set { TxtUploadCondition.Text = value.ToString(); }
		}

		/// <summary>
		/// Discount and Overdraft work the same way with DataConverter.CDouble and
		/// double.ToString().
		/// </summary>
		public double Discount
		{
			get { return DataConverter.CDouble(TxtDiscount.Text); }
			set { TxtDiscount.Text = value.ToString(); }
		}

		public double Overdraft
		{
			get { return DataConverter.CDouble(TxtOverdraft.Text); }
			set { TxtOverdraft.Text = value.ToString(); }
		}

		/// <summary>
		/// Each charge property reports only its own radio button's Checked state. The getter does
		/// not reconcile the four charge choices or the three deduction choices below.
		/// </summary>
		public bool ChargeByPoint
		{
			get { return RadChargeByPoint.Checked; }
			set { RadChargeByPoint.Checked = value; }
		}

		public bool ChargeByValidDate
		{
			get { return RadChargeByValidDate.Checked; }
			set { RadChargeByValidDate.Checked = value; }
		}

		public bool ChargeByPointOrValidDate
		{
			get { return RadChargeByPointOrValidDate.Checked; }
			set { RadChargeByPointOrValidDate.Checked = value; }
		}

		public bool ChargeByPointAndValidDate
		{
			get { return RadChargeByPointAndValidDate.Checked; }
			set { RadChargeByPointAndValidDate.Checked = value; }
		}

		public bool NotMinusPointNotWriteToLog
		{
			get { return RadNotMinusPointNotWriteToLog.Checked; }
			set { RadNotMinusPointNotWriteToLog.Checked = value; }
		}

		public bool WriteToLog
		{
			get { return RadWriteToLog.Checked; }
			set { RadWriteToLog.Checked = value; }
		}

		public bool MinusPoint
		{
			get { return RadMinusPoint.Checked; }
			set { RadMinusPoint.Checked = value; }
		}

		/// <summary>
		/// Like UploadSize, the two view-count limits round-trip through their text boxes as
		/// integers.
		/// </summary>
		public int TotalViewInfoNumber
		{
			get { return DataConverter.CLng(TxtTotalViewInfoNumber.Text); }
			set { TxtTotalViewInfoNumber.Text = value.ToString(); }
		}

		public int ViewInfoNumberOneDay
		{
			get { return DataConverter.CLng(TxtViewInfoNumberOneDay.Text); }
			set { TxtViewInfoNumberOneDay.Text = value.ToString(); }
		}
        #endregion
    }
}
