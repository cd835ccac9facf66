using MessagePack;
using System;
using Cyritor.Shared.Classes;
using Cyritor.Shared.Filters;

namespace Cyritor.Shared.PersistDto
{
    /// <summary>
    /// For persisting or creating a QueryFilter.
    /// </summary>
    [MessagePackObject(false)]
    public class PersistsQueryFilterDto 
    {
        /// <summary>
        /// The identifier of the query filter DTO.
        /// </summary>
        [Key(0)] 
        public string Id { get; set; } = string.Empty;

        /// <summary>
        /// The QueryFilterType of the query filter DTO.
        /// </summary>
        [Key(1)]
        public QueryFilterType Type { get; set; } = default;

        /// <summary>
        /// The identifier of the project id the query filter DTO belongs to.
        /// </summary>
        [Key(2)]
        public string ProjectId { get; set; } = string.Empty;

        /// <summary>
        /// A flag if the query filter DTO is private or not.
        /// </summary>
        [Key(3)]
        public bool IsPrivate { get; set; } = default;

        /// <summary>
        /// The name of the query filter DTO.
        /// </summary>
        [Key(4)]
        public PropertyUpdate<string?>? Name { get; set; } = default;

        /// <summary>
        /// The "QueryFilter" encapsulated in the filter settings DTO from the UI.
        /// </summary>
        [Key(6)]
        public PropertyUpdate<FilterSettingsDto?>? UiFilterSettings { get; set; } = default;
    }
}
