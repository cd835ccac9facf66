/*
 * Describes a user account: id, timestamp, email and names, creation and edit dates, project ids,
 * language, phone, license model, print-order permission and company. Like ProjectDto and
 * WorkPhaseDto, it carries the DataScope User attribute and implements IGetDto and ICacheable.
 */
using System;
using System.Collections.Generic;
using MessagePack;
using Cyritor.Shared.Attributes;
using Cyritor.Shared.Enums;
using Cyritor.Shared.Email;
using Cyritor.Shared.Interfaces;
using Cyritor.Shared.Interfaces.Dto;

namespace Cyritor.Shared
{
    [MessagePackObject]
    [DataScope(DataScope.User)]
    public class UserDto : IGetDto, ICacheable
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
        public DateTime CreationDate { get; set; }

        [Key(6)]
        public IReadOnlyList<string> ProjectIds { get; set; }

        [Key(7)]
        public DateTime EditDate { get; set; }

        /// <summary>
        /// Keys 8 and 13 are unused. MessagePack writes nil at those indexes, so the key numbers
        /// must stay as they are to read data serialized with this layout.
        /// </summary>
        [Key(9)]
        public LangType LangType { get; set; }

        [Key(10)]
        public string Phone { get; set; }

        [Key(11)]
        public LicenseModel LicenseModel { get; set; }

        [Key(12)]
        public bool CanUsePrintOrders { get; set; }

        [Key(14)]
        public string CompanyId { get; set; }

        [Key(15)]
        public string CompanyName { get; set; }
    }
}
