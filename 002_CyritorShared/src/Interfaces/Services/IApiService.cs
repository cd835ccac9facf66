using System.Threading;
using System.Threading.Tasks;
using Cyritor.Shared.Auth;
using Cyritor.Shared.Classes;

namespace Cyritor.Shared.Interfaces.Services
{
    /// <summary>
    /// The sign-in calls of the API that BaseAuthService makes; BaseApiService implements them.
    /// </summary>
    public interface IApiService
    {
        Task<AuthUserTokenDto> LoginAsync(Credentials credentials, CancellationToken token = default);

        Task<AuthUserTokenDto> LoginAsync(TwoFactorCredentialsDto credentials, CancellationToken token = default);

        Task LogoutAsync(CancellationToken token = default);

        Task<bool> ChangePasswordAsync(ChangePasswordDto changePassword, CancellationToken token = default);

        Task<AuthUserTokenDto> GetRenewAuthTokenAsync(CancellationToken token = default);

        Task<AuthUserTokenDto> GetAdditionalAuthTokenAsync(AuthUserTokenDto customAuthToken, CancellationToken token = default);

        Task<bool> IsAuthTokenValidAsync(AuthUserTokenDto authToken, CancellationToken token = default);

        void SetCurrentAuthToken(AuthUserTokenDto auth);

        Task<ValidationResult> ValidatePasswordAsync(string password, CancellationToken token = default);
    }
}
