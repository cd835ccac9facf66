/*
 * Exercises the client's sign-in layer against a server that StartAsync starts fresh for every
 * test and `await using` disposes afterwards. Each test makes clients with NewClient or
 * SignedInAsync and drives them through Auth. It then checks the result through Api calls, the
 * token file on disk, or the status code of a thrown ApiRequestException. The tests cover password
 * and second-code login, remembered tokens and their expiry, token exchange, password change and
 * rules, and user lookups.
 */
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Cyritor.Shared.Auth;
using Cyritor.Shared.Classes;
using Cyritor.Shared.Interfaces.Wrapper;
using Xunit;
using static Cyritor.Shared.Tests.StandIn;

namespace Cyritor.Shared.Tests
{
    public class AuthTests
    {
        /// <summary>
        /// Returns whatever UtcNow is set to, so a client can be made to see a time ahead of the
        /// real one without waiting.
        /// </summary>
        private class FixedClock : IDateTimeWrapper
        {
            public DateTime UtcNow { get; set; }
        }

        [Fact]
        public async Task Login_NeedsThePassword_AndTheCodeWhereTheUserHasOne()
        {
            await using var standIn = await StartAsync();
            var client = standIn.NewClient();

            Assert.False(await client.Auth.LoginAsync(AnnaMail, "wrong", false));
            // The user behind BenMail has a second code, so a login without one fails even with
            // the right password; a null code and a wrong code fail the same way.
            Assert.False(await client.Auth.LoginAsync(BenMail, BenPassword, false));
            Assert.False(await client.Auth.LoginAsync(BenMail, BenPassword, null, false));
            Assert.False(await client.Auth.LoginAsync(BenMail, BenPassword, "000000", false));
            Assert.True(await client.Auth.LoginAsync(BenMail, BenPassword, BenCode, false));
            Assert.Equal(BenMail, (await client.Api.GetCurrentUserAsync()).Email);
            Assert.True(await client.Auth.LoginAsync(AnnaMail, AnnaPassword, false));
            Assert.Equal(AnnaMail, (await client.Api.GetCurrentUserAsync()).Email);
            // Both logins passed false as the last argument, so no token file is written.
            Assert.False(File.Exists(client.TokenFile));
        }

        [Fact]
        public async Task RememberedToken_SignsInANewClient_UntilExpiryOrLogout()
        {
            await using var standIn = await StartAsync();
            var first = standIn.NewClient();
            Assert.False(await first.Auth.TryLoginUsingStoredTokenAsync());

            Assert.True(await first.Auth.LoginAsync(AnnaMail, AnnaPassword, true));
            Assert.True(File.Exists(first.TokenFile));
            Assert.True(await first.Auth.IsTokenValidAsync(first.Api.UserAuthToken, default));

            // This client's clock runs two days ahead, and the test expects the remembered token
            // to count as expired for it.
            var later = standIn.NewClient(new FixedClock { UtcNow = DateTime.UtcNow.AddDays(2) });
            Assert.False(await later.Auth.TryLoginUsingStoredTokenAsync());

            var second = standIn.NewClient();
            // This runs after the refused attempt with the late clock, so that attempt must have
            // left the token file in place for this client to sign in with it.
            Assert.True(await second.Auth.TryLoginUsingStoredTokenAsync());
            Assert.Equal(AnnaMail, (await second.Api.GetCurrentUserAsync()).Email);

            // Captured before logout so the old token can still be checked against the server
            // afterwards.
            var token = first.Api.UserAuthToken;
            await first.Auth.LogoutAsync();
            Assert.False(File.Exists(first.TokenFile));
            // The server itself answers Unauthorized, so logout revokes the token there and does
            // not only delete the local file.
            var refused = await Assert.ThrowsAsync<ApiRequestException>(() => first.Auth.IsTokenValidAsync(token, default));
            Assert.Equal(HttpStatusCode.Unauthorized, refused.StatusCode);
            Assert.False(await standIn.NewClient().Auth.TryLoginUsingStoredTokenAsync());
        }

        [Fact]
        public async Task ExternalToken_IsExchangedForAnAdditionalOne()
        {
            await using var standIn = await StartAsync();
            var owner = await standIn.SignedInAsync();
            var additional = await owner.Auth.GetAdditionalAuthTokenAsync(default);
            Assert.NotEqual(owner.Api.UserAuthToken.Bearer, additional.Bearer);

            var other = standIn.NewClient();
            Assert.True(await other.Auth.TryLoginUsingExternalTokenAsync(additional, default));
            // Logging in with the additional token does not adopt it as it is; it ends with a
            // fresh bearer of its own, for the same user.
            Assert.NotEqual(additional.Bearer, other.Api.UserAuthToken.Bearer);
            Assert.Equal(AnnaMail, (await other.Api.GetCurrentUserAsync()).Email);

            // Same bearer as the one just accepted but with an expiry a minute in the past, so
            // only the expiry differs.
            var expired = new AuthUserTokenDto { Bearer = additional.Bearer, Expires = DateTime.UtcNow.AddMinutes(-1) };
            var unknown = new AuthUserTokenDto { Bearer = "unknown", Expires = DateTime.UtcNow.AddHours(1) };
            Assert.False(await standIn.NewClient().Auth.TryLoginUsingExternalTokenAsync(expired, default));
            Assert.False(await standIn.NewClient().Auth.TryLoginUsingExternalTokenAsync(unknown, default));
            Assert.False(await standIn.NewClient().Auth.TryLoginUsingExternalTokenAsync(null, default));
        }

        [Fact]
        public async Task ChangePassword_NeedsTheOldPassword()
        {
            await using var standIn = await StartAsync();
            var client = await standIn.SignedInAsync();

            Assert.False(await client.Auth.ChangePasswordAsync("wrong", "Neu-Pass-3"));
            Assert.True(await client.Auth.ChangePasswordAsync(AnnaPassword, "Neu-Pass-3"));

            // Fresh clients are used, so no earlier session is reused; after the change only the
            // new password signs in.
            Assert.False(await standIn.NewClient().Auth.LoginAsync(AnnaMail, AnnaPassword, false));
            Assert.True(await standIn.NewClient().Auth.LoginAsync(AnnaMail, "Neu-Pass-3", false));
        }

        [Fact]
        public async Task ValidatePassword_IsComputedFromThePassword()
        {
            await using var standIn = await StartAsync();
            var auth = standIn.NewClient().Auth;

            var shortOne = await auth.ValidatePasswordAsync("ab1");
            Assert.False(shortOne.IsValid);
            // Each flag checks one rule on its own: "ab1" has a lower-case letter and a digit, but
            // it is too short and has no upper case or symbol.
            Assert.Equal((false, true, false, true, false), (shortOne.HasMinimumLength, shortOne.HasLowerCase, shortOne.HasUpperCase, shortOne.HasNumber, shortOne.HasSymbol));

            // Eight characters with upper case, lower case and a digit pass, so a symbol is not
            // required.
            Assert.True((await auth.ValidatePasswordAsync("Abcdefg1")).IsValid);
            Assert.False((await auth.ValidatePasswordAsync("abcdefgh1")).IsValid);
            // Every class of character is present, yet the space makes it invalid.
            Assert.False((await auth.ValidatePasswordAsync("Abc defg1!")).IsValid);
            Assert.True((await auth.ValidatePasswordAsync("a very long passphrase")).IsSuperLong);
            Assert.False((await auth.ValidatePasswordAsync("a very long passphrase")).IsValid);
            // Without gaps, a super long password is valid with no upper case, digit or symbol.
            Assert.True((await auth.ValidatePasswordAsync("averylongpassphrasewithoutgaps")).IsValid);
        }

        [Fact]
        public async Task CurrentUser_AndCollaborators()
        {
            await using var standIn = await StartAsync();
            var api = (await standIn.SignedInAsync()).Api;

            var user = await api.GetCurrentUserAsync();
            Assert.Equal(("u1", "Anna", ProjectId), (user.Id, user.FirstName, Assert.Single(user.ProjectIds)));
            Assert.Equal("u1", (await api.GetCurrentCollaboratorAsync()).Id);
            var ben = await api.GetCollaboratorByEmailAsync(BenMail);
            Assert.Equal(("u2", "Kurz"), (ben.Id, ben.LastName));
            // An unknown address throws with NotFound rather than returning null.
            var missing = await Assert.ThrowsAsync<ApiRequestException>(() => api.GetCollaboratorByEmailAsync("nobody@example.com"));
            Assert.Equal(HttpStatusCode.NotFound, missing.StatusCode);
        }
    }
}
