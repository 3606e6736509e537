/*
 * Builds the addresses and file names of generated pages: content pages, column list pages and the
 * site home, special-topic categories and special-topic lists, plus the physical folder that
 * static files go into. Each link method chooses between a dynamic address and a static one. The
 * dynamic address comes from a named UrlRewriting rule, and the static address is built from the
 * node's or topic's naming rule. The result is then prefixed with the site virtual path, the
 * generated-HTML folder (VirtualPath), the site URL or the root node's sub-domain. Node sub-domain
 * choices come from the top-level node returned by GetRootNodeInfo. Link methods finish in
 * RemoveDoublieSlash, which tidies slashes and can make the result absolute.
 */
using System;
using System.Collections.Generic;
using System.Web;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.Framework.UrlRewriter;
using DradeZo.Framework.UrlRewriter.Configuration;

using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Contents;

namespace DradeZo.SiteFactory.Bll.Contents
{
	/// <summary>
	/// 页面路径
	/// </summary>
	public sealed class PagePath
	{
		#region 内容页路径

		/// <summary>
		/// 内容页路径
		/// </summary>
		/// <param name="inputTime">输入时间</param>
		/// <param name="generalId">信息Id</param>
		/// <param name="nodeInfo">节点</param>
		/// <param name="enableSubDomain">是否启用独立域名区分前台访问还是后台预览</param>
		/// <param name="subDomain">历史绝对路径地址(用于判断当前节点是在子域名还是在站内)</param>
		/// <param name="absolutePath">路径是否根据历史绝对路径计算</param>
		/// <returns></returns>
		public static string GetInfoPath(DateTime inputTime, int generalId, string pinyinTitle, NodeInfo nodeInfo, bool enableSubDomain, string subDomain, bool absolutePath)
		{
			string path = string.Empty;
			// Sub-domain settings are read from the top-level node; for a top-level node that is
			// the node itself.
			NodeInfo rootNode = GetRootNodeInfo(nodeInfo);
			//节点不生成内容页或需要查看权限的，生成动态地址
			if (!nodeInfo.IsCreateContentPage || nodeInfo.PurviewType > 0)
			{
				// The dynamic address starts from the site virtual path. With sub-domains enabled,
				// a root with its own domain contributes that domain unless it matches subDomain,
				// and a root without one switches to the site URL. With them disabled, a root with
				// its own domain still supplies it.
				string showPagePath = DradeZo.Framework.Components.SiteConfig.SiteInfo.VirtualPath;
				if (enableSubDomain)
				{
					if (rootNode.EnableSubDomain)
					{
						// A case-insensitive match means the caller is already inside this root's
						// domain, so the site virtual path is kept instead.
						if (string.Compare(rootNode.SubDomain, subDomain, true) != 0)
						{
							showPagePath = rootNode.SubDomain;
						}
					}
					else
					{
						showPagePath = VirtualPathUtility.AppendTrailingSlash(DradeZo.Framework.Components.SiteConfig.SiteInfo.SiteUrl);
					}
				}
				else
				{
					if (rootNode.EnableSubDomain)
					{
						showPagePath = rootNode.SubDomain;
					}
				}
				// The RewriteItem rule's virtualUrl supplies the page part with generalId filled
				// in; if no rule by that name exists, only the prefix is returned.
				path = showPagePath + PaserUrlWriteConfig("RewriteItem", generalId, 0);
			}
			else
			{
				#region 生成静态地址

				// GetItemFileName fills every placeholder except {$categorydir}, so each branch
				// below decides what directory text replaces it.
				path = nodeInfo.ContentPageHtmlRule;
				path = GetItemFileName(path, inputTime, pinyinTitle, generalId, nodeInfo.NodeId, nodeInfo.NodeIdentifier);

				string paresedSubDomain = string.Empty;
				if (enableSubDomain)
				{
					if (rootNode.EnableSubDomain)
					{
						if (string.Compare(rootNode.SubDomain, subDomain, true) != 0)
						{
							// The root's own domain stands for the root's folder, so the category
							// dir drops that first segment via RemoveRootPath. A top-level node
							// gets nothing, and a child with ParentDir "/news/sports/" and NodeDir
							// "football" gets "/sports/football".
							paresedSubDomain = rootNode.SubDomain;
							if (nodeInfo.ParentId == 0)
							{
								path = path.Replace("{$categorydir}", "");
							}
							else
							{
								path = path.Replace("{$categorydir}", RemoveRootPath(nodeInfo.ParentDir) + nodeInfo.NodeDir);
							}
						}
						else
						{
							// Same domain as the caller: the prefix is subDomain only when an
							// absolute path is asked for, otherwise just "/". The directory is
							// built the same way as above.
							if (absolutePath)
								paresedSubDomain = subDomain;

							if (string.IsNullOrEmpty(paresedSubDomain))
								paresedSubDomain = "/";

							if (nodeInfo.ParentId == 0)
							{
								path = path.Replace("{$categorydir}", "");
							}
							else
							{
								path = path.Replace("{$categorydir}", RemoveRootPath(nodeInfo.ParentDir) + nodeInfo.NodeDir);
							}
						}
					}
					else
					{
						// A root without its own domain keeps the full parent dir, and the prefix
						// is the site URL followed by the generated-HTML folder.
						path = path.Replace("{$categorydir}", VirtualPathUtility.AppendTrailingSlash(nodeInfo.ParentDir) + nodeInfo.NodeDir);
						paresedSubDomain = VirtualPathUtility.AppendTrailingSlash(DradeZo.Framework.Components.SiteConfig.SiteInfo.SiteUrl)
							+ VirtualPathUtility.AppendTrailingSlash(DradeZo.Framework.Components.SiteConfig.SiteOption.CreateHtmlPath);
					}

				}
				else
				{
					if (rootNode.EnableSubDomain)
					{
						paresedSubDomain = rootNode.SubDomain;
						if (nodeInfo.ParentId == 0)
						{
							path = path.Replace("{$categorydir}", "");
						}
						else
						{
							path = path.Replace("{$categorydir}", RemoveRootPath(nodeInfo.ParentDir) + nodeInfo.NodeDir);
						}
					}
					else
					{
						path = path.Replace("{$categorydir}", VirtualPathUtility.AppendTrailingSlash(nodeInfo.ParentDir) + nodeInfo.NodeDir);
						// Without sub-domain mode and without a root domain, the address sits
						// under VirtualPath, which is the site virtual path plus the
						// generated-HTML folder.
						paresedSubDomain = VirtualPath;
					}
				}
				// Prefix and rule path are joined without checking slashes; doubled slashes from
				// the join are left for RemoveDoublieSlash.
				path = paresedSubDomain + path;
				#endregion
			}
			// absolutePath only takes effect when the result has no scheme yet; see
			// RemoveDoublieSlash.
			return RemoveDoublieSlash(path, absolutePath);
		}

		/// <summary>
		/// Takes the first rewrite rule whose Name matches nodeName case-insensitively and turns
		/// its virtualUrl pattern into a concrete path. Only patterns starting with "^~/" are
		/// rewritten; any other pattern is returned as it stands. A missing rule gives an empty
		/// string.
		/// </summary>
		static string PaserUrlWriteConfig(string nodeName, int id, int page)
		{
			string parsedUrl = string.Empty;
			foreach (RewriteSettings rs in UrlRewriting.Configuration.Rewrites)
			{
				if (string.Compare(rs.Name, nodeName, true) == 0)
				{
					parsedUrl = rs.GetAttribute("virtualUrl", "");
					break;
				}
			}
			
			// The index is taken before "^~/" is removed, so it sits three characters too far
			// right. The substitution therefore cuts at iId - 3 and resumes at iId + 2, just past
			// the five-character "(\d+)". Example: "^~/item/(\d+).aspx" with id 123 gives iId 8
			// and "item/123.aspx".
			int iId = parsedUrl.IndexOf("(\\d+)");
			if (parsedUrl.IndexOf("^~/") == 0)
			{
				parsedUrl = parsedUrl.Replace("^~/", "");
				if (iId > 0)
				{
					parsedUrl = parsedUrl.Substring(0, iId - 3) + id.ToString() + parsedUrl.Substring(iId + 2, parsedUrl.Length - (iId + 2));
				}
				// A second "(\d+)" in the pattern receives the page number; if there is only one,
				// the id takes it and page is ignored.
				int page_i = parsedUrl.IndexOf("(\\d+)");
				if (page_i > 0)
				{
					parsedUrl = parsedUrl.Substring(0, page_i) + page.ToString() + parsedUrl.Substring(page_i + 5, parsedUrl.Length - (page_i + 5));
				}
			}
			return parsedUrl;
		}


		/// <summary>
		/// 获取内容页文件名
		/// </summary>
		/// <param name="itemFileNameRule">文件名规则</param>
		/// <param name="inputTime">输入时间</param>
		/// <param name="generalId">信息Id</param>
		/// <param name="categoryID">栏目Id</param>
		/// <param name="categoryIdentifier">栏目标识符</param>
		/// <returns></returns>
		static string GetItemFileName(string itemFileNameRule, DateTime inputTime, string pinyinTitle, int generalId, int categoryID, string categoryIdentifier)
		{
			// A null or empty rule is returned unchanged.
			if (!string.IsNullOrEmpty(itemFileNameRule))
			{
				// Lowercasing first lets placeholders match whatever case the rule uses. It also
				// lowercases the literal parts of the rule, while values inserted afterwards, such
				// as the pinyin title and identifier, keep their case.
				itemFileNameRule = itemFileNameRule.ToLower();
					
				itemFileNameRule = itemFileNameRule.Replace("{$year}", inputTime.Year.ToString("0000"));
				itemFileNameRule = itemFileNameRule.Replace("{$month}", inputTime.Month.ToString("00"));
				itemFileNameRule = itemFileNameRule.Replace("{$day}", inputTime.Day.ToString("00"));
				// Date parts are zero-padded: month 3 gives "03", and hour 9, minute 7, second 2
				// give "090702" for {$time}.
				itemFileNameRule = itemFileNameRule.Replace("{$time}",
					inputTime.Hour.ToString("00") + inputTime.Minute.ToString("00") + inputTime.Second.ToString("00"));

				itemFileNameRule = itemFileNameRule.Replace("{$infoid}", generalId.ToString());
				itemFileNameRule = itemFileNameRule.Replace("{$pinyinoftitle}",pinyinTitle);

				itemFileNameRule = itemFileNameRule.Replace("{$categoryid}", categoryID.ToString());
				itemFileNameRule = itemFileNameRule.Replace("{$categoryidentifier}", categoryIdentifier);
			}

			return itemFileNameRule;
		}

		/// <summary>
		/// 内容页文件名
		/// </summary>
		/// <param name="commonInfo"></param>
		/// <param name="nodeInfo"></param>
		/// <param name="pageIndex"></param>
		/// <returns></returns>
		public static string ContentHtmlName(CommonModelInfo commonInfo, NodeInfo nodeInfo, int pageIndex)
		{
			// Builds a file path with no site, HTML-folder or domain prefix; page 0 is the first
			// page and gets no "_n" suffix.
			string path = ContenPageRule(commonInfo, nodeInfo, pageIndex.ToString());
			
			NodeInfo rootNode = GetRootNodeInfo(nodeInfo);
			// Under a root with its own domain, a rule without {$categorydir} is placed inside the
			// root's folder. For example, rule output "12.html" with root NodeDir "news" gives
			// "news/12.html".
			if (rootNode.EnableSubDomain)
			{
				if (path.Contains("{$categorydir}"))
				{
					path = path.Replace("{$categorydir}", nodeInfo.ParentDir + nodeInfo.NodeDir);
				}
				else
				{
					path = VirtualPathUtility.AppendTrailingSlash(rootNode.NodeDir) + path;
				}
			}
			else
			{
				path = path.Replace("{$categorydir}", nodeInfo.ParentDir + nodeInfo.NodeDir);
			}
			path = StringHelper.ReplaceDoubleChar(path, '/', '/');
			return path;
		}

		/// <summary>
		/// 内容页超链接
		/// </summary>
		/// <param name="commonInfo"></param>
		/// <param name="nodeInfo"></param>
		/// <param name="pageIndex"></param>
		/// <returns></returns>
		public static string ContentHyperlinkPageName(CommonModelInfo commonInfo, NodeInfo nodeInfo, string pageIndex)
		{
			// Link to a content page; pageIndex is a string, and "" or "0" both mean the first
			// page (see ContenPageRule).
			string path = ContenPageRule(commonInfo, nodeInfo, pageIndex);
			NodeInfo rootNode = GetRootNodeInfo(nodeInfo);
			string rootSubDomain = string.Empty;
			if (rootNode.EnableSubDomain)
			{
				rootSubDomain = rootNode.SubDomain;
			}

			// No root domain: the full directory path goes under VirtualPath.
			if (string.IsNullOrEmpty(rootSubDomain))
			{
				path = path.Replace("{$categorydir}", nodeInfo.ParentDir + nodeInfo.NodeDir);
				path = VirtualPath + path;
			}
			else
			{
				string parentPathExceptRoot = RemoveRootPath(nodeInfo.ParentDir);
				// When RemoveRootPath finds nothing beyond the first segment, a top-level node
				// gets no directory and any other node is placed by its NodeDir alone.
				if (string.IsNullOrEmpty(parentPathExceptRoot))
				{
					if (nodeInfo.ParentId == 0)
					{
						path = path.Replace("{$categorydir}", parentPathExceptRoot);
					}
					else
					{
						path = path.Replace("{$categorydir}", nodeInfo.NodeDir);
					}
				}
				else
					path = path.Replace("{$categorydir}", parentPathExceptRoot + nodeInfo.NodeDir);
				
				// A leading slash is dropped before the sub-domain is prepended.
				if (path.StartsWith("/")) path = path.Substring(1, path.Length - 1);
				path = rootSubDomain + path;
			}
			return RemoveDoublieSlash(path);
		}

		static string ContenPageRule(CommonModelInfo commonInfo, NodeInfo nodeInfo, string pageIndex)
		{
			string path = nodeInfo.ContentPageHtmlRule;
			// Paging inserts "_n" before the extension, so rule "{$infoid}.html" with page "2"
			// becomes "{$infoid}_2.html" before the placeholders are filled.
			if (!string.IsNullOrEmpty(pageIndex) && pageIndex != "0")
			{
				string fileExtension = System.IO.Path.GetExtension(path);
				path = path.Replace(fileExtension, "_" + pageIndex + fileExtension);
			}
			path = GetItemFileName(path, commonInfo.InputTime, commonInfo.PinyinTitle, commonInfo.GeneralId, nodeInfo.NodeId, nodeInfo.NodeIdentifier);
			return path;
		}

		#endregion

		#region 栏目列表路径
		/// <summary>
		/// 全站首页/栏目列表页面路径
		/// </summary>
		/// <param name="nodeInfo">节点实体</param>
		/// <param name="isMoreLink">是否为更多链接</param>
		/// <param name="enableSubDomain">是否启用独立域名区分前台访问还是后台预览</param>
		/// <param name="subDomain">历史绝对路径地址(用于判断当前节点是在子域名还是在站内)</param>
		/// <param name="absolutePath">是否获取绝对路径</param>
		/// <returns></returns>
		public static string GetNodePath(NodeInfo nodeInfo, bool isMoreLink, bool enableSubDomain, string subDomain, bool absolutePath)
		{
			string path = string.Empty;
			NodeInfo rootNode = GetRootNodeInfo(nodeInfo);

			// relativePath is used only for columns; the site home (NodeId -2) builds its address
			// directly from the site URL or virtual path.
			string relativePath = "/";
			
			//网站首页
			if (nodeInfo.NodeId == -2)
			{
				//栏目首页,静态页面
				if (nodeInfo.IsCreateListPage)
				{
					// The site home is static when IsCreateListPage is set, named by ListPageName
					// with page "0", and otherwise it is Default.aspx. Sub-domain mode switches
					// the prefix from the site virtual path to the site URL.
					if (enableSubDomain)
					{
						path = VirtualPathUtility.AppendTrailingSlash(DradeZo.Framework.Components.SiteConfig.SiteInfo.SiteUrl) + ListPageName(rootNode, nodeInfo, "0", enableSubDomain);
					}
					else
					{
						path = DradeZo.Framework.Components.SiteConfig.SiteInfo.VirtualPath + ListPageName(rootNode, nodeInfo, "0", false);
					}
				}
				else//动态首页
				{
					if (enableSubDomain)
					{
						path = VirtualPathUtility.AppendTrailingSlash(DradeZo.Framework.Components.SiteConfig.SiteInfo.SiteUrl) + "Default.aspx";
					}
					else
					{
						path = DradeZo.Framework.Components.SiteConfig.SiteInfo.VirtualPath + "Default.aspx";
					}
				}
			}
			//栏目
			else
			{
				if (enableSubDomain)
				{
					if (rootNode.EnableSubDomain)
					{
						relativePath = rootNode.SubDomain;
						//当是拥有子域名的栏目列表的首页且是后台预览，那么路径为/
						if (string.Compare(relativePath, subDomain, true) == 0)
						{
							if (!absolutePath)
								relativePath = "/";
						}
					}
					else
					{
						//静态页面
						if (nodeInfo.IsCreateListPage && nodeInfo.PurviewType == 0)
						{
							// Static list pages (IsCreateListPage with PurviewType 0) sit under
							// the generated-HTML folder, so their prefix adds CreateHtmlPath;
							// dynamic ones start at the site URL.
							relativePath = VirtualPathUtility.AppendTrailingSlash(DradeZo.Framework.Components.SiteConfig.SiteInfo.SiteUrl)
								+ VirtualPathUtility.AppendTrailingSlash(DradeZo.Framework.Components.SiteConfig.SiteOption.CreateHtmlPath);
						}
						else
						{
							relativePath = VirtualPathUtility.AppendTrailingSlash(DradeZo.Framework.Components.SiteConfig.SiteInfo.SiteUrl);
						}
					}
				}
				else
				{
					if (rootNode.EnableSubDomain)
					{
						relativePath = rootNode.SubDomain;
					}
					else
					{
						//静态页面
						if (nodeInfo.IsCreateListPage && nodeInfo.PurviewType == 0)
						{
							// VirtualPath already includes the HTML folder; dynamic pages use the
							// plain site virtual path.
							relativePath = VirtualPath;
						}
						else
						{
							relativePath = DradeZo.Framework.Components.SiteConfig.SiteInfo.VirtualPath;
						}
					}
				}
				//静态页面
				if (nodeInfo.IsCreateListPage && nodeInfo.PurviewType == 0)
				{
					//更多链接
					if (isMoreLink)
					{
						// More links point at page "1" and ordinary links at page "0". The
						// sub-domain flag given to ListPageName is true whenever either the caller
						// or the root node enables it.
						if (enableSubDomain)
						{
							path = relativePath + ListPageName(rootNode, nodeInfo, "1", enableSubDomain || rootNode.EnableSubDomain);
						}
						else
						{
							path = relativePath + ListPageName(rootNode, nodeInfo, "1", enableSubDomain || rootNode.EnableSubDomain);
						}
					}
					else
					{
						if (enableSubDomain)
						{
							path = relativePath + ListPageName(rootNode, nodeInfo, "0", enableSubDomain || rootNode.EnableSubDomain);
						}
						else
						{
							path = relativePath + ListPageName(rootNode, nodeInfo, "0", enableSubDomain || rootNode.EnableSubDomain);
						}
					}
				}
				else
				{
					if (isMoreLink)
					{
						if (rootNode.EnableSubDomain)
						{
							// A top-level node with its own domain uses fixed index.aspx or
							// index_1.aspx names at that domain's root. Other nodes go through the
							// RewriteCategory or RewriteCategoryPage rule with NodeId and page
							// number.
							if (nodeInfo.ParentId == 0)
							{
								path = relativePath + "/index_1.aspx";
							}
							else
							{
								path = relativePath + PaserUrlWriteConfig("RewriteCategoryPage", nodeInfo.NodeId, 1);
							}
						}
						else
						{
							path = relativePath + PaserUrlWriteConfig("RewriteCategoryPage", nodeInfo.NodeId, 1);
						}
					}
					else
					{
						if (rootNode.EnableSubDomain)
						{
							if (nodeInfo.ParentId == 0)
							{
								path = relativePath + "/index.aspx";
							}
							else
							{
								path = relativePath + PaserUrlWriteConfig("RewriteCategory", nodeInfo.NodeId, 0);
							}
						}
						else
						{
							path = relativePath + PaserUrlWriteConfig("RewriteCategory", nodeInfo.NodeId, 0);
						}
					}
				}
			}
			return RemoveDoublieSlash(path, absolutePath);
		}

		/// <summary>
		/// 栏目列表保存页面名
		/// </summary>
		/// <param name="nodeInfo"></param>
		/// <param name="pageIndex"></param>
		/// <returns></returns>
		public static string ListSavePageName(NodeInfo nodeInfo, string pageIndex)
		{
			NodeInfo rootNode = GetRootNodeInfo(nodeInfo);
			// For AutoHidden, ListPageName returns the first page as a directory only, so
			// index.<postfix> is added here. With ParentDir "/", NodeDir "news" and postfix "html"
			// the result is "/news/index.html".
			if (nodeInfo.ListPageSavePathType == ListPagePathType.AutoHidden  && pageIndex == "0")
			{
				return ListPageName(rootNode, nodeInfo, pageIndex, false) + "index." + nodeInfo.ListPagePostfix;
			}
			else
			{
				return ListPageName(rootNode, nodeInfo, pageIndex, false);
			}
		}

		/// <summary>
		/// 栏目列表文件名
		/// </summary>
		/// <param name="rootNode"></param>
		/// <param name="nodeInfo"></param>
		/// <param name="pageIndex"></param>
		/// <param name="enableSubDomain"></param>
		/// <returns></returns>
		private static string ListPageName(NodeInfo rootNode, NodeInfo nodeInfo, string pageIndex, bool enableSubDomain)
		{
			string path = string.Empty;
			// rootPath is the first segment of ParentDir with a trailing slash and no leading one,
			// so "/news/sports/" gives "news/". A top-level node, or a parent path with no such
			// segment, falls back to its own NodeDir.
			string rootPath = GetRootPath(nodeInfo.ParentDir);
			if (string.IsNullOrEmpty(rootPath) || nodeInfo.ParentId == 0)
			{
				//如果是根栏目那么路径加/
				rootPath = VirtualPathUtility.AppendTrailingSlash(nodeInfo.NodeDir);
			}
			// Page "0" is the first page in every case. The enableSubDomain flag mainly matters
			// when the root node also has its own domain, because the path is then built relative
			// to that domain. A save type outside the four cases yields an empty string.
			switch (nodeInfo.ListPageSavePathType)
			{
				case ListPagePathType.AutoHidden:

					// AutoHidden names a directory: a top-level domain root gets an empty path,
					// and a child of such a root loses the root segment. Any page other than "0"
					// adds List_n.<postfix>.
					if (enableSubDomain)
					{
						if (nodeInfo.ParentId == 0 && rootNode.EnableSubDomain)
						{
							path = string.Empty;
						}
						else if (nodeInfo.ParentId > 0 && rootNode.EnableSubDomain)
						{
							path = RemoveRootPath(nodeInfo.ParentDir) + nodeInfo.NodeDir;
						}
						else
						{
							path = VirtualPathUtility.AppendTrailingSlash(nodeInfo.ParentDir) + nodeInfo.NodeDir;
						}
					}
					else
					{
						path = nodeInfo.ParentDir + nodeInfo.NodeDir;
					}

					path = VirtualPathUtility.AppendTrailingSlash(path);

					if (pageIndex != "0")
					{
						path += "List_" + pageIndex + "." + nodeInfo.ListPagePostfix;
					}

					break;
				case ListPagePathType.UserCreate:
					//enableSubDomain为true用于标记是生成静态页面,子域名必须为根栏目站才生成/List/List_1.aspx这样的地址
					//如果是动态的域名那么不存在上面所说问题只需要rootpath/的方式即可以了
					if (enableSubDomain)
					{
						// Under a root with its own domain the file sits in that domain's List/
						// folder; otherwise it goes under rootPath. Example: rootPath "news/",
						// NodeId 12, postfix "html" and page "3" give "news/List/List_12_3.html".
						if (nodeInfo.ParentId >= 0 && rootNode.EnableSubDomain)
						{
							path = "List/List_" + nodeInfo.NodeId;
						}
						else
						{
							path = rootPath + "List/List_" + nodeInfo.NodeId;
						}
					}
					else
					{
						path = rootPath + "List/List_" + nodeInfo.NodeId;
					}
					if (pageIndex == "0")
					{
						path += "." + nodeInfo.ListPagePostfix;
					}
					else
					{
						path += "_" + pageIndex + "." + nodeInfo.ListPagePostfix;
					}
					break;
				case ListPagePathType.Default:
					//如果是动态的域名那么不存在上面所说问题只需要rootpath/的方式即可以了
					if (enableSubDomain)
					{
						// Same as UserCreate but without the List/ folder, so page "0" with the
						// values above gives "news/List_12.html".
						if (nodeInfo.ParentId >= 0 && rootNode.EnableSubDomain)
						{
							path = "List_" + nodeInfo.NodeId;
						}
						else
						{
							path = rootPath + "List_" + nodeInfo.NodeId;
						}
					}
					else
					{
						path = rootPath + "List_" + nodeInfo.NodeId;
					}

					if (pageIndex == "0")
					{
						path += "." + nodeInfo.ListPagePostfix;
					}
					else
					{
						path += "_" + pageIndex + "." + nodeInfo.ListPagePostfix;
					}
					break;
				case ListPagePathType.CustomRule:
					// CustomRule ignores the sub-domain flag and uses ListPageHtmlRule as the file
					// name under ParentDir.
					path = VirtualPathUtility.AppendTrailingSlash(nodeInfo.ParentDir);
					if (pageIndex == "0")
					{
						path += nodeInfo.ListPageHtmlRule + "." + nodeInfo.ListPagePostfix;
					}
					else
					{
						path += nodeInfo.ListPageHtmlRule + "_" + pageIndex + "." + nodeInfo.ListPagePostfix;
					}
					break;
			}
			return path;
		}

		#endregion

		#region 专题路径
		/// <summary>
		/// 专题分类首页路径
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public static string GetSpecialCategoryPath(string id)
		{
			// The id string is converted with DataConverter.CLng, and the category's IsCreateHtml
			// chooses between a static and a dynamic address.
			SpecialCategoryInfo categoryInfo = Special.GetSpecialCategoryInfoById(DataConverter.CLng(id));
			string path;
			if (!categoryInfo.IsCreateHtml)
			{
				path = DradeZo.Framework.Components.SiteConfig.SiteInfo.VirtualPath + PaserUrlWriteConfig("RewriteSpecialCategory", DataConverter.CLng(id), 0);
			}
			else
			{
				path = VirtualPath + SpecialCategoryPageName(categoryInfo);
			}
			return RemoveDoublieSlash(path);
		}

		/// <summary>
		/// 专题分类首页页面名
		/// </summary>
		/// <param name="specialCategoryInfo"></param>
		/// <returns></returns>
		public static string SpecialCategoryPageName(SpecialCategoryInfo specialCategoryInfo)
		{
			string specialCategoryPageName;
			// Dir "topics" with postfix "html" gives "topics/Index.html"; the result has no
			// prefix.
			specialCategoryPageName = specialCategoryInfo.SpecialCategoryDir + "/Index." + specialCategoryInfo.PagePostfix;
			return specialCategoryPageName;
		}

		/// <summary>
		/// 专题分类首页超链接
		/// </summary>
		/// <param name="specialCategoryInfo"></param>
		/// <returns></returns>
		public static string SpecialCategoryHyperlinkPageName(SpecialCategoryInfo specialCategoryInfo)
		{
			string path = VirtualPath + SpecialCategoryPageName(specialCategoryInfo);
			return RemoveDoublieSlash(path);
		}
		#endregion

		#region 专题列表路径
		/// <summary>
		/// 专题列表路径
		/// </summary>
		/// <param name="id">专题Id</param>
		/// <returns></returns>
		public static string GetSpecialPath(string id)
		{
			SpecialInfo specialInfo = Special.GetSpecialInfoById(DataConverter.CLng(id));
			string path;
			if (!specialInfo.IsCreateListPage)
			{
				path = DradeZo.Framework.Components.SiteConfig.SiteInfo.VirtualPath + PaserUrlWriteConfig("RewriteSpecial", DataConverter.CLng(id), 0);
			}
			else
			{
				// An empty page index asks SpecialListPagePath for the first page.
				path = VirtualPath + SpecialListPagePath(specialInfo,"");
			}
			return RemoveDoublieSlash(path);
		}

		/// <summary>
		/// 专题列表页超链接
		/// </summary>
		/// <param name="specialInfo"></param>
		/// <returns></returns>
		public static string SpecialHyperlinkPageName(SpecialInfo specialInfo,string pageIndex)
		{
			string basePath = string.Empty;
			basePath = VirtualPath;
			string path = basePath + SpecialListPagePath(specialInfo,pageIndex);
			return RemoveDoublieSlash(path);
		}

		/// <summary>
		/// 专题列表保存页面名
		/// </summary>
		/// <param name="specialInfo">专题实体</param>
		/// <param name="pageIndex">页索引</param>
		/// <returns></returns>
		public static string SpecialListPagePath(SpecialInfo specialInfo,string pageIndex)
		{
			// The first page is requested here with an empty pageIndex, not "0" as in the node
			// methods; any other value, including "0", is used as a page number. Unmatched save
			// types return SpecialDir unchanged.
			string path = specialInfo.SpecialDir;

			switch (specialInfo.ListPageSavePathType)
			{
				case ListPagePathType.AutoHidden:
					if (string.IsNullOrEmpty(pageIndex))
						path += "/Index." + specialInfo.ListPagePostfix;
					else
						path += "/List_" + pageIndex + "." + specialInfo.ListPagePostfix;
					break;
				case ListPagePathType.UserCreate:
					if (string.IsNullOrEmpty(pageIndex))
						path = GetRootPath(path) + "/" + "List/List_" + specialInfo.SpecialId + "." + specialInfo.ListPagePostfix;
					else
						path = GetRootPath(path) + "/" + "List/List_" + specialInfo.SpecialId + "_" + pageIndex + "." + specialInfo.ListPagePostfix;
					break;
				case ListPagePathType.Default:
					// Default ignores SpecialDir and uses the fixed Special folder, so SpecialId
					// 7, postfix "html" and page "2" give "Special/List_7_2.html".
					if (string.IsNullOrEmpty(pageIndex))
						path = "Special/List_" + specialInfo.SpecialId + "." + specialInfo.ListPagePostfix;
					else
						path = "Special/List_" + specialInfo.SpecialId + "_" + pageIndex + "." + specialInfo.ListPagePostfix;
					break;
			}
			return path;
		}
		#endregion

		#region 节点超链接方法
		/// <summary>
		/// 栏目超链接方法
		/// </summary>
		/// <param name="nodeInfo"></param>
		/// <param name="pageIndex"></param>
		/// <returns></returns>
		public static string NodeHyperlinkPageName(NodeInfo nodeInfo, string pageIndex)
		{
			NodeInfo rootNode = GetRootNodeInfo(nodeInfo);

			string basePath = string.Empty;
			// The prefix is the root domain if it has one. Otherwise it is the site virtual path
			// for the home page (NodeId -2) or VirtualPath for other nodes.
			if (rootNode.EnableSubDomain)
			{
				basePath = rootNode.SubDomain;
			}
			if (string.IsNullOrEmpty(basePath))
			{
				if (nodeInfo.NodeId == -2)
				{
					basePath = DradeZo.Framework.Components.SiteConfig.SiteInfo.VirtualPath;
				}
				else
				{
					basePath = VirtualPath;
				}
			}
			// The root's own EnableSubDomain is passed as the flag, so the path is relative to the
			// root domain exactly when that domain exists.
			string path = basePath + ListPageName(rootNode, nodeInfo, pageIndex, rootNode.EnableSubDomain);
			return RemoveDoublieSlash(path);
		}
		#endregion

		#region 私有方法
		/// <summary>
		/// Drops the first directory segment: "/news/sports/" gives "/sports/" and "/news/" gives
		/// "/". Empty input, or a single segment without a slash such as "news", gives an empty
		/// string.
		/// </summary>
		static string RemoveRootPath(string path)
		{
			if (!string.IsNullOrEmpty(path))
			{
				path = StringHelper.ReplaceDoubleChar(path, '/', '/');
				if (path.StartsWith("/"))
					path = path.Substring(1, path.Length - 1);
				if (path.Length > 0)
				{
					int begin = path.IndexOf("/");
					if (begin > 0)
					{
						path = path.Substring(begin, path.Length - begin);
						return VirtualPathUtility.AppendTrailingSlash(path);
					}
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// 获取目录的根目录
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		static string GetRootPath(string path)
		{
			// Returns the first segment with its trailing slash, so "/news/sports/" gives "news/".
			// Empty, one-character or slash-free input gives an empty string, because IndexOf
			// returns -1 and the substring length becomes 0.
			if (string.IsNullOrEmpty(path))
			{
				return string.Empty;
			}
			if (path.Length == 1)
			{
				return string.Empty;
			}
			if (path.StartsWith("/"))
				path = path.Substring(1, path.Length - 1);
			if (path.Length > 0)
			{
				int end = path.IndexOf("/") + 1;
				path = path.Substring(0, end);
			}
			return path;
		}

		/// <summary>
		/// 系统保存路径的虚拟路径。如：http://localhost/Html/
		/// </summary>
		public static string VirtualPath
		{
			get
			{
				// A site virtual path "/" and CreateHtmlPath "Html" give "/Html/".
				return SiteConfig.SiteInfo.VirtualPath + VirtualPathUtility.AppendTrailingSlash(SiteConfig.SiteOption.CreateHtmlPath);
			}
		}

		/// <summary>
		/// 获取当前节点实体传入的顶级节点
		/// </summary>
		/// <param name="nodeInfo"></param>
		/// <returns></returns>
		public static NodeInfo GetRootNodeInfo(NodeInfo nodeInfo)
		{
			// A node with ParentId 0 is its own root. Otherwise the root is looked up from
			// ParentPath, and a result whose IsNull is set falls back to the node itself.
			if (nodeInfo.ParentId == 0) return nodeInfo;
			NodeInfo rootNode = Nodes.GetRootNodeByParentPath(nodeInfo.ParentPath);
			if (rootNode.IsNull)
				rootNode = nodeInfo;
			return rootNode;
		}

		/// <summary>
		/// 去掉2个斜杆
		/// </summary>
		/// <param name="siteUrl"></param>
		/// <returns></returns>
		static string RemoveDoublieSlash(string siteUrl)
		{
			// Relative form that never prepends the site URL.
			return RemoveDoublieSlash(siteUrl, false);
		}

		/// <summary>
		/// 去掉2个斜杆
		/// </summary>
		/// <param name="siteUrl"></param>
		/// <param name="absolutePath">是否获取绝对路径</param>
		/// <returns></returns>
		static string RemoveDoublieSlash(string siteUrl, bool absolutePath)
		{
			// A scheme is recognised only by "://" after index 0. The prefix up to and including
			// "://" is set aside so the slash tidy-up cannot touch it. absolutePath is not applied
			// in this branch.
			int idx = siteUrl.IndexOf("://");
			if (idx > 0)
			{
				string urlPrefix = siteUrl.Substring(0, idx + 3);
				siteUrl = siteUrl.Replace(urlPrefix, "");

				siteUrl = StringHelper.ReplaceDoubleChar(siteUrl, '/', '/');

				siteUrl = urlPrefix + siteUrl;
			}
			else
			{
				siteUrl = StringHelper.ReplaceDoubleChar(siteUrl, '/', '/');

				// Relative paths are made absolute by joining the site URL and the path with
				// exactly one slash between them.
				if (absolutePath)
				{
					siteUrl = SiteConfig.SiteInfo.SiteUrl.TrimEnd('/') + "/" + siteUrl.TrimStart('/');
				}
			}
			return siteUrl;
		}

		/// <summary>
		/// 保存文件的物理路径
		/// </summary>
		/// <param name="physicalApplicationPath"></param>
		/// <returns></returns>
		public static string SavePath(string physicalApplicationPath)
		{
			// Both parts get a trailing slash, so the result ends with the generated-HTML folder
			// followed by a slash.
			return VirtualPathUtility.AppendTrailingSlash(physicalApplicationPath) + VirtualPathUtility.AppendTrailingSlash(SiteConfig.SiteOption.CreateHtmlPath);
		}
		#endregion
	}
}
