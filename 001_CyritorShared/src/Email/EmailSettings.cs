/*
 * Plain settings for document and issue emails, each with an on/off flag and a send interval. The
 * class has no MessagePack attributes.
 */
namespace Cyritor.Shared.Email {
  public class EmailSettings {
    /// <summary>
    /// Builds a new instance on each access, so a caller can change the result without altering
    /// later defaults.
    /// </summary>
    public static EmailSettings Default => new EmailSettings {
      DocEmailEnabled = true,
      DocEmailInterval = EmailIntervalType.Daily,
      IssueEmailEnabled = true,
      IssueEmailInterval = EmailIntervalType.Weekly
    };

    public bool DocEmailEnabled { get; set; }
    public EmailIntervalType DocEmailInterval { get; set; }
    public bool IssueEmailEnabled { get; set; }
    public EmailIntervalType IssueEmailInterval { get; set; }
  }
}
