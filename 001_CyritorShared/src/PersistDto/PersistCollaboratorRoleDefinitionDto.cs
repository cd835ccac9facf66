using MessagePack;
using System.Collections.Generic;
using Cyritor.Shared.Classes;
using Cyritor.Shared.Interfaces.Dto;

namespace Cyritor.Shared.PersistDto
{
    /// <summary>
    /// For persisting or creating a collaborator role definition.
    /// </summary>
    [MessagePackObject(false)]
    public class PersistCollaboratorRoleDefinitionDto : IPostDto, IPutDto
    {
        /// <summary>
        /// The identifier of the collaborator role definition.
        /// </summary>
        [Key(0)]
        public string? Id { get; set; }
        /// <summary>
        /// The updated name of the collaborator role definition.
        /// </summary>
        [Key(2)]
        public PropertyUpdate<string?>? Name { get; set; }
        /// <summary>
        /// The updated definition of the allowed actions (not a complete list) for this role.  
        /// </summary>
        [Key(3)]
        public PropertyUpdate<IReadOnlyList<RoleActionMapDto>?>? Actions { get; set; }


    }
}
