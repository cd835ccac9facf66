/*
 * Handles sign-in for the client. It builds credential DTOs, sends them through the API service
 * and, on success, makes the returned token the API service's current token. When that token is
 * marked Remember, it also saves the token as a MessagePack file named "token" in the cache
 * folder. On a later start, a stored token that has not expired is loaded, made current and
 * renewed before the user is set up again. Logout deletes that file before asking the API to log
 * out.
 */
using MessagePack;
using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Cyritor.Shared.Auth;
using Cyritor.Shared.Classes;
using Cyritor.Shared.Interfaces;
using Cyritor.Shared.Interfaces.Services;
using Cyritor.Shared.Interfaces.Wrapper;
using Cyritor.Shared.MsgPack;

namespace Cyritor.Shared.Services;

/// <summary>
/// Basis-Service für die Anmeldung und allgemeine Anmelde-Verwaltung
/// </summary>
public class BaseAuthService : IAuthService
{
    #region Felder

    /// <summary>
    /// File name under the cache folder. Load, save and delete all combine it with m_cachePath the
    /// same way, so they always refer to one file.
    /// </summary>
    private const string TOKEN = "token";

    private readonly IApiService m_apiService;
    private readonly string m_cachePath;
    private readonly IFileWrapper m_fileWrapper;
    private readonly IMessagePackSerializerWrapper m_messagePackSerializerWrapper;
    private readonly IDateTimeWrapper m_dateTimeWrapper;

    #endregion

    #region Eigenschaften

    /// <summary>
    /// Einstellungen für MessagePack
    /// </summary>
    protected MessagePackSerializerOptions MsgPackOptions { get; set; } = MsgPack.MsgPack.Options;

    #endregion

    #region Öffentliche Methoden
    public BaseAuthService(IApiService apiService, IClientSetting clientSetting, IClientConfiguration configuration,
        IFileWrapper fileWrapper, IMessagePackSerializerWrapper messagePackSerializerWrapper, IDateTimeWrapper dateTimeWrapper)
    {
        m_apiService = apiService;
        // Resolved once here. If CacheFolder is a rooted path, Path.Combine returns it unchanged
        // and AppPath is ignored.
        m_cachePath = Path.Combine(configuration.AppPath, clientSetting.CacheFolder);
        m_fileWrapper = fileWrapper;
        m_messagePackSerializerWrapper = messagePackSerializerWrapper;
        m_dateTimeWrapper = dateTimeWrapper;
    }

    /// <inheritdoc />
    public async Task<bool> LoginAsync(string email, string password, string otc, bool remember)
    {
        TwoFactorCredentialsDto credentials = new()
        {
            Mail = email,
            Password = password,
            Remember = remember,
            TwoFactorCode = otc
        };

        AuthUserTokenDto authToken = await m_apiService.LoginAsync(credentials);

        // Login fails only when both checks fail. For example, a token with a non-empty Bearer but
        // IsAuthenticated false still counts as success, and so does an authenticated token with
        // an empty Bearer.
        if (string.IsNullOrEmpty(authToken.Bearer) && !authToken.IsAuthenticated)
        {
            return false;
        }

        // Makes the token current and persists it if Remember is set, so later API calls and the
        // next start can use it.
        await SetupUserAsync(authToken);

        return true;
    }

    /// <inheritdoc />
    public async Task<bool> LoginAsync(string email, string password, bool remember)
    {
        // Same flow as the overload above, but without a two-factor code.
        Credentials credentials = new()
        {
            Mail = email,
            Password = password,
            Remember = remember
        };

        AuthUserTokenDto authToken = await m_apiService.LoginAsync(credentials);

        if (string.IsNullOrEmpty(authToken.Bearer) && !authToken.IsAuthenticated)
        {
            return false;
        }

        await SetupUserAsync(authToken);

        return true;
    }

    /// <inheritdoc />
    public Task<bool> ChangePasswordAsync(string oldPassword, string newPassword)
    {
        ChangePasswordDto changePassword = new()
        {
            OldPassword = oldPassword,
            NewPassword = newPassword
        };

        // The API result is passed straight through, and nothing stored locally changes.
        return m_apiService.ChangePasswordAsync(changePassword);
    }

    /// <inheritdoc />
    public async Task<bool> TryLoginUsingExternalTokenAsync(AuthUserTokenDto authToken, CancellationToken cancelToken)
    {
        // Null or expired tokens are rejected before any network call. The comparison is strict,
        // so a token expiring exactly now is still accepted.
        if (authToken == null || authToken.Expires < m_dateTimeWrapper.UtcNow)
        {
            return false;
        }
        try
        {
            // The received token is exchanged for a new one. HttpRequestException and
            // ApiRequestException become false, while any other exception reaches the caller.
            AuthUserTokenDto newAuthToken = await m_apiService.GetAdditionalAuthTokenAsync(authToken, cancelToken);
            m_apiService.SetCurrentAuthToken(newAuthToken);
            await SetupUserAsync(newAuthToken);
            return true;
        }
        catch (Exception ex) when (ex is HttpRequestException or ApiRequestException)
        {
            // Most likely an expired token, or invalid access
            return false;
        }
    }

    /// <inheritdoc />
    public async Task<bool> TryLoginUsingStoredTokenAsync()
    {
        AuthUserTokenDto? storedAuthToken = await LoadStoredAuthTokenAsync();

        // Same expiry check as for external tokens. A missing or unreadable file also ends up here
        // as null.
        if (storedAuthToken == null || storedAuthToken.Expires < m_dateTimeWrapper.UtcNow)
        {
            return false;
        }

        // The stored token is made current before the renewal call, which takes no token argument.
        m_apiService.SetCurrentAuthToken(storedAuthToken);

        // Unlike the external-token path, failures here are not caught and propagate to the
        // caller.
        AuthUserTokenDto authToken = await m_apiService.GetRenewAuthTokenAsync();
        await SetupUserAsync(authToken);
        return true;
    }

    /// <inheritdoc />
    public Task LogoutAsync()
    {
        // The local file is removed first, so it is gone even if the server logout fails.
        // DeleteAuth logs IO errors instead of throwing.
        DeleteAuth();
        return m_apiService.LogoutAsync();
    }

    /// <inheritdoc />
    public Task<ValidationResult> ValidatePasswordAsync(string password)
    {
        return m_apiService.ValidatePasswordAsync(password);
    }

    /// <inheritdoc />
    public Task<bool> IsTokenValidAsync(AuthUserTokenDto authToken, CancellationToken token)
    {
        return m_apiService.IsAuthTokenValidAsync(authToken, token);
    }

    public Task<AuthUserTokenDto> GetAdditionalAuthTokenAsync(CancellationToken token)
    {
        // Passes no existing token, unlike TryLoginUsingExternalTokenAsync, which supplies the one
        // it received.
        return m_apiService.GetAdditionalAuthTokenAsync(null, token);
    }

    #endregion

    #region Geschützte Methoden
    /// <summary>
    /// Startet den Benutzer
    /// </summary>
    /// <param name="auth">Token</param>
    protected virtual async Task SetupUserAsync(AuthUserTokenDto auth)
    {
        m_apiService.SetCurrentAuthToken(auth);
        // Tokens without Remember are never written, and any file saved earlier is left as it is.
        if (auth.Remember)
        {
            await SaveAuthAsync(auth);
        }
    }
    #endregion

    #region Private Methoden
    /// <summary>
    /// Lädt den gespeicherten Anmeldetoken- falls vorhanden
    /// </summary>
    /// <returns>AuthUserTokenDto</returns>
    private async Task<AuthUserTokenDto?> LoadStoredAuthTokenAsync()
    {
        string path = Path.Combine(m_cachePath, TOKEN);
        try
        {
            // A missing file is the normal "nothing remembered" case, so it returns null without
            // logging.
            if (!m_fileWrapper.Exists(path))
            {
                return null;
            }

            using Stream stream = m_fileWrapper.OpenRead(path);
            // IO and MessagePack errors are logged and turned into null, so the caller treats a
            // corrupt file like a missing one.
            AuthUserTokenDto authUserDto = await m_messagePackSerializerWrapper.DeserializeAsync<AuthUserTokenDto>(stream, MsgPackOptions);
            return authUserDto;
        }
        catch (IOException ioException)
        {
            Log.Error($"Exception while reading auth token {path}: {ioException}");
            return null;
        }
        catch (MessagePackSerializationException msgpackException)
        {
            Log.Error($"Exception while deserializing auth token {path}: {msgpackException}");
            return null;
        }
    }

    /// <summary>
    /// Löscht alle Authentifizierungsdaten
    /// </summary>
    private void DeleteAuth()
    {
        string path = Path.Combine(m_cachePath, TOKEN);
        try
        {
            // Deleting when no file exists is a no-op.
            if (!m_fileWrapper.Exists(path))
            {
                return;
            }

            m_fileWrapper.Delete(path);
        }
        catch (IOException ioException)
        {
            Log.Error($"Exception while deleting auth token {path}: {ioException}");
        }
    }

    /// <summary>
    /// Speichert die Authentifizierungs-Daten
    /// </summary>
    /// <param name="token"></param>
    /// <returns></returns>
    private async Task SaveAuthAsync(AuthUserTokenDto token)
    {
        string path = Path.Combine(m_cachePath, TOKEN);
        try
        {
            // Path.GetDirectoryName of the combined path gives the cache folder back, which is
            // created if it is missing.
            Directory.CreateDirectory(Path.GetDirectoryName(path)!);

            using Stream stream = m_fileWrapper.OpenWrite(path);
            // IO and serialization errors are only logged, so a failed save never makes a
            // successful login fail.
            await m_messagePackSerializerWrapper.SerializeAsync(typeof(AuthUserTokenDto), stream, token, MsgPackOptions);
        }
        catch (IOException ioException)
        {
            Log.Error($"Exception while writing auth token {path}: {ioException}");
        }
        catch (MessagePackSerializationException msgpackException)
        {
            Log.Error($"Exception while serializing auth token {path}: {msgpackException}");
        }
    }
    #endregion
}
