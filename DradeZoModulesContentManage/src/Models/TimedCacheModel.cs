/*
 * Holds a content Id, its mold type name and an optional time.
 */
using System;

namespace DradeZo.Modules.ContentManage.Models;

public class TimedCacheModel
{
    public int ContentId { get; set; }

    public string MoldTypeName { get; set; }

    public DateTime? Time { get; set; }
}
