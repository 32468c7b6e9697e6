using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.Engine.ComTypes;

namespace BriviNex.EasyOpc.DataAccess.Engine
{
    // IMPORTANT: Changes made to the list of implemented interfaces, may affect unit test.

    /// <summary>
    /// Specifies common parameters such as allowed and desired methods of accessing the data in the OPC server.
    /// </summary>
    [Description("Specifies common parameters such as allowed and desired methods of accessing the data in the OPC server.")]
    [ComDefaultInterface(typeof (_EasyDAClientMode))]
#pragma warning disable 618
    [ClassInterface(ClassInterfaceType.None)]
#pragma warning restore 618
    [Guid("0DBCA190-7B05-4122-A10C-956F1622BBB1")]
    [ComVisible(true)]
    [CLSCompliant(true)]
    [Serializable]
    [Designable]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, " +
            "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof (EasyDAClientMode))]
    [Instances(
        "BriviNex.EasyOpcFactory.DataAccess.Engine.EasyDAClientModeInstances, " +
        "BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof (ExpandableObjectConverter))]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [MembersFrom(typeof (_DAClientMode))]
    public sealed class EasyDAClientMode : DAClientMode, _EasyDAClientMode
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyDAClientMode" /> class.
        /// </summary>
        public EasyDAClientMode()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyDAClientMode" /> class
        /// with the specified values.
        /// </summary>
        /// <param name="clientMode">The <see cref="DAClientMode" /> instance from which
        ///  the initial property values are set.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyDAClientMode([NotNull] DAClientMode clientMode)
            : base(clientMode)
        {
            // base(clientMode) copies the values before this check runs, so a null argument
            // reaches the base constructor first.
            ContractUtils.RequiresNotNull(clientMode, "clientMode");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyDAClientMode" /> class
        /// with the specified values.
        /// </summary>
        /// <param name="clientMode">The <see cref="EasyDAClientMode" /> instance from which
        ///  the initial property values are set.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyDAClientMode([NotNull] EasyDAClientMode clientMode)
            : this((DAClientMode)clientMode)
        {
            // The cast picks the DAClientMode constructor. Without it, this(clientMode) would bind
            // to this same constructor, which C# rejects as a constructor calling itself. The base
            // copy has already run before this null check.
            ContractUtils.RequiresNotNull(clientMode, "clientMode");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyDAClientMode" /> class,
        /// using serialized data.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo" /> to populate with data.</param>
        /// <param name="context">The destination for this serialization.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private EasyDAClientMode([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");
        }

        /// <summary>
        /// Gets read-only copy of the default parameters.
        /// </summary>
        [NotNull]
        public static EasyDAClientMode Default
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyDAClientMode>();
                // ReSharper disable once UseObjectOrCollectionInitializer
                // ReSharper disable once AssignNullToNotNullAttribute
                EasyDAClientMode value = new EasyDAClientMode();
                // Unlike EasyDAClientHoldPeriods.Default, the new instance itself is marked
                // read-only rather than copied. Each read still returns a fresh object.
                value.ReadOnly = true;
                return value;
            }
        }

        #region equality operators overload

        /// <summary>
        /// Determines whether the two values are the same.
        /// </summary>
        /// <param name="clientMode1">The first <see cref="EasyDAClientMode" />.</param>
        /// <param name="clientMode2">The second <see cref="EasyDAClientMode" />.</param>
        /// <returns>
        ///   <see langword="true" /> if both <paramref name="clientMode1"/> and <paramref name="clientMode2"/> are <see langword="null" />;
        ///   or <paramref name="clientMode1"/> is not <see langword="null" /> and <paramref name="clientMode1"/>.Equals(<paramref name="clientMode2"/>) is <see langword="true" />;
        ///   otherwise <see langword="false" />.
        /// </returns>
        // ReSharper disable CodeAnnotationAnalyzer - a pair of symmetric operators of not-null type is not recognized by ReSharper
        public static bool operator ==([CanBeNull] EasyDAClientMode clientMode1, [CanBeNull] EasyDAClientMode clientMode2)
        {
            // The same reference, including both sides null, is equal.
            if (ReferenceEquals(clientMode1, clientMode2))
                return true;
            // The casts to object avoid calling this operator recursively. After the reference
            // test, one null side means unequal.
            if (((object)clientMode1 == null) || ((object)clientMode2 == null))
                return false;
            return clientMode1.Equals(clientMode2);
        }

        /// <summary>
        /// Determines whether the two values are not the same.
        /// </summary>
        /// <param name="clientMode1">The first <see cref="EasyDAClientMode" />.</param>
        /// <param name="clientMode2">The second <see cref="EasyDAClientMode" />.</param>
        /// <returns>
        ///   <see langword="false" /> if both <paramref name="clientMode1"/> and <paramref name="clientMode2"/> are <see langword="null" />;
        ///   or <paramref name="clientMode1"/> is not <see langword="null" /> and <paramref name="clientMode1"/>.Equals(<paramref name="clientMode2"/>) is <see langword="true" />;
        ///   otherwise <see langword="true" />.
        /// </returns>
        public static bool operator !=([CanBeNull] EasyDAClientMode clientMode1, [CanBeNull] EasyDAClientMode clientMode2)
        {
            // Defined through == so the two operators always agree.
            return !(clientMode1 == clientMode2);
        }
        // ReSharper restore CodeAnnotationAnalyzer

        #endregion equality operators overload

        #region Public Methods - Own

        /// <summary>
        /// Copies the complete contents of this instance to another <see cref="EasyDAClientMode" />
        /// instance.
        /// </summary>
        /// <param name="target">The <see cref="EasyDAClientMode" /> instance
        ///  to which the contents is copied.</param>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void CopyTo([NotNull] EasyDAClientMode target)
        {
            ContractUtils.RequiresNotNull(target, "target");
        }

        /// <summary>
        /// Determines whether the specified object contains values of the properties with the same value.
        /// </summary>
        /// <returns>
        /// true if the current object has values of the properties with the same value as the parameter obj; otherwise, false.
        /// </returns>
        /// <param name="other">The <see cref="EasyDAClientMode" /> to be used for comparison.</param>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        public bool Equals([CanBeNull] EasyDAClientMode other)
        {
            // This goes through the overloaded ==, which calls Equals only when both sides are
            // non-null, so there is no recursion.
            if (other == null)
                return false;
            // The class keeps no fields of its own, so the value comparison is entirely the
            // base's.
            return base.Equals(other);
        }

        /// <summary>
        /// Determines whether the specified object is the same type as the current object and contains
        /// the same properties.
        /// </summary>
        /// <returns>
        /// true if the current object is the same type as the parameter obj and has the same properties with the same values; otherwise, false.
        /// </returns>
        /// <param name="obj">The object to compare with the current instance.</param>
        /// <seealso cref="GetHashCode" />
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            // If parameter cannot be cast to ThisClass return false.
            if (GetType() != obj.GetType())
                return false;

            // The cast cannot fail after the exact type test above.
            EasyDAClientMode clientModeObj = (EasyDAClientMode) obj;
            return Equals(clientModeObj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code based on the property values for this instance.
        /// </returns>
        /// <seealso cref="Equals(object)" />
        public override int GetHashCode()
        {
            // This mechanism is valid only for immutable objects (objects that might not have non-trivial properties modified).
            return base.GetHashCode() ^ 0;
        }

        /// <summary>
        /// Creates a new instance of <see cref="Object"/> with contents copied from this instance.
        /// </summary>
        /// <returns>
        /// A copy of this instance.
        /// </returns>
        public override object Clone()
        {
            // The clone is built through the copy constructor chain, which copies through the
            // DAClientMode constructor.
            return DeepClone();
        }
        #endregion Public Methods - Own

        #region ISerializable Members

        /// <summary>
        /// Populates a <see cref="SerializationInfo" /> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The destination for this serialization.</param>
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");

            // Only base data is written because this class adds no fields.
            base.GetObjectData(info, context);
        }

        #endregion ISerializable Members

        #region 'Explicit' Interface Implementations

        #region _Parameters Members

        string _EasyDAClientMode.DisplayString
        {
            // COM clients see the same text as ToString.
            get { return ToString(); }
        }

        string _EasyDAClientMode.StandardName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return base.StandardName;
            }
            // As in EasyDAClientHoldPeriods, the cast to _Parameters reaches the base member.
            // Going through _EasyDAClientMode would re-enter this setter.
            set
            {
                ((_Parameters)this).StandardName = value;
            }
        }

        Type _EasyDAClientMode.GetType()
        {
            // Exposes the runtime type through the COM interface.
            return base.GetType();
        }

        #endregion _Parameters Members

        #endregion 'Explicit' Interface Implementations

        #region XML Serialization

        /// <summary>
        /// Returns the object this instance represents in XML format (text) to be used as an XML element.
        /// </summary>
        /// <param name="reader">The <see cref="XmlReader"/> stream from which the object is deserialized.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            NoContract.RequiresNotNull(reader, "reader");

            // All content is read by the base, since there are no fields of this class to add.
            base.ReadXmlElement(reader);
        }

        /// <summary>
        /// Produces an XML element (text) to represent the instance.
        /// </summary>
        /// <param name="writer">The <see cref="XmlWriter"/> stream to which the object is serialized.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            NoContract.RequiresNotNull(writer, "writer");

            // All content is written by the base, matching ReadXmlElement.
            base.WriteXmlElement(writer);
        }

        #endregion XML Serialization

        #region Private and Protected Methods

        // ReSharper disable once CodeAnnotationAnalyzer
        [NotNull]
        private EasyDAClientMode DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<EasyDAClientMode>();
            return new EasyDAClientMode(this);
        }

        /// <summary>
        /// No conditions here, since the class keeps no state of its own.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion Private and Protected Methods
    }
}
