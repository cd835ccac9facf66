/*
 * Visual state of a model view, kept as lists of component global ids: selected components, color
 * groups, visibility exceptions and transparent components.
 */
using System;
using System.Collections.Generic;
using MessagePack;

namespace Cyritor.Shared {
  [MessagePackObject]
  public class VisualStatesContainer {
    /// <summary>
    /// Every list defaults to an empty array, so a new container has no selection, coloring or
    /// exceptions and needs no null checks.
    /// </summary>
    [Key(0)]
    public IReadOnlyList<string> SelectedGlobalIds { get; set; } = Array.Empty<string>();

    [Key(1)]
    public IReadOnlyList<ComponentsColorGroup> ColorGroups { get; set; } = Array.Empty<ComponentsColorGroup>();

    [Key(2)]
    public IReadOnlyList<string> VisbilityExceptionGlobalIds { get; set; } = Array.Empty<string>();

    [Key(3)]
    public IReadOnlyList<string> TransparentGlobalIds { get; set; } = Array.Empty<string>();
  }
}
