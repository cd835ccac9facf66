using MessagePack;
using Cyritor.Shared.Classes;
using Cyritor.Shared.Interfaces.Dto;

namespace Cyritor.Shared.PersistDto
{
    /// <summary>
    ///  For persisting and creating a comment.
    /// </summary>
    [MessagePackObject(false)]
    public class PersistCommentDto : IPostDto, IPutDto
    {
        /// <summary>
        /// The identifier of the comment DTO.
        /// </summary>
        [Key(0)]
        public string? Id { get; set; }
        /// <summary>
        /// The identifier of the associated issue.
        /// </summary>
        [Key(2)]
        public PropertyUpdate<string?>? IssueId { get; set; }
        /// <summary>
        /// The text content of the comment.
        /// </summary>
        [Key(3)]
        public PropertyUpdate<string?>? Text { get; set; }
    }
}
