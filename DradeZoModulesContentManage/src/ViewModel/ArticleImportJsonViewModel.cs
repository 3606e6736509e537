/*
 * Holds an article JSON import result: a numeric status, a message and untyped result items.
 */
using System.Collections.Generic;

namespace DradeZo.Modules.ContentManage.ViewModel
{
	public class ArticleImportJsonViewModel
	{
		public int Status { get; set; }

		public string ResultMessage { get; set; }

		public List<object> ResultContent { get; set; }
	}
}
