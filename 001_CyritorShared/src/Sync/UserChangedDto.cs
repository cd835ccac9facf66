/*
 * Reports that the user with the given id was affected by an operation of the given type.
 */
using MessagePack;
using Cyritor.Shared.Enums.Sync;

namespace Cyritor.Shared.Sync
{
  [MessagePackObject()]
  public class UserChangedDto
  {
    [Key(0)]
    public string UserId { get; set; }

    [Key(1)]
    public OperationType OperationType { get; set; }
  }
}
