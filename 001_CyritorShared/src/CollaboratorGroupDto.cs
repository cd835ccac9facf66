/*
 * Holds a named group of collaborator ids, flags for default and selected state, and a related
 * role id, serialized by MessagePack.
 */
using System.Collections.Generic;
using MessagePack;

namespace Cyritor.Shared
{
    [MessagePackObject]
    public class CollaboratorGroupDto
    {
        [Key(0)]
        public string Id { get; set; }
        [Key(1)]
        public string Name { get; set; }
        /// <summary>
        /// A mutable List, so holders can add or remove ids in place.
        /// </summary>
        [Key(2)]
        public List<string> CollaboratorIds { get; set; }
        [Key(3)]
        public bool IsDefault { get; set; }
        [Key(4)]
        public string RelatedRoleId { get; set; }
        [Key(5)]
        public bool IsSelected { get; set; }
    }
}
