/*
 * Contract class attached to the engine exception interface through ContractClassFor. Every member
 * except the explicit GetType is abstract, so it states no preconditions or postconditions. The
 * abstract members match the public surface of System.Exception plus DisplayString.
 */
namespace BriviNex.EasyOpc.UA.Implementations.NetSdk
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Reflection;
    using System.Runtime.Serialization;

    [ContractClassFor(typeof(_EasyUAEngineException))]
    internal abstract class _EasyUAEngineExceptionContract : _EasyUAEngineException
    {
        public abstract string DisplayString { get; }
        public abstract string Message { get; }

        public abstract string StackTrace { get; }
        public abstract string HelpLink { get; set; }
        public abstract string Source { get; set; }
        public abstract Exception InnerException { get; }
        public abstract MethodBase TargetSite { get; }
        public abstract Exception GetBaseException();
        public abstract void GetObjectData(SerializationInfo info, StreamingContext context);

        protected _EasyUAEngineExceptionContract()
        {
        }

        /// <summary>
        /// Satisfies the interface's own GetType by forwarding to object.GetType.
        /// </summary>
        Type _EasyUAEngineException.GetType()
        {
            return GetType();
        }
    }
}
