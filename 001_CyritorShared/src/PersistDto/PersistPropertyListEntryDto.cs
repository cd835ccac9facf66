using MessagePack;
using System.Collections.Generic;
using Cyritor.Shared.Classes;
using Cyritor.Shared.Interfaces.Dto;

namespace Cyritor.Shared.PersistDto
{
    /// <summary>
    /// For persisting or creating a PropertyListEntry.
    /// </summary>
    [MessagePackObject]
    public class PersistPropertyListEntryDto : IPutDto
    {
        /// <summary>
        /// The identifier of the PropertyListEntry.
        /// </summary>
        [Key(0)]
        public string? Id { get; set; }

        /// <summary>
        /// The updated values of the entry.
        /// </summary>
        [Key(1)] 
        public PropertyUpdate<List<string>?>? Values { get; set; }
    }
}
