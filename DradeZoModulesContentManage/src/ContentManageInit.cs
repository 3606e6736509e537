/*
 * Runs the content-manage init helper after application start, but only when installation is
 * complete, no database update is flagged and the database is installed.
 */
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Data;
using DradeZo.Modules.ContentManage.Business;
using System;

namespace DradeZo.Modules.ContentManage
{
	public class ContentManageInit
	{
		public static void PostApplicationStart(IServiceProvider serviceProvider)
		{
			var installValidate = serviceProvider.GetService<InstallValidator>();
			// The && chain short-circuits, so DatabaseIsInstalled is called only when the first
			// two checks pass.
			if (installValidate.InstallComplete() && !MigrationGlobalVariable.IsDataBaseUpdate && installValidate.DatabaseIsInstalled())
			{

				var contentManageInitHelper = serviceProvider.GetService<ContentManageInitHelper>();
				contentManageInitHelper.Init();
			}
		}
	}


}
