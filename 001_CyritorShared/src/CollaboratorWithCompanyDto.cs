/*
 * Carries the same id, timestamp, email, name and phone fields at the same keys as
 * CollaboratorDto, but with a company name at key 6 instead of a role id.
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
    public class CollaboratorWithCompanyDto : IGetDto, ICacheable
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
        /// Only this key differs from CollaboratorDto, whose key 6 is a role id.
        /// </summary>
        [Key(6)]
        public string CompanyName { get; set; }
    }
}
