/*
 * Stamp settings: whether a stamp is inserted on download, its position, and a locale that
 * defaults to an empty string.
 */
using MessagePack;
using Cyritor.Shared.Enums;

namespace Cyritor.Shared.StampSettings
{
  [MessagePackObject()]
  public class StampSettingsDto
  {
    [Key(0)]
    public bool IsStampInsertionOnDownloadEnabled { get; set; }

    [Key(1)]
    public StampPosition Position { get; set; }

    [Key(2)]
    public string Locale { get; set; } = string.Empty;
  }
}
