/*
 * Plain container, with no MessagePack keys, for a file's naming metadata: several ids, tags,
 * creation date, version, status and both file names.
 */
using System;
using System.Collections.Generic;

namespace Cyritor.Shared.ProjectNaming
{
  public class NamingSchemeMetaDataDto
  {
    public string DisciplineMetaId { get; set; }
    public string BuildingMetaId { get; set; }
    public string FloorMetaId { get; set; }
    public string WorkPhaseId { get; set; }
    /// <summary>
    /// The tag list and both file names start non-null, so callers can append to or read them
    /// without a null check.
    /// </summary>
    public List<string> TagIds { get; set; } = new List<string>();
    public DateTime? CreationDate { get; set; }
    public int? Version { get; set; }
    public string DocStatusId { get; set; }
    public string CleanFileName { get; set; } = string.Empty;
    public string OriginalFileName { get; set; } = string.Empty;
  }
}
