using MessagePack;
using Cyritor.Shared.Classes;
using Cyritor.Shared.Interfaces.Dto;

namespace Cyritor.Shared.PersistDto
{
    /// <summary>
    /// For persisting or creating a MetaData.
    /// </summary>
    [MessagePackObject(false)]
    public class PersistMetaDataDto : IPutDto, IPostDto
    {
        /// <summary>
        /// The identifier of the MetaData.
        /// </summary>
        [Key(0)]
        public string? Id { get; set; }

        /// <summary>
        /// The updated abbreviation of the MetaData.
        /// </summary>
        [Key(2)]
        public PropertyUpdate<string?>? Abbreviation { get; set; }
        /// <summary>
        /// The updated name of the MetaData.
        /// </summary>
        [Key(3)]        
        public PropertyUpdate<string?>? Name { get; set; }
        /// <summary>
        /// The id of the project the persisted MetaData belongs to.
        /// </summary>
        [Key(4)]
        public string? ProjectId { get; set; }
    }
}
