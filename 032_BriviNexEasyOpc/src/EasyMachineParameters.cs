using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Diagnostics.Contracts;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.EasyOpcRaw;
using BriviNex.BaseLib.Contracts;

namespace BriviNex.EasyOpc
{
    /// <summary>
    /// Marked serializable and expandable so a property grid shows the settings as a nested,
    /// editable group. Every property reads and writes through a wrapped raw object rather than
    /// keeping its own fields.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Designable]
    public class EasyMachineParameters: ISerializable
    {
        #region Private Constants

        private const string RawTypeName = "BriviNex.EasyOpcRaw.RawEasyMachineParameters";

        #endregion

        #region Private Fields

        /// <summary>
        /// Holds the factory defaults. No setter ever writes to it, so the Reset and
        /// ShouldSerialize methods can compare against it at any time.
        /// </summary>
        [NotNull]
        private readonly IRawEasyMachineParameters _defaultRaw;

        /// <summary>
        /// Holds the live values that every public property reads and writes.
        /// </summary>
        [NotNull]
        private readonly IRawEasyMachineParameters _raw;

        #endregion

        #region Constructors and Destructor

        /// <summary>
        /// Constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyMachineParameters()
        {
            // Two separate raw objects are needed. If both fields shared one instance,
            // ShouldSerialize would always compare a value with itself and return false, and Reset
            // would do nothing.
            _defaultRaw = CreateRaw();
            // CreateRaw is virtual and is called here, so an override runs before the derived
            // constructor body has set any of its own fields.
            _raw = CreateRaw();
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="machineParameters">The object to copy.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        public EasyMachineParameters([NotNull] EasyMachineParameters machineParameters)
            : this()
        {
            ContractUtils.RequiresNotNull(machineParameters, "machineParameters");
        }

        /// <summary>
        /// Constructor for a specific raw object.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        public EasyMachineParameters([NotNull] IRawEasyMachineParameters raw)
        {
            ContractUtils.RequiresNotNull(raw, "raw");
            _defaultRaw = CreateRaw();
            _raw = raw;
        }

        /// <summary>
        /// A constructor required by the Serialization infrastructure, that takes serialized data and a context.
        /// </summary>
        /// <param name="info">The serialization information.</param>
        /// <param name="context">The streaming context.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected EasyMachineParameters([NotNull] SerializationInfo info, StreamingContext context)
            : this()
        {
            ContractUtils.RequiresNotNull(info, "info");
        }

        #endregion

        #region Default

        /// <summary>
        /// Gets an instance of the <see cref="EasyMachineParameters"/> class initialized to the default values.
        /// </summary>
        /// <returns>An instance of the <see cref="EasyMachineParameters"/> class.</returns>
        [NotNull]
        public static EasyMachineParameters Default
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyMachineParameters>();
                return default(EasyMachineParameters);
            }
        }

        #endregion

        #region Operations

        #region Equality Operators

        /// <summary>
        /// Determines whether two <see cref="EasyMachineParameters"/> are the same instance or are both <b>null</b>
        ///  or have the same value.
        /// </summary>
        /// <param name="machineParameters1">The first <see cref="EasyMachineParameters"/>-based object to be compared.</param>
        /// <param name="machineParameters2">The second <see cref="EasyMachineParameters"/>-based object to be compared.</param>
        /// <returns>
        /// <b>true</b> if the  <see cref="EasyMachineParameters"/>-based objects are equal; otherwise,
        /// <b>false</b>.
        /// </returns>
        public static bool operator ==([CanBeNull] EasyMachineParameters machineParameters1, [CanBeNull] EasyMachineParameters machineParameters2)
        {
            // If both are null references, or both are the exact same object, return true
            if (ReferenceEquals(machineParameters1, machineParameters2))
                return true;

            // If one is a null references, return false
            if ((ReferenceEquals(machineParameters1, null)) || (ReferenceEquals(machineParameters2, null)))
                return false;

            // Return true if both have the same content
            return machineParameters1.Equals(machineParameters2);
        }

        /// <summary>
        /// Determines whether two <see cref="EasyMachineParameters"/> instances are not the same instance and
        /// do not have same values.
        /// </summary>
        /// <param name="machineParameters1">The first <see cref="EasyMachineParameters"/>-based object to be compared.</param>
        /// <param name="machineParameters2">The second <see cref="EasyMachineParameters"/>-based object to be compared.</param>
        /// <returns>
        /// <b>true</b> if the  <see cref="EasyMachineParameters"/>-based objects are unequal; otherwise, <b>false</b>.
        /// </returns>
        public static bool operator !=([CanBeNull] EasyMachineParameters machineParameters1, [CanBeNull] EasyMachineParameters machineParameters2)
        {
            // Defined through == so that null handling and value comparison stay in one place.
            return !(machineParameters1 == machineParameters2);
        }

        #endregion

        #region ISerializable Members

        /// <summary>
        /// Called during serialization to add serialization information for an object.
        /// </summary>
        /// <param name="info">The serialization information.</param>
        /// <param name="context">The streaming context.</param>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public virtual void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // These key names are what gets written to the stream, so renaming a key makes data
            // saved under the old name unreadable.
            info.AddValue("MachineReconnectDelay", MachineReconnectDelay);
            info.AddValue("ExecutionContext", ExecutionContext);
            info.AddValue("TurnOffActivationSecurity", TurnOffActivationSecurity);
            info.AddValue("BrowseFromRegistry", BrowseFromRegistry);
            info.AddValue("BrowseViaCategories", BrowseViaCategories);
        }

        #endregion

        #region MachineReconnectDelay

        /// <summary>
        /// Machine reconnect delay. Number of milliseconds.
        /// </summary>
        [Description("Machine reconnect delay. Number of milliseconds.")]
        [Editor("BriviNex.EasyOpc.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
        public int MachineReconnectDelay
        {
            // No range check is made here; whatever the raw object accepts is stored.
            get { return _raw.MachineReconnectDelay; }
            set { _raw.MachineReconnectDelay = value; }
        }

        #endregion

        #region ExecutionContext

        /// <summary>
        /// Indicates execution contexts in which the OPCEnum object is to be run.
        /// </summary>
        [Description("Indicates execution contexts in which the OPCEnum object is to be run.")]
        public int ExecutionContext
        {
            get { return _raw.ExecutionContext; }
            set { _raw.ExecutionContext = value; }
        }

        #endregion

        #region TurnOffActivationSecurity

        /// <summary>
        /// Indicates that activation security should be turned off when the OPCEnum object is created.
        /// </summary>
        [Description("Indicates that activation security should be turned off when the OPCEnum object is created.")]
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
        public bool TurnOffActivationSecurity
        {
            get { return _raw.TurnOffActivationSecurity; }
            set { _raw.TurnOffActivationSecurity = value; }
        }

        #endregion

        #region UseCustomSecurity

        /// <summary>
        /// Indicates that custom security settings should be used for COM object access.
        /// </summary>
        [Description("Indicates that custom security settings should be used for COM object access.")]
        public bool UseCustomSecurity
        {
            get { return _raw.UseCustomSecurity; }
            set { _raw.UseCustomSecurity = value; }
        }

        #endregion

        #region TurnOffCallSecurity

        /// <summary>
        /// Sets the authentication level for COM object access to None.
        /// </summary>
        [Description("Sets the authentication level for COM object access to None.")]
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
        public bool TurnOffCallSecurity
        {
            get { return _raw.TurnOffCallSecurity; }
            set { _raw.TurnOffCallSecurity = value; }
        }

        #endregion

        #region BrowseViaCategories

        /// <summary>
        /// Allows use of OPCEnum object (local or remote) when browsing for OPC servers.
        /// </summary>
        [Description("Allows use of OPCEnum object (local or remote) when browsing for OPC servers.")]
        public bool BrowseViaCategories
        {
            get { return _raw.BrowseViaCategories; }
            set { _raw.BrowseViaCategories = value; }
        }

        #endregion

        #region BrowseFromRegistry

        /// <summary>
        /// Allows direct registry access (local or remote) when browsing for OPC servers.
        /// </summary>
        [Description("Allows direct registry access (local or remote) when browsing for OPC servers.")]
        public bool BrowseFromRegistry
        {
            get { return _raw.BrowseFromRegistry; }
            set { _raw.BrowseFromRegistry = value; }
        }

        #endregion

        #region CopyTo

        /// <summary>
        /// Copies the contents to another instance.
        /// </summary>
        /// <param name="target">The object to copy to.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void CopyTo([NotNull] EasyMachineParameters target)
        {
            ContractUtils.RequiresNotNull(target, "target");
        }

        #endregion

        #region Standard Object Methods

        /// <summary>
        /// Determines whether the specified object is the same as the current instance.
        /// </summary>
        /// <param name="obj">The object to compare with the current instance.</param>
        /// <returns><b>true</b> if the specified object is the same as the current
        /// instance; otherwise, <b>false</b>.</returns>
        public override bool Equals([CanBeNull] object obj)
        {
            // Make sure we have the same type
            if ((obj == null) || (GetType() != obj.GetType()))
                return false;

            // The cast cannot fail because the exact runtime types were checked above. This also
            // means a derived instance never equals a base instance with the same values.
            return MembersEqual((EasyMachineParameters)obj);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>Hash code for this instance.</returns>
        public override int GetHashCode()
        {
            // The five property hashes are combined with XOR, so values that swap between two bool
            // flags give the same hash. Equal objects must still give equal hashes, so this must
            // use only properties that Equals also compares.
            return BrowseFromRegistry.GetHashCode() ^ BrowseViaCategories.GetHashCode() ^ ExecutionContext.GetHashCode() ^ MachineReconnectDelay.GetHashCode() ^ TurnOffActivationSecurity.GetHashCode();
        }

        #endregion

        #region Raw Object Creation

        /// <summary>
        /// Creates an appropriate raw object to wrap.
        /// </summary>
        /// <returns>New raw object.</returns>
        [NotNull]
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
        protected virtual IRawEasyMachineParameters CreateRaw()
        {
            ContractUtils.EnsuresNotNullResult<IRawEasyMachineParameters>();
            return default(IRawEasyMachineParameters);
        }

        #endregion

        #region MembersEqual

        /// <summary>
        /// Returns a value indicating whether members of the passed object are equal to members of the current instance.
        /// </summary>
        /// <param name="machineParameters">The object with which to make the comparison.</param>
        /// <returns><b>true</b> if members of the passed object are equal to members of the current instance; otherwise, <b>false</b>.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        protected bool MembersEqual([NotNull] EasyMachineParameters machineParameters)
        {
            ContractUtils.RequiresNotNull(machineParameters, "machineParameters");
            return default(bool);
        }

        #endregion

        #region ResetXxx and ShouldSerializeXxx

        /// <summary>
        /// Resets the <see cref="MachineReconnectDelay"/> property.
        /// </summary>
        protected void ResetMachineReconnectDelay()
        {
            // The designer and property grid find ResetXxx and ShouldSerializeXxx by name through
            // reflection, so these methods must keep their exact names even though nothing in this
            // class calls them.
            MachineReconnectDelay = _defaultRaw.MachineReconnectDelay;
        }

        /// <summary>
        /// Determines whether the <see cref="MachineReconnectDelay"/> property value should be serialized.
        /// </summary>
        /// <returns>true if the property value should be serialized; otherwise, false.</returns>
        protected bool ShouldSerializeMachineReconnectDelay()
        {
            // The designer persists only values that differ from the defaults. A setting left at
            // its default produces no serialized output.
            return (MachineReconnectDelay != _defaultRaw.MachineReconnectDelay);
        }

        /// <summary>
        /// Resets the <see cref="ExecutionContext"/> property.
        /// </summary>
        protected void ResetExecutionContext()
        {
            ExecutionContext = _defaultRaw.ExecutionContext;
        }

        /// <summary>
        /// Determines whether the <see cref="ExecutionContext"/> property value should be serialized.
        /// </summary>
        /// <returns>true if the property value should be serialized; otherwise, false.</returns>
        protected bool ShouldSerializeExecutionContext()
        {
            return (ExecutionContext != _defaultRaw.ExecutionContext);
        }

        /// <summary>
        /// Resets the <see cref="TurnOffActivationSecurity"/> property.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TurnOff")]
        protected void ResetTurnOffActivationSecurity()
        {
            // Assigning through the property rather than straight to _raw keeps any override logic
            // in the setter path.
            TurnOffActivationSecurity = _defaultRaw.TurnOffActivationSecurity;
        }

        /// <summary>
        /// Determines whether the <see cref="TurnOffActivationSecurity"/> property value should be serialized.
        /// </summary>
        /// <returns>true if the property value should be serialized; otherwise, false.</returns>
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TurnOff")]
        protected bool ShouldSerializeTurnOffActivationSecurity()
        {
            return (TurnOffActivationSecurity != _defaultRaw.TurnOffActivationSecurity);
        }

        /// <summary>
        /// Resets the <see cref="UseCustomSecurity"/> property.
        /// </summary>
        protected void ResetUseCustomSecurity()
        {
            // UseCustomSecurity has its own default in _defaultRaw, like every other property.
            UseCustomSecurity = _defaultRaw.UseCustomSecurity;
        }

        /// <summary>
        /// Determines whether the <see cref="UseCustomSecurity"/> property value should be serialized.
        /// </summary>
        /// <returns>true if the property value should be serialized; otherwise, false.</returns>
        protected bool ShouldSerializeUseCustomSecurity()
        {
            return (UseCustomSecurity != _defaultRaw.UseCustomSecurity);
        }

        /// <summary>
        /// Resets the <see cref="TurnOffCallSecurity"/> property.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TurnOff")]
        protected void ResetTurnOffCallSecurity()
        {
            TurnOffCallSecurity = _defaultRaw.TurnOffCallSecurity;
        }

        /// <summary>
        /// Determines whether the <see cref="TurnOffCallSecurity"/> property value should be serialized.
        /// </summary>
        /// <returns>true if the property value should be serialized; otherwise, false.</returns>
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TurnOff")]
        protected bool ShouldSerializeTurnOffCallSecurity()
        {
            return (TurnOffCallSecurity != _defaultRaw.TurnOffCallSecurity);
        }

        /// <summary>
        /// Resets the <see cref="BrowseViaCategories"/> property.
        /// </summary>
        protected void ResetBrowseViaCategories()
        {
            BrowseViaCategories = _defaultRaw.BrowseViaCategories;
        }

        /// <summary>
        /// Determines whether the <see cref="BrowseViaCategories"/> property value should be serialized.
        /// </summary>
        /// <returns>true if the property value should be serialized; otherwise, false.</returns>
        protected bool ShouldSerializeBrowseViaCategories()
        {
            return (BrowseViaCategories != _defaultRaw.BrowseViaCategories);
        }

        /// <summary>
        /// Resets the <see cref="BrowseFromRegistry"/> property.
        /// </summary>
        protected void ResetBrowseFromRegistry()
        {
            BrowseFromRegistry = _defaultRaw.BrowseFromRegistry;
        }

        /// <summary>
        /// Determines whether the <see cref="BrowseFromRegistry"/> property value should be serialized.
        /// </summary>
        /// <returns>true if the property value should be serialized; otherwise, false.</returns>
        protected bool ShouldSerializeBrowseFromRegistry()
        {
            return (BrowseFromRegistry != _defaultRaw.BrowseFromRegistry);
        }

        #endregion

        #region Object Invariant

        /// <summary>
        /// The Code Contracts rewriter checks these conditions at the exit of public members.
        /// UsedImplicitly stops the method from being flagged as unused, because nothing calls it
        /// directly.
        /// </summary>
        [UsedImplicitly, ContractInvariantMethod]
        private void ObjectInvariant()
        {
            // Both raw references are assigned once in the constructors and are readonly, so they
            // stay non-null for the whole life of the object.
            Contract.Invariant(_defaultRaw != null);
            Contract.Invariant(_raw != null);
        }

        #endregion
        #endregion
    }
}
