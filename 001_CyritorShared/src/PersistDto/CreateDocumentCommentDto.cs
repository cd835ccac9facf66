/*
 * MessagePack payload for adding a text comment to one document version.
 */
using MessagePack;

namespace Cyritor.Shared.PersistDto
{
  [MessagePackObject()]
  public class CreateDocumentCommentDto
  {
    [Key(0)]
    public string DocumentVersionId { get; set; }

    [Key(1)]
    public string Text { get; set; }
  }
}
