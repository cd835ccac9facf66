/*
 * Carries a single document query string for filtering document versions.
 */
using MessagePack;

namespace Cyritor.Shared.Filters;

[MessagePackObject]
public class DocumentVersionFilteringSettingsDto
{
    [Key(0)]
    public string DocumentQuery { get; set; }
}
