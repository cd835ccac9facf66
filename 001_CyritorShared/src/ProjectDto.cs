using System;
using System.Collections.Generic;
using MessagePack;
using Cyritor.Shared.Attributes;
using Cyritor.Shared.Enums;
using Cyritor.Shared.StampSettings;
using Cyritor.Shared.Interfaces;
using Cyritor.Shared.Interfaces.Dto;

namespace Cyritor.Shared
{
    /// <summary>
    /// Data transfer object for a project.
    /// </summary>
    [MessagePackObject]
    [DataScope(DataScope.User)]
    public class ProjectDto : IGetDto, ICacheable
    {
        /// <summary>
        /// The project's Unique Identifier.
        /// </summary>
        [Key(0)]
        public string Id { get; set; }

        /// <summary>
        /// The project's name.
        /// </summary>
        [Key(1)]
        public string Name { get; set; }

        /// <summary>
        /// When the project was created.
        /// </summary>
        [Key(2)]
        public DateTime CreationDate { get; set; }

        /// <summary>
        /// When was the last edit of the project, made by a collaborator.
        /// </summary>
        [Key(3)]
        public DateTime EditDate { get; set; }

        /// <summary>
        /// The Id of the collaborator, which owns the project.
        /// </summary>
        [Key(4)]
        public string OwnerId { get; set; }

        /// <summary>
        /// An abbreviation of the project's name.
        /// </summary>
        [Key(5)]
        public string Abbreviation { get; set; }

        /// <summary>
        /// Id of the project's owner to get aggregated.
        /// </summary>
        [Key(6)]
        public string CollaboratorId { get; set; }

        /// <summary>
        /// Gets aggregated on pipeline call.
        /// </summary>
        [Key(7)]
        public CollaboratorDto Collaborator { get; set; }

        /// <summary>
        /// Gets aggregated on pipeline call.
        /// </summary>
        [Key(21)]
        public IReadOnlyList<CollaboratorDto> UserPreviews { get; set; }

        /// <summary>
        /// This field represents the email address to which the email integration system has to forward all mails.
        /// </summary>
        [Key(8)]
        public string InboxEmailAddress { get; set; }

        /// <summary>
        /// The identifier of the inbox entity in the DB
        /// </summary>
        [Key(9)]
        public string InboxId { get; set; }



        /// <summary>
        /// End date of the limited project.
        /// </summary>
        [Key(10)]
        public DateTime? TrialEndDate { get; set; }

        /// <summary>
        /// Trial end date in the past.
        /// True: Subscription required!
        /// </summary>
        [Key(11)]
        public bool TrialExpired { get; set; }

        /// <summary>
        /// The document status, which should be the default for all documents on creation
        /// </summary>
        [Key(12)]
        public string DefaultDocStatus { get; set; }

        /// <summary>
        /// The issue status, which should be the default for all issues on creation.
        /// </summary>
        [Key(13)]
        public string DefaultIssueStatus { get; set; }

        /// <summary>
        /// Contains the stampSettings used for pdf reports.
        /// </summary>
        [Key(14)]
        public StampSettingsDto StampSettings { get; set; }

        /// <summary>
        /// Defines the label of the architecture discipline.
        /// </summary>
        [Key(15)]
        public string ArchitectureLabel { get; set; }

        /// <summary>
        /// Serialized at key 16 even though UserPreviews uses key 21. Key order, not declaration
        /// order, fixes the wire layout.
        /// </summary>
        [Key(16)]
        public bool TwoFactorRequired { get; set; }

        /// <summary>
        /// The Key attributes leave no gaps from 0 to 17, plus 21, so the array is sent with empty
        /// slots 18 to 20.
        /// </summary>
        [Key(17)]
        public DateTime TimeStamp { get; set; }
    }
}
