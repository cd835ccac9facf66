/*
 * Describes a collaborator by id, timestamp, email, name, phone and role id as a MessagePack
 * object with integer keys, marked with the User data scope and usable as a cacheable get DTO.
 */
using System;
using MessagePack;
using Cyritor.Shared.Attributes;
using Cyritor.Shared.Enums;
using Cyritor.Shared.Interfaces;
using Cyritor.Shared.Interfaces.Dto;

namespace Cyritor.Shared
{
    [MessagePackObject]
    [DataScope(DataScope.User)]
    public class CollaboratorDto : IGetDto, ICacheable
    {
        [Key(0)]
        public string Id { get; set; }
        [Key(1)]
        public DateTime TimeStamp { get; set; }
        [Key(2)]
        public string Email { get; set; }
        [Key(3)]
        public string FirstName { get; set; }
        [Key(4)]
        public string LastName { get; set; }
        [Key(5)]
        public string Phone { get; set; }
        /// <summary>
        /// Key 6 holds a role id here, while CollaboratorWithCompanyDto puts a company name at that
        /// key.
        /// </summary>
        [Key(6)]
        public string RoleId { get; set; }
    }
}
