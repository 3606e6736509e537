/*
 * Holds the node controller's helpers for single-page nodes and for checking and saving nodes. Two
 * methods tune the admin forms through injected dynamic metadata: one hides list and content
 * settings for single-page nodes, and the other seeds a new node's flags from its parent.
 * CheckSiteExist and CheckRouteRule validate a node's link URL and route rules before saving.
 * ModifyTemporary uses the tree's Left/Right values to stop a node from moving under its own
 * descendant, then saves. The remaining helpers look up parent names, department paths and
 * duplicate node codes, push purview settings to descendant nodes, and detect a changed parent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.Common.Services;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 节点管理
    /// </summary>
    public partial class NodeController : AdminTreeSubordinateController<Node, NodeLogic>
    {
        /// <summary>
        /// Hides the list, content, comment, sync and purview settings that a single-page node does
        /// not use. SingleViewPath is left visible on both forms and ListPageRouteRule becomes
        /// required.
        /// </summary>
        private void SetSingleNodeMetadata()
        {
            InjectTypeDynamicMetadata(new DynamicTypeSetting
            {
                DisplayName = "单页节点"
            });
            // MoldId is hidden from the edit form only and still appears on the display view.
            InjectPropertyDynamicMetadata<int?>(n => n.MoldId,
                                                new DynamicPropertySetting
                                                {
                                                    ShowForEdit = false,
                                                });

            // The content route rule is hidden and not required. It may therefore be empty, and
            // CheckRouteRule skips every content-page check when it is.
            InjectPropertyDynamicMetadata(n => n.ContentPageRouteRule,
                                            new DynamicPropertySetting
                                            {
                                                ShowForDisplay = false,
                                                ShowForEdit = false,
                                                IsRequired = false
                                            });
            InjectPropertyDynamicMetadata(n => n.ListViewPath,
                                              new DynamicPropertySetting
                                              {
                                                  ShowForDisplay = false,
                                                  ShowForEdit = false
                                              });
            InjectPropertyDynamicMetadata(n => n.SearchListViewPath,
                                                new DynamicPropertySetting
                                                {
                                                    ShowForDisplay = false,
                                                    ShowForEdit = false
                                                });
            InjectPropertyDynamicMetadata(n => n.ContentViewPath,
                                              new DynamicPropertySetting
                                              {
                                                  ShowForDisplay = false,
                                                  ShowForEdit = false
                                              });
            // SingleViewPath is the one view path that stays on both the display and edit forms
            // for this node type.
            InjectPropertyDynamicMetadata(n => n.SingleViewPath,
                                          new DynamicPropertySetting()
                                          {
                                              ShowForDisplay = true,
                                              ShowForEdit = true
                                          });
            // CheckRouteRule calls Contains on this value without a null test, so the rule relies
            // on a value being present.
            InjectPropertyDynamicMetadata(x => x.ListPageRouteRule,
                                          new DynamicPropertySetting
                                          {
                                              IsRequired = true
                                          });
            // NodeType and Archived are hidden from the display view only, and this call leaves
            // their edit visibility unchanged.
            InjectPropertyDynamicMetadata(n => n.NodeType, new DynamicPropertySetting { ShowForDisplay = false });
            InjectPropertyDynamicMetadata(x => x.Archived, new DynamicPropertySetting { ShowForDisplay = false });
            // 节点设置
            InjectPropertyDynamicMetadata(x => x.EnabledComment,
                new DynamicPropertySetting
                {
                    ShowForDisplay = false,
                    ShowForEdit = false
                });
            InjectPropertyDynamicMetadata(x => x.SendPermissionType,
                                          new DynamicPropertySetting
                                          {
                                              ShowForDisplay = false,
                                              ShowForEdit = false
                                          });
            InjectPropertyDynamicMetadata(x => x.ArchivedTime,
                                           new DynamicPropertySetting
                                           {
                                               ShowForDisplay = false,
                                               ShowForEdit = false
                                           });
            InjectPropertyDynamicMetadata(x => x.DispatchDepartmentEnabled,
                new DynamicPropertySetting
                {
                    ShowForDisplay = false,
                    ShowForEdit = false,
                });
            // NodeReferenceRelation, like SourceNodeId below, is hidden from display but not from
            // edit.
            InjectPropertyDynamicMetadata(x => x.NodeReferenceRelation,
                new DynamicPropertySetting
                {
                    ShowForDisplay = false,
                });
            // 显示设置
            InjectPropertyDynamicMetadata(x => x.ContentPageSize, new DynamicPropertySetting { ShowForDisplay = false, ShowForEdit = false });
            InjectPropertyDynamicMetadata(x => x.ContentOrderType,
                new DynamicPropertySetting
                {
                    ShowForDisplay = false,
                    ShowForEdit = false
                });
            InjectPropertyDynamicMetadata(x => x.ContentOpenInNewTarget,
                new DynamicPropertySetting
                {
                    ShowForDisplay = false,
                    ShowForEdit = false
                });
            InjectPropertyDynamicMetadata(x => x.RelatedContentCount,
                new DynamicPropertySetting
                {
                    ShowForDisplay = false,
                    ShowForEdit = false
                });
            InjectPropertyDynamicMetadata(x => x.EnableAutoCompleteRelatedContent,
                new DynamicPropertySetting
                {
                    ShowForDisplay = false,
                    ShowForEdit = false
                });
            //节点同步
            InjectPropertyDynamicMetadata(x => x.SourceNodeId,
                new DynamicPropertySetting
                {
                    ShowForDisplay = false,
                });
            InjectPropertyDynamicMetadata(x => x.NodeUpdateCycleId,
                new DynamicPropertySetting
                {
                    ShowForDisplay = false,ShowForEdit = false
                });
            InjectPropertyDynamicMetadata(x => x.EnableSubscribe,
                new DynamicPropertySetting
                {
                    ShowForDisplay = false,
                    ShowForEdit = false
                });
            // 权限
            InjectPropertyDynamicMetadata(x => x.PurviewType,
                new DynamicPropertySetting()
                {
                    ShowForDisplay = false,
                    ShowForEdit = false
                });
            // From here on, each field is hidden from the edit form only and stays visible on the
            // display view.
            InjectPropertyDynamicMetadata(c => c.ListHomeViewPath,
                         new DynamicPropertySetting()
                         {
                             ShowForEdit = false,
                         });
            InjectPropertyDynamicMetadata(c => c.AuditProcessId,
                new DynamicPropertySetting()
                {
                    ShowForEdit = false,
                });
            InjectPropertyDynamicMetadata(n => n.UserGroupContributePurviewType,
                                       new DynamicPropertySetting
                                       {
                                           ShowForEdit = false
                                       });
            InjectPropertyDynamicMetadata(n => n.AdministratorId,
                                         new DynamicPropertySetting
                                         {
                                             ShowForEdit = false
                                         });
        }
        /// <summary>
        /// Only the first "{SiteUrl:" occurrence is examined, and any later tags in the same URL
        /// are not checked. The tag is found case-insensitively, so "{siteurl:main}" is also
        /// parsed.
        /// </summary>
        private bool CheckSiteExist(Node model)
        {
            const string siteUrlTag = "{SiteUrl:";
            var url = model.LinkUrl;
            // A null or tag-free LinkUrl skips the lookup and counts as valid. Only a tag naming
            // an unknown site, or one with no closing "}", returns false.
            if (url?.IndexOf(siteUrlTag, StringComparison.OrdinalIgnoreCase) >= 0)
            {
                // The identifier runs from just after "{SiteUrl:" up to the next "}" after it.
                // For example, "{SiteUrl:main}/news" looks up the site "main".
                var startIndex = url.IndexOf(siteUrlTag, StringComparison.OrdinalIgnoreCase) + siteUrlTag.Length;
                // The search for "}" starts after the tag, so braces earlier in the URL cannot end
                // the identifier.
                var endIndex = url.IndexOf("}", startIndex, StringComparison.OrdinalIgnoreCase);
                if (endIndex < 0)
                    return false;

                var siteIdentifier = url.Substring(startIndex, endIndex - startIndex);

                // The site is looked up by exact equality on Identifier with the text cut from the
                // URL.
                var site = siteLogic.GetEntity(c => c.Identifier == siteIdentifier);
                if (site == null)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Returns an EmptyResult when both rules pass and a warning result for the first rule that
        /// fails, so callers must check the result type. The list rule is checked first, then the
        /// content rule if present.
        /// </summary>
        private ActionResult CheckRouteRule(Node node)
        {
            // Both rules must keep the paging segment accepted by Logic.CheckPageIdRule. An empty
            // content rule skips this test.
            if (Logic.CheckPageIdRule(node.ListPageRouteRule) == false || (string.IsNullOrEmpty(node.ContentPageRouteRule) == false && Logic.CheckPageIdRule(node.ContentPageRouteRule) == false))
                return WarningMessage("路由规则配置不正确", "路由规则中, 分页规则，不允许有任何修改！请还原分页规则为 {?_{pageid}} ", "", false);
            // Contains is an ordinal, case-sensitive check, so only the exact "{id}" is rejected
            // here. The regex checks below ignore case.
            if (node.ListPageRouteRule.Contains("{id}"))
                return WarningMessage("路由规则配置不正确", "路由规则中, 不能存在内容页ID！", "", false);
            // This is also an ordinal match, so the paging segment must appear in exactly this
            // form and casing.
            if (!node.ListPageRouteRule.Contains("{?_{pageid}}"))
                return WarningMessage("路由规则配置不正确", "路由规则中，必须要有分页ID ！", "", false);
            var tag = string.Empty;
            // A "{" not followed by digits is a literal in .NET regex, so each alternative matches
            // its tag text literally.
            var pattern = @"{NodeId}|{Identifier}|{NestedIdentifier}";

            var regex = new Regex(pattern, RegexOptions.IgnoreCase);
            MatchCollection matches = null;
            matches = regex.Matches(node.ListPageRouteRule);
            // Exactly one node tag is allowed. For example, "{NodeId}/{Identifier}{?_{pageid}}"
            // gives 2 matches and is rejected, and a rule with no tag gives 0.
            if (matches.Count != 1)
                return WarningMessage("路由规则配置不正确", "列表路由规则中，节点Id，节点标识符，嵌套节点标识符 必须 且 只能有一个！", "", false);
            // tag keeps the matched text exactly as written in the list rule, including its
            // casing, for the prefix check further down.
            tag = matches[0].Value;
            if (string.IsNullOrEmpty(node.ContentPageRouteRule) == false)
            {
                // The content rule may use the content model tag in place of a node tag, but the
                // total must still be exactly one.
                pattern = @"{NodeId}|{Identifier}|{NestedIdentifier}|{Model}";
                regex = new Regex(pattern, RegexOptions.IgnoreCase);
                matches = regex.Matches(node.ContentPageRouteRule);
                if (matches.Count != 1)
                    return WarningMessage("路由规则配置不正确", "路由规则中，节点Id，节点标识符，嵌套节点标识符，内容模型标识符 必须 且 只能有一个！", "", false);
                pattern = @"{id}";
                regex = new Regex(pattern, RegexOptions.IgnoreCase);
                matches = regex.Matches(node.ContentPageRouteRule);
                if (matches.Count != 1)
                    return WarningMessage("路由规则配置不正确", "路由规则中，必须要有 并 只能有 一个 内容页ID ！", "", false);
                // The "?" is escaped because it is a regex quantifier. The braces stay literal as
                // above.
                pattern = @"{\?_{pageid}}";
                regex = new Regex(pattern, RegexOptions.IgnoreCase);
                matches = regex.Matches(node.ContentPageRouteRule);
                if (matches.Count != 1)
                    return WarningMessage("路由规则配置不正确", "路由规则中，必须要有 并 只能有 一个 分页ID ！", "", false);
                // When the content rule has no "{Model}" (ordinal match), it must begin with the
                // same node tag as the list rule. For example, a list rule
                // "{Identifier}{?_{pageid}}" with content "{Identifier}/{id}{?_{pageid}}" passes,
                // while "news/{Identifier}/{id}{?_{pageid}}" fails.
                if (node.ContentPageRouteRule.Contains("{Model}") == false)
                {
                    // StartsWith compares case-sensitively, so "{nodeid}" in one rule and
                    // "{NodeId}" in the other fails here even though the regex accepted both.
                    if (!node.ContentPageRouteRule.StartsWith(tag))
                        return WarningMessage("路由规则配置不正确", "内容页路由规则 中的 节点路由标识符 必须和 列表页路由规则 中的 节点路由标识符 一致 ！", "", false);

                }
            }
            // EmptyResult marks success, because no warning was produced.
            return new EmptyResult();
        }
        /// <summary>
        /// Saves an edited node after validation and a tree-move check, then returns a success
        /// message that links back to the Manage page.
        /// </summary>
        [ModifyAction]
        private ActionResult ModifyTemporary(Node model)
        {
            // An invalid model returns before any database lookup or save.
            if (!ModelState.IsValid)
                return ValidationErrorResult();
            if (model.ParentId != null)
            {
                // The stored node is loaded so that its current Left/Right span describes where it
                // sits now, not where the form wants to move it.
                Node parentNode = Logic.GetEntity(model.ParentId.Value);
                Node node = Logic.GetEntity(ModelTypeData.GetIdValue(model));
                if (parentNode != null && node != null)
                {
                    // In the nested-set layout, a target parent whose Left/Right lie strictly
                    // inside the node's span is a descendant. For example, a node spanning 2–9
                    // with a chosen parent spanning 4–5 is rejected.
                    if (parentNode.Left > node.Left && parentNode.Right < node.Right)
                    {
                        return WarningMessage($"不允许将{GetModelDisplayName(typeof(Node))}移动到自己的子节点上！", "", "", false);
                    }
                }
            }

            // BeforeModelSave runs before Modify, so any changes it makes to the model reach the
            // save.
            BeforeModelSave(model);

            Logic.Modify(model);

            // The link goes to Manage with the current SuperordinateId, so the list reopens in the
            // same context.
            return SuccessMessage($"修改节点成功，服务器正在更新前台地址（url），如访问出错，请稍后再试。",
                                          Url.AdminAction(nameof(Manage), new { SuperordinateId }, true), false);
        }


        /// <summary>
        /// Sets each flag's DefaultValue to the parent node's value, so a new child node's form
        /// starts with the parent's settings. parentNode is dereferenced directly and must not be
        /// null.
        /// </summary>
        private void SetBoolValueByParent(Node parentNode)
        {
            InjectPropertyDynamicMetadata(c => c.ShowOnMenu,
                        new DynamicPropertySetting().AdditionalValue("DefaultValue", parentNode.ShowOnMenu));
            InjectPropertyDynamicMetadata(c => c.DispatchDepartmentEnabled,
                        new DynamicPropertySetting().AdditionalValue("DefaultValue", parentNode.DispatchDepartmentEnabled));
            InjectPropertyDynamicMetadata(c => c.ContentChangeless,
                        new DynamicPropertySetting().AdditionalValue("DefaultValue", parentNode.ContentChangeless));
            InjectPropertyDynamicMetadata(c => c.ShowOnPath,
                        new DynamicPropertySetting().AdditionalValue("DefaultValue", parentNode.ShowOnPath));
            InjectPropertyDynamicMetadata(c => c.ShowOnMap,
                        new DynamicPropertySetting().AdditionalValue("DefaultValue", parentNode.ShowOnMap));
            InjectPropertyDynamicMetadata(c => c.ShowOnParentNodeList,
                        new DynamicPropertySetting().AdditionalValue("DefaultValue", parentNode.ShowOnParentNodeList));
            InjectPropertyDynamicMetadata(c => c.IsBlank,
                        new DynamicPropertySetting().AdditionalValue("DefaultValue", parentNode.IsBlank));
            InjectPropertyDynamicMetadata(c => c.ContentOpenInNewTarget,
                        new DynamicPropertySetting().AdditionalValue("DefaultValue", parentNode.ContentOpenInNewTarget));
            InjectPropertyDynamicMetadata(c => c.PhoneViewEnabled,
                        new DynamicPropertySetting().AdditionalValue("DefaultValue", parentNode.PhoneViewEnabled));
            InjectPropertyDynamicMetadata(c => c.PadViewEnabled,
                        new DynamicPropertySetting().AdditionalValue("DefaultValue", parentNode.PadViewEnabled));
            InjectPropertyDynamicMetadata(c => c.EnableAutoCompleteRelatedContent,
                new DynamicPropertySetting().AdditionalValue("DefaultValue", parentNode.EnableAutoCompleteRelatedContent));
        }
        /// <summary>
        /// Names are returned in the order GetParentNodes yields the parent nodes.
        /// </summary>
        private List<string> GetParentNodeNames(int nodeId)
        {
            var parentNodes = Logic.GetParentNodes(nodeId);
            return parentNodes.Select(p => p.NodeName).ToList();
        }
        /// <summary>
        /// When PurviewCoverDescendantNodes is set, copies the node's PurviewType onto the node IDs
        /// from GetNodeIds. Then, for authenticated access or user-group contribution, it adds node
        /// user-group links.
        /// </summary>
        private void UpdateUserGroupPurview(Node node)
        {
            if (node.PurviewCoverDescendantNodes)
            {
                var nodeIdList = nodeLogic.GetNodeIds(node.NodeId, node.PurviewCoverDescendantNodes);
                // Large ID lists are updated in batches of 2000. Dividing by 2000.0 keeps the
                // remainder: 4500 IDs give Ceiling(2.25) = 3 batches of 2000, 2000 and 500, where
                // integer division would give 2 and skip the last 500.
                if (nodeIdList.Count() > 2000)
                {
                    var listnodeIdlist = new List<int>();
                    for (int i = 0; i < Math.Ceiling(nodeIdList.Count() / 2000.0); i++)
                    {
                        listnodeIdlist = nodeIdList.Skip(i * 2000).Take(2000).ToList();
                        // The filter uses the current batch list, and only PurviewType is written
                        // to the matched rows.
                        Logic.BatchUpdate(x => listnodeIdlist.Contains(x.NodeId), x => new Node
                        {
                            PurviewType = node.PurviewType
                        });
                    }
                }
                else
                    Logic.BatchUpdate(x => nodeIdList.Contains(x.NodeId), x => new Node
                    {
                        PurviewType = node.PurviewType
                    });
            }
            // This step runs whether or not descendants were updated above.
            if (node.PurviewType == PurviewType.Authentication || node.UserGroupContributePurviewType == UserGroupContributePurviewType.UserGroup)
            {
                nodeLogic.BatchAddNodeUserGroup(node);
            }
        }
        /// <summary>
        /// Finds nodes whose NodeCode equals the given code, ignoring case, with the highest NodeId
        /// first. An empty list means the code is unused.
        /// </summary>
        private List<Node> GetRepeatNode(string nodeCode, int currentnodeId = 0)
        {
            Expression<Func<Node, bool>> filterExpression = pi => String.Compare(pi.NodeCode, nodeCode, StringComparison.OrdinalIgnoreCase) == 0;

            // With the default of 0, no node is excluded, which suits a node that has not been
            // saved yet. A positive ID leaves the node being edited out of its own duplicate
            // check.
            if (currentnodeId > 0)
            {
                filterExpression = filterExpression.And(pi => pi.NodeId != currentnodeId);
            }
            return Logic.GetMany(filterExpression).OrderByDescending(pi => pi.NodeId).ToList();
        }

        /// <summary>
        /// Builds the department path from the root down by recursion, putting each ancestor's name
        /// in front. For example, "Sales" under "East" under "Company" becomes "Company &gt;&gt;
        /// East &gt;&gt; Sales". A null department returns the string that was passed in unchanged.
        /// </summary>
        private string GetDepartmentTreeNames(GlobalDepartment department, string departmentTreeNames = "")
        {
            if (department != null)
            {
                if (!string.IsNullOrEmpty(departmentTreeNames))
                {
                    departmentTreeNames = department.DepartmentName + " >> " + departmentTreeNames;
                }
                else
                {
                    departmentTreeNames = department.DepartmentName;
                }

                // The direct parent is the department whose Left/Right enclose this one and whose
                // Depth is exactly one less. The recursion stops when no such department exists.
                var parentDepartment = globalDepartmentLogic.GetEntity(dp => dp.Left < department.Left && dp.Right > department.Right && dp.Depth == department.Depth - 1);
                if (parentDepartment != null)
                {
                    departmentTreeNames = GetDepartmentTreeNames(parentDepartment, departmentTreeNames);
                }
            }

            return departmentTreeNames;
        }

        /// <summary>
        /// 父节点ID是否修改
        /// </summary>
        /// <param name="node"></param>
        /// <param name="parentNode"></param>
        /// <returns></returns>
        private bool IsParentIdChange(Node node, Node parentNode)
        {
            // A ParentId of -1 counts the same as null, meaning no parent. For example, a null
            // parentNode with ParentId 5 is a change, while a null parentNode with ParentId null
            // or -1 is not. A parentNode with NodeId 3 counts as a change unless ParentId is also
            // 3.
            return (parentNode == null && node.ParentId is not null and not -1)
                   || (parentNode != null && node.ParentId is null or -1)
                   || (parentNode is not null && node.ParentId is not null && parentNode.NodeId != node.ParentId);
        }
    }
}
