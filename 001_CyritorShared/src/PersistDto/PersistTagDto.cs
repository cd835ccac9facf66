using MessagePack;
using Cyritor.Shared.Classes;
using Cyritor.Shared.Interfaces.Dto;

namespace Cyritor.Shared.PersistDto
{
    /// <summary>
    /// For persisting or creating a Tag.
    /// </summary>
    [MessagePackObject(false)]
    public class PersistTagDto : IPostDto, IPutDto
    {
        /// <summary>
        /// The identifier of the tag.
        /// </summary>
        [Key(0)]
        public string? Id { get; set; }
        /// <summary>
        /// The identifier of the project the tag belongs to.
        /// </summary>
        [Key(2)]
        public string? ProjectId { get; set; }
        /// <summary>
        /// The updated name of the tag.
        /// </summary>
        [Key(3)]
        public PropertyUpdate<string?>? Name { get; set; }
        /// <summary>
        /// The updated color of the tag as string representation ('#RRGGBBAA').
        /// </summary>
        [Key(4)]
        public PropertyUpdate<string?>? Color { get; set; }
    }     
}
