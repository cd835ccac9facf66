/*
 * Summarizes sync changes for one project. It lists added, updated and deleted ids for each data
 * type, and records the last event time and whether the project was updated or deleted.
 */
using System;
using System.Collections.Generic;
using MessagePack;
using Cyritor.Shared.Enums.Sync;

namespace Cyritor.Shared.Sync
{
  [MessagePackObject()]
  public class ProjectSyncLogSummaryDto
  {
    [Key(0)]
    public string ProjectId { get; set; }

    /// <summary>
    /// The list starts empty rather than null, so consumers can iterate it without a check. The id
    /// lists below follow the same rule.
    /// </summary>
    [Key(1)]
    public List<ProjectSyncLogSummaryEntryDto> DataSummaryEntries { get; set; }
      = new List<ProjectSyncLogSummaryEntryDto>();

    [Key(2)]
    public DateTime? LastEventDateTime { get; set; }

    [Key(3)]
    public bool WasProjectUpdated { get; set; }

    [Key(4)]
    public bool IsProjectDeleted { get; set; }
  }

  [MessagePackObject()]
  public class ProjectSyncLogSummaryEntryDto
  {
    /// <summary>
    /// Keys start at 1, which leaves slot 0 empty in the serialized array.
    /// </summary>
    [Key(1)]
    public DataType DataType { get; set; }

    [Key(2)]
    public List<string> AddedIds { get; set; } = new List<string>();
    
    [Key(3)]
    public List<string> UpdatedIds { get; set; } = new List<string>();
    
    [Key(4)]
    public List<string> DeletedIds { get; set; } = new List<string>();

  }
}
