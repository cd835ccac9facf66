/*
 * Wraps the REST API and the real-time sync hub for the client, with the local storage service
 * acting as a cache. Reads of immutable DTOs come from storage when present and from the API
 * otherwise. Reads of mutable DTOs return the stored copy along with a still-running API task.
 * Writes stamp the returned DTOs with the request time and persist them. Most HTTP calls go
 * through SendAsync, which throws ApiRequestException on any non-OK status and, on connection
 * failures, starts a ping loop that keeps Connected current and calls the virtual hooks.
 * SetCurrentAuthToken starts the sync connection, and the watch calls need it and are replayed
 * after each automatic reconnect.
 */
using client_dtos.Dtos;
using Microsoft.AspNetCore.Http.Connections;
using Microsoft.AspNetCore.Http.Connections.Client;
using Microsoft.AspNetCore.SignalR.Client;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Net.Http.Headers;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Cyritor.Shared.Auth;
using Cyritor.Shared.Classes;
using Cyritor.Shared.Descriptors;
using Cyritor.Shared.DocumentVersion;
using Cyritor.Shared.EditProperties;
using Cyritor.Shared.Filters;
using Cyritor.Shared.Helper;
using Cyritor.Shared.Interfaces;
using Cyritor.Shared.Interfaces.Descriptors;
using Cyritor.Shared.Interfaces.Dto;
using Cyritor.Shared.Interfaces.Services;
using Cyritor.Shared.MsgPack;
using Cyritor.Shared.Sync;

namespace Cyritor.Shared.Services
{
    public class BaseApiService : IApiService
    {
        /// <summary>
        /// Combined with the sync base URL as a relative URI in GetHubConnectionBuilder. Because of
        /// the leading slash, this path replaces any path already on the sync URL.
        /// </summary>
        private const string SYNC_HUB = "/api/syncHub";

        private const string MIME_JSON = "application/json";

        private const string MIME_BSON = "application/bson";

        private const string MIME_MSGPACK = "application/msgpack";

        /// <summary>
        /// Timeout for each ICMP echo sent by the connectivity loop in Ping.
        /// </summary>
        private const int PING_TIMEOUT_MS = 1000;

        /// <summary>
        /// Wait between failed pings. The log messages show it in whole seconds as PING_DELAY_MS /
        /// 1000, which is 5.
        /// </summary>
        private const int PING_DELAY_MS = 5000;

        /// <summary>
        /// SendAsync checks the full URL, base included, against this before sending. A longer URL
        /// throws ApiRequestException, and no request goes out.
        /// </summary>
        private const int URLMAXLENGTH = 8000;

        /// <summary>
        /// In GetWithChunkingAsync, fewer than 140 ids go out in one request. From 140 ids on, the
        /// list is passed to Segments with this size and each segment is requested separately.
        /// </summary>
        private const int CHUNK_SIZE = 140;

        /// <summary>
        /// Shared by every ReadAsAsync call that passes it. The formatting library picks the entry
        /// whose media type matches the response's content type, so BSON, JSON, plain and
        /// compressed MessagePack answers can all be read.
        /// </summary>
        private static readonly MediaTypeFormatter[] s_formatters = new MediaTypeFormatter[]
            {
                new BsonMediaTypeFormatter(),
                new JsonMediaTypeFormatter(),
                new MessagePackFormatter(),
                new MessagePackFormatterCompressed(),
            };

        /// <summary>
        /// Local DTO store. Successful reads and writes persist their results here, and deletes
        /// remove entries here before the request is sent.
        /// </summary>
        private readonly IStorageService m_storageService;

        private readonly string m_apiUrl;

        private readonly string m_syncUrl;

        /// <summary>
        /// Host part of the API URL, derived once in the constructor and used as the target of the
        /// connectivity pings.
        /// </summary>
        private readonly string m_apiHostName;

        /// <summary>
        /// One client shared by all requests. Its default headers carry the Authorization,
        /// Accept-Language and client id values, so changing them affects every later request,
        /// including ones already being built concurrently.
        /// </summary>
        protected HttpClient m_client;

        /// <summary>
        /// Task of the latest ConnectSyncAsync call. It is null until SetCurrentAuthToken runs, and
        /// EnsureSyncConnectedAsync awaits it.
        /// </summary>
        protected Task m_syncConnectingTask;

        protected HubConnection m_syncHubConnection;

        /// <summary>
        /// Guards m_pingTask so that concurrent connection failures start a single ping loop.
        /// </summary>
        private object m_pingLock = new object();

        /// <summary>
        /// The running connectivity loop, or null when none runs. The loop sets it back to null
        /// itself after a successful ping.
        /// </summary>
        private Task m_pingTask;

        private string m_acceptLanguage;

        private string m_clientId;

        /// <summary>
        /// Watch state kept locally so SyncReconnectedAsync can repeat the hub calls after an
        /// automatic reconnect.
        /// </summary>
        private bool m_watchCurrentUser;

        private LockedHashSet<string> m_watchedProjectIds = new LockedHashSet<string>();

        /// <summary>
        /// Token source of the connection attempt in progress. A newer ConnectSyncAsync call
        /// cancels it and then disposes it.
        /// </summary>
        private CancellationTokenSource m_syncConnectingTokenSource;

        public AuthUserTokenDto UserAuthToken { get; private set; }

        public AuthProjectTokenDto ProjectAuthToken { get; private set; }

        /// <summary>
        /// Starts as true, and only the ping loop changes it: false on the first failed ping, true
        /// again on the next successful one.
        /// </summary>
        public bool Connected { get; private set; } = true;

        public BaseApiService(
            IClientSetting settings,
            IStorageService storageService,
            HttpClient testHttpClient = null)
        {
            // An injected client replaces the default one, which decompresses gzip and deflate
            // responses automatically.
            m_client = testHttpClient ?? new HttpClient(new HttpClientHandler
            {
                AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate,
            });
            // Applies to every request, including uploads and stream downloads, which would
            // otherwise hit the library's shorter default.
            m_client.Timeout = TimeSpan.FromMinutes(20);
            // Keeps connections open between requests instead of asking the server to close them.
            m_client.DefaultRequestHeaders.ConnectionClose = false;
            m_apiUrl = settings.ApiUrl;
            m_syncUrl = settings.SyncUrl;
            // new Uri on a relative or malformed ApiUrl throws UriFormatException here, so a
            // usable absolute URL is a precondition of construction.
            m_apiHostName = new Uri(m_apiUrl).Host;
            m_storageService = storageService;
        }

        /// <summary>
        /// Lets other code read response bodies with the same set of formatters.
        /// </summary>
        public static IReadOnlyList<MediaTypeFormatter> MediaTypeFormatters => s_formatters;

        /// <summary>
        /// Besides setting Accept-Language, SendAsync copies this value into the Content-Language
        /// of every request that has a body.
        /// </summary>
        public string AcceptLanguage
        {
            get => m_acceptLanguage;
            set
            {
                // Cleared first so the header holds at most one language. Setting null leaves it
                // empty; a value such as "DE-de" is sent as "de-de".
                m_client.DefaultRequestHeaders.AcceptLanguage.Clear();
                if (value != null)
                {
                    m_client.DefaultRequestHeaders.AcceptLanguage.Add(
                        new StringWithQualityHeaderValue(value.ToLowerInvariant()));
                }

                m_acceptLanguage = value;
            }
        }

        /// <summary>
        /// Completes when the current ping loop ends, which is when a ping succeeds again. When no
        /// loop runs it is already completed, so callers can await it to wait for reconnection.
        /// </summary>
        public Task Connection => m_pingTask ?? Task.CompletedTask;

        public string ClientId
        {
            get => m_clientId;
            set
            {
                // Removing before adding keeps a single header value when the id changes.
                m_client.DefaultRequestHeaders.Remove("Cyritor-Client-Id");
                m_client.DefaultRequestHeaders.Add("Cyritor-Client-Id", value);
                m_clientId = value;
            }
        }

        /// <summary>
        /// Types without a single-delete endpoint fall back to the batch overload with a
        /// one-element array. Otherwise the stored copy is removed before the DELETE request, so it
        /// is gone locally even if the server rejects the call. Non-OK statuses already throw
        /// inside SendAsync rather than reaching the returned flag.
        /// </summary>
        public async Task<bool> DeleteAsync<TDto>(string id, CancellationToken token)
            where TDto : class, IGetDto, new()
        {
            var endpoint = EndpointMapper.TryGetDeleteSingleEndpointFromType<TDto>();
            if (endpoint == null)
            {
                return await DeleteAsync<TDto>(new[] { id }, token);
            }
            else
            {
                m_storageService.DeleteDtoAsync<TDto>(id);
                var response = await DeleteAsync(endpoint + "/" + id, token);

                return response.IsSuccessStatusCode;
            }
        }

        /// <summary>
        /// Sends the ids as a JSON body of a DELETE to the type's many-endpoint and returns the
        /// server's boolean answer. Stored copies are removed before the request.
        /// </summary>
        public async Task<bool> DeleteAsync<TDto>(IEnumerable<string> ids, CancellationToken token)
            where TDto : class, IGetDto, new()
        {
            var endpoint = EndpointMapper.GetDeleteManyEndpointFromType<TDto>();
            m_storageService.DeleteDtosAsync<TDto>(ids);
            return await DeleteAsync<bool, IEnumerable<string>>(endpoint, ids, token);
        }

        /// <summary>
        /// Immutable DTOs are never refreshed: a stored copy is returned as is. A
        /// FileNotFoundException while reading it is logged and falls through to the API, and the
        /// fetched DTO is persisted for next time.
        /// </summary>
        public async Task<TDto> GetImmutableAsync<TDto>(string id,
            CancellationToken token = default)
                where TDto : class, IGetDto
        {
            if (m_storageService.IsStored<TDto>(id))
            {
                try
                {
                    var cachedDto = await m_storageService.GetStoredDtoAsync<TDto>(id);
                    return cachedDto;
                }
                catch (System.IO.FileNotFoundException ex)
                {
                    Log.Error("exception while loading immutable, can be handled by requesting from api but should not occur", ex);
                }
            }

            var apiDto = await GetOneAsync<TDto>(id, token, MIME_MSGPACK);
            m_storageService.PersistDto(apiDto);
            return apiDto;
        }

        /// <summary>
        /// Returns one entry per requested id, in the order of ids. Data comes from storage where
        /// possible and from the API for missing ids and for ids whose storage read failed. An id
        /// supplied by neither source makes the final lookup throw KeyNotFoundException.
        /// </summary>
        public async Task<IReadOnlyList<TDto>> GetImmutableAsync<TDto>(IEnumerable<string> ids,
            CancellationToken token = default)
                where TDto : class, IGetDto
        {
            var (storedIds, missingIds) = m_storageService.FilterStored<TDto>(ids);

            var endpoint = EndpointMapper.GetManyEndpointFromType<TDto>();
            // Started before the storage reads and not awaited yet, so the network request for
            // missing ids overlaps with local loading.
            var apiDataTask = missingIds.Any()
                ? GetWithChunkingAsync<TDto>(endpoint + "/", missingIds, token, MIME_MSGPACK)
                : null;

            token.ThrowIfCancellationRequested();

            // Concurrent collections, because the Task.Run lambdas below write to them from pool
            // threads at the same time.
            var failedIds = new ConcurrentBag<string>();
            var data = new ConcurrentDictionary<string, TDto>();

            if (storedIds.Any())
            {
                // One pool task per stored id. IOException also covers FileNotFoundException; any
                // such failure marks the id for a second API request instead of failing the whole
                // call.
                var storedDtosTasks = storedIds.Select(id => Task.Run(async () =>
                {
                    try
                    {
                        token.ThrowIfCancellationRequested();
                        var dto = await m_storageService.GetStoredDtoAsync<TDto>(id, token);
                        data[id] = dto;
                    }
                    catch (System.IO.IOException ex)
                    {
                        Log.Error("exception while loading from storage. This can be handled by requesting same data from api but should not happen", ex);
                        failedIds.Add(id);
                    }
                }));

                await Task.WhenAll(storedDtosTasks);
            }

            token.ThrowIfCancellationRequested();

            // Started only after all storage reads are done, because only then is failedIds
            // complete.
            var storageFailedDataTask = failedIds.Count > 0
                ? GetWithChunkingAsync<TDto>(endpoint + "/", failedIds, token, MIME_MSGPACK)
                : null;

            token.ThrowIfCancellationRequested();

            if (apiDataTask != null)
            {
                var apiData = await apiDataTask;

                token.ThrowIfCancellationRequested();

                // Persisted so the next call finds these ids in storage. API results overwrite
                // dictionary entries with the same id.
                m_storageService.PersistDtos(apiData);
                foreach (var dto in apiData)
                {
                    data[dto.Id] = dto;
                }
            }

            token.ThrowIfCancellationRequested();

            if (storageFailedDataTask != null)
            {
                var storageFailedData = await storageFailedDataTask;
                token.ThrowIfCancellationRequested();
                m_storageService.PersistDtos(storageFailedData);
                foreach (var dto in storageFailedData)
                {
                    data[dto.Id] = dto;
                }
            }

            token.ThrowIfCancellationRequested();

            // Example: ids "a","b","a" with "a" stored and "b" fetched returns [a, b, a].
            // Duplicates repeat the same object.
            return ids.Select(id => data[id]).ToArray();
        }

        /// <summary>
        /// The API request always starts at once. If the id is not stored, the method waits for it
        /// and returns (apiDto, null). Otherwise storage and API race: a faster API result is
        /// returned with a null task; else the stored copy comes back together with the running API
        /// task. The caller can show the stored copy and later await the fresh one, which is
        /// already persisted.
        /// </summary>
        public async Task<(TDto stored, Task<TDto> apiTask)> GetMutableAsync<TDto>(string id,
            CancellationToken token = default)
            where TDto : class, IGetDto, new()
        {
            async Task<TDto> apiTask()
            {
                // Taken before the request, so TimeStamp records when fetching began rather than
                // when the answer arrived.
                var apiTimestamp = DateTime.UtcNow;
                var apiDto = await GetOneAsync<TDto>(id, token, MIME_MSGPACK);
                apiDto.TimeStamp = apiTimestamp;
                m_storageService.PersistDto(apiDto);
                return apiDto;
            }

            var getApiTask = Task.Run(apiTask);

            if (!m_storageService.IsStored<TDto>(id))
            {
                var dto = await getApiTask;
                return (dto, null);
            }

            try
            {
                var getStorageTask = m_storageService.GetDtoAsync<TDto>(id);

                // WhenAny yields whichever task finishes first. When the API wins, its fresh
                // result makes the stored copy unnecessary, and no second task is handed out.
                if (await Task.WhenAny(getApiTask, getStorageTask) == getApiTask && getApiTask.IsCompleted)
                {
                    var dto = await getApiTask;
                    return (dto, null);
                }

                TDto storageDto = await getStorageTask;
                return (storageDto, getApiTask);
            }
            catch (System.IO.IOException ex)
            {
                // A failed storage read is not fatal here: the method falls back to waiting for
                // the API result.
                Log.Warning("Exception thrown by storage data: " + ex.Message);
                var dto = await getApiTask;
                return (dto, null);
            }
        }

        /// <summary>
        /// Same race as the single-id overload. The stored list contains only the ids found in
        /// storage, so it can be shorter than ids, while the API task always asks for all ids. Here
        /// the API result is also used whenever its task is already completed, even if the storage
        /// read finished first.
        /// </summary>
        public async Task<(IReadOnlyList<TDto> stored, Task<IReadOnlyList<TDto>> apiTask)> GetMutableAsync<TDto>(
            IEnumerable<string> ids,
            CancellationToken token = default)
                where TDto : class, IGetDto, new()
        {
            var endpoint = EndpointMapper.GetManyEndpointFromType<TDto>();

            async Task<IReadOnlyList<TDto>> apiTask()
            {
                var apiTimestamp = DateTime.UtcNow;
                // All requested ids, not only the missing ones, so the API result replaces every
                // stored copy with a fresh, timestamped one.
                var apiDtos = await GetWithChunkingAsync<TDto>(endpoint + "/", ids, token, MIME_MSGPACK);
                foreach (var dto in apiDtos)
                {
                    dto.TimeStamp = apiTimestamp;
                }

                m_storageService.PersistDtos(apiDtos);
                return apiDtos;
            }

            var getApiTask = Task.Run(apiTask);

            var (storedIds, missingIds) = m_storageService.FilterStored<TDto>(ids);

            // With nothing stored there is nothing to race, so the call waits for the API and
            // returns (apiDtos, null).
            if (!storedIds.Any())
            {
                var apiDtos = await getApiTask;
                return (apiDtos, null);
            }

            try
            {
                var getStorageTask = m_storageService.GetDtosAsync<TDto>(storedIds);

                if (await Task.WhenAny(getApiTask, getStorageTask) == getApiTask || getApiTask.IsCompleted)
                {
                    var dto = await getApiTask;
                    return (dto, null);
                }

                return (await getStorageTask, getApiTask);
            }
            catch (System.IO.IOException ex)
            {
                Log.Warning("Exception thrown by storage data: " + ex.Message);
                var dto = await getApiTask;
                return (dto, null);
            }
        }

        public async Task<LabelDto> GetLabelAsync(LabelType labelType, string id, string projectId = null, CancellationToken token = default)
        {
            // OData-style query. The id and the enum name are inserted between single quotes as
            // they are; the enum is written as a typed literal of the server's LabelType.
            var endpoint = $"/label?$filter=id eq '{id}' and type eq Cyritor.Dtos.LabelType'{labelType}'";
            if (projectId != null)
            {
                endpoint += $" and projectId eq '{projectId}'";
            }

            var dtoList = await GetEndpointAsync<IReadOnlyList<LabelDto>>(endpoint, token, MIME_MSGPACK);
            // FirstOrDefault yields null when no label matches.
            return dtoList.FirstOrDefault();
        }

        public async Task<IReadOnlyList<LabelDto>> GetLabelsAsync(LabelType labelType, IEnumerable<string> ids, string projectId = null, CancellationToken token = default)
        {
            var prepared = ids.Select(id => $"'{id}'");
            // Example: ids "1","2" give "id in ('1','2')". Long id lists count toward the
            // URLMAXLENGTH check in SendAsync.
            var endpoint = $"/label?filter=id in ({string.Join(",", prepared)}) and type eq Cyritor.Dtos.LabelType'{labelType}'";
            if (projectId != null)
            {
                endpoint += $" and projectId eq '{projectId}'";
            }

            return await GetEndpointAsync<IReadOnlyList<LabelDto>>(endpoint, token, MIME_MSGPACK);
        }

        public async Task<IReadOnlyList<LabelDto>> GetLabelsAsync(LabelType labelType, string projectId = null, CancellationToken token = default)
        {
            var endpoint = $"/label?$filter=type eq Cyritor.Dtos.LabelType'{labelType}'";
            if (projectId != null)
            {
                endpoint += $" and projectId eq '{projectId}'";
            }

            return await GetEndpointAsync<IReadOnlyList<LabelDto>>(endpoint, token, MIME_MSGPACK);
        }

        public async Task<TDto> GetAsync<TDto>(string endpoint, string id = null, string projectId = null, CancellationToken token = default)
            where TDto : class, new()
        {
            // Example: endpoint "users", id "7" and projectId "p" give "/users?filter=id eq '7'
            // and projectId eq 'p'". With neither filter, the URL ends in a bare "?".
            var fullEndpoint = "/" + endpoint + "?";
            if (!string.IsNullOrEmpty(id))
            {
                fullEndpoint += $"filter=id eq '{id}'";
            }

            if (!string.IsNullOrEmpty(projectId))
            {
                // Joins the project condition with " and " when an id filter was already added,
                // and starts the filter otherwise.
                if (fullEndpoint.Contains("filter="))
                {
                    fullEndpoint += $" and projectId eq '{projectId}'";
                }
                else
                {
                    fullEndpoint += $"filter=projectId eq '{projectId}'";
                }
            }

            var dtoList = await GetEndpointAsync<IReadOnlyList<TDto>>(fullEndpoint, token, MIME_MSGPACK);
            // Returns null when the server's list is empty.
            return dtoList.FirstOrDefault();
        }

        public async Task<IReadOnlyList<TDto>> GetListAsync<TDto>(string endpoint, IEnumerable<string> ids, string projectId = null, CancellationToken token = default)
            where TDto : class, new()
        {
            var prepared = ids.Select(id => $"'{id}'");
            // Builds an "id in (...)" list filter in the same form as GetLabelsAsync.
            var fullEndpoint = "/" + endpoint + "?filter=id in (" + string.Join(",", prepared) + ")";
            if (projectId != null)
            {
                fullEndpoint += $" and projectId eq '{projectId}'";
            }

            return await GetEndpointAsync<IReadOnlyList<TDto>>(fullEndpoint, token, MIME_MSGPACK);
        }

        public async Task<IReadOnlyList<TDto>> GetListAsync<TDto>(string endpoint, string projectId = null, CancellationToken token = default)
            where TDto : class, new()
        {
            var fullEndpoint = "/" + endpoint;
            if (projectId != null)
            {
                fullEndpoint += $"?filter=projectId eq '{projectId}'";
            }

            return await GetEndpointAsync<IReadOnlyList<TDto>>(fullEndpoint, token, MIME_MSGPACK);
        }

        /// <summary>
        /// Types without a single endpoint go through the batch overload with a one-element array
        /// and take its first result. Otherwise the DTO is PUT to the single endpoint; the answer
        /// is stamped with the time taken before the request and persisted.
        /// </summary>
        public async Task<THydrateDto> PutAsync<TPersistDto, THydrateDto>(TPersistDto persistDto,
            CancellationToken cancellationToken)
                where TPersistDto : IPutDto
                where THydrateDto : IGetDto
        {
            var endpoint = EndpointMapper.TryGetSingleEndpointFromType<TPersistDto, THydrateDto>();
            if (endpoint == null)
            {
                var list = await PutAsync<TPersistDto, THydrateDto>(new[] { persistDto }, cancellationToken);
                return list[0];
            }
            else
            {
                var requestTime = DateTime.UtcNow;
                // The private PutAsync takes the return type first and the parameter type second,
                // the reverse of this public overload.
                var apiDto = await PutAsync<THydrateDto, TPersistDto>(endpoint, persistDto, cancellationToken);
                apiDto.TimeStamp = requestTime;

                m_storageService.PersistDto(apiDto);

                return apiDto;
            }
        }

        /// <summary>
        /// Every returned DTO gets the same request timestamp before all of them are persisted
        /// together.
        /// </summary>
        public async Task<IReadOnlyList<THydrateDto>> PutAsync<TPersistDto, THydrateDto>(IEnumerable<TPersistDto> persistDtos,
            CancellationToken cancellationToken)
                where TPersistDto : IPutDto
                where THydrateDto : IGetDto
        {
            var endpoint = EndpointMapper.GetManyEndpointFromType<TPersistDto, THydrateDto>();
            var requestTime = DateTime.UtcNow;
            var apiDtos = await PutAsync<IReadOnlyList<THydrateDto>, IEnumerable<TPersistDto>>(endpoint, persistDtos, cancellationToken);
            foreach (var dto in apiDtos)
            {
                dto.TimeStamp = requestTime;
            }

            m_storageService.PersistDtos(apiDtos);

            return apiDtos;
        }

        /// <summary>
        /// Mirrors the single PutAsync: either it falls back to the batch POST, or it posts to the
        /// single endpoint, stamps the answer and persists it.
        /// </summary>
        public async Task<THydrateDto> PostAsync<TPersistDto, THydrateDto>(TPersistDto persistDto,
            CancellationToken cancellationToken)
                where TPersistDto : IPostDto
                where THydrateDto : IGetDto
        {
            var endpoint = EndpointMapper.TryGetSingleEndpointFromType<TPersistDto, THydrateDto>();
            if (endpoint == null)
            {
                var list = await PostAsync<TPersistDto, THydrateDto>(new[] { persistDto }, cancellationToken);
                return list[0];
            }
            else
            {
                var requestTime = DateTime.UtcNow;
                var apiDto = await PostAsync<THydrateDto, TPersistDto>(endpoint, persistDto, cancellationToken);
                apiDto.TimeStamp = requestTime;

                m_storageService.PersistDto(apiDto);

                return apiDto;
            }
        }

        /// <summary>
        /// Batch POST; all results share one request timestamp and are persisted together.
        /// </summary>
        public async Task<IReadOnlyList<THydrateDto>> PostAsync<TPersistDto, THydrateDto>(IEnumerable<TPersistDto> persistDtos,
            CancellationToken cancellationToken)
                where TPersistDto : IPostDto
                where THydrateDto : IGetDto
        {
            var endpoint = EndpointMapper.GetManyEndpointFromType<TPersistDto, THydrateDto>();
            var requestTime = DateTime.UtcNow;
            var apiDtos = await PostAsync<IReadOnlyList<THydrateDto>, IEnumerable<TPersistDto>>(endpoint, persistDtos, cancellationToken);
            foreach (var dto in apiDtos)
            {
                dto.TimeStamp = requestTime;
            }

            m_storageService.PersistDtos(apiDtos);

            return apiDtos;
        }

        /// <summary>
        /// Posts the caller's raw HttpContent to an upload path and returns the response body as a
        /// string. Only the token of the source is used.
        /// </summary>
        public async Task<string> UploadModelAsync(string projectId,
            string uploadHandle,
            HttpContent content,
            CancellationTokenSource cancelTokenSource)
                => await PostHttpContentAsync($"upload/{projectId}/{uploadHandle}", content, cancelTokenSource.Token);

        public async Task<string> UploadReportAsync(string projectId,
            HttpContent content,
            CancellationTokenSource cancelTokenSource)
                => await PostHttpContentAsync("report/" + projectId, content, cancelTokenSource.Token);

        public async Task<string> UploadResourceAsync(string projectId,
            HttpContent content,
            CancellationTokenSource cancelTokenSource)
                => await PostHttpContentAsync("resource/" + projectId, content, cancelTokenSource.Token);

        /// <summary>
        /// Returns false, instead of throwing, for API errors and HTTP connection failures;
        /// otherwise it returns the server's boolean answer. Cancellation and other exceptions
        /// still propagate.
        /// </summary>
        public async Task<bool> CreateShareLinkAsync(ShareDocumentsRequest shareDocumentsRequest, CancellationToken token = default)
        {
            try
            {
                var response = await SendAsync(HttpMethod.Post, "documentVersion/sharelink", token, content: shareDocumentsRequest);
                var success = response.IsSuccessStatusCode;
                if (success)
                {
                    success = await response.Content.ReadAsAsync<bool>(s_formatters);
                }

                return success;
            }
            catch (ApiRequestException)
            {
                return false;
            }
            catch (HttpRequestException)
            {
                return false;
            }
        }

        public async Task<IReadOnlyList<CollaboratorRoleDefinitionDto>> CreateDefaultRoleDefinitionsAsync(CancellationToken token = default)
        {
            var response = await SendAsync(HttpMethod.Post, "defaultRoleDefinitions", token);
            // Read with the formatting library's default formatters rather than s_formatters.
            return await response.Content.ReadAsAsync<IReadOnlyList<CollaboratorRoleDefinitionDto>>();
        }

        /// <summary>
        /// Posts directly with m_client instead of going through SendAsync, so there is no URL
        /// length check, no Accept header and no ping on connection failure. Any status other than
        /// 200 becomes an ApiRequestException.
        /// </summary>
        public async Task<DocumentDto> UploadDocumentAsync(string projectId,
            HttpContent content,
            CancellationTokenSource cancelTokenSource)
        {
            var endpoint = $"document/{projectId}";
            var uri = Url.Combine(m_apiUrl, endpoint);
            using (var response = await m_client.PostAsync(uri, content, cancelTokenSource.Token))
            {
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    return await response.Content.ReadAsAsync<DocumentDto>(s_formatters);
                }
                else
                {
                    throw await HandleErrorResponseAsync(endpoint, response);
                }
            }
        }

        /// <summary>
        /// Streams the response through GetStreamAsync, so the body is not buffered first.
        /// </summary>
        public async Task<Stream> GetResourceStreamAsync(string id,
            CancellationToken token = default)
        {
            return await GetStreamAsync("resource/" + id, token);
        }

        public async Task<Stream> GetPdfStreamAsync(string projectId,
            IFilterCollection issueFilters,
            IFilterCollection documentFilters,
            CancellationToken token = default)
        {
            // Null filter collections become empty arrays, so the server always receives both
            // lists.
            var filters = new ExportFilterDto
            {
                DocumentFilterDtos = documentFilters?.GetDtos() ?? Array.Empty<FilterDto>(),
                IssueFilterDtos = issueFilters?.GetDtos() ?? Array.Empty<FilterDto>(),
            };
            var response = await SendAsync(HttpMethod.Post, $"export/pdf/{projectId}", token, content: filters);
            // SendAsync's default completion option has already buffered the whole export before
            // this stream is returned.
            return await response.Content.ReadAsStreamAsync();
        }

        public async Task<Stream> GetBcfStreamAsync(string projectId,
            IFilterCollection issueFilters,
            IFilterCollection documentFilters,
            CancellationToken token = default)
        {
            var filters = new ExportFilterDto
            {
                DocumentFilterDtos = documentFilters?.GetDtos() ?? Array.Empty<FilterDto>(),
                IssueFilterDtos = issueFilters?.GetDtos() ?? Array.Empty<FilterDto>(),
            };
            var response = await SendAsync(HttpMethod.Post, $"export/bcf/{projectId}", token, content: filters);
            return await response.Content.ReadAsStreamAsync();
        }

        public async Task<Stream> GetDocumentVersionStreamAsync(IEnumerable<string> ids,
            CancellationToken token = default)
        {
            // The ids travel as a JSON body on a GET request; PostDocumentVersionStreamAsync sends
            // the same body with POST.
            var response = await SendAsync(HttpMethod.Get, "documentVersion/download", token, content: ids);
            return await response.Content.ReadAsStreamAsync();
        }

        public async Task<Stream> GetActivitiesExportStreamAsync(string projectId,
            CancellationToken token = default)
        {
            // The local UTC offset in hours is appended to the path, for example 2 for UTC+2 or
            // 5.5 for UTC+5:30.
            var endpoint = $"activities/export/{projectId}/{TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).TotalHours}";
            var response = await SendAsync(HttpMethod.Get, endpoint, token);
            return await response.Content.ReadAsStreamAsync();
        }

        /// <summary>
        /// Only returns the token; SetCurrentAuthToken must be called to use it for later requests.
        /// </summary>
        public Task<AuthUserTokenDto> LoginAsync(Credentials credentials, CancellationToken token = default)
                => PostAsync<AuthUserTokenDto, Credentials>("auth-user", credentials, token);

        public Task<AuthUserTokenDto> LoginAsync(TwoFactorCredentialsDto credentials, CancellationToken token = default)
            => PostAsync<AuthUserTokenDto, TwoFactorCredentialsDto>("auth-user/totp", credentials, token);

        public Task LogoutAsync(CancellationToken token = default)
                => DeleteAsync("auth-user/signout", token);

        public Task<bool> ChangePasswordAsync(ChangePasswordDto changePassword, CancellationToken token = default)
               => PutAsync<bool, ChangePasswordDto>("auth-user/password", changePassword, token);

        /// <summary>
        /// Sent with whatever Authorization header is currently the client default.
        /// </summary>
        public Task<AuthUserTokenDto> GetRenewAuthTokenAsync(CancellationToken token = default)
            => GetEndpointAsync<AuthUserTokenDto>("auth-user", token);

        /// <summary>
        /// The given token's bearer goes into this one request's Authorization header, overriding
        /// the client default without changing it.
        /// </summary>
        public Task<AuthUserTokenDto> GetAdditionalAuthTokenAsync(AuthUserTokenDto customAuthToken,
            CancellationToken token = default)
            => GetEndpointAsync<AuthUserTokenDto>("account/newauth", token, customAuthToken: customAuthToken);

        /// <summary>
        /// SendAsync throws ApiRequestException for any non-OK status, so a rejected token surfaces
        /// as that exception rather than as false.
        /// </summary>
        public async Task<bool> IsAuthTokenValidAsync(AuthUserTokenDto authToken, CancellationToken token = default)
        {
            var response = await SendAsync(HttpMethod.Get, "auth-user/isvalid", token, customAuthToken: authToken.Bearer);
            return response.IsSuccessStatusCode;
        }

        /// <summary>
        /// Makes the token the default Authorization for all later requests and starts a new sync
        /// connection attempt, which replaces any earlier one. The hub reads UserAuthToken each
        /// time it connects, so reconnects use the latest token.
        /// </summary>
        public async void SetCurrentAuthToken(AuthUserTokenDto auth)
        {
            m_client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", auth.Bearer);
            UserAuthToken = auth;

            m_syncConnectingTask = ConnectSyncAsync();
        }

        /// <summary>
        /// Sent directly with m_client. An error body is parsed as JSON ErrorDto and thrown with
        /// its translated message and the status code. On success the project token replaces the
        /// default Authorization, so all later requests carry it until TryLogoutProjectAsync.
        /// </summary>
        public async Task<AuthProjectTokenDto> LoginProjectAsync(string id, CancellationToken token = default)
        {
            var endpoint = $"auth-project/open/{id}";
            var uri = Url.Combine(m_apiUrl, endpoint);
            var request = new HttpRequestMessage(HttpMethod.Get, uri);
            var response = await m_client.SendAsync(request, token);
            var result = await response.Content.ReadAsStringAsync();
            if (!response.IsSuccessStatusCode)
            {
                var errorDto = Newtonsoft.Json.JsonConvert.DeserializeObject<ErrorDto>(result);
                throw new ApiRequestException(errorDto.TranslatedMessage)
                {
                    StatusCode = response.StatusCode,
                };
            }

            var projectToken = Newtonsoft.Json.JsonConvert.DeserializeObject<AuthProjectTokenDto>(result);
            m_client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", projectToken.Bearer);
            ProjectAuthToken = projectToken;

            return projectToken;
        }

        /// <summary>
        /// Does nothing without a project token. The finally block restores the user token even if
        /// the leave request fails; that failure still propagates afterwards.
        /// </summary>
        public async Task TryLogoutProjectAsync(CancellationToken token = default)
        {
            if (ProjectAuthToken != null)
            {
                try
                {
                    await DeleteAsync($"auth-project/leave", token);
                }
                finally
                {
                    ProjectAuthToken = null;
                    m_client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", UserAuthToken.Bearer);
                }
            }
        }

        public Task<CollaboratorDto> GetCollaboratorByEmailAsync(string mail, CancellationToken token = default)
        {
            // Escaped because the address is placed into the URL path.
            var encodedMail = Uri.EscapeDataString(mail);

            return GetEndpointAsync<CollaboratorDto>($"user/{encodedMail}/", token);
        }

        public Task<ValidationResult> ValidatePasswordAsync(string password, CancellationToken token = default)
        {
            // The password string is sent as a JSON string body.
            return PostAsync<ValidationResult, string>("account/validatePassword", password, token);
        }

        public Task<UserDto> GetCurrentUserAsync(CancellationToken token = default)
            => GetEndpointAsync<UserDto>("user/current", token);

        public Task<CollaboratorDto> GetCurrentCollaboratorAsync(CancellationToken token = default)
            => GetEndpointAsync<CollaboratorDto>("collaborator/current", token);

        /// <summary>
        /// Requires SetCurrentAuthToken to have started a connection attempt. Awaiting the attempt
        /// rethrows its failure or cancellation. After that, the method polls every 500 ms, without
        /// timeout or cancellation, until the hub reports Connected, for example while it is
        /// reconnecting.
        /// </summary>
        public async Task EnsureSyncConnectedAsync()
        {
            await m_syncConnectingTask;

            if (m_syncHubConnection == null)
            {
                throw new InvalidOperationException("sync never established a connection");
            }

            while (m_syncHubConnection.State != HubConnectionState.Connected)
            {
                await Task.Delay(TimeSpan.FromMilliseconds(500));
            }
        }

        public async Task WatchProjectAsync(string id)
        {
            // Recorded before connecting, so the watch is replayed after a reconnect even if this
            // invocation fails.
            m_watchedProjectIds.Add(id);

            await EnsureSyncConnectedAsync();
            await m_syncHubConnection.InvokeAsync("WatchProjectAsync", id);
        }

        public async Task WatchCurrentUserAsync()
        {
            m_watchCurrentUser = true;

            await EnsureSyncConnectedAsync();
            await m_syncHubConnection.InvokeAsync("WatchCurrentUserAsync");
        }

        public async Task StopWatchingProjectAsync(string id)
        {
            // Removed before the hub call, so a later reconnect no longer replays this watch even
            // if the call fails.
            m_watchedProjectIds.Remove(id);

            await EnsureSyncConnectedAsync();
            await m_syncHubConnection.InvokeAsync("StopWatchingProjectAsync", id);
        }

        public async Task StopWatchingCurrentUserAsync()
        {
            m_watchCurrentUser = false;

            await EnsureSyncConnectedAsync();
            await m_syncHubConnection.InvokeAsync("StopWatchingCurrentUserAsync");
        }

        /// <summary>
        /// The handler is attached to the current connection object and the returned disposable
        /// detaches it. A later SetCurrentAuthToken builds a new connection, and handlers attached
        /// to the old one are not moved over. Without a connection this throws
        /// InvalidOperationException.
        /// </summary>
        public System.IDisposable SubscribeProjectChangedSummaryHandler(Func<ProjectSyncLogSummaryDto, Task> handler)
            => m_syncHubConnection?.On(
                "OnProjectChangedSummaryAsync",
                handler) ?? throw new InvalidOperationException("sync never established a connection");

        public System.IDisposable SubscribeUserChangedHandler(Func<UserChangedDto, Task> handler)
            => m_syncHubConnection?.On("OnUserChangedAsync", handler) ?? throw new InvalidOperationException("sync never established a connection");

        public System.IDisposable SubscribeUserAddedToProjectHandler(Func<string, string, Task> handler)
            => m_syncHubConnection?.On("OnUserAddedToProjectAsync", handler) ?? throw new InvalidOperationException("sync never established a connection");

        public System.IDisposable SubscribeUserRemovedFromProjectHandler(Func<string, string, Task> handler)
            => m_syncHubConnection?.On("OnUserRemovedFromProjectAsync", handler) ?? throw new InvalidOperationException("sync never established a connection");

        /// <summary>
        /// Removes every handler for that hub method at once; does nothing when there is no
        /// connection.
        /// </summary>
        public void UnsubscribeAllProjectChangedSummaryHandlers() => m_syncHubConnection?.Remove("OnProjectChangedSummaryAsync");
        public void UnsubscribeAllUserChangedHandlers() => m_syncHubConnection?.Remove("OnUserChangedAsync");
        public void UnsubscribeAllUserAddedToProjectHandlers() => m_syncHubConnection?.Remove("OnUserAddedToProjectAsync");
        public void UnsubscribeAllUserRemovedFromProjectHandlers() => m_syncHubConnection?.Remove("OnUserRemovedFromProjectAsync");

        /// <summary>
        /// Virtual so derived classes can change how the hub connection is built. The transport
        /// comes from the caller, and the token provider is evaluated on each connect, so it always
        /// reads the current UserAuthToken.
        /// </summary>
        public virtual IHubConnectionBuilder GetHubConnectionBuilder(string hubEndpoint, HttpTransportType type)
            => new HubConnectionBuilder()
                .WithUrl(new Uri(new Uri(m_syncUrl), hubEndpoint), options =>
                {
                    options.AccessTokenProvider = () => Task.FromResult(UserAuthToken.Bearer);
                    options.Transports = type;
                })
                .WithAutomaticReconnect(new EndlessRetryPolicy());

        public async Task<IReadOnlyList<LabelDto>> GetTagsInProjectAsync(string projectId, CancellationToken token = default)
        {
            return await GetEndpointAsync<IReadOnlyList<LabelDto>>($"tag/project/{projectId}", token, MIME_MSGPACK);
        }

        /// <summary>
        /// Pass-through for callers that hold a raw endpoint path. The result is not persisted to
        /// storage, unlike the typed reads.
        /// </summary>
        public async Task<IReadOnlyList<TDto>> GetDataByEndpointAsync<TDto>(string endpoint, CancellationToken token = default)
            where TDto : class, IGetDto
        {
            return await GetEndpointAsync<IReadOnlyList<TDto>>(endpoint, token, MIME_MSGPACK);
        }

        public async Task<IReadOnlyList<DocumentVersionDto>> GetDocumentVersionAsync(string endpoint, DocumentVersionFilteringSettingsDto filter, CancellationToken token = default)
        {
            return await PostAsync<IReadOnlyList<DocumentVersionDto>, DocumentVersionFilteringSettingsDto>(endpoint, filter, token);
        }

        public async Task<IReadOnlyList<TDto>> GetIssueDescriptorsAsync<TDto>(string endpoint, CancellationToken token = default)
            where TDto : class, IDescriptorDto
        {
            return await GetEndpointAsync<IReadOnlyList<TDto>>(endpoint, token, MIME_MSGPACK);
        }

        public async Task<ProcessPropertyAssignmentsDto> GetProcessPropertyAssignmentsAsync(string processId, CancellationToken token = default)
        {
            return await GetEndpointAsync<ProcessPropertyAssignmentsDto>($"propertyassignment/{processId}", token, MIME_MSGPACK);
        }

        public async Task<ProcessPropertyDefinitionsDto> GetProcessPropertyDefinitionsAsync(string processId, CancellationToken token = default)
        {
            return await GetEndpointAsync<ProcessPropertyDefinitionsDto>($"propertydefinition/{processId}", token, MIME_MSGPACK);
        }

        public async Task<IReadOnlyList<InboxEmailDto>> GetInboxEmailsInProjectAsync(string projectId, CancellationToken token = default)
        {
            return await GetEndpointAsync<IReadOnlyList<InboxEmailDto>>($"Inbox/project/{projectId}", token, MIME_MSGPACK);
        }

        public async Task<DocumentVersionDto> ImportIfcDocumnetAsync(string versionId, CancellationToken token = default)
        {
            // A PATCH with no body; the result is read with the default formatters.
            using var response = await SendAsync(new HttpMethod("PATCH"), $"documentVersion/import/{versionId}", token);
            return await response.Content.ReadAsAsync<DocumentVersionDto>();
        }

        /// <summary>
        /// These endpoint-based helpers send requests only; none of them reads from or writes to
        /// local storage.
        /// </summary>
        public async Task<T> GetDtoByEndpointAsync<T>(string endpoint, CancellationToken token = default)
            => await GetEndpointAsync<T>(endpoint, token, MIME_MSGPACK);

        public async Task<bool> DeleteByEndpointAsync<T>(string endpoint, IEnumerable<string> ids, CancellationToken token)
            => await DeleteAsync<bool, IEnumerable<string>>(endpoint, ids, token);

        public async Task<TReturn> PutByEndpointAsync<TReturn, TParam>(string endpoint, TParam data, CancellationToken token)
            => await PutAsync<TReturn, TParam>(endpoint, data, token);

        public async Task<TReturn> PostByEndpointAsync<TReturn, TParam>(string endpoint, TParam data, CancellationToken token)
            => await PostAsync<TReturn, TParam>(endpoint, data, token);

        public async Task<TReturn> PatchByEndpoint<TReturn, Tparam>(string endpoint, Tparam data, CancellationToken token)
            => await RequestAsync<TReturn, Tparam>(new HttpMethod("PATCH"), endpoint, data, token);

        public async Task<DocumentUploadPrecheckResultDto> UploadDocumentPrecheckAsync(string projectId, string folderId, string[] fileNames, CancellationToken cancelToken)
        {
            // folderId is appended unescaped; a null folderId yields "?folderId=" with an empty
            // value.
            var endpoint = $"document/check/{projectId}" + "?folderId=" + folderId;
            return await PostAsync<DocumentUploadPrecheckResultDto, IEnumerable<string>>(endpoint, fileNames, cancelToken);
        }

        public async Task<Stream> PostDocumentVersionStreamAsync(IEnumerable<string> ids,
            CancellationToken token = default)
        {
            var response = await SendAsync(HttpMethod.Post, "documentVersion/download", token, content: ids);
            return await response.Content.ReadAsStreamAsync();
        }

        /// <summary>
        /// Uses the given URL as is, without the API base, but otherwise handles errors like
        /// SendAsync: non-OK statuses throw, and connection failures log and start the ping loop
        /// before rethrowing.
        /// </summary>
        public async Task<string> GetVersionInfoAsync(string url, CancellationToken token = default, HttpCompletionOption completionOption = HttpCompletionOption.ResponseContentRead)
        {
            try
            {
                var request = new HttpRequestMessage(HttpMethod.Get, url);
                var response = await m_client.SendAsync(request, completionOption, token);
                if (response.StatusCode != HttpStatusCode.OK)
                {
                    throw await HandleErrorResponseAsync(url, response);
                }

                return await response.Content.ReadAsStringAsync();
            }
            catch (HttpRequestException ex)
            {
                Log.Error($"connection problem: {ex.Message} {ex.InnerException?.Message}");
                Ping();
                throw;
            }
        }

        public async Task<IReadOnlyList<DocumentVersionDto>> UploadDocumentWithFolderIdAsync(string projectId,
            string folderId,
            HttpContent content,
            CancellationTokenSource cancelTokenSource)
        {
            // Without a folder the upload goes to the plain document path. The response is read as
            // a list of created versions.
            string endpoint = folderId == null
                ? $"document"
                : $"document?folderId={folderId}";

            var uri = Url.Combine(m_apiUrl, endpoint);

            using (var response = await m_client.PostAsync(uri, content, cancelTokenSource.Token))
            {
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    return await response.Content.ReadAsAsync<IReadOnlyList<DocumentVersionDto>>(s_formatters);
                }
                else
                {
                    throw await HandleErrorResponseAsync(endpoint, response);
                }
            }
        }

        /// <summary>
        /// Called from the ping loop only when Connected changes from true to false. The loop waits
        /// for it before its next delay.
        /// </summary>
        protected virtual Task OnConnectionLostAsync()
            => Task.CompletedTask;

        /// <summary>
        /// Called from the ping loop only when a successful ping turns Connected from false back to
        /// true.
        /// </summary>
        protected virtual Task OnConnectionEstablishedAsync()
            => Task.CompletedTask;

        /// <summary>
        /// Replaces the sync connection in a fixed order: cancel and wait for any previous attempt,
        /// stop and dispose the old connection, then connect anew and subscribe to Reconnected.
        /// After each awaited step it checks its own token, so an attempt cancelled meanwhile by a
        /// newer call stops before touching m_syncHubConnection.
        /// </summary>
        private async Task ConnectSyncAsync()
        {
            // This runs synchronously before the first await, and SetCurrentAuthToken only assigns
            // the new task after this call returns, so the field still holds the previous attempt
            // here.
            var oldConnectionTask = m_syncConnectingTask;
            var oldTokenSource = m_syncConnectingTokenSource;
            var tokenSource = new CancellationTokenSource();
            m_syncConnectingTokenSource = tokenSource;

            if (oldConnectionTask != null && oldTokenSource != null)
            {
                Log.Information("cancel running connection attempt");
                oldTokenSource.Cancel();
                await oldConnectionTask.EnsureCompletedAsync();
                oldTokenSource.Dispose();
            }

            tokenSource.Token.ThrowIfCancellationRequested();

            if (m_syncHubConnection != null)
            {
                Log.Information($"closing existing sync connection {m_syncHubConnection.ConnectionId}");
                var connection = m_syncHubConnection;
                // Cleared before stopping, so subscribe and watch calls made during the shutdown
                // see no connection instead of a closing one.
                m_syncHubConnection = null;
                await connection.StopAsync();
                await connection.DisposeAsync();
            }

            tokenSource.Token.ThrowIfCancellationRequested();

            // HubConnectionHelper receives a factory that builds a connection for each transport
            // type it tries.
            m_syncHubConnection = await HubConnectionHelper.ConnectAsync(type => GetHubConnectionBuilder(SYNC_HUB, type), tokenSource.Token);

            // Reconnected fires only after automatic reconnects, not after this first connect. The
            // first watches are sent by the Watch methods once EnsureSyncConnectedAsync returns.
            m_syncHubConnection.Reconnected += SyncReconnectedAsync;

            Log.Information($"connected sync {m_syncHubConnection.ConnectionId}");
        }

        /// <summary>
        /// ResponseHeadersRead returns as soon as headers arrive, so the body is read from the
        /// network as the caller consumes the stream.
        /// </summary>
        private async Task<Stream> GetStreamAsync(string endpoint,
            CancellationToken token = default)
        {
            var response = await SendAsync(HttpMethod.Get,
                endpoint,
                token,
                completionOption: HttpCompletionOption.ResponseHeadersRead);
            return await response.Content.ReadAsStreamAsync();
        }

        /// <summary>
        /// Posts directly, like UploadDocumentAsync, so no URL length check or ping applies. Any
        /// status other than 200 becomes an ApiRequestException naming the endpoint.
        /// </summary>
        private async Task<string> PostHttpContentAsync(string endpoint,
            HttpContent content,
            CancellationToken cancellationToken)
        {
            var uri = Url.Combine(m_apiUrl, endpoint);
            using (var response = await m_client.PostAsync(uri, content, cancellationToken))
            {
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    return await response.Content.ReadAsStringAsync();
                }
                else
                {
                    throw await HandleErrorResponseAsync(endpoint, response);
                }
            }
        }

        /// <summary>
        /// After an automatic reconnect the hub connection has a new connection id, so every
        /// recorded project watch and the user watch are sent again, one invocation after another.
        /// </summary>
        private async Task SyncReconnectedAsync(string connectionId)
        {
            Log.Information($"sync reconnected {connectionId}, invoking pending watches");
            foreach (var id in m_watchedProjectIds)
            {
                Log.Information("sync reconnected, invoke watch project " + id);
                await m_syncHubConnection.InvokeAsync("WatchProjectAsync", id);
            }

            if (m_watchCurrentUser)
            {
                Log.Information("sync reconnected, invoke watch current user");
                await m_syncHubConnection.InvokeAsync("WatchCurrentUserAsync");
            }
        }

        /// <summary>
        /// Private verb helpers take the return type first and the body type second, and route
        /// through RequestAsync with MessagePack as the Accept type.
        /// </summary>
        private async Task<TReturn> PostAsync<TReturn, TParam>(string endpoint,
            TParam data,
            CancellationToken token)
                => await RequestAsync<TReturn, TParam>(HttpMethod.Post, endpoint, data, token);

        private async Task<TReturn> PutAsync<TReturn, TParam>(string endpoint,
            TParam data,
            CancellationToken token)
                => await RequestAsync<TReturn, TParam>(HttpMethod.Put, endpoint, data, token);

        private async Task<TReturn> DeleteAsync<TReturn, TParam>(string endpoint,
            TParam data,
            CancellationToken token)
                => await RequestAsync<TReturn, TParam>(HttpMethod.Delete, endpoint, data, token);

        private async Task<HttpResponseMessage> DeleteAsync(string endpoint,
            CancellationToken token)
        {
            using var response = await SendAsync(HttpMethod.Delete, endpoint, token);
            return await response.Content.ReadAsAsync<HttpResponseMessage>();
        }

        /// <summary>
        /// Prefers the type's single endpoint, which returns the object itself. Otherwise it
        /// requests the many-endpoint with just this id and returns the first element, which throws
        /// if the list comes back empty.
        /// </summary>
        private async Task<TDto> GetOneAsync<TDto>(string id,
            CancellationToken token,
            string mimeAccept = MIME_MSGPACK)
                where TDto : IGetDto
        {
            var singleEndpoint = EndpointMapper.TryGetSingleEndpointFromType<TDto>();
            if (singleEndpoint != null)
            {
                return await GetEndpointAsync<TDto>(singleEndpoint + "/" + id, token, mimeAccept);
            }
            else
            {
                var endpoint = EndpointMapper.GetManyEndpointFromType<TDto>();
                var list = await GetEndpointAsync<IReadOnlyList<TDto>>(endpoint + "/" + id, token, mimeAccept);
                return list[0];
            }
        }

        /// <summary>
        /// Only the bearer string of a custom token is passed on; null keeps the client's default
        /// Authorization.
        /// </summary>
        private async Task<T> GetEndpointAsync<T>(string endpoint,
            CancellationToken token,
            string mimeAccept = MIME_MSGPACK,
            AuthUserTokenDto customAuthToken = null)
        {
            using var response = await SendAsync(HttpMethod.Get, endpoint, token, mimeAccept, customAuthToken: customAuthToken?.Bearer);
            return await response.Content.ReadAsAsync<T>(s_formatters);
        }

        /// <summary>
        /// Ids are joined with commas after the endpoint, for example "/items/" with a,b gives
        /// "/items/a,b". A null list returns empty without a request. Chunk requests run
        /// concurrently, and their results are concatenated in chunk order.
        /// </summary>
        private async Task<IReadOnlyList<T>> GetWithChunkingAsync<T>(string endpoint,
            IEnumerable<string> ids,
            CancellationToken token,
            string mimeAccept = MIME_MSGPACK)
        {
            if (ids == null)
            {
                return Array.Empty<T>();
            }

            // Count enumerates ids once here and the joins enumerate them again, so a lazily
            // computed sequence is evaluated more than once.
            if (ids.Count() < CHUNK_SIZE)
            {
                return await GetEndpointAsync<IReadOnlyList<T>>(endpoint + string.Join(",", ids), token, mimeAccept);
            }

            return (await Task.WhenAll(ids.Segments(CHUNK_SIZE).Select(chunk => GetEndpointAsync<IReadOnlyList<T>>(endpoint + string.Join(",", chunk), token, mimeAccept))))
                .SelectMany(c => c).ToArray();
        }

        private async Task<TReturn> RequestAsync<TReturn, TParam>(HttpMethod method,
            string endpoint,
            TParam data,
            CancellationToken token,
            string mimeAccept = MIME_MSGPACK)
        {
            // The body, if any, is serialized as JSON; the response is then read with s_formatters
            // according to its content type.
            using var response = await SendAsync(method, endpoint, token, mimeAccept, data);
            return await response.Content.ReadAsAsync<TReturn>(s_formatters);
        }

        /// <summary>
        /// Common path of most requests. It combines the base URL, serializes any body with
        /// Newtonsoft as JSON, enforces URLMAXLENGTH and applies an optional per-request bearer,
        /// Accept type and Content-Language. Any status other than 200 throws. ApiRequestException
        /// is logged and rethrown; HttpRequestException also starts the ping loop. Cancellations
        /// and timeouts are not caught, so they start no ping.
        /// </summary>
        private async Task<HttpResponseMessage> SendAsync(HttpMethod method,
            string endpoint,
            CancellationToken token,
            string mimeAccept = null,
            object content = null,
            HttpCompletionOption completionOption = HttpCompletionOption.ResponseContentRead,
            string customAuthToken = null)
        {
            try
            {
                var uri = Url.Combine(m_apiUrl, endpoint);
                // Serialized before the length check, so an over-long URL still costs the
                // serialization but never a request.
                var json = content != null
                ? Newtonsoft.Json.JsonConvert.SerializeObject(content)
                : null;
                if (uri.Length > URLMAXLENGTH)
                {
                    throw new ApiRequestException($"Url too long: {uri.Length} > 2000 in request to {endpoint}");
                }

                var request = new HttpRequestMessage(method, uri);
                // A per-request header; the client's default Authorization stays unchanged for
                // other requests.
                if (customAuthToken != null)
                {
                    request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", customAuthToken);
                }

                if (json != null)
                {
                    request.Content = new StringContent(json, Encoding.UTF8, MIME_JSON);
                }

                // A passed Accept type is sent, MessagePack as the used media type; without one the
                // server answers in its default format.
                if (mimeAccept != null)
                {
                    request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue(mimeAccept == MIME_MSGPACK ? MsgPack.MsgPack.UsedMediaType : mimeAccept));
                }

                // Content-Language only makes sense with a body, so requests without content carry
                // just the Accept-Language default header.
                if (request.Content != null && AcceptLanguage != null)
                {
                    request.Content.Headers.ContentLanguage.Add(AcceptLanguage);
                }

                var response = await m_client.SendAsync(request, completionOption, token);
                // Only 200 counts as success; 201 or 204 responses also become
                // ApiRequestException.
                if (response.StatusCode != HttpStatusCode.OK)
                {
                    throw await HandleErrorResponseAsync(endpoint, response);
                }

                return response;
            }
            catch (ApiRequestException ex)
            {
                Log.Error($"{method} request failed: {ex.Message}");
                throw;
            }
            catch (HttpRequestException ex)
            {
                Log.Error($"connection problem: {ex.Message} {ex.InnerException?.Message}");
                Ping();
                throw;
            }
        }

        /// <summary>
        /// Starts at most one connectivity loop: the null check and the assignment both happen
        /// under m_pingLock. The loop pings the API host. A failure marks the service disconnected,
        /// calls OnConnectionLostAsync only on that change, waits 5 s and retries. Success restores
        /// Connected, calls OnConnectionEstablishedAsync only if it had been false, clears
        /// m_pingTask and ends the loop. Example: fail, fail, success means one lost hook, two
        /// delays, one established hook.
        /// </summary>
        private void Ping()
        {
            lock (m_pingLock)
            {
                if (m_pingTask != null)
                {
                    return;
                }

                m_pingTask = TaskHelper.RunAsync(async () =>
                {
                    using (var ping = new Ping())
                    {
                        Log.Information("checking internet connection...");
                        do
                        {
                            PingReply reply = null;
                            try
                            {
                                // An exception is treated like a failed reply only when it is a
                                // SocketException or PingException; other exceptions leave the
                                // loop.
                                reply = await ping.SendPingAsync(m_apiHostName, PING_TIMEOUT_MS);
                            }
                            catch (Exception ex) when (ex is System.Net.Sockets.SocketException || ex is PingException)
                            {
                                Log.Information($"ping to {m_apiHostName} failed: {ex.Message} => disconnected, next ping in {PING_DELAY_MS / 1000}s");
                            }

                            if (reply == null || reply.Status != IPStatus.Success)
                            {
                                if (reply != null)
                                {
                                    Log.Information($"ping to {m_apiHostName} failed status {reply.Status} => disconnected, next ping in {PING_DELAY_MS / 1000}s");
                                }

                                // Checked so the lost hook runs once per outage rather than on
                                // every failed ping.
                                if (Connected)
                                {
                                    Connected = false;
                                    await OnConnectionLostAsync();
                                }

                                await Task.Delay(PING_DELAY_MS);
                            }
                            else
                            {
                                Log.Information("ping to " + m_apiHostName + " successfull => connected");
                                if (!Connected)
                                {
                                    Connected = true;
                                    await OnConnectionEstablishedAsync();
                                }

                                // Taken again because the loop runs on its own task outside the
                                // outer lock. Clearing the field lets the next connection failure
                                // start a new loop.
                                lock (m_pingLock)
                                {
                                    m_pingTask = null;
                                }
                            }
                        }
                        while (!Connected);
                    }
                });
            }
        }

        /// <summary>
        /// Builds, but does not throw, the exception that callers then throw. Example: a 404 on
        /// "user/current" with an empty body gives "Error occured requesting endpoint user/current:
        /// HTTP NotFound". Errors while reading the body are swallowed, so the status code is
        /// always reported.
        /// </summary>
        private static async Task<ApiRequestException> HandleErrorResponseAsync(string endpoint, HttpResponseMessage response)
        {
            var message = $"Error occured requesting endpoint {endpoint}: HTTP {response.StatusCode}";
            try
            {
                var content = await response.Content.ReadAsStringAsync();
                if (!string.IsNullOrEmpty(content))
                {
                    message += ": " + content;
                }
            }
            catch
            {
            }

            return new ApiRequestException(message)
            {
                StatusCode = response.StatusCode,
            };
        }
    }
}
