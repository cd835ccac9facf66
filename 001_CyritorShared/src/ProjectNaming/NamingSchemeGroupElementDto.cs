/*
 * Single element inside a naming group. It may reference a meta id, tag ids, an abbreviation, a
 * length or a date type, and can show the version as a letter.
 */
using System.Collections.Generic;
using MessagePack;
using Cyritor.Shared.Email;

namespace Cyritor.Shared.ProjectNaming
{
  [MessagePackObject()]
  public class NamingSchemeGroupElementDto
  {
    [Key(0)]
    public string Name { get; set; }

    [Key(1)]
    public string MetaId { get; set; }

    [Key(2)]
    public IReadOnlyList<string> TagIds { get; set; }

    [Key(3)]
    public string Abbreviation { get; set; }

    [Key(4)]
    public int? Length { get; set; }

    /// <summary>
    /// Nullable, so an element without a date leaves this unset instead of taking the enum's
    /// default.
    /// </summary>
    [Key(5)]
    public NamingSchemeDateType? DateType { get; set; }

    [Key(6)]
    public bool VersionAsLetter { get; set; }
  }
}
