using System.Collections.Generic;
using MessagePack;

namespace Cyritor.Shared
{
    [MessagePackObject]
    public class CollaboratorRoleDefinitionDto
    {
        /// <summary>
        /// Only key 1 is left empty; the remaining keys must keep their numbers.
        /// </summary>
        [Key(0)]
        public string RoleId { get; set; }
        /* Die vormalige Eigenschaft ProjectId entfällt (wird nicht mehr gebraucht), damit die nachfolgenden Eigenschaften die gleiche Indizierung wie in RoleDto behalten. */
        [Key(2)]
        public string RoleName { get; set; }
        [Key(3)]
        public bool IsAdmin { get; set; }
        [Key(4)]
        public IReadOnlyList<RoleActionMapDto> Actions { get; set; }
    }
}
