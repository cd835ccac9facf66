namespace Cyritor.Shared.Auth
{
    /// <summary>
    /// The token of an opened project; replaces the user token while the project is open.
    /// </summary>
    public class AuthProjectTokenDto
    {
        public string Bearer { get; set; }
    }
}
