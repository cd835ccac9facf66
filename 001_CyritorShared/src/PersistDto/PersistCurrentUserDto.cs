using MessagePack;
using Cyritor.Shared.Classes;
using Cyritor.Shared.Email;

namespace Cyritor.Shared.PersistDto
{
    /// <summary>
    /// Contains the data to update the CurrentUserDto.
    /// </summary>
    [MessagePackObject(false)]
    public class PersistCurrentUserDto
    {
        /// <summary>
        /// The language type of the current user in the request ctx.
        /// </summary>
        [Key(0)]
        public PropertyUpdate<LangType>? LangType { get; set; }

        /// <summary>
        /// The first name of the current user in the request ctx.
        /// </summary>
        [Key(1)]
        public PropertyUpdate<string?>? FirstName { get; set; }

        /// <summary>
        /// The last name of the current user in the request ctx.
        /// </summary>
        [Key(2)]
        public PropertyUpdate<string?>? LastName { get; set; }

        /// <summary>
        /// The phone number of the current user in the request ctx.
        /// </summary>
        [Key(3)]
        public PropertyUpdate<string?>? Phone { get; set; }
    }
}
