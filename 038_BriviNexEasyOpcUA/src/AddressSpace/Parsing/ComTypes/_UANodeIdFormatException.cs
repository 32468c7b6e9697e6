/*
 * Contract class for the _UANodeIdFormatException interface, linked by ContractClassFor. Every
 * member except GetType is abstract, so it satisfies the interface without attaching any pre- or
 * postcondition. Only the explicit GetType needs a body.
 */
using System;
using System.Diagnostics.Contracts;
using System.Reflection;
using System.Runtime.Serialization;

namespace BriviNex.EasyOpc.UA.AddressSpace.Parsing.ComTypes
{
    /// <summary>
    /// Contract validation class for <see cref="_UANodeIdFormatException"/>.
    /// </summary>
    [ContractClassFor(typeof(_UANodeIdFormatException))]
    // ReSharper disable once InconsistentNaming
    internal abstract class _UANodeIdFormatExceptionContract : _UANodeIdFormatException
    {
        public abstract string DisplayString
        {
            get;
        }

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

        /// <summary>
        /// Forwards to Object.GetType. Inside the class an explicit interface member can't be
        /// reached by its simple name, so this call does not recurse.
        /// </summary>
        Type _UANodeIdFormatException.GetType()
        {
            return GetType();
        }
    }
}
