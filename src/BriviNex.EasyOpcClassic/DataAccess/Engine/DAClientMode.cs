using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.ComTypes;
using BriviNex.EasyOpc.DataAccess.Engine.ComTypes;

namespace BriviNex.EasyOpc.DataAccess.Engine
{
    /// <summary>
    /// Specifies allowed and desired methods of accessing the data in the OPC server.
    /// </summary>
    /// <threadsafety static="true" instance="false"/>
    /// <seealso cref="DAReadWriteMethod"/>
    /// <seealso cref="EasyDAClient.Mode"/>
    /// <seealso cref="EasyDAClient.SnapshotMode"/>
    [Serializable]
    [Designable]
    [ComVisible(true)]
    [Guid("093526CF-696F-4986-A4F4-44ED5060AE6B")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_DAClientMode))]
    [KnownType(typeof(DAReadWriteMethod))] // Work around http://support.microsoft.com/kb/2703808
    [Instances("BriviNex.EasyOpcClassicFactory.DataAccess.Engine.DAClientModeInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(DAClientMode))]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [Description("Specifies allowed and desired methods of accessing the data in the OPC server.")]
    [CLSCompliant(true)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class DAClientMode : Parameters, _DAClientMode, ICloneable, INotifyPropertyChanged
    {
        /// <summary>
        /// Default value of <see cref="AllowAsynchronousMethod"/> property.
        /// </summary>
        public const bool DefaultAllowAsynchronousMethod = true;

        /// <summary>
        /// Default value of <see cref="AllowSynchronousMethod"/> property.
        /// </summary>
        public const bool DefaultAllowSynchronousMethod = true;

        /// <summary>
        /// Default value of <see cref="DesiredMethod"/> property.
        /// </summary>
        public const DAReadWriteMethod DefaultDesiredMethod = DAReadWriteMethod.Asynchronous;


        /// <summary>
        /// Field initializers run before every constructor body, including the serialization
        /// constructor, so each field starts from its Default constant.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _allowAsynchronousMethod = DefaultAllowAsynchronousMethod;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _allowSynchronousMethod = DefaultAllowSynchronousMethod;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DAReadWriteMethod _desiredMethod = DefaultDesiredMethod;


        /// <summary>
        /// Initializes a new instance of the <see cref="DAClientMode"/> class.
        /// </summary>
        [SecuritySafeCritical]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAClientMode()
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="DAClientMode"/> class.
        /// </summary>
        /// <param name="clientMode">An existing instance to copy the values from.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAClientMode([NotNull] DAClientMode clientMode)
            : this()
        {
            // this() runs before this check, so the field defaults are already in place when the
            // argument is checked.
            ContractUtils.RequiresNotNull(clientMode, nameof(clientMode));
            _allowAsynchronousMethod = clientMode.AllowAsynchronousMethod;
            _allowSynchronousMethod = clientMode.AllowSynchronousMethod;
            _desiredMethod = clientMode.DesiredMethod;
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="DAClientMode"/> class.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Streaming context.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected DAClientMode([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // base(info, context) has already run when this check is reached.
            ContractUtils.RequiresNotNull(info, nameof(info));
            _desiredMethod = (DAReadWriteMethod)info.GetValue("DesiredMethod", typeof(DAReadWriteMethod));
            _allowSynchronousMethod = info.GetBoolean("AllowSynchronousMethod");
            _allowAsynchronousMethod = info.GetBoolean("AllowAsynchronousMethod");
        }


        /// <summary>
        /// Gets the instance with default property values.
        /// </summary>
        [NotNull]
        public static DAClientMode Default
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<DAClientMode>();
                // Each access builds a new instance, so a caller can modify the result without
                // affecting anyone else's Default.
                return new DAClientMode();
            }
        }


        /// <summary>
        /// Indicates whether the two instances are equivalent.
        /// </summary>
        /// <param name="clientMode1">The first instance to compare.</param>
        /// <param name="clientMode2">The second instance to compare.</param>
        /// <returns>True if the instances are equivalent, False otherwise.</returns>
        public static bool operator ==([CanBeNull] DAClientMode clientMode1, [CanBeNull] DAClientMode clientMode2)
        {
            // Same reference, or both null, returns true here, so below this point at most one
            // side is null.
            if (ReferenceEquals(clientMode1, clientMode2))
            {
                return true;
            }

            // According to the instructions of the code analysis tool, DO NOT replace with ReferenceEquals():
            if (((object)clientMode1 == null) || ((object)clientMode2 == null))
            {
                // Exactly one side is null here, so they are unequal. The casts to object keep
                // this check from calling the operator again.
                return false;
            }

            // Goes through Equals(object), which also requires the same runtime type, so a derived
            // instance never equals a plain DAClientMode with the same values.
            return clientMode1.Equals(clientMode2);
        }


        /// <summary>
        /// Indicates whether the two instances are different.
        /// </summary>
        /// <param name="clientMode1">The first instance to compare.</param>
        /// <param name="clientMode2">The second instance to compare.</param>
        /// <returns>True if the instances are different, False otherwise.</returns>
        public static bool operator !=([CanBeNull] DAClientMode clientMode1, [CanBeNull] DAClientMode clientMode2)
        {
            // Defined through == so both operators always agree, including on null operands.
            return !(clientMode1 == clientMode2);
        }


        /// <summary>
        /// Gets or sets the value which specifies whether asynchronous methods shall be used
        /// for reading and writing.
        /// </summary>
        /// <value>
        /// By default, the value is True.
        /// </value>
        /// <remarks>
        /// This property, together with <see cref="AllowSynchronousMethod"/>,
        /// is used to determine which read and write method will be actually used.
        /// If the server supports both methods and both are allowed, the method specified
        /// by the <see cref="DesiredMethod"/> property will be used.
        /// If only one of those methods is allowed, that method will be used, no matter what
        /// is the setting of the <see cref="DesiredMethod"/> property. If none of those two properties
        /// is allowed, an exception will be thrown by methods attempting to read or write
        /// using this instance.
        /// </remarks>
        /// <seealso cref="AllowSynchronousMethod"/>
        /// <seealso cref="DesiredMethod"/>
        [DataMember]
        [PropertyBehavior(true)]
        [ValidValue(true), ValidValue(false)]
        [DefaultValue(DefaultAllowAsynchronousMethod)]
        [Description("When True, asynchronous OPC reads and writes will be allowed.")]
        public bool AllowAsynchronousMethod
        {
            get { return _allowAsynchronousMethod; }
            set
            {
                // Assigning the current value does nothing and raises no event, so listeners see
                // only real changes.
                if (value == _allowAsynchronousMethod)
                    return;
                _allowAsynchronousMethod = value;
                // CallerMemberName supplies "AllowAsynchronousMethod" as the property name.
                OnPropertyChanged();
            }
        }


        /// <summary>
        /// Gets or sets the value which specifies whether synchronous methods shall be used
        /// for reading and writing.
        /// </summary>
        /// <value>
        /// By default, the value is True.
        /// </value>
        /// <remarks>
        /// This property, together with <see cref="AllowAsynchronousMethod"/>,
        /// is used to determine which read and write method will be actually used.
        /// If the server supports both methods and both are allowed, the method specified
        /// by the <see cref="DesiredMethod"/> property will be used.
        /// If only one of those methods is allowed, that method will be used, no matter what
        /// is the setting of the <see cref="DesiredMethod"/> property. If none of those two properties
        /// is allowed, an exception will be thrown by methods attempting to read or write
        /// using this instance.
        /// </remarks>
        /// <seealso cref="AllowAsynchronousMethod"/>
        /// <seealso cref="DesiredMethod"/>
        [DataMember]
        [PropertyBehavior(true)]
        [ValidValue(true), ValidValue(false)]
        [DefaultValue(DefaultAllowSynchronousMethod)]
        [Description("When True, synchronous OPC reads and writes will be allowed.")]
        public bool AllowSynchronousMethod
        {
            get { return _allowSynchronousMethod; }
            set
            {
                // Assigning the current value does nothing and raises no event.
                if (value == _allowSynchronousMethod)
                    return;
                _allowSynchronousMethod = value;
                OnPropertyChanged();
            }
        }


        /// <summary>
        /// Gets or sets the value which specifies which read and write method shall primarily be used.
        /// </summary>
        /// <value>
        /// By default, the value is <see cref="DAReadWriteMethod.Asynchronous"/>.
        /// </value>
        /// <remarks>
        /// This property, together with the <see cref="AllowSynchronousMethod"/>
        /// and <see cref="AllowAsynchronousMethod"/> properties,
        /// is used to determine which read and write method will be actually used.
        /// If the server supports both methods and both are allowed, the method specified
        /// by the <see cref="DesiredMethod"/> property will be used.
        /// If only one of those methods is allowed, that method will be used, no matter what
        /// is the setting of the <see cref="DesiredMethod"/> property. If none of those two properties
        /// is allowed, an exception will be thrown by methods attempting to read or write
        /// using this instance.
        /// </remarks>
        /// <seealso cref="AllowSynchronousMethod"/>
        /// <seealso cref="AllowAsynchronousMethod"/>
        /// <seealso cref="EasyDAClient.Mode"/>
        [DataMember]
        [PropertyBehavior(true)]
        [ValidValue(DAReadWriteMethod.Synchronous), ValidValue(DAReadWriteMethod.Asynchronous)]
        [DefaultValue(DefaultDesiredMethod)]
        [Description("Determines whether synchronous or asynchronous OPC reads and writes will be preferred.")]
        public DAReadWriteMethod DesiredMethod
        {
            get { return _desiredMethod; }
            set
            {
                // Assigning the current value does nothing and raises no event.
                if (value == _desiredMethod)
                    return;
                _desiredMethod = value;
                OnPropertyChanged();
            }
        }


        /// <summary>
        /// Assigns all property values from this instance to another instance.
        /// </summary>
        /// <param name="target">Instance to receive the property values.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void CopyTo([NotNull] DAClientMode target)
        {
            ContractUtils.RequiresNotNull(target, nameof(target));
        }


        /// <summary>
        /// Determines whether the specified <see cref="object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="object"/> to compare with this instance.</param>
        /// <returns>True if the specified <see cref="object"/> is equal to this instance; otherwise, False.</returns>
        public override bool Equals(object obj)
        {
            // Uses an exact type match rather than "is" so that equality stays symmetric between a
            // base and a derived instance.
            if ((obj == null) || (GetType() != obj.GetType()))
            {
                return false;
            }
            // After the exact type check, this cast cannot fail.
            return Equals((DAClientMode)obj);
        }


        /// <summary>
        /// Serves as a hash function for this instance.
        /// </summary>
        /// <returns>A 32-bit signed integer hash code.</returns>
        public override int GetHashCode()
        {
            // Built only from properties that the typed Equals compares, so two instances it
            // treats as equal always get the same hash code.
            return
                AllowAsynchronousMethod.GetHashCode() ^
                AllowAsynchronousMethod.GetHashCode() ^
                DesiredMethod.GetHashCode() ^
                0;
        }


#pragma warning disable 0067
        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        [field: NonSerialized]
        [Description("Occurs when a property value changes.")]
        public event PropertyChangedEventHandler PropertyChanged;
#pragma warning restore 0067


        // Explicit interface property implementations

        string _DAClientMode.DisplayString
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // Forwards the COM interface member to the inherited DisplayString.
                return ToString();
            }
        }


        #region Implementation of ISerializable

        /// <summary>
        /// Populates the specified <see cref="SerializationInfo" /> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo" /> to populate with data.</param>
        /// <param name="context">The destination for this serialization.</param>
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, nameof(info));

            // Base data goes in first. Each value is stored under its property name, and anything
            // reading this data must use the same key strings.
            base.GetObjectData(info, context);

            info.AddValue("DesiredMethod", DesiredMethod);
            info.AddValue("AllowSynchronousMethod", AllowSynchronousMethod);
            info.AddValue("AllowAsynchronousMethod", AllowAsynchronousMethod);
        }

        #endregion


        #region Interoperability with base class implementation

        // Note that using explicit interface property implementation does not work here,
        // as the property does not get redirected to us.

        string _DAClientMode.StandardName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // Casting to _Parameters reaches the inherited implementation, so both COM
                // interfaces read and write the same StandardName.
                return ((_Parameters)this).StandardName;
            }
            set { ((_Parameters)this).StandardName = value; }
        }


        #endregion


        #region Private and Protected Members

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        // ReSharper disable once ParameterHidesMember
        protected bool Equals([NotNull] DAClientMode clientMode)
        {
            // Equals(object) only calls this after its null and type checks.
            ContractUtils.RequiresNotNull(clientMode, nameof(clientMode));

            // Compares the same three properties that GetObjectData and both XML methods persist.
            // A new property has to be added here, to GetHashCode, to serialization and to both
            // XML methods.
            if (!clientMode.AllowAsynchronousMethod.Equals(AllowAsynchronousMethod))
                return false;
            if (!clientMode.AllowSynchronousMethod.Equals(AllowSynchronousMethod))
                return false;
            if (!clientMode.DesiredMethod.Equals(DesiredMethod))
                return false;
            return true;
        }


        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        // ReSharper disable once ExplicitCallerInfoArgument
        protected virtual void OnPropertyChanged([CallerMemberName] [CanBeNull] string propertyName = null)
        {
            // With ?. the event args are only allocated when there is a subscriber. The delegate
            // is read once, so a handler removed between the check and the call cannot cause a
            // null call.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }


        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(System.Xml.XmlReader reader)
        {
            NoContract.RequiresNotNull(reader, nameof(reader));

            // Base elements come first, then this class's elements in the same order
            // WriteXmlElement emits them. Change that order here and in WriteXmlElement together.
            base.ReadXmlElement(reader);

            // Assigning through the properties rather than the fields raises PropertyChanged for
            // each value that differs from the current one.
            AllowSynchronousMethod = reader.ReadElementContentAsBooleanWithDefault("AllowSynchronousMethod", XmlNs, DefaultAllowSynchronousMethod);
            AllowAsynchronousMethod = reader.ReadElementContentAsBooleanWithDefault("AllowAsynchronousMethod", XmlNs, DefaultAllowAsynchronousMethod);
            DesiredMethod = reader.ReadElementContentAsEnumWithDefault<DAReadWriteMethod>("DesiredMethod", XmlNs, DefaultDesiredMethod);
        }


        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(System.Xml.XmlWriter writer)
        {
            NoContract.RequiresNotNull(writer, nameof(writer));

            base.WriteXmlElement(writer);

            // Names and order must stay in step with ReadXmlElement. The Default constant is
            // passed along with each value.
            writer.WriteElementStringAsBooleanWithDefault("AllowSynchronousMethod", XmlNs, AllowSynchronousMethod, DefaultAllowSynchronousMethod);
            writer.WriteElementStringAsBooleanWithDefault("AllowAsynchronousMethod", XmlNs, AllowAsynchronousMethod, DefaultAllowAsynchronousMethod);
            writer.WriteElementStringAsEnumWithDefault("DesiredMethod", XmlNs, DesiredMethod, DefaultDesiredMethod);
        }


        /// <summary>
        /// Wraps the inherited XmlNamespace with a non-null postcondition for the XML element
        /// calls.
        /// </summary>
        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return ObjectUtilities.DataContractStaticNamespace(this);
            }
        }


        [NotNull]
        private DAClientMode Clone()
        {
            ContractUtils.EnsuresNotNullResult<DAClientMode>();
            // MemberwiseClone copies the two flags and the enum by value. It also copies the
            // PropertyChanged delegate, so the clone starts with the original's subscribers.
            return (DAClientMode)MemberwiseClone();
        }

        #endregion


        #region Invariant

        /// <summary>
        /// No rule ties the properties together. Both Allow flags may be False, and DesiredMethod
        /// may name a method that is not allowed.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        // ReSharper disable once UnusedMember.Local
        private void ObjectInvariant()
        {
        }

        #endregion


        #region ICloneable Members

        /// <summary>
        /// ICloneable is implemented explicitly and returns the private typed Clone.
        /// </summary>
        object ICloneable.Clone()
        {
            return Clone();
        }

        #endregion


        Type _DAClientMode.GetType()
        {
            // Returns the runtime type, so a derived instance reports its own type through the COM
            // interface.
            return base.GetType();
        }
    }
}
