/*
 * Carries a project id and a new inbox name, both empty by default.
 */
using MessagePack;

namespace Cyritor.Shared
{
    public class RenameInboxDto
    {
        public string ProjectId { get; set; } = string.Empty;
        public string Name { get; set; } = string.Empty;
    }
}
