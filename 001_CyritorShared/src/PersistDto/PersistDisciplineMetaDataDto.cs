using MessagePack;
using Cyritor.Shared.Classes;

namespace Cyritor.Shared.PersistDto
{
    /// <summary>
    /// For persisting or creating a DisciplineMetaData.
    /// </summary>
    [MessagePackObject(false)]
    public class PersistDisciplineMetaDataDto : PersistMetaDataDto
    {
        /// <summary>
        /// Determines, whether the discipline is an architectur or technical discipline.
        /// Needs to be specified on creation.
        /// </summary>
        [Key(5)]
        public PropertyUpdate<bool> IsArchitecture { get; set; }

        /// <summary>
        /// The parent id if the discipline is a subdiscipline.
        /// Only needed on creation.
        /// </summary>
        [Key(6)]
        public PropertyUpdate<string?>? ParentId { get; set; }
    }
}
