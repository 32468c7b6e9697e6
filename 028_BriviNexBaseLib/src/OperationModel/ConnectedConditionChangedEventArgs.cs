using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

namespace BriviNex.BaseLib.OperationModel
{
    /// <summary>
    /// Provides data for events that describe a change in connected condition.
    /// </summary>
    /// <remarks>
    /// <para>This class has restricted inheritance.</para>
    /// </remarks>
    [ComVisible(true), ClassInterface(ClassInterfaceType.None),
     ComDefaultInterface(typeof(ComTypes._ConnectedConditionChangedEventArgs))]
    [Serializable]
    [CLSCompliant(true)]
    [Description("Provides data for events that describe a change in a connected condition.")]
    [Annotations.Designable]
    [Guid("FE69399E-DE27-4616-9E10-54ED7A169E93")]
    [Instances("BriviNex.BaseLibFactory.OperationModel.ConnectedConditionChangedEventArgsInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Annotations.MembersFrom(typeof(ComTypes._OperationEventArgs))]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    // ReSharper disable once InheritdocInvalidUsage
    public class ConnectedConditionChangedEventArgs : OperationEventArgs, ComTypes._ConnectedConditionChangedEventArgs
    {
        #region Construction and Destruction

        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ConnectedConditionChangedEventArgs()
        {
        }

        /// <summary>
        /// Initializes a new instance of this class by cloning an existing instance.
        /// </summary>
        /// <param name="eventArgs">Existing instance.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ConnectedConditionChangedEventArgs([NotNull] ConnectedConditionChangedEventArgs eventArgs)
            : base(eventArgs)
        {
            // The base constructor has already copied the shared state by the time this check
            // runs, so a null argument may fail inside the base before reaching it.
            ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));
            Connected = eventArgs.Connected;
            ConnectionState = eventArgs.ConnectionState;
            RetrialDelay = eventArgs.RetrialDelay;
        }

        /// <summary>
        /// Initializes a new instance of this class by de-serializing the data as contained in the specified serialization info
        /// object and context.
        /// </summary>
        /// <param name="info">A <see cref="SerializationInfo"/> object containing the information required to
        /// de-serialize a new instance.</param>
        /// <param name="context">A <see cref="StreamingContext"/> object containing the source of the serialized
        /// stream associated with a new instance.</param>
        // ReSharper disable once MemberCanBeProtected.Global // NB: CodeAnalysis
        // ReSharper disable once UnusedParameter.Local // Contractually defined
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "context")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected ConnectedConditionChangedEventArgs([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The base constructor reads the inherited members first; this class then reads
            // Connected, ConnectionState and RetrialDelay back from the same info.
            ContractUtils.RequiresNotNull(info, nameof(info));
            Connected = info.GetBoolean("Connected");
            ConnectionState = (ConnectionState) info.GetValue("ConnectionState", typeof(ConnectionState));
            RetrialDelay = info.GetInt32("RetrialDelay");
        }

        #endregion

        #region Comparison

        /// <summary>
        /// Determines whether the values of two specified object instances are equal.
        /// </summary>
        /// <param name="left">Left instance.</param>
        /// <param name="right">Right instance.</param>
        /// <returns>
        /// <b>true</b> if the values of <paramref name="left"/> and <paramref name="right"/> are equal; otherwise,
        /// <b>false</b>.
        /// </returns>
        public static bool operator ==([CanBeNull] ConnectedConditionChangedEventArgs left,
            [CanBeNull] ConnectedConditionChangedEventArgs right)
        {
            // This is the static object.Equals, which handles null on either side and then calls
            // the virtual Equals, so two nulls compare equal and null never equals an instance.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether the values of two specified object instances differ.
        /// </summary>
        /// <param name="left">Left instance.</param>
        /// <param name="right">Right instance.</param>
        /// <returns>
        /// <b>true</b> if the values of <paramref name="left"/> and <paramref name="right"/> differ; otherwise,
        /// <b>false</b>.
        /// </returns>
        public static bool operator !=([CanBeNull] ConnectedConditionChangedEventArgs left,
            [CanBeNull] ConnectedConditionChangedEventArgs right)
        {
            // Kept as the exact negation of == so the two operators can never disagree.
            return !Equals(left, right);
        }
        #endregion

        /// <summary>
        /// Indicates whether the object is now connected.
        /// </summary>
        [Description("Indicates whether the object is now connected.")]
        [DefaultValue(false)]
        [PropertyBehavior(true)]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool Connected { get; set; }

        /// <summary>
        /// Indicates the state of connection.
        /// </summary>
        [Description("Indicates the state of the connection.")]
        [DefaultValue(ConnectionState.Disconnected)]
        [PropertyBehavior(true)]
        [ValidValues(typeof(ConnectionState))]
        public ConnectionState ConnectionState { get; set; }

        /// <summary>
        /// When disconnected, time to next reconnection attempt. In milliseconds.
        /// </summary>
        [Description("When disconnected, time to next reconnection attempt. In milliseconds.")]
        [DefaultValue(0)]
        [PropertyBehavior(true)]
        [ValidValue(2222)]
        [ValidValue(-1)]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(33333333)]
        [ValidValue(2147483647)]
        [InvalidValue(-4444, typeof(ArgumentException))]
        [InvalidValue(Int32.MinValue, typeof(ArgumentException))]
        public int RetrialDelay
        {
            // The backing field exists only so the setter can check the value and the invariant
            // method can reach it.
            get { return _retrialDelay; }
            // Timeout rules: 0 and -1 pass, as do positive values up to int.MaxValue, while -4444
            // and int.MinValue throw ArgumentException. This setter is also used by
            // ReadXmlElement, so a bad value in XML throws there too.
            set { Contract.Requires<ArgumentException>(Threading.Utilities.TimeoutUtilities.IsValidTimeout(value)); _retrialDelay = value; }
        }

        /// <summary>
        /// Derived on each read and never stored, hence XmlIgnore and no entry in GetObjectData.
        /// </summary>
        [DefaultValue(StatusInfo.Unknown)]
        [XmlIgnore, Description("Status information corresponding to the contents of the event arguments.")]
        public StatusInfo StatusInfo
        {
            get
            {
                // An exception outranks the connection flag, so a failed event reads as Error even
                // when Connected is true.
                if (Exception != null)
                {
                    return StatusInfo.Error;
                }
                else if (!Connected)
                {
                    // Only Connected is checked here; ConnectionState plays no part, so a
                    // disconnected event without an exception is a Warning whatever its state
                    // value.
                    return StatusInfo.Warning;
                }
                return StatusInfo.Normal;
            }
        }

        #region Cloning

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns><see cref="Object"/> A new object that is a copy of this instance.</returns>
        public override object Clone()
        {
            // Returns the typed copy from DeepClone, which the COM Clone also uses, so both routes
            // give the same result.
            return DeepClone();
        }
        #endregion

        #region Serialization

        /// <summary>
        /// Populates the specified <see cref="SerializationInfo"/> with data needed to serialize the current object.
        /// </summary>
        /// <param name="info">A <see cref="SerializationInfo"/> object containing the information required to
        /// serialize this instance.</param>
        /// <param name="context">A <see cref="StreamingContext"/> object containing the source of the serialized
        /// stream associated with this instance.</param>
        /// <PermissionSet>
        ///   <IPermission class="System.Security.Permissions.SecurityPermission, System,
        ///     Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089
        ///     " version="1" Flags="SerializationFormatter"/>
        /// </PermissionSet>
        // ReSharper disable once MemberCanBeProtected.Global // completion
        [System.Security.SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // The base writes its members first, so the names added here must not clash with names
            // the base uses in the same SerializationInfo.
            NoContract.RequiresNotNull(info, nameof(info));
            base.GetObjectData(info, context);
            // These three names must match those read back by the deserialization constructor.
            info.AddValue("Connected", Connected);
            info.AddValue("ConnectionState", ConnectionState);
            info.AddValue("RetrialDelay", RetrialDelay);
        }
        #endregion

        #region Explicit interface implementation

        /// <summary>
        /// COM clients get the same text as ToString, so changing ToString changes what they
        /// display.
        /// </summary>
        string ComTypes._ConnectedConditionChangedEventArgs.DisplayString
        {
            get { return ToString(); }
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        object ComTypes._ConnectedConditionChangedEventArgs.Clone()
        {
            return DeepClone();
        }

        /// <summary>
        /// Passes the runtime type, so a derived class shows up to COM as the derived type.
        /// </summary>
        Type ComTypes._ConnectedConditionChangedEventArgs.GetType()
        {
            return GetType();
        }
        #endregion

        #region Implementation

        /// <summary>
        /// Determines whether this instance and another specified instance have the same value.
        /// </summary>
        /// <param name="other">Another specified instance.</param>
        /// <returns>
        /// <b>true</b> if the value of the <paramref name="other"/> parameter is the same as the value of this instance; otherwise, <b>false</b>.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] ConnectedConditionChangedEventArgs other)
        {
            // Relies on the caller having matched runtime types already; the public Equals checks
            // them before calling this.
            ContractUtils.RequiresNotNull(other, nameof(other));
            // These fields must stay in step with GetHashCode, so that equal instances always
            // share a hash code.
            return base.Equals(other) &&
                Connected == other.Connected && ConnectionState == other.ConnectionState &&
                RetrialDelay == other.RetrialDelay;
        }

        /// <summary>
        /// Determines whether this instance and a specified object, which must also be an
        /// <see cref="ConnectedConditionChangedEventArgs"/> instance, have the same value.
        /// </summary>
        /// <param name="obj">An object to compare to this instance.</param>
        /// <returns>
        /// <b>true</b> if <paramref name="obj"/> is an <see cref="ConnectedConditionChangedEventArgs"/> instance
        /// and has the same value as this instance; otherwise, <b>false</b>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // The order matters: null first, then identity as a fast path, then an exact type
            // match, so a derived instance never equals a base instance and equality stays
            // symmetric.
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            // ReSharper disable once PossibleNullReferenceException
            return Equals((ConnectedConditionChangedEventArgs) obj);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns><see cref="Int32"/> A 32-bit signed integer that is the hash code for this instance.</returns>
        public override int GetHashCode()
        {
            // Overflow wraps instead of throwing; multiplying by the odd number 397 spreads the
            // bits before each field is XORed in.
            unchecked
            {
                int result = base.GetHashCode();
                result = (result * 397) ^ Connected.GetHashCode();
                result = (result * 397) ^ ConnectionState.GetHashCode();
                result = (result * 397) ^ RetrialDelay.GetHashCode();
                return result;
            }
        }

        /// <summary>
        /// Converts the value of this instance to its equivalent string representation.
        /// </summary>
        /// <returns>String representation of value of this instance.</returns>
        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.String.Format(System.String,System.Object,System.Object)")]
        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.String.Format(System.String,System.Object)")]
        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.String.Format(System.String,System.Object,System.Object,System.Object)")]
        public override string ToString()
        {
            // Example: ConnectionState Disconnected with RetrialDelay 2222 gives the state name,
            // then the delay text from TimeoutToString in parentheses, then "; " and the base
            // text.
            string itemString = ConnectionState.ToString();
            // The delay only matters while disconnected, so it is left out for every other state.
            if (ConnectionState == ConnectionState.Disconnected)
            {
                itemString += string.Format("({0})", Threading.Utilities.TimeoutUtilities.TimeoutToString(RetrialDelay));
            }
            return string.Format("{0}; {1}", itemString, base.ToString());
        }

        /// <summary>
        /// Reads the XML element into this instance; enables implementation of the <see cref="IXmlSerializable"/> interface
        /// on derived classes.
        /// </summary>
        /// <param name="reader">Reader to use.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // The base element is read first; the read order must match the write order in
            // WriteXmlElement.
            NoContract.RequiresNotNull(reader, nameof(reader));
            base.ReadXmlElement(reader);

            // An element left out by the writer because it held the default falls back to that
            // same default here, so a default value makes the round trip.
            Connected = reader.ReadElementContentAsBooleanWithDefault("Connected", XmlNs, false);
            ConnectionState = reader.ReadElementContentAsEnumWithDefault<ConnectionState>(
                "ConnectionState", XmlNs, ConnectionState.Disconnected);
            // Goes through the checked setter, so an invalid delay in the XML throws
            // ArgumentException.
            RetrialDelay = reader.ReadElementContentAsIntWithDefault("RetrialDelay", XmlNs, 0);
        }

        /// <summary>
        /// Writes the contents to an XML; enables implementation of the <see cref="IXmlSerializable"/> interface
        /// on derived classes.
        /// </summary>
        /// <param name="writer">Writer to use.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            NoContract.RequiresNotNull(writer, nameof(writer));
            base.WriteXmlElement(writer);

            // The defaults here must match those used in ReadXmlElement and the DefaultValue
            // attributes, or a skipped element would read back as a different value.
            writer.WriteElementStringAsBooleanWithDefault("Connected", XmlNs, Connected, false);
            writer.WriteElementStringAsEnumWithDefault("ConnectionState", XmlNs, ConnectionState,
                ConnectionState.Disconnected);
            writer.WriteElementStringAsIntWithDefault("RetrialDelay", XmlNs, RetrialDelay, 0);
        }

        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return XmlUtilities.OperationArgsNamespace;
            }
        }

        [NotNull]
        private ConnectedConditionChangedEventArgs DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<ConnectedConditionChangedEventArgs>();
            // The base clone returns an object of the runtime type, so the cast holds for this
            // class and for any derived class.
            return (ConnectedConditionChangedEventArgs) base.Clone();
        }
        #endregion

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _retrialDelay;

        [System.Diagnostics.Contracts.ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Holds because the setter is the only place in this class that writes the field, and
            // the field's default of 0 already passes the check.
            System.Diagnostics.Contracts.Contract.Invariant(
                Threading.Utilities.TimeoutUtilities.IsValidTimeout(this._retrialDelay));
        }
    }
}
