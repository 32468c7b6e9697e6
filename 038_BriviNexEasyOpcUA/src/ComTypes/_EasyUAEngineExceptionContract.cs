/*
 * Holds the Code Contracts class for the _EasyUAEngineException interface, which mirrors the
 * public members of System.Exception plus DisplayString. Every member here is abstract, so
 * implementations gain no extra condition from it.
 */
using System;
using System.Diagnostics.Contracts;
using System.Reflection;
using System.Runtime.Serialization;

#region Used Namespaces

using BriviNex.BaseLib.Diagnostics.Contracts;

using BriviNex.EasyOpc.UA.AddressSpace;

#endregion

namespace BriviNex.EasyOpc.UA.ComTypes
{
    #region Class _EasyUAEngineExceptionContract

    [ContractClassFor(typeof(_EasyUAEngineException))]
    internal
abstract class _EasyUAEngineExceptionContract : _EasyUAEngineException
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
    /// Explicit interface member that forwards to object.GetType, so a call through the interface
    /// yields the implementing object's runtime type.
    /// </summary>
    Type _EasyUAEngineException.GetType()
    {
        return GetType();
    }
}

    #endregion
}
