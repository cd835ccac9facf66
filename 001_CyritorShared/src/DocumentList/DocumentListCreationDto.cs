/*
 * Request to create a document list in a project from a set of document version ids, with a
 * private flag. No field has a default, so each starts null or false.
 */
using System.Collections.Generic;

using MessagePack;

using Cyritor.Shared.Attributes;

namespace Cyritor.Shared.DocumentList
{
    [MessagePackObject]
    public class DocumentListCreationDto
    {
        [Key(0)]
        public string Name { get; set; }

        [Key(1)]
        public string ProjectId { get; set; }

        [Key(2)]
        public IReadOnlyList<string> DocumentVersionIds { get; set; }

        [Key(3)]
        public bool IsPrivate { get; set; }
    }
}
