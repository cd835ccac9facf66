/*
 * Carries the same three fields under the same keys as StampSettingsDto for changing the settings.
 * Locale defaults to an empty string.
 */
using MessagePack;
using Cyritor.Shared.Enums;

namespace Cyritor.Shared.StampSettings
{
  [MessagePackObject()]
  public class UpdateStampSettingsDto
  {
    [Key(0)]
    public bool IsStampInsertionOnDownloadEnabled { get; set; }

    [Key(1)]
    public StampPosition Position { get; set; }

    [Key(2)]
    public string Locale { get; set; } = string.Empty;
  }
}
