using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Cyritor.Shared.Interfaces.Dto;
using Cyritor.Shared.Interfaces.Services;
using Newtonsoft.Json;

namespace CyritorExample
{
    /// <summary>
    /// The caller's storage: one JSON file a DTO under a folder, and an index of the ids it wrote.
    /// A file that is gone while its id is in the index reads as FileNotFoundException.
    /// </summary>
    public class FileStorageService : IStorageService
    {
        private readonly string m_folder;

        private readonly ConcurrentDictionary<string, bool> m_index = new ConcurrentDictionary<string, bool>();

        public FileStorageService(string folder)
        {
            m_folder = folder;
        }

        public string PathOf<T>(string id) => Path.Combine(m_folder, typeof(T).Name, id + ".json");

        public bool IsStored<T>(string id) where T : IGetDto => m_index.ContainsKey(PathOf<T>(id));

        public async Task<T> GetStoredDtoAsync<T>(string id, CancellationToken token = default) where T : IGetDto
            => JsonConvert.DeserializeObject<T>(await File.ReadAllTextAsync(PathOf<T>(id), token));

        public Task<T> GetDtoAsync<T>(string id) where T : IGetDto => GetStoredDtoAsync<T>(id);

        public async Task<IReadOnlyList<T>> GetDtosAsync<T>(IEnumerable<string> ids) where T : IGetDto
            => await Task.WhenAll(ids.Select(id => GetStoredDtoAsync<T>(id)));

        public (IReadOnlyList<string> storedIds, IReadOnlyList<string> missingIds) FilterStored<T>(IEnumerable<string> ids) where T : IGetDto
            => (ids.Where(IsStored<T>).ToArray(), ids.Where(id => !IsStored<T>(id)).ToArray());

        /// <summary>
        /// Writes a temporary file and moves it in place, so a reader never sees half a file.
        /// </summary>
        public void PersistDto<T>(T dto) where T : IGetDto
        {
            var path = PathOf<T>(dto.Id);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            var temporary = path + "." + System.Guid.NewGuid().ToString("N");
            File.WriteAllText(temporary, JsonConvert.SerializeObject(dto));
            File.Move(temporary, path, true);
            m_index[path] = true;
        }

        public void PersistDtos<T>(IEnumerable<T> dtos) where T : IGetDto
        {
            foreach (var dto in dtos)
            {
                PersistDto(dto);
            }
        }

        public Task DeleteDtoAsync<T>(string id) where T : IGetDto
        {
            m_index.TryRemove(PathOf<T>(id), out _);
            File.Delete(PathOf<T>(id));
            return Task.CompletedTask;
        }

        public async Task DeleteDtosAsync<T>(IEnumerable<string> ids) where T : IGetDto
        {
            foreach (var id in ids)
            {
                await DeleteDtoAsync<T>(id);
            }
        }
    }
}
