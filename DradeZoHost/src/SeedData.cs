using System;
using System.Security.Cryptography;
using DradeZo.Foundation.Config;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Data;
using DradeZo.Modules.DataCenter.Models;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace DradeZo.Host
{
    /// <summary>
    /// 空库的初始数据：站点 1、超级管理员 admin、节点模型与各类内容模型、文章节点“新闻”（news）和图片节点“图片”（photos）；
    /// 数据交换接口 1（密钥随机生成，在接口表中查看），外部站点经数据中心栏目“新闻”投来的文章自动审核后进入节点“新闻”；
    /// 默认站点的地址（网站配置的域名、端口）为宿主监听的第一个地址（设置 urls）
    /// </summary>
    public static class SeedData
    {
        public static void Seed(IServiceProvider provider)
        {
            var urls = provider.GetRequiredService<IConfiguration>()["urls"];
            if (!string.IsNullOrEmpty(urls))
            {
                var address = BindingAddress.Parse(urls.Split(';')[0]);
                var siteConfig = SiteConfig.Instance;
                siteConfig.DefaultDomain = address.Host;
                siteConfig.ForegroundPort = address.Port;
                siteConfig.ForegroundHttps = address.Scheme == "https";
                siteConfig.Save();
            }
            var common = provider.GetRequiredService<CommonDbContext>();
            var site = new Site { SiteName = "默认站点", SiteTitle = "默认站点", Identifier = "default", Enable = true, FrontEnable = true };
            common.Sites.Add(site);
            var administrator = new Administrator { AdministratorName = "admin", NickName = "管理员", IsSuperAdmin = true, Enable = true, CreateTime = DateTime.Now };
            common.Administrators.Add(administrator);
            var dataExchangeInterface = new DataExchangeInterface
            {
                DataExchangeInterfaceName = "本站接口",
                SecretKey = Convert.ToHexString(RandomNumberGenerator.GetBytes(16)),
                AllowPush = true,
                Enable = true
            };
            common.DataExchangeInterfaces.Add(dataExchangeInterface);
            var externalSite = new ExternalSite { ExternalSiteName = "外部站点" };
            common.ExternalSites.Add(externalSite);
            common.SaveChanges();
            site.AdministratorId = administrator.AdministratorId;
            common.AdministratorSiteRelations.Add(new AdministratorSiteRelation { AdministratorId = administrator.AdministratorId, SiteId = site.SiteId });
            common.SaveChanges();

            var content = provider.GetRequiredService<ContentManageDbContext>();
            content.NodeMolds.Add(new NodeMold { MoldName = "默认节点模型" });
            ContentMold articleMold = null, photoMold = null;
            foreach (MoldType moldType in Enum.GetValues(typeof(MoldType)))
            {
                var mold = new ContentMold { MoldName = moldType.ToString(), MoldType = moldType };
                content.ContentMolds.Add(mold);
                articleMold = moldType == MoldType.Article ? mold : articleMold;
                photoMold = moldType == MoldType.Photo ? mold : photoMold;
            }
            content.SaveChanges();
            // 路由规则取后台新建节点时的默认值
            const string listRule = "{NestedIdentifier}{?_{pageid}}", contentRule = "{NestedIdentifier}/content_{id}{?_{pageid}}";
            var news = new Node { NodeId = 1, SiteId = site.SiteId, NodeName = "新闻", Identifier = "news", MoldId = articleMold.MoldId, Left = 1, Right = 2, Depth = 0, EnabledComment = true, ShowOnMenu = true, ListPageRouteRule = listRule, ContentPageRouteRule = contentRule };
            var photos = new Node { NodeId = 2, SiteId = site.SiteId, NodeName = "图片", Identifier = "photos", MoldId = photoMold.MoldId, Left = 3, Right = 4, Depth = 0, ShowOnMenu = true, ListPageRouteRule = listRule, ContentPageRouteRule = contentRule };
            content.Set<Node>().AddRange(news, photos);
            content.SaveChanges();
            // 节点地址（NodeRouteUrl，前台的节点与内容路由按它找节点）由节点的路由规则生成，同后台新建节点之后
            provider.GetRequiredService<NodeLogic>().UpdateSiteNodeRouteUrl(site.SiteId);

            var dataCenter = provider.GetRequiredService<DataCenterDbContext>();
            var category = new Category { CategoryName = "新闻", ModuleName = "ContentManage", ModuleMoldId = articleMold.MoldId };
            dataCenter.Categories.Add(category);
            dataCenter.SaveChanges();
            dataCenter.CategorySites.Add(new CategorySite { CategoryId = category.CategoryId, SiteId = externalSite.ExternalSiteId, IsExternalSite = true, Enable = true, AutoAudit = true, AllowSubmit = true });
            dataCenter.CategoryRelations.Add(new CategoryRelation { CategoryId = category.CategoryId, NodeId = news.NodeId, Subscription = true, AutoAudit = true });
            dataCenter.SaveChanges();
        }
    }
}
