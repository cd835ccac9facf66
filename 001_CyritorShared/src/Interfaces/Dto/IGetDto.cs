using System;

namespace Cyritor.Shared.Interfaces.Dto
{
    /// <summary>
    /// A DTO read from the API; the client stamps TimeStamp when it stores the copy.
    /// </summary>
    public interface IGetDto
    {
        string Id { get; set; }

        DateTime TimeStamp { get; set; }
    }
}
