/*
 * Reports through an interface whether a debugger is currently attached to this process.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Cyritor.Shared.Interfaces.Wrapper;

namespace Cyritor.Shared.Wrapper
{
[ExcludeFromCodeCoverage]
public class DebuggerWrapper : IDebuggerWrapper
{
public bool IsAttached
{
get { return Debugger.IsAttached; }
}
}
}
