using MessagePack;
using Newtonsoft.Json;
using System.Collections.Generic;
using Cyritor.Shared.Classes;
using Cyritor.Shared.Folder;

namespace Cyritor.Shared.PersistDto;

/// <summary>
/// For persisting or creating a Folder.
/// </summary>
[MessagePackObject(false)]
public class PersistsFolderDto
{
    #region properties
    /// <summary>
    /// The identifier of the folder.
    /// </summary>
    [Key(0)]
    public PropertyUpdate<string?>? Id { get; set; }

    /// <summary>
    /// The updated name of the folder.
    /// </summary>
    [Key(1)]
    public PropertyUpdate<string?>? Name { get; set; }

    /// <summary>
    /// The updated list of ids of user or user groups who have access to the folder.
    /// </summary>
    [Key(2)]
    public PropertyUpdate<IReadOnlyList<string>?>? AccessIds { get; set; }

    /// <summary>
    /// The updated value representing whether the folder is the topmost folder.
    /// </summary>
    [Key(3)]
    public PropertyUpdate<bool>? IsTopLevel { get; set; }

    /// <summary>
    /// The id of the project id the folder belongs to.
    /// </summary>
    [Key(4)]
    public PropertyUpdate<string?>? ProjectId { get; set; }

    /// <summary>
    /// The parent folder ID of the folder.
    /// </summary>
    [Key(5)]
    public PropertyUpdate<string?>? ParentId { get; set; }

    /// <summary>
    /// The updated access type of the folder.
    /// </summary>
    [Key(6)]
    public PropertyUpdate<FolderAccessType>? AccessType { get; set; }

    /// <summary>
    /// Determines whether the access rights of the folder come from the parent folder or are set manually.
    /// </summary>
    [Key(7)]
    public PropertyUpdate<bool>? InheritAccess { get; set; }

    /// <summary>
    /// A list of ids of read-only users, for this folder.
    /// </summary>
    [Key(9)]
    public PropertyUpdate<IReadOnlyList<string>?>? ReadOnlyUserIds { get; set; }
    
    /// <summary>
    /// A list of ids of access user groups, for this folder.
    /// </summary>
    [Key(10)]
    public PropertyUpdate<IReadOnlyList<string>?>? AccessGroupsIds { get; set; }

    /// <summary>
    /// A list of ids of read-only user groups, for this folder.
    /// </summary>
    [Key(11)]
    public PropertyUpdate<IReadOnlyList<string>?>? ReadOnlyGroupsIds { get; set; }
    #endregion properties

    /// <summary>
    /// Returns a JSON string representation of the <see cref="PersistsFolderDto"/>.
    /// </summary>
    /// <returns>A string that represents the current object.</returns>
    public override string ToString()
    {
        // Serializes every public property with Newtonsoft.Json default settings. Nested
        // PropertyUpdate wrappers appear as their JSON form, and the MessagePack key numbers play
        // no part. Key 8 is unused in this type, so MessagePack leaves that slot empty; keep the
        // numbering stable.
        return JsonConvert.SerializeObject(this);    
    }
}
