/*
 * Carries an old and a new password as a two-field MessagePack payload.
 */
using MessagePack;

namespace Cyritor.Shared
{
    [MessagePackObject]
    public class ChangePasswordDto
    {
        [Key(0)]
        public string OldPassword { get; set; }
        [Key(1)]
        public string NewPassword { get; set; }
    }
}
