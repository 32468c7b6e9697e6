using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Runtime.Serialization;
using System.Security.Permissions;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.EasyOpcRaw;
using Assemblies = BriviNex.EasyOpc.EasyOpcInternal.Assemblies;

namespace BriviNex.EasyOpc
{

#region Class EasyMachineParameters

/// <summary>
/// Contains OPC machine parameters.
/// </summary>
[Serializable]
[Designable]
[TypeConverter(typeof(ExpandableObjectConverter))]
public class EasyMachineParameters : ISerializable
{

    #region Construction

    /// <summary>
    /// Default constructor.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
    public EasyMachineParameters()
    {
        // Two separate raw objects are created. This one only supplies the defaults read by the
        // Reset and ShouldSerialize methods, so it must never be the object that the property
        // setters write to. CreateRaw is virtual and runs here, before any derived constructor
        // body, so an override must not depend on fields set by a derived class.
        _defaultRaw = CreateRaw();
        // This object holds the live values. Every public property reads and writes through it,
        // and this class keeps no copy of its own.
        _raw = CreateRaw();
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="machineParameters">
    /// A <see cref="EasyMachineParameters"/> object to copy machine parameters from.
    /// </param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public EasyMachineParameters([NotNull] EasyMachineParameters machineParameters)
        : this()
    {
        // The call to this() has already created _raw, so the property setters below have an
        // object to write to.
        if (machineParameters == null)
            throw new ArgumentNullException("machineParameters");

        // Values are copied into this instance's own raw object, so later changes to the source do
        // not show up here.
        BrowseFromRegistry = machineParameters.BrowseFromRegistry;
        BrowseViaCategories = machineParameters.BrowseViaCategories;
        ExecutionContext = machineParameters.ExecutionContext;
        MachineReconnectDelay = machineParameters.MachineReconnectDelay;
        TurnOffActivationSecurity = machineParameters.TurnOffActivationSecurity;
        TurnOffCallSecurity = machineParameters.TurnOffCallSecurity;
        UseCustomSecurity = machineParameters.UseCustomSecurity;
    }

    /// <summary>
    /// Raw-based constructor.
    /// </summary>
    [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public EasyMachineParameters([NotNull] IRawEasyMachineParameters raw)
    {
        if (raw == null)
            throw new ArgumentNullException("raw");

        // Only the defaults object is created here. The caller's raw object is kept by reference,
        // so changes made through this instance are seen by every other holder of that object, and
        // the reverse.
        _defaultRaw = CreateRaw();
        _raw = raw;
    }

    /// <summary>
    /// Initializes a new instance of the Easy OPC classic DA machine parameters.
    /// </summary>
    /// <remarks>
    /// This constructor is necessary to allow serialization. It is marked as protected because
    /// it is not meant to be called in user-written code.
    /// </remarks>
    /// <param name="info">Serialization information.</param>
    /// <param name="context">Serialization context.</param>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected EasyMachineParameters([NotNull] SerializationInfo info, StreamingContext context)
        : this()
    {
        // The call to this() creates both raw objects first. Any value that is not read from the
        // stream keeps the default given by CreateRaw.
        if (info == null)
            throw new ArgumentNullException("info");

        // These key names must match the ones written in GetObjectData. GetInt32 and GetBoolean
        // throw SerializationException when a key is missing, so renaming a key breaks reading of
        // data stored earlier.
        MachineReconnectDelay = info.GetInt32("MachineReconnectDelay");
        ExecutionContext = info.GetInt32("ExecutionContext");
        TurnOffActivationSecurity = info.GetBoolean("TurnOffActivationSecurity");
        BrowseFromRegistry = info.GetBoolean("BrowseFromRegistry");
        BrowseViaCategories = info.GetBoolean("BrowseViaCategories");
    }

    #endregion


    #region Default

    /// <summary>
    /// Returns a new object representing the default values of the machine parameters.
    /// </summary>
    [NotNull]
    public static EasyMachineParameters Default
    {
        // A new instance is built on every call, so a caller can modify the result without
        // changing the defaults seen by anyone else.
        get { return new EasyMachineParameters(); }
    }

    #endregion


    #region Equality

    /// <summary>
    /// Determines whether two specified instances of classic OPC DA machine parameters are equal.
    /// </summary>
    public static bool operator ==([CanBeNull] EasyMachineParameters machineParameters1, [CanBeNull] EasyMachineParameters machineParameters2)
    {
        // This also covers two null references, which count as equal.
        if (ReferenceEquals(machineParameters1, machineParameters2))
        {
            return true;
        }
        // At this point exactly one side can be null.
        if (ReferenceEquals(machineParameters1, null) || ReferenceEquals(machineParameters2, null))
        {
            return false;
        }
        // Equals returns false when the runtime types differ.
        return machineParameters1.Equals(machineParameters2);
    }

    /// <summary>
    /// Determines whether two specified instances of classic OPC DA machine parameters are not equal.
    /// </summary>
    public static bool operator !=([CanBeNull] EasyMachineParameters machineParameters1, [CanBeNull] EasyMachineParameters machineParameters2)
    {
        return !(machineParameters1 == machineParameters2);
    }

    #endregion


    #region ISerializable interface members

    /// <summary>
    /// Implements the <see cref="ISerializable.GetObjectData"/> method of the <see cref="ISerializable"/>
    /// interface.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
    public virtual void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
    {
        Contract.Requires(info != null);

        // Keep these key names in step with the serialization constructor.
        info.AddValue("MachineReconnectDelay", MachineReconnectDelay);
        info.AddValue("ExecutionContext", ExecutionContext);
        info.AddValue("TurnOffActivationSecurity", TurnOffActivationSecurity);
        info.AddValue("BrowseFromRegistry", BrowseFromRegistry);
        info.AddValue("BrowseViaCategories", BrowseViaCategories);
    }

    #endregion


    #region Public Properties

    /// <summary>
    /// Machine reconnect delay. Number of milliseconds. Invalid value = <c>0</c> milliseconds.
    /// </summary>
    [Editor("BriviNex.EasyOpc.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
        typeof(UITypeEditor))]
    [Description("Machine reconnect delay. Number of milliseconds.")]
    public int MachineReconnectDelay
    {
        // The raw object receives the value unchanged. Any range checking happens there, not in
        // this class.
        get { return _raw.MachineReconnectDelay; }
        set { _raw.MachineReconnectDelay = value; }
    }

    /// <summary>
    /// Execution contexts which the OPCEnum object is required to run in.
    /// </summary>
    [Description("Indicates execution contexts in which the OPCEnum object is to be run.")]
    public int ExecutionContext
    {
        get { return _raw.ExecutionContext; }
        set { _raw.ExecutionContext = value; }
    }

    /// <summary>
    /// Call the <c>CoInitializeSecurity</c> function (Windows API).
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
    [Description("Indicates that activation security should be turned off when the OPCEnum object is created.")]
    public bool TurnOffActivationSecurity
    {
        get { return _raw.TurnOffActivationSecurity; }
        set { _raw.TurnOffActivationSecurity = value; }
    }

    /// <summary>
    /// Use custom COM security.
    /// </summary>
    [Description("Indicates that custom security settings should be used for COM object access.")]
    public bool UseCustomSecurity
    {
        get { return _raw.UseCustomSecurity; }
        set { _raw.UseCustomSecurity = value; }
    }

    /// <summary>
    /// Turn off call security. Set the authentication level for this call to None.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
    [Description("Sets the authentication level for COM object access to None.")]
    public bool TurnOffCallSecurity
    {
        get { return _raw.TurnOffCallSecurity; }
        set { _raw.TurnOffCallSecurity = value; }
    }
    

    /// <summary>
    /// Use categories when browsing for OPC servers.
    /// </summary>
    [Description("Allows use of OPCEnum object (local or remote) when browsing for OPC servers.")]
    public bool BrowseViaCategories
    {
        get { return _raw.BrowseViaCategories; }
        set { _raw.BrowseViaCategories = value; }
    }

    /// <summary>
    /// Use registry access when browsing for OPC servers.
    /// </summary>
    [Description("Allows direct registry access (local or remote) when browsing for OPC servers.")]
    public bool BrowseFromRegistry
    {
        get { return _raw.BrowseFromRegistry; }
        set { _raw.BrowseFromRegistry = value; }
    }

    #endregion


    #region Public Methods

    /// <summary>
    /// Copies data from this <see cref="EasyMachineParameters"/> object
    /// to some other <see cref="EasyMachineParameters"/> object.
    /// </summary>
    /// <param name="target">
    /// A <see cref="EasyMachineParameters"/> object to copy data to.
    /// </param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public void CopyTo([NotNull] EasyMachineParameters target)
    {
        if (target == null)
            throw new ArgumentNullException("target");

        target.BrowseFromRegistry = BrowseFromRegistry;
        target.BrowseViaCategories = BrowseViaCategories;
        target.ExecutionContext = ExecutionContext;
        target.MachineReconnectDelay = MachineReconnectDelay;
        target.TurnOffActivationSecurity = TurnOffActivationSecurity;
        target.TurnOffCallSecurity = TurnOffCallSecurity;
        target.UseCustomSecurity = UseCustomSecurity;
    }

    #endregion


    #region Overridden Public Members

    /// <summary>
    /// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
    /// </summary>
    /// <param name="obj">The <see cref="System.Object"/> to compare with this instance.</param>
    /// <returns>
    /// <c>true</c> if the specified <see cref="System.Object"/> is equal to this instance;
    /// otherwise, <c>false</c>.
    /// </returns>
    public override bool Equals([CanBeNull] object obj)
    {
        // Comparing exact runtime types means a derived instance never equals a base instance.
        // This keeps Equals symmetric.
        if (obj == null || GetType() != obj.GetType())
        {
            return false;
        }
        return MembersEqual((EasyMachineParameters) obj);
    }

    /// <summary>
    /// Serves as a hash function for a particular type, suitable for use in hashing
    /// algorithms and data structures like a hash table.
    /// </summary>
    /// <returns>A hash code for the current <see cref="Object"/>.</returns>
    public override int GetHashCode()
    {
        // The hash covers the same properties as MembersEqual, so equal objects get equal hashes.
        // With XOR, matching values cancel out. For example, BrowseFromRegistry and
        // BrowseViaCategories both true give 1 ^ 1 = 0, the same as both false.
        return BrowseFromRegistry.GetHashCode() ^
            BrowseViaCategories.GetHashCode() ^
            ExecutionContext.GetHashCode() ^
            MachineReconnectDelay.GetHashCode() ^
            TurnOffActivationSecurity.GetHashCode();
    }
    
    #endregion


    #region Protected Virtual Methods

    /// <summary>
    /// Creates the raw object of the machine parameters.
    /// </summary>
    /// <returns>A new raw object representing the data of the machine parameters.</returns>
    [NotNull]
    [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
    protected virtual IRawEasyMachineParameters CreateRaw()
    {
        // The raw type is looked up by name in the raw assembly. RawTypeName must match the full
        // name of the class there.
        return Assemblies.EasyOpcClassicRaw.SafeCreateInstance<IRawEasyMachineParameters>(RawTypeName);
    }

    /// <summary>
    /// Indicates whether the current object is equal to another object of the same type.
    /// </summary>
    /// <param name="machineParameters">
    /// A <see cref="EasyMachineParameters"/> to compare to this object.
    /// </param>
    /// <returns>
    /// <b>true</b> if the current object is equal to the <paramref name="machineParameters"/> parameter;
    /// otherwise, <b>false</b>.
    /// </returns>
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected bool MembersEqual([NotNull] EasyMachineParameters machineParameters)
    {
        if (machineParameters == null)
            throw new ArgumentNullException("machineParameters");

        return
            machineParameters.BrowseFromRegistry == BrowseFromRegistry &&
            machineParameters.BrowseViaCategories == BrowseViaCategories &&
            machineParameters.ExecutionContext == ExecutionContext &&
            machineParameters.MachineReconnectDelay == MachineReconnectDelay &&
            machineParameters.TurnOffActivationSecurity == TurnOffActivationSecurity &&
            machineParameters.TurnOffCallSecurity == TurnOffCallSecurity &&
            machineParameters.UseCustomSecurity == UseCustomSecurity;
    }

    #endregion


    #region Protected Methods to Support Property Grids in Visual Studio .NET

    /// <summary>
    /// Method that resets <see cref="MachineReconnectDelay"/> to the known default value. Only
    /// used by property grids in Visual Studio .NET.
    /// </summary>
    protected void ResetMachineReconnectDelay()
    {
        // A property grid finds Reset<Name> and ShouldSerialize<Name> by name through reflection.
        // Renaming a property without renaming these methods silently turns off reset and default
        // detection. The default comes from _defaultRaw, which the shown code only reads.
        MachineReconnectDelay = _defaultRaw.MachineReconnectDelay;
    }

    /// <summary>
    /// Method that determines whether <see cref="MachineReconnectDelay"/> should be persisted. Only
    /// used by property grids in Visual Studio .NET.
    /// </summary>
    protected bool ShouldSerializeMachineReconnectDelay()
    {
        // Returning false marks the value as the default. The grid then shows it as not modified
        // and does not persist it.
        return (MachineReconnectDelay != _defaultRaw.MachineReconnectDelay);
    }

    /// <summary>
    /// Method that resets <see cref="ExecutionContext"/> to the known default value. Only
    /// used by property grids in Visual Studio .NET.
    /// </summary>
    protected void ResetExecutionContext()
    {
        // The default is read from _defaultRaw, not from a constant, so it follows whatever
        // CreateRaw produces.
        ExecutionContext = _defaultRaw.ExecutionContext;
    }

    /// <summary>
    /// Method that determines whether <see cref="ExecutionContext"/> should be persisted. Only
    /// used by property grids in Visual Studio .NET.
    /// </summary>
    protected bool ShouldSerializeExecutionContext()
    {
        return (ExecutionContext != _defaultRaw.ExecutionContext);
    }

    /// <summary>
    /// Method that resets <see cref="TurnOffActivationSecurity"/> to the known default value. Only
    /// used by property grids in Visual Studio .NET.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TurnOff")]
    protected void ResetTurnOffActivationSecurity()
    {
        TurnOffActivationSecurity = _defaultRaw.TurnOffActivationSecurity;
    }

    /// <summary>
    /// Method that determines whether <see cref="TurnOffActivationSecurity"/> should be persisted.
    /// Only used by property grids in Visual Studio .NET.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TurnOff")]
    protected bool ShouldSerializeTurnOffActivationSecurity()
    {
        return (TurnOffActivationSecurity != _defaultRaw.TurnOffActivationSecurity);
    }

    /// <summary>
    /// Method that resets <see cref="UseCustomSecurity"/> to the known default value. Only
    /// used by property grids in Visual Studio .NET.
    /// </summary>
    protected void ResetUseCustomSecurity()
    {
        UseCustomSecurity = _defaultRaw.UseCustomSecurity;
    }

    /// <summary>
    /// Method that determines whether <see cref="UseCustomSecurity"/> should be persisted.
    /// Only used by property grids in Visual Studio .NET.
    /// </summary>
    protected bool ShouldSerializeUseCustomSecurity()
    {
        return (UseCustomSecurity != _defaultRaw.UseCustomSecurity);
    }

    /// <summary>
    /// Method that resets <see cref="TurnOffCallSecurity"/> to the known default value. Only
    /// used by property grids in Visual Studio .NET.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TurnOff")]
    protected void ResetTurnOffCallSecurity()
    {
        TurnOffCallSecurity = _defaultRaw.TurnOffCallSecurity;
    }

    /// <summary>
    /// Method that determines whether <see cref="TurnOffCallSecurity"/> should be persisted.
    /// Only used by property grids in Visual Studio .NET.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TurnOff")]
    protected bool ShouldSerializeTurnOffCallSecurity()
    {
        return (TurnOffCallSecurity != _defaultRaw.TurnOffCallSecurity);
    }

    /// <summary>
    /// Method that resets <see cref="BrowseViaCategories"/> to the known default value. Only
    /// used by property grids in Visual Studio .NET.
    /// </summary>
    protected void ResetBrowseViaCategories()
    {
        BrowseViaCategories = _defaultRaw.BrowseViaCategories;
    }

    /// <summary>
    /// Method that determines whether <see cref="BrowseViaCategories"/> should be persisted. Only
    /// used by property grids in Visual Studio .NET.
    /// </summary>
    protected bool ShouldSerializeBrowseViaCategories()
    {
        return (BrowseViaCategories != _defaultRaw.BrowseViaCategories);
    }

    /// <summary>
    /// Method that resets <see cref="BrowseFromRegistry"/> to the known default value. Only
    /// used by property grids in Visual Studio .NET.
    /// </summary>
    protected void ResetBrowseFromRegistry()
    {
        BrowseFromRegistry = _defaultRaw.BrowseFromRegistry;
    }

    /// <summary>
    /// Method that determines whether <see cref="BrowseFromRegistry"/> should be persisted. Only
    /// used by property grids in Visual Studio .NET.
    /// </summary>
    protected bool ShouldSerializeBrowseFromRegistry()
    {
        return (BrowseFromRegistry != _defaultRaw.BrowseFromRegistry);
    }

    #endregion


    #region Private Constants

    /// <summary>
    /// Raw type name.
    /// </summary>
    private const string RawTypeName = "BriviNex.EasyOpcRaw.RawEasyMachineParameters";

    #endregion


    #region Private Fields

    /// <summary>
    /// Raw object representing the same data as this object, containing default values.
    /// </summary>
    [NotNull]
    private readonly IRawEasyMachineParameters _defaultRaw;

    /// <summary>
    /// Raw object representing the same data as this object.
    /// </summary>
    [NotNull]
    private readonly IRawEasyMachineParameters _raw;

    #endregion
}

#endregion

}
