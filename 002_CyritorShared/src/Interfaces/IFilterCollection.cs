/*
 * Implementers expose their filters as a read-only list of FilterDto.
 */
using System.Collections.Generic;

namespace Cyritor.Shared.Interfaces
{
    public interface IFilterCollection
    {
        IReadOnlyList<FilterDto> GetDtos();
    }
}
