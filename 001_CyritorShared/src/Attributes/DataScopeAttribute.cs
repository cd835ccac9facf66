using System;
using Cyritor.Shared.Enums;

namespace Cyritor.Shared.Attributes
{
    /// <summary>
    /// Names the scope a DTO's data belongs to; read by TypeHelper.GetScope.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class DataScopeAttribute : Attribute
    {
        public DataScopeAttribute(DataScope scope)
        {
            Scope = scope;
        }

        public DataScope Scope { get; }
    }
}
