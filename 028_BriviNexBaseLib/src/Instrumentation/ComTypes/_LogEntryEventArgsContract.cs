/*
 * Serves as the Code Contracts class for the _LogEntryEventArgs interface, restating each of its
 * properties as abstract.
 */
using System;
using System.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Instrumentation.ComTypes
{
    [ContractClassFor(typeof(_LogEntryEventArgs))]
    internal abstract class _LogEntryEventArgsContract : _LogEntryEventArgs
    {
        public abstract string DisplayString { get; }

        public abstract short Category { get; }

        public abstract int EntryType { get; }

        public abstract int EventId { get; }

        public abstract string Message { get; }

        public abstract object?[]? RawData { get; }

        public abstract string? Source { get; }

        Type _LogEntryEventArgs.GetType()
        {
            // The unqualified call binds to object.GetType, not to this explicit member, so it
            // does not recurse.
            return GetType();
        }
    }
}
