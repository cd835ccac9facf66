using System;
using MessagePack;

namespace Cyritor.Shared.Auth
{
    /// <summary>
    /// The user's sign-in token. Kept by BaseAuthService in the cache file "token" when Remember
    /// is set.
    /// </summary>
    [MessagePackObject]
    public class AuthUserTokenDto
    {
        [Key(0)]
        public string Bearer { get; set; }

        [Key(1)]
        public bool IsAuthenticated { get; set; }

        [Key(2)]
        public DateTime Expires { get; set; }

        [Key(3)]
        public bool Remember { get; set; }
    }
}
