using MessagePack;
using Cyritor.Shared.Email;

namespace Cyritor.Shared.PersistDto
{
    /// <summary>
    /// Contains the data to update the EmailSettings.
    /// </summary>
    [MessagePackObject(false)]
    public class UpdateEmailSettingsDto
    {
        /// <summary>
        /// The updated value to enable/disable doc email sending.
        /// </summary>
        [Key(0)]
        public bool DocEmailEnabled { get; set; }

        /// <summary>
        /// The updated interval value for the doc emails.
        /// </summary>
        [Key(1)]
        public EmailIntervalType DocEmailInterval { get; set; }

        /// <summary>
        /// The updated value to enable/disable issue email sending.
        /// </summary>
        [Key(2)]
        public bool IssueEmailEnabled { get; set; }
        /// <summary>
        /// The updated interval value for the issue emails.
        /// </summary>
        [Key(3)]
        public EmailIntervalType IssueEmailInterval { get; set; }

    }
}
