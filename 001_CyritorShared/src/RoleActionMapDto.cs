/*
 * Maps one role action to whether that action is allowed, for MessagePack transport.
 */
using MessagePack;

namespace Cyritor.Shared
{
  [MessagePackObject()]
  public class RoleActionMapDto
  {
    [Key(0)]
    public RoleAction Action { get; set; }

    [Key(1)]
    public bool IsAllowed { get; set; }
  }
}
