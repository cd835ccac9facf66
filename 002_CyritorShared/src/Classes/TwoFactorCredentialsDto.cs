/*
 * Mail, password and remember flag as in Credentials, plus a two-factor code.
 */
namespace Cyritor.Shared.Classes
{
    public class TwoFactorCredentialsDto
    {
        public string Mail { get; set; }

        public string Password { get; set; }

        public bool Remember { get; set; }

        public string TwoFactorCode { get; set; }
    }
}
