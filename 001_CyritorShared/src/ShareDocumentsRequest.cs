using System;
using System.Collections.Generic;
using MessagePack;
using Cyritor.Shared.Email;

namespace Cyritor.Shared {
  /// <summary>
  /// All id and address lists default to empty arrays, so a request built without them carries no
  /// nulls.
  /// </summary>
  [MessagePackObject]
  public class ShareDocumentsRequest {
    [Key(0)]
    public IReadOnlyList<string> DocumentVersionIds { get; set; } = Array.Empty<string>();

    [Key(1)]
    /// <summary>
    /// Recipient email-adresses
    /// </summary>
    public IReadOnlyList<string> Emails { get; set; } = Array.Empty<string>();

    /// <summary>
    /// Not nullable. When left unset it holds DateTime.MinValue, and its Kind is not fixed here.
    /// </summary>
    [Key(2)]
    public DateTime ExpirationDateTime { get; set; }

    [Key(3)]
    /// <summary>
    /// Optional: Language for the mails.
    /// Default: Language of the user who shared the documents
    /// </summary>
    public LangType? EmailLanguage { get; set; }

    [Key(4)]
    /// <summary>
    /// Optional: Comment, which is shown to the collaborators.
    /// </summary>
    public string Comment { get; set; }

    [Key(5)]
    /// <summary>
    /// Ids of Collaborators, which will receive a Link to get a the documents.
    /// </summary>
    public IReadOnlyList<string> CollaboratorIds { get; set; } = Array.Empty<string>();

    [Key(6)]
    /// <summary>
    /// Ids of CollaboratorGroups, which will receive a Link to get a the documents.
    /// </summary>
    public IReadOnlyList<string> CollaboratorGroupIds { get; set; } = Array.Empty<string>();
  }
}
