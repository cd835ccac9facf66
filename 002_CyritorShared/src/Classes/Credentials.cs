/*
 * Plain settable holder of a mail address, a password and a remember flag.
 */
namespace Cyritor.Shared.Classes
{
    public class Credentials
    {
        public string Mail { get; set; }

        public string Password { get; set; }

        public bool Remember { get; set; }
    }
}
