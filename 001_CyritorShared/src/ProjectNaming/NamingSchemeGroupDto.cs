/*
 * One group within a naming scheme: its type, name, separator and list of elements. Flags mark the
 * group as optional or as excluded from the clean name.
 */
using System.Collections.Generic;
using MessagePack;

namespace Cyritor.Shared.ProjectNaming
{
  [MessagePackObject()]
  public class NamingSchemeGroupDto
  {
    [Key(0)]
    public NamingSchemeGroupType Type { get; set; }

    [Key(1)]
    public string Name { get; set; }

    [Key(2)]
    public ProjectNamingGroupSeparatorType Separator { get; set; }

    [Key(3)]
    public IReadOnlyList<NamingSchemeGroupElementDto> GroupElements { get; set; }

    [Key(4)]
    public bool IsOptional { get; set; }

    [Key(5)]
    public bool ExcludeFromCleanName { get; set; }

    /// <summary>
    /// Null means the group has no length set.
    /// </summary>
    [Key(6)]
    public int? Length { get; set; }
  }
}
