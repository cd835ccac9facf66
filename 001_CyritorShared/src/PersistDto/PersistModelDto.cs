using MessagePack;
using System.Collections.Generic;
using Cyritor.Shared.Classes;
using Cyritor.Shared.Interfaces.Dto;

namespace Cyritor.Shared.PersistDto
{
    /// <summary>
    /// For persisting or creating a model.
    /// </summary>
    public class PersistModelDto 
    {
        /// <summary>
        /// The identifier of the model.
        /// </summary>
        public string? Id { get; set; } = string.Empty;

        /// <summary>
        /// The updated tags of the model.
        /// </summary>
        public PropertyUpdate<IReadOnlyList<string>?>? TagIds { get; set; }
    }
}
