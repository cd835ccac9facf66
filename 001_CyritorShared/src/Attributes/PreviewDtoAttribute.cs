using System;

namespace Cyritor.Shared.Attributes
{
    /// <summary>
    /// Marks a DTO that is a preview of a larger one.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class PreviewDtoAttribute : Attribute
    {
    }
}
