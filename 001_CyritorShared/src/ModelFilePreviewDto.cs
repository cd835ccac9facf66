using System;
using MessagePack;
using Cyritor.Shared.Attributes;
using Cyritor.Shared.Interfaces.Dto;

namespace Cyritor.Shared
{
    /// <summary>
    /// This class is the representation of a <see cref="ModelFileEntity"/> when it was loaded without
    /// the field defined to be used on the <see cref="ModelFileDto"/> but on a small amount of fields.
    /// </summary>
    [MessagePackObject]
    [PreviewDto]
    // Interface needed for JsonConvert.SerializeObject(PreapredResponse)
    public class ModelFilePreviewDto : IGetDto 
    {
        /// <summary>
        /// Id of the model file.
        /// </summary>
        [Key(0)]
        public string Id { get; set; }

        /// <summary>
        /// Last change date of the model file.
        /// </summary>
        [Key(1)]
        public DateTime TimeStamp { get; set; }

        /// <summary>
        /// Name of the model file.
        /// </summary>
        [Key(2)]
        public string Name { get; set; }
        
        /// <summary>
        /// Identifier of the structure demanded file in GridFs, defined to display the model.
        /// </summary>
        [Key(3)]
        public string FileId { get; set; }

        /// <summary>
        /// File name of the model file.
        /// </summary>
        [Key(4)]
        public string FileName { get; set; }

        /// <summary>
        /// DisciplineId of the model file.
        /// </summary>
        [Key(5)]
        public string Discipline { get; set; }

        /// <summary>
        /// BuildingId of the model file.
        /// </summary>
        [Key(6)]
        public string Building { get; set; }

        /// <summary>
        /// FloorId of the model file.
        /// </summary>
        [Key(7)]
        public string Floor { get; set; }

        /// <summary>
        /// AuthorId of the model file's author.
        /// </summary>
        [Key(8)]
        public string AuthorId { get; set; }

        /// <summary>
        /// Author of the model file.
        /// </summary>
        [Key(9)]
        public CollaboratorDto Author { get; set; }

        /// <summary>
        /// Creation date of the model file.
        /// </summary>
        [Key(10)]
        public DateTime CreationDate { get; set; }

        /// <summary>
        /// Unlike ModelFileDto, the preview puts Version at key 11 and CreationDate at key 10. The
        /// two types are not wire-compatible, so one must not be deserialized as the other.
        /// </summary>
        [Key(11)]
        public int Version { get; set; }

        /// <summary>
        /// True only when discipline, building and floor all match, ignoring case with invariant
        /// culture rules. For example, "ARCH" matches "arch". A null Discipline, Building or Floor
        /// on this instance throws NullReferenceException. A null argument compared with a non-null
        /// field gives false.
        /// </summary>
        public bool IsSameKind(
            string disciplineId,
            string buildingId,
            string floorId) =>
            Discipline.Equals(disciplineId, StringComparison.InvariantCultureIgnoreCase) &&
            Building.Equals(buildingId, StringComparison.InvariantCultureIgnoreCase) &&
            Floor.Equals(floorId, StringComparison.InvariantCultureIgnoreCase);
    }
}
