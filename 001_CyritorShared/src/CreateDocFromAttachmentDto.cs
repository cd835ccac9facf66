/*
 * Names an email attachment, a new name and a target folder for creating a document; the ids
 * default to empty strings.
 */
using MessagePack;

namespace Cyritor.Shared
{
    [MessagePackObject]
    public class CreateDocFromAttachmentDto
    {
        [Key(0)]
        public string EmailId { get; set; } = string.Empty;
        [Key(1)]
        public string AttachmentId { get; set; } = string.Empty;
        /// <summary>
        /// Unlike the ids, NewName has no default and stays null unless set.
        /// </summary>
        [Key(2)]
        public string NewName { get; set; }
        [Key(3)]
        public string FolderId { get; set; } = string.Empty;
    }
}
