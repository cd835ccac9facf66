/*
 * Assigns a value of a property definition to the component with the given global id, and adds a
 * status, a timestamp and an outdated flag. The value sits in the field for its kind: a text list,
 * a single text, or a nullable boolean, integer, real or Logical.
 */
using System;
using System.Collections.Generic;
using MessagePack;
using Cyritor.Shared.Interfaces.Dto;

namespace Cyritor.Shared
{
    [MessagePackObject]
    public class PropertyAssignmentDto : IGetDto
    {
        [Key(0)]
        public string Id { get; set; }

        [Key(1)]
        public string PropertyDefinitionId { get; set; }

        [Key(2)]
        public string ComponentGlobalId { get; set; }

        [Key(3)]
        public IReadOnlyList<string> TextValues { get; set; }

        [Key(4)]
        public string TextValue { get; set; }

        /// <summary>
        /// Nullable, so false and zero can be told apart from no value; IntValue, RealValue and
        /// LogicalValue work the same way.
        /// </summary>
        [Key(5)]
        public bool? BooleanValue { get; set; }

        [Key(6)]
        public int? IntValue { get; set; }

        [Key(7)]
        public double? RealValue { get; set; }

        [Key(8)]
        public Logical? LogicalValue { get; set; }

        [Key(9)]
        public PropertyAssignmentStatus Status { get; set; }

        [Key(10)]
        public DateTime TimeStamp { get; set; }

        [Key(11)]
        public bool IsOutdated { get; set; }

    }
}
