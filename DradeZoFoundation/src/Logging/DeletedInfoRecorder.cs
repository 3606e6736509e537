/*
 * Saves each deleted item as one indented JSON file under the content root. Files go into a
 * subfolder per record type, and Create first stamps the record with its type, time and the
 * current administrator.
 */
using System;
using System.IO;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Web;
using Microsoft.Extensions.Hosting;
using Newtonsoft.Json;

namespace DradeZo.Foundation.Logging
{
    /// <summary>
    /// 记录被删除的内容：每条记录一个 JSON 文件（App_Data/DeletedRecords/{类型}/{站点Id}_{内容Id}_{时间}.json），供恢复时查阅
    /// </summary>
    public class DeletedInfoRecorder : IInjectedService
    {
        private readonly string directory;

        public DeletedInfoRecorder(IHostEnvironment environment)
        {
            // Resolved once from the host's content root when the service is created.
            directory = Path.Combine(environment.ContentRootPath, "App_Data", "DeletedRecords");
        }

        public void Create(DeletedInfoRecord record, DeletedRecordType deletedRecordType)
        {
            record.DeletedRecordType = deletedRecordType;
            record.DeletedTime = DateTime.Now;
            // This is null when the current site context has no administrator.
            record.DeletedBy = SiteContext.Current.Admin?.AdministratorName;
            var typeDirectory = Path.Combine(directory, deletedRecordType.ToString());
            // Created on every call, so a record type's folder appears on its first deletion.
            Directory.CreateDirectory(typeDirectory);
            // The millisecond timestamp keeps names apart. A second save of the same site and
            // content in the same millisecond overwrites the first.
            var fileName = $"{record.SiteId}_{record.ContentId}_{record.DeletedTime:yyyyMMddHHmmssfff}.json";
            File.WriteAllText(Path.Combine(typeDirectory, fileName), JsonConvert.SerializeObject(record, Formatting.Indented));
        }
    }
}
