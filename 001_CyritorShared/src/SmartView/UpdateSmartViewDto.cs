/*
 * Update payload that renames the smart view identified by Id. Key 1 is left unused.
 */
using MessagePack;
using Cyritor.Shared.Interfaces.Dto;

namespace Cyritor.Shared.SmartView
{
    [MessagePackObject]
    public class UpdateSmartViewDto : IPutDto
    {
        [Key(0)]
        public string Id { get; set; }

        [Key(2)]
        public string Name { get; set; }
    }
}
