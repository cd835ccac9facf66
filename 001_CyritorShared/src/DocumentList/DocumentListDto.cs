/*
 * Stored document list as returned with its Id and CreatorId. Those extra fields shift the keys,
 * so ProjectId is key 2 here but key 1 in the creation request.
 */
using System.Collections.Generic;

using MessagePack;

using Cyritor.Shared.Attributes;
using Cyritor.Shared.Interfaces.Dto;

namespace Cyritor.Shared.DocumentList
{
    [MessagePackObject]
    public class DocumentListDto
    {
        [Key(0)]
        public string Id { get; set; }

        [Key(1)]
        public string Name { get; set; }

        [Key(2)]
        public string ProjectId { get; set; }

        [Key(3)]
        public string CreatorId { get; set; }

        [Key(4)]
        public IReadOnlyList<string> DocumentVersionIds { get; set; }

        [Key(5)]
        public bool IsPrivate { get; set; }
    }
}
