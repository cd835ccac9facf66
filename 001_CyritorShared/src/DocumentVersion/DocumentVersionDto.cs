/*
 * Full description of one document version: file data, metadata references, creator and editor,
 * folder location, import progress and several flags. The list properties start as empty arrays
 * and most strings start as empty strings. BuildingMetaDataId, PreviewFileId, WorkPhaseId,
 * FloorMetaId, Status, ModelId and ProjectId have no initializer and start null.
 */
using System;
using System.Collections.Generic;

using MessagePack;

using Cyritor.Shared.Attributes;
using Cyritor.Shared.Enums;
using Cyritor.Shared.Interfaces;
using Cyritor.Shared.Interfaces.Dto;

namespace Cyritor.Shared.DocumentVersion
{
    [MessagePackObject]
    public class DocumentVersionDto : IGetDto, ICacheable
    {
        [Key(0)]
        public string Id { get; set; } = string.Empty;

        [Key(1)]
        public DateTime TimeStamp { get; set; }

        [Key(2)]
        public int VersionNumber { get; set; }

        /// <summary>
        /// Array.Empty returns a shared empty array, so a new instance's id lists can be iterated
        /// without a null check.
        /// </summary>
        [Key(3)]
        public IReadOnlyList<string> DisciplineMetaDataIds { get; set; } = Array.Empty<string>();

        [Key(4)]
        public string BuildingMetaDataId { get; set; }

        /// <summary>
        /// Keys 5 and 8 are unused, so those array slots are written as nil.
        /// </summary>
        [Key(6)]
        public DateTime UploadDate { get; set; }

        [Key(7)]
        public DateTime EditDate { get; set; }

        [Key(9)]
        public CollaboratorDto Creator { get; set; }

        [Key(10)]
        public CollaboratorDto Editor { get; set; }

        [Key(11)]
        public string DocumentId { get; set; } = string.Empty;

        [Key(12)]
        public bool HasFolderAccess { get; set; }

        [Key(13)]
        public IReadOnlyList<string> CommentIds { get; set; } = Array.Empty<string>();

        [Key(14)]
        public IReadOnlyList<string> TagIds { get; set; } = Array.Empty<string>();

        [Key(15)]
        public IReadOnlyList<string> LinkedIssueIds { get; set; } = Array.Empty<string>();

        [Key(16)]
        public bool IsPrivate { get; set; }

        [Key(17)]
        public string PreviewFileId { get; set; }

        [Key(18)]
        public bool IsArchived { get; set; }

        [Key(19)]
        public string WorkPhaseId { get; set; }

        /// <summary>
        /// CreationDate is nullable, unlike UploadDate and EditDate, so an absent creation date is
        /// null rather than DateTime.MinValue.
        /// </summary>
        [Key(20)]
        public DateTime? CreationDate { get; set; }

        [Key(21)]
        public string FloorMetaId { get; set; }

        [Key(22)]
        public string FolderId { get; set; } = string.Empty;

        [Key(23)]
        public string Name { get; set; } = string.Empty;

        [Key(24)]
        public FileType FileType { get; set; }

        [Key(25)]
        public string OriginalFileName { get; set; } = string.Empty;

        [Key(26)]
        public string Status { get; set; }

        [Key(27)]
        public string FileId { get; set; } = string.Empty;

        [Key(28)]
        public IReadOnlyList<string> PdfAnnotationIds { get; set; } = Array.Empty<string>();

        /// <summary>
        /// FileSize is a long, so sizes beyond the int range fit.
        /// </summary>
        [Key(29)]
        public long FileSize { get; set; }

        [Key(30)]
        public string ModelId { get; set; }

        [Key(31)]
        public DocumentImportStatus DocumentImportStatus { get; set; }

        /// <summary>
        /// Both import dates are nullable and can be absent independently of DocumentImportStatus.
        /// </summary>
        [Key(32)]
        public DateTime? ImportStartDate { get; set; }

        [Key(33)]
        public DateTime? ImportFinishDate { get; set; }

        [Key(34)]
        public string ProjectId { get; set; }

        [Key(35)]
        public string NormalizedName { get; set; } = string.Empty;

        [Key(36)]
        public string FolderPath { get; set; } = string.Empty;

        [Key(37)]
        public bool IsNewest { get; set; }
    }
}
