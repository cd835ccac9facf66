using System.Threading;
using System.Threading.Tasks;
using Cyritor.Shared.Auth;
using Cyritor.Shared.Classes;

namespace Cyritor.Shared.Interfaces.Services
{
    /// <summary>
    /// Anmeldung und Anmelde-Verwaltung
    /// </summary>
    public interface IAuthService
    {
        /// <summary>
        /// Meldet den Benutzer mit Zwei-Faktor-Code an; false, wenn die Anmeldung abgelehnt wird
        /// </summary>
        Task<bool> LoginAsync(string email, string password, string otc, bool remember);

        /// <summary>
        /// Meldet den Benutzer an; false, wenn die Anmeldung abgelehnt wird
        /// </summary>
        Task<bool> LoginAsync(string email, string password, bool remember);

        /// <summary>
        /// Ändert das Passwort; das alte Passwort muss stimmen
        /// </summary>
        Task<bool> ChangePasswordAsync(string oldPassword, string newPassword);

        /// <summary>
        /// Meldet mit einem fremden Token an, das gegen ein eigenes getauscht wird
        /// </summary>
        Task<bool> TryLoginUsingExternalTokenAsync(AuthUserTokenDto authToken, CancellationToken cancelToken);

        /// <summary>
        /// Meldet mit dem gespeicherten Token an, falls vorhanden und nicht abgelaufen
        /// </summary>
        Task<bool> TryLoginUsingStoredTokenAsync();

        /// <summary>
        /// Meldet ab und löscht das gespeicherte Token
        /// </summary>
        Task LogoutAsync();

        /// <summary>
        /// Prüft ein Passwort gegen die Passwortregeln
        /// </summary>
        Task<ValidationResult> ValidatePasswordAsync(string password);

        /// <summary>
        /// Prüft, ob das Token noch gültig ist
        /// </summary>
        Task<bool> IsTokenValidAsync(AuthUserTokenDto authToken, CancellationToken token);
    }
}
