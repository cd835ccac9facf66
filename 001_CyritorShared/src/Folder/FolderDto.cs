/*
 * Describes a folder for MessagePack transport: its place in a project's folder tree through
 * parent and child references, collaborator and group access lists, and document counts and dates.
 */
using System;
using System.Collections.Generic;
using MessagePack;
using Cyritor.Shared.Interfaces.Dto;

namespace Cyritor.Shared.Folder;

[MessagePackObject]
public class FolderDto
{
	[Key(0)]
	public string Id { get; set; }
	[Key(1)]
	public string Name { get; set; }
	[Key(2)]
	public string CreatorId { get; set; }

	[Key(3)]
	public bool IsTopLevel { get; set; }

	[Key(4)]
	public string ParentId { get; set; }
	[Key(5)]
	public string ProjectId { get; set; }
	/// <summary>
	/// Defaults to an empty array, so an unset list reads as empty rather than null.
	/// </summary>
	[Key(6)]
	public IReadOnlyList<string> ChildFolderIds { get; set; } = Array.Empty<string>();
	/// <summary>
	/// Unlike the id list, this has no default and stays null unless filled, so the nested folder
	/// tree is optional.
	/// </summary>
	[Key(7)]
	public IReadOnlyList<FolderDto> ChildFolders { get; set; }
	[Key(8)]
	public string[] AccessCollaboratorIds { get; set; } = Array.Empty<string>();
	[Key(9)]
	public string[] ReadOnlyCollaboratorIds { get; set; } = Array.Empty<string>();
	[Key(10)]
	public string[] AccessGroupsIds { get; set; } = Array.Empty<string>();
	[Key(11)]
	public string[] ReadOnlyGroupsIds { get; set; } = Array.Empty<string>();
	[Key(12)]
	public FolderAccessType AccessType { get; set; }
	[Key(13)]
	public bool InheritAccess { get; set; }
	[Key(14)]
	public bool IsDefault { get; set; }
	[Key(15)]
	public bool HasFolderAccess { get; set; }
	[Key(16)]
	public int DocumentCount { get; set; }
	[Key(17)]
	public DateTime? LastDocumentUpdateDate { get; set; }
	[Key(18)]
	public DateTime EditDate { get; set; }
	[Key(19)]
	public DateTime CreationDate { get; set; }
}
