/*
 * Contract class for the _UAQualifiedNameFormatException interface, linked by ContractClassFor.
 * Apart from the explicit GetType, every member is abstract, so the interface has its contract
 * class but no member gets a condition.
 */
using System;
using System.Diagnostics.Contracts;
using System.Reflection;
using System.Runtime.Serialization;

namespace BriviNex.EasyOpc.UA.AddressSpace.Parsing.ComTypes
{
    /// <summary>
    /// Contract validation class for <see cref="_UAQualifiedNameFormatException"/>.
    /// </summary>
    [ContractClassFor(typeof(_UAQualifiedNameFormatException))]
    // ReSharper disable once InconsistentNaming
    internal abstract class _UAQualifiedNameFormatExceptionContract : _UAQualifiedNameFormatException
    {
        public abstract string DisplayString
        {
            get;
        }

        /// <summary>
        /// Message through TargetSite, GetBaseException and GetObjectData match the names and types
        /// of System.Exception members, and they are left abstract without contracts.
        /// </summary>
        public abstract string Message
        {
            get;
        }

        public abstract string StackTrace
        {
            get;
        }

        public abstract string HelpLink
        {
          get;
          set;
        }

        public abstract string Source
        {
          get;
          set;
        }

        public abstract Exception InnerException
        {
          get;
        }

        public abstract MethodBase TargetSite
        {
          get;
        }

        public abstract Exception GetBaseException();

        public abstract void GetObjectData(SerializationInfo info, StreamingContext context);

        Type _UAQualifiedNameFormatException.GetType()
        {
            return GetType();
        }
    }
}
