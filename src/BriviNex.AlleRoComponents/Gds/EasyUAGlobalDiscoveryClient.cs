/*
 * Adapts the inherited global discovery client to the COM-visible _EasyUAGlobalDiscoveryClient
 * interface, whose members take loosely typed object, int and string arguments. Each explicit
 * interface member checks its required object arguments, casts them to the strongly typed
 * descriptor, node ID, record or array types, turns null strings into "", and calls the inherited
 * member of the same name. Typed arrays from those calls are copied into object arrays before
 * being returned. When an OperationException escapes, the wrapper rethrows the base exception of
 * its inner exception instead. Clone and DeepClone build a new instance through the copy
 * constructor, so a copy carries whatever state that constructor takes from the base class.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.ComTypes;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Gds;
using BriviNex.EasyOpc.UA.Gds.ComTypes;

namespace BriviNex.EasyOpc.UA.Gds
{
    #region Main class

///////////////////////////////////////////////////////////////////////////

/// <summary>
/// A specialized OPC UA client object for global discovery.
/// </summary>
[Description("A specialized OPC UA client object for global discovery.")]
[Designable]
[DisplayName("AlleRo Global Discovery Client")]
[Serializable]
[ComVisible(true)]
[Guid("FB120EFE-125F-48F5-8718-5B508A44A619")]
[ClassInterface(ClassInterfaceType.None)]
[CLSCompliant(true)]
[ComDefaultInterface(typeof(_EasyUAGlobalDiscoveryClient))]
[ToolboxBitmap(typeof(EasyUAGlobalDiscoveryClient))]
[TypeConverter(typeof(ExpandableObjectConverter))]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public sealed class EasyUAGlobalDiscoveryClient : EasyUAGlobalDiscoveryClientCore, _EasyUAGlobalDiscoveryClient
{
    #region Constructors and destructor

    /// <summary>
    /// Simple constructor.
    /// </summary>
    public EasyUAGlobalDiscoveryClient()
    {
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="globalDiscoveryClient">Object to copy the data from.</param>
    /// <exception cref="System.ArgumentNullException">
    /// <i>globalDiscoveryClient</i> is a <see langword="null"/> reference.
    /// </exception>
    public EasyUAGlobalDiscoveryClient([NotNull] EasyUAGlobalDiscoveryClient globalDiscoveryClient)
        : base(Always.PassThroughNonNull(globalDiscoveryClient, nameof(globalDiscoveryClient)))
    {
    }

    /// <summary>
    /// Constructor that clones configuration of an existing OPC UA client object.
    /// </summary>
    /// <param name="originalClient">
    /// The original OPC UA client object whose configuration is used to initialize this client
    /// object.
    /// </param>
    /// <exception cref="System.ArgumentNullException">
    /// <i>originalClient</i> is a <see langword="null"/> reference.
    /// </exception>
    public EasyUAGlobalDiscoveryClient([NotNull] IEasyUAClient originalClient)
        : base(Always.PassThroughNonNull(originalClient, nameof(originalClient)))
    {
    }

    /// <summary>
    /// Constructor used in deserialization.
    /// </summary>
    /// <param name="info">Serialization information object.</param>
    /// <param name="context">Context.</param>
    /// <exception cref="System.ArgumentNullException">
    /// <i>info</i> is a <see langword="null"/> reference.
    /// </exception>
    private EasyUAGlobalDiscoveryClient([NotNull] System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        : base(Check.PassThroughNonNull(info, nameof(info)), context)
    {
    }
    #endregion

    #region ICloneable Members

    /// <summary>
    /// Creates a copy of this object.
    /// </summary>
    /// <returns>
    /// A copy of this object.
    /// </returns>
    public override Object Clone()
    {
        // Clone goes through the private typed DeepClone, so the copy-constructor path is the only
        // cloning route in this class.
        return DeepClone();
    }
    #endregion

    #region _EasyUAGlobalDiscoveryClient Members

    // ----- Basic -----

    /// <summary>
    /// Represents this object in a human readable format.
    /// </summary>
    /// <returns>
    /// Human readable string that represents this object's value.
    /// </returns>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _EasyUAGlobalDiscoveryClient.DisplayString
    {
        // The COM display string is whatever ToString returns for this object.
        get { return ToString(); }
    }

    /// <summary>
    /// Returns an object that implements a specified service.
    /// </summary>
    /// <param name="serviceTypeName">Full name of the type of service requested.</param>
    /// <returns>
    /// <para>
    /// If successful, this method returns reference to the service object requested.
    /// </para>
    /// <para>
    /// Services are features that are optionally supplied by the client; they are typically supported by
    /// specializations of this class. For example, support for events or methods is a service.
    /// </para>
    /// </returns>
    object _EasyUAGlobalDiscoveryClient.GetServiceByName(string serviceTypeName)
    {
        // A null service name is passed on as "", so the inherited lookup never receives null from
        // the COM side.
        return this.GetServiceByName(serviceTypeName ?? "");
    }


    // ----- Client configuration -----

    /// <summary>
    /// Configuration of custom OPC-UA client reference.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _EasyUAGlobalDiscoveryClient.CustomReference
    {
        // The getter hands back the inherited CustomReference unchanged.
        [ThrowsNothing]
        get { return CustomReference; }
        // A null assigned through the interface is stored as "", so a later read through the
        // getter returns "" rather than null.
        [ThrowsNothing]
        set { CustomReference = value ?? ""; }
    }

    /// <summary>
    /// Returns this object as an OPC UA client object.
    /// </summary>
    /// <returns>
    /// Reference to an OPC UA client object whose type is appropriate for this specialized OPC UA client.
    /// </returns>
    _EasyUAClient _EasyUAGlobalDiscoveryClient.AsClient() => ((_EasyUASpecializedClient)this).AsClient();


    // ----- Methods -----

#pragma warning disable 1591 // XML tags suppressed due to stub documentation ('include' does not seem to work for delegating members).
    object[] _EasyUAGlobalDiscoveryClient.FindApplications(
        object gdsEndpointDescriptor,
        string applicationUriString)
    {
        // The check runs before the try block, so whatever it raises is not caught by the
        // OperationException handler below.
        Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));

        // Only failures raised inside this block are unwrapped; the checks above propagate as they
        // are.
        try
        {
            // The typed result is copied into an object array; an empty result gives an empty
            // array, and a descriptor of another type fails the cast with InvalidCastException.
            return FindApplications(
                (UAEndpointDescriptor)gdsEndpointDescriptor,
                applicationUriString ?? "").Cast<object>().ToArray();
        }
        catch (OperationException exception)
        {
            // The caller receives the innermost exception beneath the OperationException's inner
            // exception, not the wrapper. Throwing that existing object replaces its stack trace
            // with one starting here.
            throw exception.InnerException.GetBaseException();
        }
    }

    // Unlike the array-returning members, this one returns the typed record directly.
    UAApplicationRecordDataType _EasyUAGlobalDiscoveryClient.GetApplication(
        object gdsEndpointDescriptor,
        object applicationId)
    {
        // Both arguments are checked before either cast is attempted.
        Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
        // The application ID must be a UANodeId once it reaches the cast below.
        Always.RequiresNotNull(applicationId, nameof(applicationId));

        // Same unwrapping pattern as FindApplications.
        try
        {
            // Both casts happen inside the try, so a wrongly typed argument raises
            // InvalidCastException, which the OperationException handler does not catch.
            return GetApplication(
                (UAEndpointDescriptor)gdsEndpointDescriptor,
                (UANodeId)applicationId);
        }
        catch (OperationException exception)
        {
            // The innermost cause under the inner exception is rethrown.
            throw exception.InnerException.GetBaseException();
        }
    }

    // The interface exposes record IDs as int while the inherited call takes uint and returns a
    // long; this wrapper converts on the way in and out.
    void _EasyUAGlobalDiscoveryClient.QueryApplications(
        object gdsEndpointDescriptor,
        int startingRecordId,
        int maximumRecordsToReturn,
        string applicationName,
        string applicationUriString,
        UAApplicationTypes applicationTypes,
        string productUriString,
        object serverCapabilities,
        out System.DateTime lastCounterResetTime,
        out int nextRecordId,
        out object applications)
    {
        // The descriptor is checked first; string arguments may be null and are defaulted below.
        Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
        // The capability filter must be non-null and must cast to object[]; an empty array is
        // allowed.
        Always.RequiresNotNull(serverCapabilities, nameof(serverCapabilities));

        // Holds the long next-record ID until it is narrowed to the int out parameter after the
        // call.
        long nextRecordId2;
        // Holds the typed descriptions until they are copied into an object array for the caller.
        UAApplicationDescription[] applications2;

        // Out parameters are written only when this block completes; on an exception nextRecordId
        // and applications are never assigned.
        try
        {
            // The int-to-uint casts keep the bit pattern in the default unchecked context, so -1
            // arrives as 4294967295. The capability elements are cast to string lazily, when the
            // callee enumerates them, so a non-string element fails inside the call rather than
            // here.
            QueryApplications(
                (UAEndpointDescriptor)gdsEndpointDescriptor,
                (uint)startingRecordId,
                (uint)maximumRecordsToReturn,
                applicationName ?? "",
                applicationUriString ?? "",
                applicationTypes,
                productUriString ?? "",
                ((object[])serverCapabilities).Cast<string>(),
                out lastCounterResetTime,
                out nextRecordId2,
                out applications2);
        }
        catch (OperationException exception)
        {
            // The same unwrapping as the other members applies; nothing below runs on this path.
            throw exception.InnerException.GetBaseException();
        }

        // The long value is narrowed to int; in the default unchecked context, values above
        // int.MaxValue keep only their low 32 bits.
        nextRecordId = (int)nextRecordId2;
        // The typed array is copied into an object array so the interface's object out parameter
        // holds elements typed as object.
        applications = applications2.Cast<object>().ToArray();
    }

    // Mirrors QueryApplications without the application-type filter and next-record output.
    void _EasyUAGlobalDiscoveryClient.QueryServers(
        object gdsEndpointDescriptor,
        int startingRecordId,
        int maximumRecordsToReturn,
        string applicationName,
        string applicationUriString,
        string productUriString,
        object serverCapabilities,
        out System.DateTime lastCounterResetTime,
        out object serverOnNetworkArray)
    {
        // Same argument checks as QueryApplications: the descriptor and capability array must be
        // non-null.
        Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
        // A null capability filter is rejected rather than treated as empty.
        Always.RequiresNotNull(serverCapabilities, nameof(serverCapabilities));

        // Receives the typed result so it can be copied into an object array after the call
        // succeeds.
        UAServerOnNetwork[] serverOnNetworkArray2;
        // Failures from the inherited QueryServers call are unwrapped in the catch below.
        try
        {
            // Negative record arguments wrap to large uint values in the default unchecked
            // context, and capability elements are cast to string only as they are enumerated.
            QueryServers(
                (UAEndpointDescriptor)gdsEndpointDescriptor,
                (uint)startingRecordId,
                (uint)maximumRecordsToReturn,
                applicationName ?? "",
                applicationUriString ?? "",
                productUriString ?? "",
                ((object[])serverCapabilities).Cast<string>(),
                out lastCounterResetTime,
                out serverOnNetworkArray2);
        }
        catch (OperationException exception)
        {
            // The innermost cause under the inner exception is rethrown in place of the wrapper.
            throw exception.InnerException.GetBaseException();
        }
        // The object out parameter receives a fresh object array holding the typed entries.
        serverOnNetworkArray = serverOnNetworkArray2.Cast<object>().ToArray();
    }

    // Returns the node ID produced by the inherited registration call unchanged.
    UANodeId _EasyUAGlobalDiscoveryClient.RegisterApplication(
        object gdsEndpointDescriptor,
        object applicationRecord)
    {
        // The descriptor is checked before the record.
        Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
        // The record must be a UAApplicationRecordDataType, or the cast below raises
        // InvalidCastException.
        Always.RequiresNotNull(applicationRecord, nameof(applicationRecord));

        // Only OperationException is unwrapped; cast failures propagate directly.
        try
        {
            // The result is passed straight back to the caller as a UANodeId.
            return RegisterApplication(
                (UAEndpointDescriptor)gdsEndpointDescriptor,
                (UAApplicationRecordDataType)applicationRecord);
        }
        catch (OperationException exception)
        {
            // The base exception of the inner exception is what the caller sees.
            throw exception.InnerException.GetBaseException();
        }
    }

    // Has no result; success is signalled only by returning without an exception.
    void _EasyUAGlobalDiscoveryClient.UnregisterApplication(
        object gdsEndpointDescriptor,
        object applicationId)
    {
        // The descriptor must be non-null before anything else runs.
        Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
        // The application ID must be non-null and must cast to UANodeId.
        Always.RequiresNotNull(applicationId, nameof(applicationId));

        // Failures reported through OperationException are unwrapped below.
        try
        {
            // Delegates with both arguments cast to their typed forms.
            UnregisterApplication(
                (UAEndpointDescriptor)gdsEndpointDescriptor,
                (UANodeId)applicationId);
        }
        catch (OperationException exception)
        {
            // The innermost cause is rethrown so the caller does not see the wrapper.
            throw exception.InnerException.GetBaseException();
        }
    }

    // Follows the same check, cast and unwrap sequence as RegisterApplication, but returns
    // nothing.
    void _EasyUAGlobalDiscoveryClient.UpdateApplication(
        object gdsEndpointDescriptor,
        object applicationRecord)
    {
        // The descriptor is checked first.
        Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
        // A null record is rejected before the cast to UAApplicationRecordDataType.
        Always.RequiresNotNull(applicationRecord, nameof(applicationRecord));

        // Only OperationException failures are intercepted.
        try
        {
            // Delegates to the inherited update with the typed arguments.
            UpdateApplication(
                (UAEndpointDescriptor)gdsEndpointDescriptor,
                (UAApplicationRecordDataType)applicationRecord);
        }
        catch (OperationException exception)
        {
            // Rethrows the base exception of the inner exception, as the other members do.
            throw exception.InnerException.GetBaseException();
        }
    }
#pragma warning restore 1591
    #endregion

    #region Private / internal methods

    /// <summary>
    /// Implements the <see cref="ICloneable.Clone"/> method.
    /// </summary>
    /// <returns>
    /// A copy of this object.
    /// </returns>
    [NotNull]
    private EasyUAGlobalDiscoveryClient DeepClone()
    {
        // The copy constructor receives this instance, so the clone is built from this object's
        // current state.
        return new EasyUAGlobalDiscoveryClient(this);
    }
    #endregion

#pragma warning disable 1591 // XML tags suppressed due to stub documentation ('include' does not seem to work for delegating members and for interface that is just inherited).
    // Exposes GetType through the interface by an explicit implementation.
    Type _EasyUAGlobalDiscoveryClient.GetType()
    {
        // GetType is not virtual, so base.GetType() still reports the runtime type,
        // EasyUAGlobalDiscoveryClient.
        return base.GetType();
    }
#pragma warning restore 1591
}

///////////////////////////////////////////////////////////////////////////
#endregion
}
