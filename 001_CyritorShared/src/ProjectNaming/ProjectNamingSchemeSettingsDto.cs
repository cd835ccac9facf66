/*
 * Project-wide switches for enforcing naming schemes on upload and for letter versioning.
 */
using MessagePack;

namespace Cyritor.Shared.ProjectNaming
{
  [MessagePackObject()]
  public class ProjectNamingSchemeSettingsDto
  {
    /// <summary>
    /// Keys start at 1, which leaves array slot 0 empty in the serialized form.
    /// </summary>
    [Key(1)]
    public bool ForceUploadRestriction { get; set; }

    [Key(2)]
    public bool BypassRestrictionForPrivateDocs { get; set; }

    [Key(3)]
    public bool AllowUploadFilesWhenSchemaByTypeNotFound { get; set; }

    [Key(4)]
    public bool UseLetterVersioning { get; set; }
  }
}
