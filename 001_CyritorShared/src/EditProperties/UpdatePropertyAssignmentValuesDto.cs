/*
 * New value for one property assignment. Its keys start at 1, so slot 0 is nil.
 */
using System.Collections.Generic;

using MessagePack;

using Cyritor.Shared.Attributes;

namespace Cyritor.Shared.EditProperties
{
    [MessagePackObject]
    public class UpdatePropertyAssignmentValuesDto
    {
        [Key(1)]
        public string Id { get; set; }

		#region partial value

		/// <summary>
		/// There is one field per value kind, and text has both a list and a single value. The
		/// boolean, numeric and Logical fields are nullable, so unset ones serialize as nil.
		/// </summary>
		[Key(2)]
		public IReadOnlyList<string> TextValues { get; set; }

		[Key(3)]
		public string TextValue { get; set; }

		[Key(4)]
		public bool? BooleanValue { get; set; }

		[Key(5)]
		public int? IntValue { get; set; }

		[Key(6)]
		public double? RealValue { get; set; }

		[Key(7)]
		public Logical? LogicalValue { get; set; }

		#endregion
	}
}
