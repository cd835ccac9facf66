/*
 * Describes a company's address, disk and user limits and dates together with a preview list of
 * its users, as a MessagePack object that is cacheable but, unlike the get DTOs, carries no
 * timestamp.
 */
using System;
using System.Collections.Generic;
using MessagePack;
using Cyritor.Shared.Interfaces;

namespace Cyritor.Shared
{
    [MessagePackObject]
    public class CompanyDto : ICacheable
    {
        [Key(0)]
        public string Id { get; set; }
        /// <summary>
        /// Nothing here ties the length of this list to UserCount; both are set independently.
        /// </summary>
        [Key(1)]
        public IReadOnlyList<CollaboratorDto> UserPreviews { get; set; }
        [Key(2)]
        public int UserCount { get; set; }
        [Key(3)]
        public string Name { get; set; }
        [Key(4)]
        public string Street { get; set; }
        [Key(5)]
        public string Zipcode { get; set; }
        [Key(6)]
        public string City { get; set; }
        [Key(7)]
        public string Country { get; set; }
        [Key(8)]
        public long MaxDiskSpace { get; set; }
        [Key(9)]
        public DateTime CreationDate { get; set; }
        [Key(10)]
        public DateTime ReminderEmailSent { get; set; }
        /// <summary>
        /// Nullable, so a company without a trial date serializes nil here.
        /// </summary>
        [Key(11)]
        public DateTime? TrialUntilDate { get; set; }
        [Key(12)]
        public int UserLimit { get; set; }
    }
}
