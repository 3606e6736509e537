/*
 * Declares what a site-group caller can do to one site: manage administrators and their roles,
 * register front-end users, list roles, open or close the site, and read statistics.
 * SiteGroupServices implements it and SiteGroupServicesFactory hands it out, so callers depend
 * only on this contract.
 */
namespace DradeZo.SiteFactory.Bll.SiteGroup
{
    using DradeZo.SiteGroup.WebService.TransferModel;
    using System.Collections.Generic;

    public interface ISiteGroupServices
    {
        /// <summary>
        /// In the implementation, adding and updating signal failure by returning false and writing
        /// a message into the ref string.
        /// </summary>
        bool AddAdmin(AdministratorTM AdminInfo, bool Purview, string BelongToRole, ref string ErrMess);
        bool AddUser(string username, string password, string email, ref string Errmes);
        void CloseSite();
        bool DeleteAdmin(int adminid);
        AdministratorTM GetAdministratorByAdminId(int adminid);
        List<AdministratorTM> GetAdminList(int startRowIndexId, int maxNumberRows, int roleId, int listType, string keyword, int type);
        string GetCount(string xmlstring);
        string GetRoleIdListByAdminId(int adminid);
        List<RoleTM> GetRoleList();
        List<RoleTM> GetRoleListByRoleId(int adminid);
        List<RoleTM> GetRoleListNotInRole(int adminid);
        SummaryStatInfoTM GetSummaryStatInfo();
        AdministratorTM GetOneSuperAdminInfo();
        bool GetStatus();
        bool LockAdmin(int adminid);
        void OpenSite();
        bool UpdateAdmin(AdministratorTM AdminInfo, bool Purview, string BelongToRole, ref string ErrMess);
    }
}
