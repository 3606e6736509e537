/*
 * Add-or-edit form for a package type: the weight of the packaging plus the minimum and maximum
 * goods weight it is meant for. On first load, Page_Load stores the action and package id in
 * hidden fields and, when editing, fills the text boxes from the stored record. On save,
 * BtnSave_Click first runs CheckPackage, which uses those hidden fields to look for duplicate
 * names and overlapping goods-weight ranges. It then builds a new PackageInfo from the text boxes
 * and calls Add or Update, chosen by the query-string action.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Checking;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Bll.AccessManage;
using Encode = DradeZo.Framework.Checking.Encode;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    /// <summary>
    /// 代码：PackageUI
    /// 功能说明：包装 设置页面
    /// </summary>
    public partial class PackageUI : AdminPage
    {
        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // Action defaults to Add when it is absent; it is kept in a hidden field because
                // CheckPackage reads the mode from there rather than from the query string.
                HdnAction.Value = RequestString("Action", "Add");
                // Any casing of modify, such as Modify or MODIFY, selects edit mode; every other
                // value is treated as add.
                if (string.Compare(HdnAction.Value, "modify", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    LblTitle.Text = "修改包装";
                    int id = RequestInt32("PackageID");
                    // CheckPackage passes this id to the existence checks, so the record being
                    // edited is not counted as its own duplicate.
                    HdnPackageId.Value = id.ToString();
                    if (id > 0)
                    {
                        PackageInfo info = DradeZo.SiteFactory.Bll.Shop.Package.GetPackageById(id);
                        // When no record matches, the boxes stay empty and the title still reads
                        // as modify.
                        if (!info.IsNull)
                        {
                            TxtPackageName.Text = info.PackageName;
                            TxtPackageWeight.Text = info.PackageWeight.ToString();
                            TxtGoodsWeightMin.Text = info.GoodsWeightMin.ToString();
                            TxtGoodsWeightMax.Text = info.GoodsWeightMax.ToString();
                        }
                    }
                    else
                    {
                        // A missing or non-positive PackageID, e.g. PackageID=0, shows an error
                        // that links back to the list page.
                        WriteErrMsg("请选择要修改的包装类型！", "PackageManage.aspx");
                    }
                }
                else
                {
                    LblTitle.Text = "添加包装";
                }
            }
        }

        /// <summary>
        /// 保存包装类型信息
        /// </summary>
        protected void BtnSave_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                // Runs before the PackageInfo is built, so the name and range are checked against
                // stored records first.
                CheckPackage();
                PackageInfo info = new PackageInfo();
                info.PackageName = TxtPackageName.Text;
                info.PackageWeight = DataConverter.CDouble(TxtPackageWeight.Text);
                info.GoodsWeightMin = DataConverter.CDouble(TxtGoodsWeightMin.Text);
                info.GoodsWeightMax = DataConverter.CDouble(TxtGoodsWeightMax.Text);
                // Here the mode comes from the query string with an exact, case-sensitive match;
                // any other value, including modify, takes the add branch.
                if (RequestString("Action") == "Modify")
                {
                    // The id for the update is read again from the query string, not from
                    // HdnPackageId.
                    info.PackageId = RequestInt32("PackageID");
                    if (DradeZo.SiteFactory.Bll.Shop.Package.Update(info))
                    {
                        WriteSuccessMsg("更新成功！", "PackageManage.aspx");
                    }
                    else
                    {
                        WriteErrMsg("更新失败，请检查输入的数据！");
                    }
                }
                else
                {
                    if (DradeZo.SiteFactory.Bll.Shop.Package.Add(info))
                    {
                        WriteSuccessMsg("添加成功！", "PackageManage.aspx");
                    }
                    else
                    {
                        WriteErrMsg("添加失败，请检查输入的数据！");
                    }
                }
            }
        }

        /// <summary>
        /// 包装验证
        /// </summary>
        private void CheckPackage()
        {
            string name = "已存在相同名字的包装类型，请重新起名！";
            string weight = "内含物重量区间和已存在的包装类型内含物重量区间重叠，不能添加，请重新输入！";
            // In edit mode both checks pass the current id, so the record's own name and range are
            // excluded; in add mode every stored package is compared.
            if (string.Compare(HdnAction.Value, "modify", StringComparison.OrdinalIgnoreCase) == 0)
            {
                // The name is trimmed only for this lookup; BtnSave_Click saves the untrimmed
                // text.
                if (DradeZo.SiteFactory.Bll.Shop.Package.ExistsPackage(TxtPackageName.Text.Trim(), DataConverter.CLng(HdnPackageId.Value)))
                {
                    WriteErrMsg(name);
                }
                // Passes the entered minimum and maximum goods weights so the lookup can test them
                // against the ranges already stored.
                if (DradeZo.SiteFactory.Bll.Shop.Package.ExistsPackage(DataConverter.CDouble(TxtGoodsWeightMin.Text),
                    DataConverter.CDouble(TxtGoodsWeightMax.Text), DataConverter.CLng(HdnPackageId.Value)))
                {
                    WriteErrMsg(weight);
                }
            }
            else
            {
                if (DradeZo.SiteFactory.Bll.Shop.Package.ExistsPackage(TxtPackageName.Text.Trim()))
                {
                    WriteErrMsg(name);
                }
                if (DradeZo.SiteFactory.Bll.Shop.Package.ExistsPackage(DataConverter.CDouble(TxtGoodsWeightMin.Text),
                    DataConverter.CDouble(TxtGoodsWeightMax.Text)))
                {
                    WriteErrMsg(weight);
                }
            }
        }
    }
}
