namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// Lets the compiler emit init accessors, as for positional records, on netstandard2.0.
    /// </summary>
    internal static class IsExternalInit
    {
    }
}
