using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Cyritor.Shared.Interfaces.Dto;

namespace Cyritor.Shared.Interfaces.Services
{
    /// <summary>
    /// The client's local copy of DTOs, handed in by the caller of BaseApiService.
    /// </summary>
    public interface IStorageService
    {
        bool IsStored<T>(string id) where T : IGetDto;

        /// <summary>
        /// Reads a stored copy; a copy that can't be read throws an IOException.
        /// </summary>
        Task<T> GetStoredDtoAsync<T>(string id, CancellationToken token = default) where T : IGetDto;

        Task<T> GetDtoAsync<T>(string id) where T : IGetDto;

        Task<IReadOnlyList<T>> GetDtosAsync<T>(IEnumerable<string> ids) where T : IGetDto;

        /// <summary>
        /// Splits the ids into those with a stored copy and those without.
        /// </summary>
        (IReadOnlyList<string> storedIds, IReadOnlyList<string> missingIds) FilterStored<T>(IEnumerable<string> ids) where T : IGetDto;

        void PersistDto<T>(T dto) where T : IGetDto;

        void PersistDtos<T>(IEnumerable<T> dtos) where T : IGetDto;

        Task DeleteDtoAsync<T>(string id) where T : IGetDto;

        Task DeleteDtosAsync<T>(IEnumerable<string> ids) where T : IGetDto;
    }
}
