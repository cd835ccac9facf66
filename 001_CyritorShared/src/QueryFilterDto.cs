/*
 * Stores a named query filter that belongs to a project and can be private, with its creator,
 * creation and update dates and its UI filter settings.
 */
using System;
using Cyritor.Shared.Filters;
using MessagePack;

namespace Cyritor.Shared
{
    /// <summary>
    /// Members take the implicit values 0, 1 and 2, which MessagePack writes as integers. Inserting
    /// a member changes stored values.
    /// </summary>
    public enum QueryFilterType
    {
        TaskFilter,
        EquipmentSearch,
        Undefined
    }

    [MessagePackObject]
    public class QueryFilterDto
    {
        [Key(0)]
        public string Id { get; set; }

        [Key(1)]
        public QueryFilterType Type { get; set; }

        /// <summary>
        /// ProjectId and CreatorId default to empty strings, but Name does not.
        /// </summary>
        [Key(2)]
        public string ProjectId { get; set; } = string.Empty;

        [Key(3)]
        public bool IsPrivate { get; set; }

        [Key(4)]
        public string Name { get; set; }

        [Key(6)]
        public string CreatorId { get; set; } = string.Empty;

        [Key(7)]
        public DateTime CreationDate { get; set; }

        [Key(8)]
        public DateTime UpdateDate { get; set; }

        [Key(9)]
        public FilterSettingsDto UiFilterSettings { get; set; }
    }
}
