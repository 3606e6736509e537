/*
 * Lists a producer's trademarks in a drop-down, either bound on the server from a producer name or
 * fetched by producer id through an ASP.NET client callback. In a callback, ASP.NET calls
 * RaiseCallbackEvent before GetCallbackResult, so the first stores its result in trademarkNames
 * and the second returns that string to the browser. The selection lives in a hidden field, which
 * SelectedValue reads and writes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Web;

namespace DradeZo.SiteFactory.WebSite.Controls.Shop
{
    public partial class TrademarkPicker : BaseUserControl,ICallbackEventHandler
    {
        #region 变量
        /// <summary>
        /// Returned as an empty JavaScript array when the callback argument is null or empty.
        /// </summary>
        private string trademarkNames = "[]"; 

        protected string m_TrademarkCallBackJs;
        protected string m_IsModify;
        protected int m_ProducerId;
        #endregion

        #region 加载事件
        protected void Page_Load(object sender, EventArgs e)
        {
            // The browser sends the value of the script variable producerId, and the reply goes to
            // a function named with the client-ID prefix plus "ClientCallBack", which the page's
            // script must define.
            m_TrademarkCallBackJs = Page.ClientScript.GetCallbackEventReference(this, "producerId", GetProfix() + "ClientCallBack", "");
            DropTrademark.Attributes.Add("onchange", "GetCurrentValue(this)");
            // The add-trademark dialog shows only when IsAdminManage is true; as an auto-property
            // it defaults to false.
            FDAddTrademark.Visible = IsAdminManage;

            m_IsModify = "false";
            // Only an Action query value that lowercases to "modify" sets the flag, stored as a
            // string for use in script.
            if (RequestStringToLower("Action") == "modify")
            {
                m_IsModify = "true";
            }            
        }
        #endregion

        #region 接口实现方法
        /// <summary>
        /// 查询商标回调
        /// </summary>
        /// <returns></returns>
        public string GetCallbackResult()
        {
            return trademarkNames;
        }
        /// <summary>
        /// 回调查询
        /// </summary>
        /// <param name="eventArgument"></param>
        public void RaiseCallbackEvent(string eventArgument)
        {
            if (!string.IsNullOrEmpty(eventArgument))
            {
                IList<TrademarkInfo> trademarkList = DradeZo.SiteFactory.Bll.Shop.Trademark.GetList(DataConverter.CLng(eventArgument));
                StringBuilder stbTrademarkNames = new StringBuilder("[");
                foreach (TrademarkInfo model in trademarkList)
                {
                    // Each name is JavaScript-encoded and single-quoted; names A and B build
                    // "['A','B',".
                    stbTrademarkNames.Append("'").Append(HttpUtility.JavaScriptStringEncode(model.TrademarkName)).Append("',");
                }
                // Trimming the final comma gives "['A','B']"; an empty list gives "[]".
                trademarkNames = stbTrademarkNames.ToString().TrimEnd(',') + "]";
            }
            
        }
        /// <summary>
        /// 获取调用回调的Function名称
        /// </summary>
        public string CallbackToServerFunctionName
        {
            get
            {
                return GetProfix() + "_CallBackToServce";
            }
        }
        /// <summary>
        /// 获取ClientId的前缀
        /// </summary>
        /// <returns></returns>
        protected string GetProfix()
        {
            // Strips "$" and "_" so that, for example, "ctl00_Picker" becomes "ctl00Picker", which
            // can be used in script function names.
            return ClientID.Replace("$", "").Replace("_", "");
        }
        #endregion

        #region 其它方法
        /// <summary>
        /// 绑定商标
        /// </summary>
        /// <param name="producerName"></param>
        public void BindTrademark(string producerName)
        {
            IList<TrademarkInfo> tradeMarkList = DradeZo.SiteFactory.Bll.Shop.Trademark.GetList(producerName.Trim());
            
            DropTrademark.DataSource = tradeMarkList;
            DropTrademark.DataTextField = "TrademarkName";
            DropTrademark.DataValueField = "TrademarkName";
            DropTrademark.DataBind();
            // The hidden field and producer id change only when at least one trademark exists, and
            // both take the first item.
            if (tradeMarkList.Count>0)
            {
                HdnCurrentTradeName.Value = tradeMarkList[0].TrademarkName;
                m_ProducerId = tradeMarkList[0].ProducerId;
            }
        }
        #endregion

        #region 公共属性
        /// <summary>
        /// 获取或设置选中的商标
        /// </summary>
        public string SelectedValue
        {
            get
            {
                return HdnCurrentTradeName.Value;
            }
            set
            {
                // The setter updates both the drop-down and the hidden field, but the getter reads
                // only the hidden field.
                SetSelectedIndexByValue(DropTrademark,value);
                HdnCurrentTradeName.Value = value;
            }
        }
        /// <summary>
        /// 是否要显示后台才有的管理商标功能
        /// </summary>
        public bool IsAdminManage
        {
            get;
            set; 
        }
        #endregion
    }
}
