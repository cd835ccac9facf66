/*
 * Changes to a document list, holding a new name and the whole list of document version ids.
 */
using System.Collections.Generic;

using MessagePack;

using Cyritor.Shared.Attributes;

namespace Cyritor.Shared.DocumentList
{
    [MessagePackObject]
    public class DocumentListUpdateDto
    {
        [Key(0)]
        public string Name { get; set; }

        [Key(1)]
        public IReadOnlyList<string> DocumentVersionIds { get; set; }
    }
}
