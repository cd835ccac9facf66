/*
 * Carries the data given at sign-up: email, password, first and last name, language, company name
 * and phone, under keys 0 to 6.
 */
using MessagePack;
using Cyritor.Shared.Email;

namespace Cyritor.Shared
{
    [MessagePackObject]
    public class SignUpDto
    {
        [Key(0)]
        public string Email { get; set; }

        [Key(1)]
        public string Password { get; set; }

        [Key(2)]
        public string FirstName { get; set; }

        [Key(3)]
        public string LastName { get; set; }

        [Key(4)]
        public LangType LangType { get; set; }

        [Key(5)]
        public string CompanyName { get; set; }

        [Key(6)]
        public string Phone { get; set; }
    }
}
