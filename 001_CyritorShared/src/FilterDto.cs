/*
 * Describes one filter as a kind, an operator, a string value and the name of the property it
 * applies to.
 */
using MessagePack;
using Cyritor.Shared.Filter;

namespace Cyritor.Shared
{
    [MessagePackObject]
    public class FilterDto
    {
        [Key(0)]
        public FilterKind Kind { get; set; }
        [Key(1)]
        public FilterOperator Operator { get; set; }
        [Key(2)]
        public string Value { get; set; }
        [Key(3)]
        public string PropertyName { get; set; }
    }
}
