/*
 * Generic MessagePack wrapper that carries one value of type T under integer key 0.
 */
using MessagePack;

namespace Cyritor.Shared.Classes
{
  [MessagePackObject(keyAsPropertyName: false)]
  public class PropertyUpdate<T>
  {
    [Key(0)]
    public T Value { get; set; }

    public void Set(T value) {
      this.Value = value;
    }
  }
}
