/*
 * Carries an id and a name together with a mutable list of collaborator ids.
 */
using System.Collections.Generic;
using MessagePack;

namespace Cyritor.Shared
{
    [MessagePackObject]
    public class UpdateCollaboratorDto
    {
        [Key(0)]
        public string Id { get; set; }

        [Key(1)]
        public string Name { get; set; }
        [Key(2)]
        public List<string> CollaboratorIds { get; set; }
    }
}
