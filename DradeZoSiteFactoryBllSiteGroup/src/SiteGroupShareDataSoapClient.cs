/*
 * Calls remote SOAP operations of a site-group sharing service: adding a sharing-data record,
 * listing records by page and search, fetching one record or a site URL by id, and reading a
 * total. Each synchronous method passes its operation name and arguments, in parameter order, to
 * the base class's Invoke, which returns the method's WebServiceResult type. Only AddSharingData
 * also has a Begin/End pair for asynchronous use. Every operation is marked to send the
 * AuthSoapHeader member as a SOAP header.
 */
namespace DradeZo.SiteFactory.Bll.SiteGroup
{
    using DradeZo.SiteGroup.WebService.Common;
    using DradeZo.SiteGroup.WebService.TransferModel;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Web.Services;
    using System.Web.Services.Description;
    using System.Web.Services.Protocols;

    /// <summary>
    /// DebuggerStepThrough makes the debugger step over these members, and the binding attribute
    /// ties every operation to one service namespace.
    /// </summary>
    [DebuggerStepThrough, DesignerCategory("code"), WebServiceBinding(Namespace="http://tempuri.org/")]
    public class SiteGroupShareDataSoapClient : BaseSiteGroupSoapHttpClientProtocol
    {
        [SoapHeader("AuthSoapHeader"), SoapDocumentMethod("http://tempuri.org/AddSharingData", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public WebServiceResult AddSharingData(SharingDataInfoTM sharingDataInfoTM)
        {
            return this.Invoke("AddSharingData", new object[] { sharingDataInfoTM });
        }

        /// <summary>
        /// Calls AddAuthSoapHeader with the operation name before starting the call; the returned
        /// IAsyncResult must then be passed to EndAddSharingData to get the reply.
        /// </summary>
        [SoapHeader("AuthSoapHeader"), SoapDocumentMethod("http://tempuri.org/AddSharingData", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public IAsyncResult BeginAddSharingData(SharingDataInfoTM sharingDataInfoTM, AsyncCallback callback, object asyncState)
        {
            this.AddAuthSoapHeader("AddSharingData");
            return this.BeginInvoke("AddSharingData", new object[] { sharingDataInfoTM }, callback, asyncState);
        }

        /// <summary>
        /// Takes the first returned value and casts it with as, so a reply that is not a
        /// WebServiceResult comes back as null instead of throwing.
        /// </summary>
        [SoapHeader("AuthSoapHeader"), SoapDocumentMethod("http://tempuri.org/AddSharingData", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public WebServiceResult EndAddSharingData(IAsyncResult asyncResult)
        {
            return this.EndInvoke(asyncResult)[0] as WebServiceResult;
        }

        /// <summary>
        /// With the wrapped literal style, the parameter names become the request's element names,
        /// and the array must keep parameter order; renaming a parameter or reordering the array
        /// changes the request sent.
        /// </summary>
        [SoapDocumentMethod("http://tempuri.org/GetShareDataList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped), SoapHeader("AuthSoapHeader")]
        public WebServiceResult<List<SharingDataInfoTM>> GetShareDataList(int startRowIndexId, int maxNumberRows, string SearchType, string keyword)
        {
            return this.Invoke<List<SharingDataInfoTM>>("GetShareDataList", new object[] { startRowIndexId, maxNumberRows, SearchType, keyword });
        }

        [SoapDocumentMethod("http://tempuri.org/GetShareDataByID", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped), SoapHeader("AuthSoapHeader")]
        public WebServiceResult<SharingDataInfoTM> GetShareDataByID(int DataID)
        {
            return this.Invoke<SharingDataInfoTM>("GetShareDataByID", new object[] { DataID });
        }

        [SoapHeader("AuthSoapHeader"), SoapDocumentMethod("http://tempuri.org/GetSiteURLByID", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public WebServiceResult<string> GetSiteURLByID(int SiteID)
        {
            return this.Invoke<string>("GetSiteURLByID", new object[] { SiteID });
        }

        /// <summary>
        /// Sends an empty argument array because the operation takes no parameters.
        /// </summary>
        [SoapHeader("AuthSoapHeader"), SoapDocumentMethod("http://tempuri.org/GetTotal", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public WebServiceResult<int> GetTotal()
        {
            return this.Invoke<int>("GetTotal", new object[0]);
        }
    }
}
