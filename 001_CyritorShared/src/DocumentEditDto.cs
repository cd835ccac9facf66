using System.Collections.Generic;

namespace Cyritor.Shared
{
    /// <summary>
    /// Pairs a list of ids with one optional value; unlike its neighbours it carries no MessagePack
    /// attributes.
    /// </summary>
    public class DocumentEditDto
    {
        public IReadOnlyList<string> Ids { get; set; }
        public string Value { get; set; }

        public DocumentEditDto(IReadOnlyList<string> ids, string value = null)
        {
            Ids = ids;
            Value = value;
        }
    }
}
