/*
 * Declares six COM-visible interfaces that expose the OPC UA client's parameter objects to COM
 * callers. Each interface is IUnknown-based and carries its own Guid. Each begins with the same
 * object-level members (ToString, Equals, GetHashCode, GetType, DisplayString, Clone,
 * StandardName) and then adds its own settings. The interfaces hold only signatures and attribute
 * metadata: nullability, allowed value ranges and the exceptions setters are declared to throw.
 * The property types tie the parameter groups together: shared parameters hold engine parameters,
 * adaptable parameters hold the discovery, host, monitored-item, session and subscription groups,
 * and engine parameters hold certificate acceptance policies.
 */
using System;

namespace BriviNex.EasyOpc.UA.Engine.ComTypes
{
    /// <summary>
    /// Dummy interface used for publishing and registering the underlying .NET class as a COM component.
    /// </summary>
    [CLSCompliant(false)]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.ComponentModel.Description("Specifies common parameters that influence the OPC-UA client mode of operation.")]
    [System.Runtime.InteropServices.Guid("298B87ED-7C5B-4FA0-BD41-8B0A88F8BAD3")]
    [BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Publish)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Parameters))]
    public interface _EasyUAClientMode
    {
        /// <summary>
        /// With InterfaceIsIUnknown, COM callers bind to members by vtable slot, and slots follow
        /// declaration order. Inserting, removing or reordering any member here shifts every later
        /// slot and breaks callers already compiled against this Guid.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        [System.ComponentModel.Description("Returns a string that represents the current object.")]
        string ToString();

        /// <summary>
        /// CanBeNull marks null as a legal argument. Under the standard .NET equality contract,
        /// comparing with null yields false rather than throwing.
        /// </summary>
        [System.ComponentModel.Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([JetBrains.Annotations.CanBeNull] object obj);

        /// <summary>
        /// Whatever backs this must stay consistent with Equals: two instances that compare equal
        /// must return the same hash code.
        /// </summary>
        [System.ComponentModel.Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>
        /// Mirrors Object.GetType for COM callers. ThrowsNothing records that callers need no error
        /// handling around the call.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        [System.ComponentModel.Description("Gets the Type of the current instance.")]
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        Type GetType();

        /// <summary>
        /// DispId 0 is the standard dispatch ID for an object's default value. Only a getter is
        /// declared, so COM callers can read DisplayString but never assign it.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        [System.Runtime.InteropServices.DispId(0)]
        [BriviNex.BaseLib.Annotations.ImplementedThrough(typeof(object), "ToString")]
        string DisplayString
        {
            // In this file, every property puts its Description attribute on the getter accessor
            // rather than on the property itself. New properties should follow the same placement.
            [System.ComponentModel.Description("The display string for the current object.")]
            get;
        }

        /// <summary>
        /// Clone is typed as object, so callers must cast the copy back to the concrete parameter
        /// type. NotNull declares that a copy is always returned.
        /// </summary>
        [System.ComponentModel.Description("Creates a new object that is a copy of the current instance.")]
        [JetBrains.Annotations.NotNull]
        object Clone();

        /// <summary>
        /// The getter is NotNull and ThrowsNothing, while the setter accepts null and is declared
        /// to throw ArgumentException. Callers that assign arbitrary names must handle a rejected
        /// name.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        string StandardName
        {
            [System.ComponentModel.Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
            [BriviNex.BaseLib.Annotations.ThrowsNothing]
            get;
            // CanBeNull sits on the setter only, so null is an accepted input for assignment even
            // though reading never yields null.
            [JetBrains.Annotations.CanBeNull]
            [BriviNex.BaseLib.Annotations.Throws(typeof(ArgumentException))]
            set;
        }
    }

    /// <summary>
    /// Dummy interface used for publishing and registering the underlying .NET class as a COM component.
    /// </summary>
    [CLSCompliant(false)]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.ComponentModel.Description("Parameters that are always shared by all instances of the OPC-UA client component.")]
    [System.Runtime.InteropServices.Guid("E32CDBD7-D9B9-4A5C-BC91-86E45BC68F70")]
    [BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Publish)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.BaseLib.ComTypes._ComponentParameters))]
    public interface _EasyUAClientSharedParameters
    {
        /// <summary>
        /// These interfaces declare no base interface. Each one therefore repeats the object-level
        /// members itself, and each keeps its own vtable order, which must not change.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        [System.ComponentModel.Description("Returns a string that represents the current object.")]
        string ToString();

        /// <summary>
        /// Same contract as in the first interface: a null argument is allowed.
        /// </summary>
        [System.ComponentModel.Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([JetBrains.Annotations.CanBeNull] object obj);

        [System.ComponentModel.Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>
        /// ThrowsNothing is declared here as well, so COM callers can query the runtime type
        /// without guarding the call.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        [System.ComponentModel.Description("Gets the Type of the current instance.")]
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        Type GetType();

        /// <summary>
        /// The same DispId 0 read-only default member as in the other interfaces. Keeping it at
        /// DispId 0 keeps default-value access working for automation callers.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        [System.Runtime.InteropServices.DispId(0)]
        [BriviNex.BaseLib.Annotations.ImplementedThrough(typeof(object), "ToString")]
        string DisplayString
        {
            [System.ComponentModel.Description("The display string for the current object.")]
            get;
        }

        /// <summary>
        /// Clone returns a separate parameter object, typed as object. Callers cast the result
        /// before using the shared-parameter members.
        /// </summary>
        [System.ComponentModel.Description("Creates a new object that is a copy of the current instance.")]
        [JetBrains.Annotations.NotNull]
        object Clone();

        /// <summary>
        /// StandardName has the same asymmetric contract here: a non-null getter and a throwing
        /// setter that accepts null.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        string StandardName
        {
            [System.ComponentModel.Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
            [BriviNex.BaseLib.Annotations.ThrowsNothing]
            get;
            [JetBrains.Annotations.CanBeNull]
            [BriviNex.BaseLib.Annotations.Throws(typeof(ArgumentException))]
            set;
        }

        /// <summary>
        /// PluginConfigurations uses three annotations. ItemNotNull says no element of the
        /// collection is null. NotNull says the collection itself is never null. InvalidValue
        /// records null as an invalid assignment that must raise ArgumentNullException, matching
        /// the setter's Throws annotation.
        /// </summary>
        [JetBrains.Annotations.ItemNotNull]
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [JetBrains.Annotations.NotNull]
        BriviNex.BaseLib.Configuration.Abstract.ConfigurationPartCollection PluginConfigurations
        {
            // ThrowsNothing on this getter means reading the collection is declared never to fail.
            // Only assignment can throw.
            [System.ComponentModel.Description("Configurations of plug-ins for the client object instance.")]
            [BriviNex.BaseLib.Annotations.ThrowsNothing]
            get;
            [BriviNex.BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
            set;
        }

        /// <summary>
        /// PluginSetups is a separate collection from PluginConfigurations, with the same null
        /// rules. Replacing one does not touch the other.
        /// </summary>
        [JetBrains.Annotations.ItemNotNull]
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [JetBrains.Annotations.NotNull]
        BriviNex.BaseLib.Extensibility.PluginSetupCollection PluginSetups
        {
            [System.ComponentModel.Description("Setups of plug-ins for the client object instance.")]
            [BriviNex.BaseLib.Annotations.ThrowsNothing]
            get;
            // Assigning null throws ArgumentNullException. To empty the setups, assign an empty
            // collection or clear the existing one.
            [BriviNex.BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
            set;
        }

        /// <summary>
        /// In this interface, Reset is annotated ThrowsNothing. The Reset on
        /// _UAClientAdaptableParameters carries no such annotation.
        /// </summary>
        [System.ComponentModel.Description("Sets the object properties back to their defaults.")]
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        void Reset();

        /// <summary>
        /// EngineParameters is typed as the class EasyUAClientEngineParameters, not as one of the
        /// interfaces in this file. Null is recorded as invalid and is declared to raise
        /// ArgumentNullException.
        /// </summary>
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [JetBrains.Annotations.NotNull]
        EasyUAClientEngineParameters EngineParameters
        {
            // Unlike the plug-in properties above, this getter has no ThrowsNothing annotation.
            [System.ComponentModel.Description("Contains parameters that influence the behavior of the component on the engine (global) level.")]
            get;
            [BriviNex.BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
            set;
        }
    }

    /// <summary>
    /// Dummy interface used for publishing and registering the underlying .NET class as a COM component.
    /// </summary>
    [CLSCompliant(false)]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.ComponentModel.Description("Values that differentiate the OPC-UA clients.")]
    [System.Runtime.InteropServices.Guid("D2A18F5C-6863-4B26-89ED-0D81F4A2B7C6")]
    [BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Publish)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Parameters))]
    public interface _UAClientAdaptableParameters
    {
        /// <summary>
        /// Same leading members as the other interfaces, declared again because nothing is
        /// inherited. Keep their order to preserve the vtable layout.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        [System.ComponentModel.Description("Returns a string that represents the current object.")]
        string ToString();

        /// <summary>
        /// Null is an accepted argument for Equals.
        /// </summary>
        [System.ComponentModel.Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([JetBrains.Annotations.CanBeNull] object obj);

        [System.ComponentModel.Description("Returns a hash code for the current object.")]
        int GetHashCode();

        [JetBrains.Annotations.CanBeNull]
        [System.ComponentModel.Description("Gets the Type of the current instance.")]
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        Type GetType();

        /// <summary>
        /// A read-only default member at DispId 0, as in the other interfaces.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        [System.Runtime.InteropServices.DispId(0)]
        [BriviNex.BaseLib.Annotations.ImplementedThrough(typeof(object), "ToString")]
        string DisplayString
        {
            [System.ComponentModel.Description("The display string for the current object.")]
            get;
        }

        /// <summary>
        /// The returned copy is typed as object and declared never null.
        /// </summary>
        [System.ComponentModel.Description("Creates a new object that is a copy of the current instance.")]
        [JetBrains.Annotations.NotNull]
        object Clone();

        /// <summary>
        /// The getter is declared never null and never to throw. The setter may throw
        /// ArgumentException.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        string StandardName
        {
            [System.ComponentModel.Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
            [BriviNex.BaseLib.Annotations.ThrowsNothing]
            get;
            [JetBrains.Annotations.CanBeNull]
            [BriviNex.BaseLib.Annotations.Throws(typeof(ArgumentException))]
            set;
        }

        /// <summary>
        /// The five nested parameter groups in this interface share one contract. The getter never
        /// returns null, and the setter rejects null with ArgumentNullException. A group is
        /// replaced by assigning another object, never cleared to null.
        /// </summary>
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [JetBrains.Annotations.NotNull]
        UADiscoveryParameters DiscoveryParameters
        {
            [System.ComponentModel.Description("Contains parameters that influence the behavior of the component on the discovery level.")]
            get;
            [BriviNex.BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
            set;
        }

        /// <summary>
        /// HostParameters follows the same non-null, throw-on-null contract as DiscoveryParameters.
        /// </summary>
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [JetBrains.Annotations.NotNull]
        UAHostParameters HostParameters
        {
            [System.ComponentModel.Description("Contains parameters that influence the behavior of the component on the host level.")]
            get;
            [BriviNex.BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
            set;
        }

        /// <summary>
        /// MonitoredItemParameters is typed as the class UAClientMonitoredItemParameters. The last
        /// interface in this file exposes the same settings to COM.
        /// </summary>
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [JetBrains.Annotations.NotNull]
        UAClientMonitoredItemParameters MonitoredItemParameters
        {
            [System.ComponentModel.Description("Contains parameters that influence the behavior of the component on the monitored item level.")]
            get;
            [BriviNex.BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
            set;
        }

        /// <summary>
        /// The property type is UASmartClientSessionParameters, not a UAClient-prefixed type like
        /// its sibling groups.
        /// </summary>
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [JetBrains.Annotations.NotNull]
        UASmartClientSessionParameters SessionParameters
        {
            [System.ComponentModel.Description("Contains parameters that influence the behavior of the component on the session level.")]
            get;
            [BriviNex.BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
            set;
        }

        /// <summary>
        /// SubscriptionParameters follows the same null contract as the other groups.
        /// </summary>
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [JetBrains.Annotations.NotNull]
        UAClientSubscriptionParameters SubscriptionParameters
        {
            [System.ComponentModel.Description("Contains parameters that influence the behavior of the component on the subscription level.")]
            get;
            [BriviNex.BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
            set;
        }

        /// <summary>
        /// This Reset has no ThrowsNothing annotation, unlike the Reset on the shared-parameter
        /// interface.
        /// </summary>
        [System.ComponentModel.Description("Sets the object properties back to their defaults.")]
        void Reset();
    }

    /// <summary>
    /// Dummy interface used for publishing and registering the underlying .NET class as a COM component.
    /// </summary>
    [CLSCompliant(false)]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.ComponentModel.Description("Contains parameters that determine which OPC UA certificates are accepted.")]
    [System.Runtime.InteropServices.Guid("52BE490E-DFCD-42A4-BCEA-1B6CC025E604")]
    [BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Publish)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.BaseLib.Security.ComTypes._CertificateAcceptancePolicy))]
    public interface _UACertificateAcceptancePolicy
    {
        /// <summary>
        /// The object-level members are declared again for this certificate policy interface, in
        /// the same order as elsewhere.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        [System.ComponentModel.Description("Returns a string that represents the current object.")]
        string ToString();

        /// <summary>
        /// CanBeNull allows a null comparison target.
        /// </summary>
        [System.ComponentModel.Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([JetBrains.Annotations.CanBeNull] object obj);

        [System.ComponentModel.Description("Returns a hash code for the current object.")]
        int GetHashCode();

        [JetBrains.Annotations.CanBeNull]
        [System.ComponentModel.Description("Gets the Type of the current instance.")]
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        Type GetType();

        /// <summary>
        /// The default member at DispId 0 has only a getter, so COM callers cannot set it.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        [System.Runtime.InteropServices.DispId(0)]
        [BriviNex.BaseLib.Annotations.ImplementedThrough(typeof(object), "ToString")]
        string DisplayString
        {
            [System.ComponentModel.Description("The display string for the current object.")]
            get;
        }

        /// <summary>
        /// Clone gives callers an independent policy object to adjust, returned as object.
        /// </summary>
        [System.ComponentModel.Description("Creates a new object that is a copy of the current instance.")]
        [JetBrains.Annotations.NotNull]
        object Clone();

        /// <summary>
        /// StandardName keeps the same contract as in the other parameter interfaces.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        string StandardName
        {
            [System.ComponentModel.Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
            [BriviNex.BaseLib.Annotations.ThrowsNothing]
            get;
            [JetBrains.Annotations.CanBeNull]
            [BriviNex.BaseLib.Annotations.Throws(typeof(ArgumentException))]
            set;
        }

        /// <summary>
        /// The bool flags in this interface carry no range or throw annotations. Any true/false
        /// assignment is accepted.
        /// </summary>
        bool AcceptAnyCertificate
        {
            [System.ComponentModel.Description("Determines whether any certificate will be accepted, even if a certificate validation error occurs.")]
            get;
            set;
        }

        /// <summary>
        /// A plain bool flag with no annotations, like the other flags here.
        /// </summary>
        bool AllowSha1SignedCertificates
        {
            [System.ComponentModel.Description("Determines whether certificates signed with SHA-1 message digest algorithm can be accepted.")]
            get;
            set;
        }

        /// <summary>
        /// A plain bool flag. No exception is declared on its setter.
        /// </summary>
        bool AllowUserAcceptCertificate
        {
            [System.ComponentModel.Description("Determines whether the interactive user can be prompted to and accept a server certificate that has failed other validation checks.")]
            get;
            set;
        }

        /// <summary>
        /// The setter has no Throws annotation, so assignment is not declared to fail.
        /// </summary>
        bool CheckTimeValidAndNested
        {
            [System.ComponentModel.Description("Check that the time value is valid (e.g. does not indicate that the certificate has expired) and that the CA certificate and the issued certificate have validity periods that are nested.")]
            get;
            set;
        }

        /// <summary>
        /// ValueLimits(0, int.MaxValue) sets the accepted range. Values below zero are declared to
        /// raise ArgumentOutOfRangeException. For example, -1 throws, while 0 and 2048 are
        /// accepted. This lower bound is 0, whereas the delay settings later in this file start at
        /// 1.
        /// </summary>
        [BriviNex.BaseLib.Annotations.ValueLimits(0, int.MaxValue)]
        int MinimumCertificateKeySize
        {
            [System.ComponentModel.Description("Determines the minimum length of the certificate's public key.")]
            get;
            [BriviNex.BaseLib.Annotations.Throws(typeof(ArgumentOutOfRangeException))]
            set;
        }

        /// <summary>
        /// A plain bool flag, settable without declared exceptions.
        /// </summary>
        bool RequireRevocationStatusKnown
        {
            [System.ComponentModel.Description("Require that it must be possible to determine whether the certificate has been revoked.")]
            get;
            set;
        }

        /// <summary>
        /// TrustedEndpointUrlStrings uses three null rules. The collection is never null, its
        /// elements are never null, and assigning null is declared to raise ArgumentNullException.
        /// </summary>
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [JetBrains.Annotations.ItemNotNull]
        [JetBrains.Annotations.NotNull]
        BriviNex.BaseLib.Collections.Specialized.StringCollection TrustedEndpointUrlStrings
        {
            [System.ComponentModel.Description("An array of endpoint URLs that are always trusted, without regard for the certificate provided.")]
            get;
            [BriviNex.BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
            set;
        }

        /// <summary>
        /// The argument is annotated CanBeNull, and no exception is declared. A null URL string is
        /// therefore an allowed input.
        /// </summary>
        [System.ComponentModel.Description("Removes a given endpoint URL to the collection of endpoint URLs that are always trusted, without regard for the certificate provided.")]
        void DistrustEndpointUrlString([JetBrains.Annotations.CanBeNull] string endpointUrlString);

        /// <summary>
        /// The lookup also accepts null, and no exception is declared.
        /// </summary>
        [System.ComponentModel.Description("Determines whether a given endpoint URL is always trusted, without regard for the certificate provided.")]
        bool IsEndpointUrlStringTrusted([JetBrains.Annotations.CanBeNull] string endpointUrlString);

        /// <summary>
        /// Adding also accepts a null argument. No exception is declared, unlike assigning null to
        /// the whole collection.
        /// </summary>
        [System.ComponentModel.Description("Adds a given endpoint URL to the collection of endpoint URLs that are always trusted, without regard for the certificate provided.")]
        void TrustEndpointUrlString([JetBrains.Annotations.CanBeNull] string endpointUrlString);
    }

    /// <summary>
    /// Dummy interface used for publishing and registering the underlying .NET class as a COM component.
    /// </summary>
    [CLSCompliant(false)]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.ComponentModel.Description("Contains parameters that influence the behavior of the client component on the application level.")]
    [System.Runtime.InteropServices.Guid("B3EC5B1E-CC28-4617-A2F5-8FC0047A5189")]
    [BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Publish)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.EasyOpc.UA.Engine.ComTypes._UAClientServerEngineParameters))]
    public interface _UAClientEngineParameters
    {
        /// <summary>
        /// The object-level members come first, as in every interface in this file. Their order
        /// fixes the vtable layout.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        [System.ComponentModel.Description("Returns a string that represents the current object.")]
        string ToString();

        /// <summary>
        /// A null argument is allowed.
        /// </summary>
        [System.ComponentModel.Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([JetBrains.Annotations.CanBeNull] object obj);

        [System.ComponentModel.Description("Returns a hash code for the current object.")]
        int GetHashCode();

        [JetBrains.Annotations.CanBeNull]
        [System.ComponentModel.Description("Gets the Type of the current instance.")]
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        Type GetType();

        /// <summary>
        /// This interface also exposes a read-only default member at DispId 0.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        [System.Runtime.InteropServices.DispId(0)]
        [BriviNex.BaseLib.Annotations.ImplementedThrough(typeof(object), "ToString")]
        string DisplayString
        {
            [System.ComponentModel.Description("The display string for the current object.")]
            get;
        }

        /// <summary>
        /// The copy is returned as object and is declared never null.
        /// </summary>
        [System.ComponentModel.Description("Creates a new object that is a copy of the current instance.")]
        [JetBrains.Annotations.NotNull]
        object Clone();

        /// <summary>
        /// The getter is non-null and throw-free. The setter may throw ArgumentException.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        string StandardName
        {
            [System.ComponentModel.Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
            [BriviNex.BaseLib.Annotations.ThrowsNothing]
            get;
            [JetBrains.Annotations.CanBeNull]
            [BriviNex.BaseLib.Annotations.Throws(typeof(ArgumentException))]
            set;
        }

        /// <summary>
        /// The four Allow flags below are independent bools with no declared constraints. No
        /// attribute ties one to another.
        /// </summary>
        bool AllowEccSecurityPolicies
        {
            [System.ComponentModel.Description("Determines whether security policies based on ECC will be allowed.")]
            get;
            set;
        }

        /// <summary>
        /// A plain bool with no throw annotations.
        /// </summary>
        bool AllowNoneSecurityPolicy
        {
            [System.ComponentModel.Description("Determines whether security policy None will be allowed.")]
            get;
            set;
        }

        /// <summary>
        /// A plain bool. Its setter declares no exceptions.
        /// </summary>
        bool AllowObsoleteSecurityPolicies
        {
            [System.ComponentModel.Description("Determines whether security policies that are obsolete will be allowed.")]
            get;
            set;
        }

        /// <summary>
        /// The last of the four independent security-policy flags.
        /// </summary>
        bool AllowRsaSecurityPolicies
        {
            [System.ComponentModel.Description("Determines whether security policies based on RSA will be allowed.")]
            get;
            set;
        }

        /// <summary>
        /// CertificateAcceptancePolicy is non-null, and assigning null throws
        /// ArgumentNullException. Compare HttpsCertificateAcceptancePolicy below, which is
        /// CanBeNull and whose setter declares no exception.
        /// </summary>
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [JetBrains.Annotations.NotNull]
        UACertificateAcceptancePolicy CertificateAcceptancePolicy
        {
            [System.ComponentModel.Description("Determines which server certificates are accepted.")]
            get;
            [BriviNex.BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
            set;
        }

        /// <summary>
        /// ElementsCanBeNull means override values in the dictionary may be null. The dictionary
        /// itself is NotNull, and its setter is declared to throw ArgumentNullException. Unlike the
        /// other non-null properties, it carries no InvalidValue attribute.
        /// </summary>
        [BriviNex.BaseLib.Annotations.ElementsCanBeNull]
        [JetBrains.Annotations.NotNull]
        BriviNex.BaseLib.Collections.Specialized.StringObjectDictionary ConfigurationPropertyOverrides
        {
            [System.ComponentModel.Description("Specifies override values for configuration properties.")]
            get;
            [BriviNex.BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
            set;
        }

        /// <summary>
        /// The setter is declared to throw InvalidEnumArgumentException, so values that the enum
        /// does not define are rejected on assignment.
        /// </summary>
        UAConfigurationSources ConfigurationSources
        {
            [System.ComponentModel.Description("Determines the sources of the UA configuration.")]
            get;
            [BriviNex.BaseLib.Annotations.Throws(typeof(System.ComponentModel.InvalidEnumArgumentException))]
            set;
        }

        /// <summary>
        /// DebuggerDetectionOverride uses BriviNex.BaseLib.Sign rather than a bool. Its setter
        /// declares no exceptions.
        /// </summary>
        BriviNex.BaseLib.Sign DebuggerDetectionOverride
        {
            [System.ComponentModel.Description("If 'Positive', the behavior is always as if the debugger was attached. If 'Negative', the behavior is always as if the debugger was not attached.")]
            get;
            set;
        }

        /// <summary>
        /// The GDS descriptor must stay non-null. Assigning null is recorded as invalid and is
        /// declared to raise ArgumentNullException.
        /// </summary>
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [JetBrains.Annotations.NotNull]
        UAEndpointDescriptor GdsEndpointDescriptor
        {
            [System.ComponentModel.Description("The endpoint descriptor of the Global Discover Server (GDS) that will be used for performing the discovery.")]
            get;
            [BriviNex.BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
            set;
        }

        /// <summary>
        /// ValueLimits(1, int.MaxValue) forbids zero and negatives. For example, 0 throws
        /// ArgumentOutOfRangeException, while 1 is the smallest accepted delay in milliseconds.
        /// </summary>
        [BriviNex.BaseLib.Annotations.ValueLimits(1, int.MaxValue)]
        int RetrialDelay
        {
            [System.ComponentModel.Description("A delay before the component will try to re-initialize itself if a serious failure occurs during startup (in milliseconds).")]
            get;
            [BriviNex.BaseLib.Annotations.Throws(typeof(ArgumentOutOfRangeException))]
            set;
        }

        /// <summary>
        /// ReconnectionPeriod has the same 1 to int.MaxValue range. Assigning 0 or -5 throws
        /// ArgumentOutOfRangeException, and 1000 is accepted.
        /// </summary>
        [BriviNex.BaseLib.Annotations.ValueLimits(1, int.MaxValue)]
        int ReconnectionPeriod
        {
            [System.ComponentModel.Description("How often the component checks and processes the list of objects that may need reconnection. In milliseconds.")]
            get;
            [BriviNex.BaseLib.Annotations.Throws(typeof(ArgumentOutOfRangeException))]
            set;
        }

        /// <summary>
        /// UserInteractionParameters follows the same non-null, throw-on-null contract as the other
        /// nested parameter objects.
        /// </summary>
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [JetBrains.Annotations.NotNull]
        UAUserInteractionParameters UserInteractionParameters
        {
            [System.ComponentModel.Description("Contains parameters that influence the interaction of the component with the user.")]
            get;
            [BriviNex.BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
            set;
        }

        /// <summary>
        /// This Reset carries no ThrowsNothing annotation.
        /// </summary>
        [System.ComponentModel.Description("Sets the object properties back to their defaults.")]
        void Reset();

        /// <summary>
        /// This policy is CanBeNull and its setter declares no exception, so null is a legal value
        /// here.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        UACertificateAcceptancePolicy HttpsCertificateAcceptancePolicy
        {
            [System.ComponentModel.Description("Determines which HTTPS server certificates are accepted.")]
            get;
            set;
        }

        /// <summary>
        /// A plain bool with no declared constraints. It sits next to
        /// HttpsCertificateAcceptancePolicy, but no attribute links the two properties.
        /// </summary>
        bool UseCustomHttpsCertificateValidation
        {
            [System.ComponentModel.Description("Determines whether the certificates used for HTTPS communication will be validated by the component, or using the system default rules.")]
            get;
            set;
        }
    }

    /// <summary>
    /// Dummy interface used for publishing and registering the underlying .NET class as a COM component.
    /// </summary>
    [CLSCompliant(false)]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.ComponentModel.Description("Contains parameters that influence the behavior of the component on the monitored item level.")]
    [System.Runtime.InteropServices.Guid("4C8C8151-7251-4E12-AB3D-FE1FF653AB49")]
    [BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Publish)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Parameters))]
    public interface _UAClientMonitoredItemParameters
    {
        /// <summary>
        /// The same object-level members in the same order, declared again for this monitored-item
        /// interface.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        [System.ComponentModel.Description("Returns a string that represents the current object.")]
        string ToString();

        /// <summary>
        /// Equals accepts a null argument.
        /// </summary>
        [System.ComponentModel.Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([JetBrains.Annotations.CanBeNull] object obj);

        [System.ComponentModel.Description("Returns a hash code for the current object.")]
        int GetHashCode();

        [JetBrains.Annotations.CanBeNull]
        [System.ComponentModel.Description("Gets the Type of the current instance.")]
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        Type GetType();

        /// <summary>
        /// The default member at DispId 0 is read-only, as everywhere in this file.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        [System.Runtime.InteropServices.DispId(0)]
        [BriviNex.BaseLib.Annotations.ImplementedThrough(typeof(object), "ToString")]
        string DisplayString
        {
            [System.ComponentModel.Description("The display string for the current object.")]
            get;
        }

        /// <summary>
        /// Returns a new parameter object typed as object.
        /// </summary>
        [System.ComponentModel.Description("Creates a new object that is a copy of the current instance.")]
        [JetBrains.Annotations.NotNull]
        object Clone();

        /// <summary>
        /// The non-null getter and the throwing setter follow the same pattern as the other
        /// interfaces.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        string StandardName
        {
            [System.ComponentModel.Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
            [BriviNex.BaseLib.Annotations.ThrowsNothing]
            get;
            [JetBrains.Annotations.CanBeNull]
            [BriviNex.BaseLib.Annotations.Throws(typeof(ArgumentException))]
            set;
        }

        /// <summary>
        /// The flags in this interface are plain bools without range or exception annotations.
        /// </summary>
        bool CheckMonitoredItemId
        {
            [System.ComponentModel.Description("Check the monitored item ID.")]
            get;
            set;
        }

        /// <summary>
        /// RequireValidRevisedSamplingInterval is a separate flag from
        /// RequireValidRevisedQueueSize. Each is set on its own.
        /// </summary>
        bool RequireValidRevisedSamplingInterval
        {
            [System.ComponentModel.Description("Enforce that the server provides a valid revised queue size.")]
            get;
            set;
        }

        /// <summary>
        /// A plain bool. No exception is declared on assignment.
        /// </summary>
        bool RequireValidRevisedQueueSize
        {
            [System.ComponentModel.Description("Enforce that the server provides a valid revised queue size.")]
            get;
            set;
        }

        /// <summary>
        /// RetrialDelay here is separate from the engine-level RetrialDelay, with the same 1 to
        /// int.MaxValue range. Assigning 0 throws ArgumentOutOfRangeException, while 1 is accepted.
        /// </summary>
        [BriviNex.BaseLib.Annotations.ValueLimits(1, int.MaxValue)]
        int RetrialDelay
        {
            [System.ComponentModel.Description("A delay before the component will try to recreate the monitored item (in milliseconds).")]
            get;
            [BriviNex.BaseLib.Annotations.Throws(typeof(ArgumentOutOfRangeException))]
            set;
        }

        /// <summary>
        /// A plain bool with no declared constraints.
        /// </summary>
        bool SanitizeNotificationDataValue
        {
            [System.ComponentModel.Description("Sanitize the data value in notification messages.")]
            get;
            set;
        }

        /// <summary>
        /// Reset here has no ThrowsNothing annotation, matching the adaptable and engine parameter
        /// interfaces.
        /// </summary>
        [System.ComponentModel.Description("Sets the object properties back to their defaults.")]
        void Reset();
    }
}
