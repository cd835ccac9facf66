using System;
using System.Collections.Generic;
using System.Numerics;
using MessagePack;
using Cyritor.Shared.Interfaces.Dto;

namespace Cyritor.Shared
{
    /// <summary>
    /// An element from an IFC-Document.
    /// </summary>
    [MessagePackObject]
    // Interface needed for JsonConvert.SerializeObject(PreapredResponse)
    public class NodeDto : IGetDto
    {
        /// <summary>
        /// Unique identifier of the element
        /// </summary>
        [Key(0)]
        public string GlobalId { get; set; }

        /// <summary>
        /// Id of the element
        /// </summary>
        [Key(1)]
        public string Id { get; set; }

        /// <summary>
        /// Name of the element
        /// </summary>
        [Key(2)]
        public string ElementName { get; set; }

        /// <summary>
        /// Type of the element
        /// </summary>
        [Key(3)]
        public string ElementType { get; set; }

        /// <summary>
        /// Kept at key 4 so that older payloads still deserialize; new code reads ShapeInstanceId
        /// and the ShapeInstanceDto instead.
        /// </summary>
        [Key(4)]
        [Obsolete(message: "Do not access shape information via the Node entity directly. Shape information was moved to ShapeInstance, please use that instead. Shape information will be removed from the Node entity in a future refactoring.")]
        public string ShapeId { get; set; }

        /// <summary>
        /// Ids of the styles of the element
        /// </summary>
        [Key(5)]
        [Obsolete(message: "Do not access shape information via the Node entity directly. Shape information was moved to ShapeInstance, please use that instead. Shape information will be removed from the Node entity in a future refactoring.")]
        public IReadOnlyList<string> StyleIds { get; set; }

        /// <summary>
        /// Ids of elements, which are contained in the element
        /// </summary>
        [Key(6)]
        public IReadOnlyList<string> ContainsNodeIds { get; set; }

        /// <summary>
        /// Ids of elements, in which the element is contained
        /// </summary>
        [Key(7)]
        public IReadOnlyList<string> ContainedInNodeIds { get; set; }

        /// <summary>
        /// Ids of elements, which are decomposed by the element
        /// </summary>
        [Key(8)]
        public IReadOnlyList<string> IsDecomposedByNodeIds { get; set; }

        /// <summary>
        /// Ids of elements, by which the element is decomposed
        /// </summary>
        [Key(9)]
        public IReadOnlyList<string> DecomposesNodeIds { get; set; }

        /// <summary>
        /// Ids of the properties of the element
        /// </summary>
        [Key(10)]
        public IReadOnlyList<string> PropertyGroupIds { get; set; }

        /// <summary>
        /// Transformation from world space to component space
        /// </summary>
        [Key(11)]
        [Obsolete(message: "Do not access shape information via the Node entity directly. Shape information was moved to ShapeInstance, please use that instead. Shape information will be removed from the Node entity in a future refactoring.")]
        public Matrix4x4 Transform { get; set; }

        /// <summary>
        /// Position of the element within the IFC document. It is an int, so it defaults to 0 when
        /// the sender leaves it unset.
        /// </summary>
        [Key(12)]
        public int IfcOrderIndex { get; set; }

        /// <summary>
        /// Ids of openings of the element
        /// </summary>
        [Key(13)]
        public IReadOnlyList<string> OpeningIds { get; set; }

        /// <summary>
        /// Ids of elements the element is filling
        /// </summary>
        [Key(14)]
        public IReadOnlyList<string> FillsVoidsIds { get; set; }

        /// <summary>
        /// Last change date of the element
        /// </summary>
        [Key(15)]
        public DateTime TimeStamp { get; set; }

        /// <summary>
        /// Points to the ShapeInstanceDto that now carries ShapeId, StyleIds and Transform for this
        /// element.
        /// </summary>
        [Key(16)]
        public string ShapeInstanceId { get; set; }


        /// <summary>
        /// Lets an element be traced back to its ModelFileDto without walking the Nodes list.
        /// </summary>
        [Key(17)]
        public string ModelFileId { get; set; }
    }
}
