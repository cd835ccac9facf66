using MessagePack;
using Cyritor.Shared.Enums;

namespace Cyritor.Shared
{
    /// <summary>
    /// A single element difference. The remarks below require OldNodeId or NewNodeId to be null
    /// depending on the kind of change.
    /// </summary>
    [MessagePackObject]
    public class ChangeDto
    {
        [Key(0)]
        public string GlobalId { get; set; }

        /// <remarks>
        /// Für Element-Löschungen muss dies mit "null" versorgt werden
        /// </remarks>
        [Key(1)]
        public string OldNodeId { get; set; }

        /// <remarks>
        /// Für Element-Erstellungen muss dies mit "null" versorgt werden
        /// </remarks>
        [Key(2)]
        public string NewNodeId { get; set; }
        /// <summary>
        /// Type decides which of the node ids and the element name must be set.
        /// </summary>
        [Key(3)]
        public ChangeType Type { get; set; }

        /// <remarks>
        /// Darf für Parameter-Änderungen nicht null sein
        /// </remarks>
        [Key(4)]
        public string ElementName { get; set; }
        [Key(5)]
        public string OldValue { get; set; }
        [Key(6)]
        public string NewValue { get; set; }
        [Key(7)]
        public string PropertyName { get; set; }
    }
}
