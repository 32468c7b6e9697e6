/*
 * Abstract base for an OPC UA PubSub security key service that leaves the six core operations to
 * subclasses and adapts them to the COM interfaces. COM calls arrive with loosely typed arguments.
 * They are converted to the typed overloads, and any OperationException thrown is replaced by its
 * innermost cause. Both COM interfaces share a single GetSecurityKeys path. Each instance also
 * gets its own tracing lineage identifier when it is constructed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.Instrumentation.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Security.KeyManagement;
using BriviNex.BaseLib.Security.KeyManagement.Configuration;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.PubSub.SecurityKeyService.ComTypes;
using BriviNex.EasyOpc.UA.PubSub.SecurityKeyService.Extensions;
using System.ComponentModel;

namespace BriviNex.EasyOpc.UA.PubSub.SecurityKeyService.Implementation
{
/// <summary>
/// With ClassInterfaceType.None, COM clients see no generated class interface; they get
/// _UAReadOnlyPubSubSecurityKeyService as the default interface instead.
/// </summary>
[ComDefaultInterface(typeof(_UAReadOnlyPubSubSecurityKeyService))]
[ClassInterface(ClassInterfaceType.None)]

[SurfacesPubliclyAttribute(typeof(IUAReadOnlyPubSubSecurityKeyService))]
[SurfacesPubliclyAttribute(typeof(IUAPubSubSecurityKeyService))]
[SurfacesPubliclyAttribute(typeof(_UAReadOnlyPubSubSecurityKeyService))]
[SurfacesPubliclyAttribute(typeof(_UAPubSubSecurityKeyService))]
[DisplayName("OPC UA Abstract PubSub Security Key Service")]
internal abstract class UAAbstractPubSubSecurityKeyService :

        #region Implemented interfaces

        // Actual interfaces //////////////////////////////////////////////////

        ITraceable,
        IUAPubSubSecurityKeyService,

        // COM interfaces /////////////////////////////////////////////////////

        _UAReadOnlyPubSubSecurityKeyService,
        _UAPubSubSecurityKeyService

    #endregion
{

    #region Public methods and properties

    #region Abstract

    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    [Throws(typeof(UALogicalException))]
    public abstract SecurityGroupElement? FindSecurityGroupElement(string securityGroupId, IReadOnlyList<string>? securityGroupFolderPath);
    /// <summary>
    /// Subclasses retrieve keys here from arguments that UAGetSecurityKeysArguments has already
    /// limited to the range 0 to uint.MaxValue; the COM entry points reach this through a uint
    /// overload.
    /// </summary>
    public abstract SecurityKeysInfo GetSecurityKeys(UAGetSecurityKeysArguments getSecurityKeysArguments);
    public abstract StringCollection ListSecurityGroupFolderNames(IReadOnlyList<string> securityGroupFolderPath);
    public abstract StringCollection ListSecurityGroupIds(IReadOnlyList<string> securityGroupFolderPath, bool recursive);
    public abstract string AddSecurityGroup(string securityGroupName, double keyLifetime, string securityPolicyUriString, long maximumFutureKeyCount, long maximumPastKeyCount);
    public abstract void RemoveSecurityGroup(string securityGroupId);

    #endregion

    #endregion

    #region Explicit interface implementations

    #region _UAReadOnlyPubSubSecurityKeyService

    /// <summary>
    /// COM cannot call Object.GetType directly, so it is exposed here; the result is the runtime
    /// type of the concrete subclass, not this abstract class.
    /// </summary>
    Type _UAReadOnlyPubSubSecurityKeyService.GetType()
    {
        return GetType();
    }

    /// <summary>
    /// Gives COM clients the subclass's ToString text; the debugger does not show it, so it does
    /// not appear twice next to ToString.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _UAReadOnlyPubSubSecurityKeyService.DisplayString => ToString();

    // ncrunch: no coverage start
    SecurityKeysInfo _UAReadOnlyPubSubSecurityKeyService.GetSecurityKeys(string securityGroupId, object startingTokenId, object requestedKeyCount)
    {
        #region Require

        // The two counts are typed as object because COM passes them as variants; null is rejected
        // before conversion is attempted.
        Always.RequiresNotNull(startingTokenId, nameof(startingTokenId));
        Always.RequiresNotNull(requestedKeyCount, nameof(requestedKeyCount));

        #endregion

        try
        {
            // A null group id becomes the empty string. Convert.ToUInt32 accepts any convertible
            // variant, for example the string "5" or the double 5.0, and gives 5. A negative value
            // or one above uint.MaxValue raises OverflowException.
            return this.GetSecurityKeys(securityGroupId ?? "", Convert.ToUInt32(startingTokenId, CultureInfo.InvariantCulture), Convert.ToUInt32(requestedKeyCount, CultureInfo.InvariantCulture));
        }

        catch (OperationException exception)
        {
            // COM callers get the innermost underlying exception rather than the
            // OperationException wrapper.
            throw exception.InnerException!.GetBaseException();
        }
    }
    // ncrunch: no coverage end

    #endregion

    #region _UAPubSubSecurityKeyService

    Type _UAPubSubSecurityKeyService.GetType()
    {
        return GetType();
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _UAPubSubSecurityKeyService.DisplayString => ToString();

    // ncrunch: no coverage start
    SecurityKeysInfo _UAPubSubSecurityKeyService.GetSecurityKeys(string securityGroupId, object startingTokenId, object requestedKeyCount)
    {
        #region Require

        Always.RequiresNotNull(startingTokenId, nameof(startingTokenId));
        Always.RequiresNotNull(requestedKeyCount, nameof(requestedKeyCount));

        #endregion

        // Delegates to the read-only interface implementation so that conversion and exception
        // unwrapping exist in one place only.
        return ((_UAReadOnlyPubSubSecurityKeyService)this).GetSecurityKeys(securityGroupId, startingTokenId, requestedKeyCount);
    }
    // ncrunch: no coverage end

    #endregion

    #endregion

    #region Explicit interface implementations

    /// <summary>
    /// Tracing lineage (an unique identifier assigned to this instance of type <see cref="ITraceable"/>,
    /// used in tracing output so that the context of information is clear).
    /// </summary>
    public Luid TracingLineage { get; } = Luid.NewLuid();
    #endregion

}

}
