/*
 * Queues full-text index update instructions for approved content found under the child nodes of a
 * given node, and maps a content model type to its content logic object. UpdateNodeInstruction
 * groups the child nodes by the type of mold each one uses. For each of six content kinds, it asks
 * that kind's logic for approved items in open nodes. It then hands their content ids, tagged with
 * the logic's index content provider name, to indexInstructionProvider. GetBaseContentLogic is a
 * separate lookup that picks one of the same six logic fields from a generic type argument.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.Abstractions;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Infrastructure.StandardData;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class NodeLogicHelper : IInjectedService
    {
        /// <summary>
        /// Reads the child node list once, then runs the same group, query and queue pattern for
        /// the article, content, photo, video, public information and archive kinds, in that order.
        /// A node whose mold belongs to none of these kinds is never indexed here, and a kind with
        /// no matching nodes sends nothing to the index provider.
        /// </summary>
        public void UpdateNodeInstruction(Node node)
        {
            var nodes = nodeLogic.GetChildNodeList(node.NodeId);

            // Mold ids are gathered per mold type and matched against each node's MoldId. The
            // lifted comparison MoldId > 0 is false for a null MoldId, so MoldId.Value is only
            // read for nodes that have a positive mold id.
            var articleMoldIds = contentMoldLogic.GetMany(x => x.MoldType == MoldType.Article).Select(x => x.MoldId);
            // These node-id sequences are query expressions that are not materialised, so each
            // later Any, Count and Skip enumerates the filter again rather than reading a stored
            // list.
            var articleNodeIds = from n in nodes where n.MoldId>0&& articleMoldIds.Contains(n.MoldId.Value) select n.NodeId;

            var contentMoldIds = contentMoldLogic.GetMany(x => x.MoldType == MoldType.Content).Select(x => x.MoldId);
            var contentNodeIds = from n in nodes where n.MoldId > 0 && contentMoldIds.Contains(n.MoldId.Value) select n.NodeId;

            var photoMoldIds = contentMoldLogic.GetMany(x => x.MoldType == MoldType.Photo).Select(x => x.MoldId);
            var photoNodeIds = from n in nodes where n.MoldId > 0 && photoMoldIds.Contains(n.MoldId.Value) select n.NodeId;

            var videoMoldIds = contentMoldLogic.GetMany(x => x.MoldType == MoldType.Video).Select(x => x.MoldId);
            var videoNodeIds = from n in nodes where n.MoldId > 0 && videoMoldIds.Contains(n.MoldId.Value) select n.NodeId; 
            
            var publicInformationMoldIds = contentMoldLogic.GetMany(x => x.MoldType == MoldType.PublicInformation).Select(x => x.MoldId);
            var publicInformationNodeIds = from n in nodes where n.MoldId > 0 && publicInformationMoldIds.Contains(n.MoldId.Value) select n.NodeId;

            var archiveMoldIds = contentMoldLogic.GetMany(x => x.MoldType == MoldType.Archive).Select(x => x.MoldId);
            var archiveNodeIds = from n in nodes where n.MoldId > 0 && archiveMoldIds.Contains(n.MoldId.Value) select n.NodeId;

            if (articleNodeIds.Any())
            {
                var articleLogic = this.articleLogic;
                // Node ids go to the query in slices of at most 2000. A set of exactly 2000 ids
                // still takes the single-query branch below.
                if (articleNodeIds.Count() > 2000)//「大于一条超长的Sql语句，会提示超长自动转为get请求了」的解决方案，把超长的Sql语句分割多份处理
                {
                    var subArticleNodeIds = new List<int>();
                    // The number of passes is the ceiling of count over 2000. With 4500 node ids,
                    // Math.Ceiling(2.25) gives 3 passes covering ids 0 to 1999, 2000 to 3999 and
                    // 4000 to 4499, and each pass sends its own batch.
                    for (int i = 0; i < Math.Ceiling(articleNodeIds.Count() / 2000.0); i++)
                    {
                        // The list is replaced on each pass, so the query below only sees the
                        // current slice.
                        subArticleNodeIds = articleNodeIds.Skip(i * 2000).Take(2000).ToList();
                        // Only items whose Status is Approve and whose owning node is Open are
                        // queued. A slice with no such items still calls
                        // BatchAddUpdateInstruction, with an empty list.
                        var contentIds = articleLogic.GetMany(pi => subArticleNodeIds.Contains(pi.NodeId.Value) && pi.Node.NodeStatus == NodeStatus.Open && pi.Status == Status.Approve).Select(pi => pi.ContentId);
                        // The provider name from the logic object tells the instruction provider
                        // which content kind the ids belong to. Each call carries ids from one
                        // kind only.
                        this.indexInstructionProvider.BatchAddUpdateInstruction(articleLogic.GetIndexContentProviderName(), contentIds.ToList());
                    }
                }
                else
                {
                    // Same filter as the slice branch, applied to the whole node-id set in one
                    // query and one batch.
                    var contentIds = articleLogic.GetMany(pi => articleNodeIds.Contains(pi.NodeId.Value) && pi.Node.NodeStatus == NodeStatus.Open && pi.Status == Status.Approve).Select(pi => pi.ContentId);
                    this.indexInstructionProvider.BatchAddUpdateInstruction(articleLogic.GetIndexContentProviderName(), contentIds.ToList());
                }
            }

            // Content-mold nodes follow the article block step for step, using contentLogic and
            // its provider name.
            if (contentNodeIds.Any())
            {
                var contentLogic = this.contentLogic;
                if(contentNodeIds.Count() > 2000)//「大于一条超长的Sql语句，会提示超长自动转为get请求了」的解决方案，把超长的Sql语句分割多份处理
                {
                    var subContentNodeIds = new List<int>();
                    // Same ceiling-based pass count as the article loop: 2001 ids give two passes
                    // of 2000 and 1.
                    for(int i = 0; i < Math.Ceiling(contentNodeIds.Count() / 2000.0); i++)
                    {
                        subContentNodeIds = contentNodeIds.Skip(i * 2000).Take(2000).ToList();
                        var contentIds=contentLogic.GetMany(pi=> subContentNodeIds.Contains(pi.NodeId.Value) && pi.Node.NodeStatus == NodeStatus.Open && pi.Status == Status.Approve).Select(pi=>pi.ContentId);
                        this.indexInstructionProvider.BatchAddUpdateInstruction(contentLogic.GetIndexContentProviderName(), contentIds.ToList());
                    }
                }
                else
                {
                    var contentIds = contentLogic.GetMany(pi => contentNodeIds.Contains(pi.NodeId.Value) && pi.Node.NodeStatus == NodeStatus.Open && pi.Status == Status.Approve).Select(pi => pi.ContentId);
                    this.indexInstructionProvider.BatchAddUpdateInstruction(contentLogic.GetIndexContentProviderName(), contentIds.ToList());
                }
            }

            // Photo-mold nodes follow the same pattern with photoLogic.
            if (photoNodeIds.Any())
            {
                var photoLogic = this.photoLogic;
                if (photoNodeIds.Count() > 2000)//「大于一条超长的Sql语句，会提示超长自动转为get请求了」的解决方案，把超长的Sql语句分割多份处理
                {
                    var subPhotoNodeIds = new List<int>();
                    for (int i = 0; i < Math.Ceiling(photoNodeIds.Count() / 2000.0); i++)
                    {
                        subPhotoNodeIds = photoNodeIds.Skip(i * 2000).Take(2000).ToList();
                        var contentIds = photoLogic.GetMany(pi => subPhotoNodeIds.Contains(pi.NodeId.Value) && pi.Node.NodeStatus == NodeStatus.Open && pi.Status == Status.Approve).Select(pi => pi.ContentId);
                        this.indexInstructionProvider.BatchAddUpdateInstruction(photoLogic.GetIndexContentProviderName(), contentIds.ToList());
                    }
                }
                else
                {
                    var contentIds = photoLogic.GetMany(pi => photoNodeIds.Contains(pi.NodeId.Value) && pi.Node.NodeStatus == NodeStatus.Open && pi.Status == Status.Approve).Select(pi => pi.ContentId);
                    this.indexInstructionProvider.BatchAddUpdateInstruction(photoLogic.GetIndexContentProviderName(), contentIds.ToList());
                }
            }

            // Video-mold nodes use the same 2000-id slicing and the Open and Approve filters, with
            // videoLogic.
            if (videoNodeIds.Any())
            {
                var videoLogic = this.videoLogic;

                if (videoNodeIds.Count() > 2000)
                {
                    var subVideoNodeIds = new List<int>();
                    for (int i = 0; i < Math.Ceiling(videoNodeIds.Count() / 2000.0); i++)
                    {
                        subVideoNodeIds = videoNodeIds.Skip(i * 2000).Take(2000).ToList();
                        var contentIds = videoLogic.GetMany(pi => subVideoNodeIds.Contains(pi.NodeId.Value) && pi.Node.NodeStatus == NodeStatus.Open && pi.Status == Status.Approve).Select(pi => pi.ContentId);
                        this.indexInstructionProvider.BatchAddUpdateInstruction(videoLogic.GetIndexContentProviderName(), contentIds.ToList());
                    }
                }
                else
                {
                    var contentIds = videoLogic.GetMany(pi => videoNodeIds.Contains(pi.NodeId.Value) && pi.Node.NodeStatus == NodeStatus.Open && pi.Status == Status.Approve).Select(pi => pi.ContentId);
                    this.indexInstructionProvider.BatchAddUpdateInstruction(videoLogic.GetIndexContentProviderName(), contentIds.ToList());
                }
            }
            
            // Public information nodes repeat the pattern with publicInformationLogic and its
            // provider name.
            if (publicInformationNodeIds.Any())
            {
                var publicInformationLogic = this.publicInformationLogic;

                if (publicInformationNodeIds.Count() > 2000)
                {
                    var subPublicInformationNodeIds = new List<int>();
                    for (int i = 0; i < Math.Ceiling(publicInformationNodeIds.Count() / 2000.0); i++)
                    {
                        subPublicInformationNodeIds = publicInformationNodeIds.Skip(i * 2000).Take(2000).ToList();
                        var contentIds = publicInformationLogic.GetMany(pi => subPublicInformationNodeIds.Contains(pi.NodeId.Value) && pi.Node.NodeStatus == NodeStatus.Open && pi.Status == Status.Approve).Select(pi => pi.ContentId);
                        this.indexInstructionProvider.BatchAddUpdateInstruction(publicInformationLogic.GetIndexContentProviderName(), contentIds.ToList());
                    }
                }
                else
                {
                    var contentIds = publicInformationLogic.GetMany(pi => publicInformationNodeIds.Contains(pi.NodeId.Value) && pi.Node.NodeStatus == NodeStatus.Open && pi.Status == Status.Approve).Select(pi => pi.ContentId);
                    this.indexInstructionProvider.BatchAddUpdateInstruction(publicInformationLogic.GetIndexContentProviderName(), contentIds.ToList());
                }
            }

            // Archive nodes are the last kind handled; same slicing and filters with archiveLogic.
            if (archiveNodeIds.Any())
            {
                var archiveLogic = this.archiveLogic;

                if (archiveNodeIds.Count() > 2000)
                {
                    var subArchiveNodeIds = new List<int>();
                    for (int i = 0; i < Math.Ceiling(archiveNodeIds.Count() / 2000.0); i++)
                    {
                        subArchiveNodeIds = archiveNodeIds.Skip(i * 2000).Take(2000).ToList();
                        var contentIds = archiveLogic.GetMany(pi => subArchiveNodeIds.Contains(pi.NodeId.Value) && pi.Node.NodeStatus == NodeStatus.Open && pi.Status == Status.Approve).Select(pi => pi.ContentId);
                        this.indexInstructionProvider.BatchAddUpdateInstruction(archiveLogic.GetIndexContentProviderName(), contentIds.ToList());
                    }
                }
                else
                {
                    var contentIds = archiveLogic.GetMany(pi => archiveNodeIds.Contains(pi.NodeId.Value) && pi.Node.NodeStatus == NodeStatus.Open && pi.Status == Status.Approve).Select(pi => pi.ContentId);
                    this.indexInstructionProvider.BatchAddUpdateInstruction(archiveLogic.GetIndexContentProviderName(), contentIds.ToList());
                }
            }
        }


        /// <summary>
        /// Returns the logic field typed as BaseContentLogic&lt;TModel&gt; for the given model
        /// type, or null when TModel matches none of the six kinds. The as cast also yields null if
        /// the chosen field is not a BaseContentLogic&lt;TModel&gt;, so callers must handle a null
        /// result either way.
        /// </summary>
        internal BaseContentLogic<TModel> GetBaseContentLogic<TModel>(IContent model = null)
            where TModel : class, IContent, new()
        {
            // Article is tested first and is the only case that also checks IArticle and the
            // runtime type of the optional model argument. The remaining kinds match TModel by
            // exact type only, so a subclass of Photo, for example, falls through to null.
            if (typeof(TModel) == typeof(Article) || typeof(TModel).IsAssignableFrom(typeof(IArticle)) || (model != null && model.GetType().IsAssignableFrom(typeof(IArticle))))
            {
                return articleLogic as BaseContentLogic<TModel>;
            }

            if (typeof(TModel) == typeof(Photo))
            {
                return photoLogic as BaseContentLogic<TModel>;
            }

            if (typeof(TModel) == typeof(Content))
            {
                return contentLogic as BaseContentLogic<TModel>;
            }

            if (typeof(TModel) == typeof(Video))
            {
                return videoLogic as BaseContentLogic<TModel>;
            }

            if (typeof(TModel) == typeof(PublicInformation))
            {
                return publicInformationLogic as BaseContentLogic<TModel>;
            }

            if (typeof(TModel) == typeof(Archive))
            {
                return archiveLogic as BaseContentLogic<TModel>;
            }

            // Reached when no branch matched. The caller gets null rather than an exception.
            return null;
        }
    }
}
