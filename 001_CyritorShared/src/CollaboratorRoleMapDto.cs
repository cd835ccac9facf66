using MessagePack;

namespace Cyritor.Shared
{
  [MessagePackObject()]
  public class CollaboratorRoleMapDto
  {
    /// <summary>
    /// Id of the CollaboratorProject
    /// </summary>
    [Key(0)]
    public string CollaboratorId { get; set; }

    /// <summary>
    /// Each entry pairs one collaborator with one role definition.
    /// </summary>
    [Key(1)]
    public string RoleDefinitionId { get; set; }
  }
}
