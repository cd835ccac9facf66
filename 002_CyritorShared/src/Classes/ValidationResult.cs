/*
 * Boolean check outcomes plus a rule count, serialized by MessagePack as an array ordered by Key
 * index. Renumbering or reusing keys 0–8 changes the wire layout that the other side reads.
 */
using MessagePack;

namespace Cyritor.Shared.Classes
{
    [MessagePackObject(false)]
    public class ValidationResult
    {
        [Key(0)]
        public bool IsValid { get; set; }

        [Key(1)]
        public bool HasMinimumLength { get; set; }

        [Key(2)]
        public bool IsSuperLong { get; set; }

        [Key(3)]
        public bool HasUpperCase { get; set; }

        [Key(4)]
        public bool HasLowerCase { get; set; }

        [Key(5)]
        public bool HasNumber { get; set; }

        [Key(6)]
        public bool HasSymbol { get; set; }

        [Key(7)]
        public bool HasForbiddenSymbols { get; set; }

        [Key(8)]
        public int MinimumRulesToApply { get; set; }
    }
}
