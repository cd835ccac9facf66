using MessagePack;

namespace Cyritor.Shared
{
  [MessagePackObject()]
  public class StoreyMap
  {
    [Key(0)]
    /// <summary>
    /// Long: must be stored in string to avoid loss in js client
    /// </summary>
    public string ResourceId { get; set; }
    [Key(1)]
    public string StoreyName { get; set; }
    /// <summary>
    /// Nullable: a storey without bounds serialises this key as nil.
    /// </summary>
    [Key(2)]
    public Bounds? StoreyBounds { get; set; }
    [Key(3)]
    public string SvgResourceId { get; set; }
    [Key(4)]
    public string JsonResourceId { get; set; }
    
  }
}
