/*
 * Rebuilds an exception reported elsewhere: the supplied type name and stack-trace text replace
 * the local ones.
 */
using System;

namespace Cyritor.Shared.Classes
{
    public class RemoteException : Exception
    {
        public RemoteException(string type, string message, string stackTrace)
            : base(message)
        {
            StackTrace = stackTrace;
            Type = type;
        }


        public override string StackTrace { get; }


        public string Type { get; }
    }
}
