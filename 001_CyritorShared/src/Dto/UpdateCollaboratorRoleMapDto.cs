/*
 * Carries a whole list of collaborator-to-role-definition mappings as one MessagePack payload
 * under key 0.
 */
using System.Collections.Generic;
using MessagePack;

namespace Cyritor.Shared.Dto
{
  [MessagePackObject()]
  public class UpdateCollaboratorRoleMapDto
  {
    [Key(0)]
    public IReadOnlyList<CollaboratorRoleMapDto> CollaboratorRoles { get; set; }
  }
}
