/*
 * Declares Code Contracts for the _UAMethodResultException interface, whose members mirror the
 * public members of System.Exception and add DisplayString and MethodNodeId. The contract tools
 * copy the conditions written in this abstract class's member bodies into every implementation of
 * the interface. Only MethodNodeId carries a condition, so the other members stay abstract.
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
    #region Class UAMethodResultExceptionContract

    [ContractClassFor(typeof(_UAMethodResultException))]
    internal
abstract class UAMethodResultExceptionContract : _UAMethodResultException
{
    public abstract string DisplayString
    {
        get;
    }

    public abstract string Message
    {
        get;
    }

    public BriviNex.EasyOpc.UA.AddressSpace.UANodeId MethodNodeId
    {
        get
        {
            // Requires every implementation to return a non-null node id; the default return only
            // lets the getter compile.
            ContractUtils.EnsuresNotNullResult<UANodeId>();
            return default(UANodeId);
        }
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
    Type _UAMethodResultException.GetType()
    {
        return GetType();
    }
}

    #endregion
}
