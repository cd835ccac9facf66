/*
 * Pairs one color string with the global ids of the components it applies to. Both are set by the
 * constructor and serialized by integer key.
 */
using System.Collections.Generic;
using MessagePack;

namespace Cyritor.Shared {
  [MessagePackObject]
  public class ComponentsColorGroup {
    public ComponentsColorGroup(string color, IReadOnlyList<string> componentGlobalIds) {
      Color = color;
      ComponentGlobalIds = componentGlobalIds;
    }

    [Key(0)]
    public string Color { get; set; }

    [Key(1)]
    public IReadOnlyList<string> ComponentGlobalIds { get; set; }
  }
}
