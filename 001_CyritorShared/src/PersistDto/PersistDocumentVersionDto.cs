using MessagePack;
using System;
using System.Collections.Generic;
using Cyritor.Shared.Classes;
using Cyritor.Shared.Interfaces.Dto;

namespace Cyritor.Shared.PersistDto
{
    /// <summary>
    /// Used for persisting and creating a document version.
    /// </summary>
    [MessagePackObject(false)]
    public class PersistDocumentVersionDto : IPostDto, IPutDto
    {
        /// <summary>
        /// The id of the document version.
        /// </summary>
        [Key(0)]
        public string? Id { get; set; }
        /// <summary>
        /// The updated time stamp of the document version.
        /// </summary>
        [Key(1)]
        public DateTime TimeStamp { get; set; }
        /// <summary>
        /// The updated discipline id.
        /// </summary>
        [Key(2)]
        public string Discipline { get; set; }
        /// <summary>
        /// The updated building id.
        /// </summary>
        [Key(3)]
        public string Building { get; set; }
        /// <summary>
        /// The updated work phase id.
        /// </summary>
        [Key(4)]
        public PropertyUpdate<string?>? WorkPhaseId { get; set; }
        /// <summary>
        /// The ids of the updated metatags.
        /// </summary>
        [Key(5)]
        public PropertyUpdate<IReadOnlyList<string>?>? TagIds { get; set; }
        /// <summary>
        /// The updated doc status id.
        /// </summary>
        [Key(6)]
        public PropertyUpdate<string?>? DocStatusId { get; set; }
        /// <summary>
        /// The updated id of the floor this document belongs to.
        /// </summary>
        [Key(8)]
        public string Floor { get; set; }
    }
}
