/*
 * Named file-naming scheme for one project, built from an ordered list of groups and applied to
 * the listed file types. It also carries an AllowMetaMapping flag.
 */
using System.Collections.Generic;
using MessagePack;

namespace Cyritor.Shared.ProjectNaming
{
  [MessagePackObject()]
  public class NamingSchemeDto
  {
    [Key(0)]
    public string Id { get; set; }

    [Key(1)]
    public string ProjectId { get; set; }

    [Key(2)]
    public string Name { get; set; }

    [Key(3)]
    public bool AllowMetaMapping { get; set; }

    [Key(4)]
    public IReadOnlyList<NamingSchemeGroupDto> Groups { get; set; }

    [Key(5)]
    public IReadOnlyList<string> ApplyFileTypes { get; set; }
  }
}
