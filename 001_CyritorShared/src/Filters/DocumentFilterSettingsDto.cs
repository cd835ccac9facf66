using System;
using MessagePack;
using Cyritor.Shared.Enums;
using Cyritor.Shared.Interfaces.Dto;

namespace Cyritor.Shared.Filters;

/// <summary>
/// Keys start at 1, and 15 is unassigned. Both gaps go out as nil slots in the MessagePack array,
/// so existing numbers must stay fixed. The criteria are nullable or arrays, so each can be left
/// null on its own. Upload dates appear as UploadDate, UploadFrom/UploadTo and UploadDateTimeFrame.
/// These are separate members with no rule here between them, and the same holds for creation and
/// edit dates.
/// </summary>
[MessagePackObject]
public class DocumentFilterSettingsDto
{
    /// <summary>
    /// Ids der Dateien.
    /// </summary>
    [Key(1)]
    public string[] FileId { get; set; }
    /// <summary>
    /// Ids der Dokuemnte.
    /// </summary>
    [Key(2)]
    public string[] DocumentId { get; set; }
    /// <summary>
    /// Ids der Ersteller der Dokuemnte.
    /// </summary>
    [Key(3)]
    public string[] CreatorId { get; set; }
    /// <summary>
    /// Ids der Editoren der Dokuemnte.
    /// </summary>
    [Key(4)]
    public string[] EditorId { get; set; }
    /// <summary>
    /// A single project id, unlike the array-valued id criteria around it.
    /// </summary>
    [Key(5)]
    public string ProjectId { get; set; }// DMS Projekt ID
    /// <summary>
    /// Ids der zu verwendenden Disziplin-Metadaten.
    /// </summary>
    [Key(6)]
    public string[] DisciplineMetaDataId { get; set; }
    /// <summary>
    /// Ids der zu verwendenden Gebäude-Metadaten.
    /// </summary>
    [Key(7)]
    public string[] BuildingMetaDataId { get; set; }
    /// <summary>
    /// Ids der zu verwendenden Arbeitsphasen-Metadaten.
    /// </summary>
    [Key(8)]
    public string[] WorkPhaseId { get; set; }
    /// <summary>
    /// Nullable, so version 0 and no version are different values.
    /// </summary>
    [Key(9)]
    public int? VersionNumber { get; set; }
    /// <summary>
    /// Datum der letzten Änderung.
    /// </summary>
    [Key(10)]
    public DateTime? EditDate { get; set; }
    /// <summary>
    /// Upload Datum des Dokuments.
    /// </summary>
    [Key(11)]
    public DateTime? UploadDate { get; set; }
    /// <summary>
    /// Soll das Dokument gelösch sein.
    /// </summary>
    [Key(12)]
    public bool? Deleted { get; set; }
    /// <summary>
    /// Ordner-Id des Dokuments.
    /// </summary>
    [Key(13)]
    public string FolderId { get; set; }
    /// <summary>
    /// Document-Tags des Dokuments.
    /// </summary>
    [Key(14)]
    public string[] TagIds { get; set; }
    /// <summary>
    /// Ids der Stockwerks-Metadaten des Dokuments.
    /// </summary>
    [Key(16)]
    public string[] FloorMetaId { get; set; }
    /// <summary>
    /// Erstelldatum des Dokuments.
    /// </summary>
    [Key(17)]
    public DateTime? CreationDate { get; set; }
    /// <summary>
    /// Von Datum der Upload-Suche.
    /// </summary>
    [Key(18)]
    public DateTime? UploadFrom { get; set; }
    /// <summary>
    /// Bisdatum der Uploadsuche.
    /// </summary>
    [Key(19)]
    public DateTime? UploadTo { get; set; }
    /// <summary>
    /// Art der Datei.
    /// </summary>
    [Key(20)]
    public FileType[] FileType { get; set; }
    /// <summary>
    /// CreatedFrom
    /// </summary>
    [Key(21)]
    public DateTime? CreatedFrom { get; set; }
    /// <summary>
    /// CreatedTo
    /// </summary>
    [Key(22)]
    public DateTime? CreatedTo { get; set; }
    /// <summary>
    /// An array of status ids, like the other id criteria.
    /// </summary>
    [Key(23)]
    public string[] DocumentStatusId { get; set; }
    /// <summary>
    /// FolderSearchScope
    /// </summary>
    [Key(24)] 
    public FolderSearchScope? FolderSearchScope { get; set; }
    /// <summary>
    /// CreationDateTimeFrame
    /// </summary>
    [Key(25)]
    public TimeFrame? CreationDateTimeFrame { get; set; }
    /// <summary>
    /// UploadDateTimeFrame
    /// </summary>
    [Key(26)]
    public TimeFrame? UploadDateTimeFrame { get; set; }
    /// <summary>
    /// EditDateTimeFrame
    /// </summary>
    [Key(27)]
    public TimeFrame? EditDateTimeFrame { get; set; }
    
    /// <summary>
    /// Filtert alle dokumente nach denen die an Vorgängen verlinkt sind.
    /// </summary>
    [Key(28)]
    public LinkedIssuesScope? LinkedIssuesScope { get; set; }
}
