using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.ComTypes;
using BriviNex.EasyOpc.AlarmsAndEvents.Engine.ComTypes;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Engine
{
    /// <exclude />
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(_EasyAEClientMode))]
    [ComVisible(true)]
    [System.ComponentModel.Description("Specifies how the OPC client object performs various operations on OPC Alarms&Events servers.")]
    [BriviNex.BaseLib.Annotations.Designable]
    [Guid("DE1BC625-CF21-4A33-A0E0-3B3EB9E1CC45")]
    [Instances("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.Engine.EasyAEClientModeInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(EasyAEClientMode))]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(_AEClientMode))]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class EasyAEClientMode : AEClientMode, _EasyAEClientMode, ICloneable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EasyAEClientMode"/> class with default values.
        /// </summary>
        public EasyAEClientMode()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyAEClientMode"/> class by copying values from an existing
        ///  <see cref = "AEClientMode" /> instance.
        /// </summary>
        /// <param name="mode">An existing instance.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public EasyAEClientMode([NotNull] AEClientMode mode)
            : base(mode)
        {
            ContractUtils.RequiresNotNull(mode, nameof(mode));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyAEClientMode"/> class by copying values from an existing
        ///  <see cref = "AEClientMode" /> instance.
        /// </summary>
        /// <param name="mode">An existing instance.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public EasyAEClientMode([NotNull] EasyAEClientMode mode)
            : this((AEClientMode) mode)
        {
            ContractUtils.RequiresNotNull(mode, nameof(mode));
        }

        /// <exclude />
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected EasyAEClientMode([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, nameof(info));
        }


        /// <summary>
        /// Client mode with default properties.
        /// </summary>
        [NotNull]
        public static EasyAEClientMode Default
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyAEClientMode>();
                return default;
            }
        }


        /// <summary>
        /// Tests for equality with a <see cref="EasyAEClientMode"/> object.
        /// </summary>
        /// <param name="clientMode1">The first <see cref="EasyAEClientMode"/> object.</param>
        /// <param name="clientMode2">The second <see cref="EasyAEClientMode"/> object.</param>
        /// <returns>
        ///   <b>True</b> if the two objects are equal, <b>false</b> otherwise.
        /// </returns>
        /// <seealso cref="Object.Equals(object)"/>
        // ReSharper disable CanBeNullTypeAnnotationIsRedundant
        public static bool operator ==([CanBeNull] EasyAEClientMode clientMode1, [CanBeNull] EasyAEClientMode clientMode2)
        // ReSharper restore CanBeNullTypeAnnotationIsRedundant
        {
            if (ReferenceEquals(clientMode1, clientMode2))
                return true;
            if (((object) clientMode1 == null) || ((object) clientMode2 == null))
                return false;
            return clientMode1.Equals(clientMode2);
        }

        /// <summary>
        /// Tests for inequality with a <see cref="EasyAEClientMode"/> object.
        /// </summary>
        /// <param name="clientMode1">The first <see cref="EasyAEClientMode"/> object.</param>
        /// <param name="clientMode2">The second <see cref="EasyAEClientMode"/> object.</param>
        /// <returns>
        ///   <b>True</b> if the two objects are not equal, <b>false</b> otherwise.
        /// </returns>
        /// <seealso cref="Object.Equals(object)"/>
        // ReSharper disable CanBeNullTypeAnnotationIsRedundant
        public static bool operator !=([CanBeNull] EasyAEClientMode clientMode1, [CanBeNull] EasyAEClientMode clientMode2)
        // ReSharper restore CanBeNullTypeAnnotationIsRedundant
        {
            return !(clientMode1 == clientMode2);
        }



        /// <summary>
        /// A string identifying who is acknowledging the conditions.
        /// </summary>
        /// <remarks>
        /// Some OPC AE servers may require this to contain specific information in order to allow acknowledge or other operations.
        /// </remarks>
        [DataMember]
        [System.ComponentModel.DefaultValue("EasyOPC-AE")]
        [System.ComponentModel.Description("A string identifying who is acknowledging the conditions.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [PropertyBehavior(true)]
        public string AcknowledgerId
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return _acknowledgerId;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, nameof(value));
                _acknowledgerId = value;
            }
        }

        /// <summary>
        /// Infrastructure.
        /// </summary>
        /// <class_exclude />
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        [DataMember]
        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.Description("Infrastructure.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [PropertyBehavior(true)]
        public string Caller
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return _caller;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, nameof(value));
                _caller = value;
            }
        }


        #region Methods

        /// <summary>
        /// Copies the values to another object.
        /// </summary>
        /// <param name="target">A reference to the instance to copy values to.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void CopyTo([NotNull] EasyAEClientMode target)
        {
            ContractUtils.RequiresNotNull(target, nameof(target));
        }

        /// <summary>
        /// Tests for equality with an object.
        /// </summary>
        /// <param name="obj">An <see cref="EasyAEClientMode"/> object to compare to this instance.</param>
        /// <returns>
        ///   <b>true</b> if the objects are equal; otherwise <b>false</b>.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (GetType() != obj.GetType())
                return false;
            return Equals((EasyAEClientMode) obj);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer that is the hash code for this instance.
        /// </returns>
        public override int GetHashCode()
        {
            return base.GetHashCode()
                   ^ AcknowledgerId.GetHashCode()
                   ^ Caller.GetHashCode()
                   ^ 0;
        }

        #region ICloneable

        object ICloneable.Clone()
        {
            return Clone();
        }

        #endregion ICloneable

        /// <summary>
        /// Writes the state of an object into a <see cref="SerializationInfo"/> object.
        /// </summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            ContractUtils.RequiresNotNull(info, nameof(info));
        }

        string _EasyAEClientMode.DisplayString
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default;
            }
        }

        string _EasyAEClientMode.StandardName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default;
            }
            set
            {
                ((_Parameters) this).StandardName = value;
            }
        }

        string _EasyAEClientMode.AcknowledgerId
        {
            get
            {
                return AcknowledgerId;
            }
            set
            {
                AcknowledgerId = value ?? "";
            }
        }

        /// <summary>
        /// Tests for equality with an <see cref="EasyAEClientMode" /> object.
        /// </summary>
        /// <param name="clientMode">The <see cref="EasyAEClientMode" /> object to compare to this instance.</param>
        /// <returns>
        ///   <b>true</b> if the objects are equal; otherwise <b>false</b>.
        /// </returns>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] EasyAEClientMode clientMode)
        {
            ContractUtils.RequiresNotNull(clientMode, nameof(clientMode));

            return false;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            NoContract.RequiresNotNull(reader, nameof(reader));

            base.ReadXmlElement(reader);
            AcknowledgerId = reader.ReadElementStringNonNull("AcknowledgerId", XmlNs);
            Caller = reader.ReadElementStringNonNull("Caller", XmlNs);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            NoContract.RequiresNotNull(writer, nameof(writer));

            base.WriteXmlElement(writer);
            writer.WriteElementString("AcknowledgerId", XmlNs, AcknowledgerId);
            writer.WriteElementString("Caller", XmlNs, Caller);
        }

        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default;
            }
        }

        [NotNull]
        private EasyAEClientMode Clone()
        {
            ContractUtils.EnsuresNotNullResult<EasyAEClientMode>();
            return default;
        }

        #endregion Methods

        // ReSharper disable UnusedMember.Local

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
#if CONTRACTS_FULL
            System.Diagnostics.Contracts.Contract.Invariant(_acknowledgerId != null);
            System.Diagnostics.Contracts.Contract.Invariant(_caller != null);
#endif
        }

        // ReSharper restore UnusedMember.Local

        Type _EasyAEClientMode.GetType()
        {
            return base.GetType();
        }

        #region Internal definitions

        /// <summary>
        /// Default AcknowledgerId.
        /// </summary>
        public const string DefaultAcknowledgerId = "EasyOPC-AE";

        private const string DefaultCaller = "";

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [NotNull]
        private string _acknowledgerId = DefaultAcknowledgerId;

        [NotNull]
        private string _caller = DefaultCaller;

        #endregion Internal definitions
    }
}
