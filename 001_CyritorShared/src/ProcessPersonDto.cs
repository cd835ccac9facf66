/*
 * Carries a person's email, first name and last name, serialized under keys 0 to 2.
 */
using MessagePack;
using Cyritor.Shared.Interfaces;

namespace Cyritor.Shared
{
    [MessagePackObject]
    public class ProcessPersonDto
    {
        [Key(0)]
        public string Email { get; set; }
        [Key(1)]
        public string FirstName { get; set; }
        [Key(2)]
        public string LastName { get; set; }
    }
}
