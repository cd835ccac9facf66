using MessagePack;
using System.Collections.Generic;
using Cyritor.Shared.Classes;
using Cyritor.Shared.ProjectNaming;

namespace Cyritor.Shared.PersistDto
{
    /// <summary>
    /// For persisting or creating a NamingScheme.
    /// </summary>
    [MessagePackObject(false)]
    public class PersistNamingSchemeDto 
    {
        /// <summary>
        /// The identifier of the naming scheme.
        /// </summary>
        [Key(0)]
        public string? Id { get; set; }
        /// <summary>
        /// The identifier of the project the naming scheme belongs to.
        /// </summary>
        [Key(1)]
        public string ProjectId { get; set; } = string.Empty;
        /// <summary>
        /// The updated name of the naming scheme.
        /// </summary>
        [Key(2)]
        public PropertyUpdate<string?>? Name { get; set; }
        /// <summary>
        /// Determines, if the meta data mapping in the files is allowed.
        /// </summary>
        [Key(3)]
        public PropertyUpdate<bool>? AllowMetaMapping { get; set; }
        /// <summary>
        /// The updated list of groups, that build the naming scheme.
        /// </summary>
        [Key(4)]
        public PropertyUpdate<IReadOnlyList<NamingSchemeGroupDto>?>? Groups { get; set; }
        /// <summary>
        /// The updated list of file types the naming scheme applies to.
        /// </summary>
        [Key(5)]
        public PropertyUpdate<IReadOnlyList<string>?>? ApplyFileTypes { get; set; }
    }
}
