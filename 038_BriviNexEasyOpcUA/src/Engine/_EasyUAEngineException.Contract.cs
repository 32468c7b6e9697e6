using System;
using System.Diagnostics.Contracts;
using System.Reflection;
using System.Runtime.Serialization;

namespace BriviNex.EasyOpc.UA.Engine
{
    /// <summary>
    /// This is the contract class for the _EasyUAEngineException interface. Members are abstract
    /// where the interface imposes no conditions.
    /// </summary>
    [ContractClassFor(typeof(_EasyUAEngineException))]
    abstract class _EasyUAEngineExceptionContract : _EasyUAEngineException
    {
        /// <summary>
        /// The explicit implementation forwards to Object.GetType and reports the runtime type of
        /// the instance.
        /// </summary>
        Type _EasyUAEngineException.GetType()
        {
            return GetType();
        }

        public abstract string DisplayString { get; }
        public abstract string Message { get; }
        public abstract string StackTrace { get; }
        public abstract string HelpLink { get; set; }
        public abstract string Source { get; set; }

        public abstract Exception InnerException { get; }
        public abstract Exception GetBaseException();
        public abstract MethodBase TargetSite { get; }

        public abstract void GetObjectData(SerializationInfo info, StreamingContext context);
    }
}
