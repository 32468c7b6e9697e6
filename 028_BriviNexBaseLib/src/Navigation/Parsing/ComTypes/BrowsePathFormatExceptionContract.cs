/*
 * Holds the Code Contracts conditions of the _BrowsePathFormatException COM interface; the
 * ContractClassFor link makes the contract tooling apply them to implementers such as
 * BrowsePathFormatException. Only FormatError states a condition; the abstract members exist just
 * so the class implements the interface.
 */
using System;
using System.Runtime.Serialization;
using System.Security;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Reflection;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Navigation.Parsing.ComTypes
{
[ContractClassFor(typeof(_BrowsePathFormatException))]
abstract class BrowsePathFormatExceptionContract : _BrowsePathFormatException
{
    #region Public properties

    /// <summary>
    /// Implementers must not return null here; BrowsePathFormatException keeps this through its
    /// non-null private setter.
    /// </summary>
    public StringParsingError FormatError
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<StringParsingError>();
            return default(StringParsingError);
        }
    }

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

    #endregion

    #region Public methods

    public abstract Exception GetBaseException();

    public abstract void GetObjectData(SerializationInfo info, StreamingContext context);

    #endregion

    #region _BrowsePathFormatException Members

    /// <summary>
    /// Routes the interface's GetType to the object's own GetType.
    /// </summary>
    Type _BrowsePathFormatException.GetType()
    {
        return GetType();
    }

    #endregion
}
}
