// Stand-in for the site group's hub, the outside server that gathers the member sites' shared articles
// (and commands the sites through their own endpoint). It answers the calls of the site's
// SiteGroupShareDataSoapClient (AddSharingData, GetShareDataList, GetShareDataByID, GetSiteURLByID, GetTotal)
// from the articles it was sent, kept in memory while it runs; a data ID is the article's place in the order of
// arrival, counted from 1. The member sites' addresses come from web.config (appSettings Site<ID>).
// AddSiteAdmin, AddSiteUser and GetSiteSummaryStatInfo command a member site through its own endpoint
// (SiteServiceClient) and answer what the site answered.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Web.Services;
using System.Web.Services.Protocols;
using DradeZo.SiteGroup.WebService.Common;
using DradeZo.SiteGroup.WebService.TransferModel;

namespace SiteGroupHub
{
    [WebService(Namespace = "http://tempuri.org/")]
    public class ShareDataService : WebService
    {
        static readonly List<SharingDataInfoTM> s_Data = new List<SharingDataInfoTM>();

        public AuthSoapHeader AuthSoapHeader;

        [WebMethod, SoapHeader("AuthSoapHeader")]
        public WebServiceResult AddSharingData(SharingDataInfoTM sharingDataInfoTM)
        {
            lock (s_Data)
            {
                s_Data.Add(sharingDataInfoTM);
            }
            return new WebServiceResult { IsSuccess = true };
        }

        /// <summary>
        /// The articles whose field named by SearchType (Title, Author, Intro or Content; Title otherwise) holds the
        /// keyword (all when it is empty), maxNumberRows of them from the startRowIndexId-th (counted from 0).
        /// </summary>
        [WebMethod, SoapHeader("AuthSoapHeader")]
        public WebServiceResult<List<SharingDataInfoTM>> GetShareDataList(int startRowIndexId, int maxNumberRows, string SearchType, string keyword)
        {
            var list = new List<SharingDataInfoTM>();
            lock (s_Data)
            {
                int found = 0;
                foreach (SharingDataInfoTM item in s_Data)
                {
                    string field;
                    switch (SearchType)
                    {
                        case "Author": field = item.Author; break;
                        case "Intro": field = item.Intro; break;
                        case "Content": field = item.Content; break;
                        default: field = item.Title; break;
                    }
                    if (!string.IsNullOrEmpty(keyword) && (field == null || field.IndexOf(keyword, StringComparison.OrdinalIgnoreCase) < 0))
                    {
                        continue;
                    }
                    if (found++ >= startRowIndexId && list.Count < maxNumberRows)
                    {
                        list.Add(item);
                    }
                }
            }
            return new WebServiceResult<List<SharingDataInfoTM>> { IsSuccess = true, Data = list };
        }

        [WebMethod, SoapHeader("AuthSoapHeader")]
        public WebServiceResult<SharingDataInfoTM> GetShareDataByID(int DataID)
        {
            lock (s_Data)
            {
                if (DataID < 1 || DataID > s_Data.Count)
                {
                    return new WebServiceResult<SharingDataInfoTM> { IsSuccess = false, ErrorMsg = "没有此共享数据：" + DataID };
                }
                return new WebServiceResult<SharingDataInfoTM> { IsSuccess = true, Data = s_Data[DataID - 1] };
            }
        }

        [WebMethod, SoapHeader("AuthSoapHeader")]
        public WebServiceResult<string> GetSiteURLByID(int SiteID)
        {
            string url = ConfigurationManager.AppSettings["Site" + SiteID];
            if (url == null)
            {
                return new WebServiceResult<string> { IsSuccess = false, ErrorMsg = "没有此站点：" + SiteID };
            }
            return new WebServiceResult<string> { IsSuccess = true, Data = url };
        }

        [WebMethod]
        public bool AddSiteAdmin(int SiteID, AdministratorTM AdminInfo, bool Purview, string BelongToRole, ref string ErrMess)
        {
            return new SiteServiceClient(SiteID).AddAdmin(AdminInfo, Purview, BelongToRole, ref ErrMess);
        }

        [WebMethod]
        public bool AddSiteUser(int SiteID, string username, string password, string email, ref string Errmes)
        {
            return new SiteServiceClient(SiteID).AddUser(username, password, email, ref Errmes);
        }

        [WebMethod]
        public SummaryStatInfoTM GetSiteSummaryStatInfo(int SiteID)
        {
            return new SiteServiceClient(SiteID).GetSummaryStatInfo();
        }

        [WebMethod, SoapHeader("AuthSoapHeader")]
        public WebServiceResult<int> GetTotal()
        {
            lock (s_Data)
            {
                return new WebServiceResult<int> { IsSuccess = true, Data = s_Data.Count };
            }
        }
    }
}
