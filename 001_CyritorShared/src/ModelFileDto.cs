/*
 * Describes a model file for MessagePack transfer: its id, timestamp, name, stored file, author,
 * creation date, version, group ids, node elements, bounds, storey maps and offset. Each integer
 * key fixes the property's index in the serialized array. Keys 5 to 7 are not used here, so those
 * slots are written as nil.
 */
using System;
using System.Collections.Generic;
using MessagePack;
using Cyritor.Shared.Interfaces;
using Cyritor.Shared.Interfaces.Dto;

namespace Cyritor.Shared
{
    [MessagePackObject]
    public class ModelFileDto : IGetDto, ICacheable
    {
        [Key(0)]
        public string Id { get; set; }

        [Key(1)]
        public DateTime TimeStamp { get; set; }

        [Key(2)]
        public string Name { get; set; }


        [Key(3)]
        public string FileId { get; set; }

        [Key(4)]
        public string FileName { get; set; }



        [Key(8)]
        public string AuthorId { get; set; }

        [Key(9)]
        public DateTime CreationDate { get; set; }

        [Key(10)]
        public int Version { get; set; }



        [Key(11)]
        public IReadOnlyList<string> GroupIds { get; set; }

        /// <summary>
        /// Holds the NodeDto elements of this file, and each of those can name its file back
        /// through ModelFileId.
        /// </summary>
        [Key(12)]
        public IReadOnlyList<NodeDto> Nodes { get; set; }
        
        [Key(13)]
        public Bounds Bounds { get; set; }

        [Key(14)]
        public IReadOnlyList<StoreyMap> StoreyMaps { get; set; }

        [Key(15)]
        public VectorD3 Offset { get; set; }
    }
}
