/*
 * Names the document versions to move from one folder to another, with defaults that keep every
 * field non-null when unset.
 */
using System;
using System.Collections.Generic;
using MessagePack;
using Newtonsoft.Json;
using Cyritor.Shared.Interfaces.Dto;

namespace Cyritor.Shared.Folder;

[MessagePackObject]
public class MoveDocumentToFolderDto
{
	[Key(0)]
	public IReadOnlyList<string> DocumentVersionIds { get; set; } = Array.Empty<string>();
	
	[Key(1)]
	public string SourceFolderId { get; set; } = string.Empty;
	[Key(2)]
	public string DestFolderId { get; set; } = string.Empty;

	/// <summary>
	/// Renders all three fields as a JSON string via Json.NET.
	/// </summary>
	public override string ToString()
	{
		return JsonConvert.SerializeObject(this);
	}

}
