using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.DataAccess.InformationModel;
using BriviNex.EasyOpc.DataAccess.OperationModel.ComTypes;

namespace BriviNex.EasyOpc.DataAccess.OperationModel
{
    /// <summary>
    /// Holds arguments needed to browse OPC DA server nodes.
    /// </summary>
    [Instances("BriviNex.EasyOpcFactory.DA.OperationModel.DABrowseArgumentsInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [InheritTesters(false)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Designable]
    [DisplayName("OPC-DA Browse Arguments")]
    [Description("Holds arguments needed to browse OPC DA server nodes.")]
    [CLSCompliant(true)]
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_DABrowseArguments))]
    [ComVisible(true)]
    [Guid("05A9B1B0-B642-4093-8F94-0E4F86A7F786")]
    public class DABrowseArguments : DANodeArguments, _DABrowseArguments
    {
        #region General

        #region Construction

        /// <summary>
        /// Constructor.
        /// </summary>
        [ThrowsNothing]
        public DABrowseArguments()
            : this(null, ServerDescriptor.Null, DANodeDescriptor.Null, DABrowseParameters.Default)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="state">
        /// The <see cref="DABrowseArguments.State"/> is set to this value.
        /// </param>
        /// <param name="serverDescriptor">
        /// The <see cref="DANodeArguments.ServerDescriptor"/> is set to this value.
        /// </param>
        /// <param name="nodeDescriptor">
        /// The <see cref="DANodeArguments.NodeDescriptor"/> is set to this value.
        /// </param>
        /// <param name="browseParameters">
        /// The <see cref="BrowseParameters"/> is set to this value.
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        public DABrowseArguments([CanBeNull] object state, [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DANodeDescriptor nodeDescriptor, [NotNull] DABrowseParameters browseParameters)
            : base(state, Always.PassThroughNonNull(serverDescriptor, nameof(serverDescriptor)),
                Always.PassThroughNonNull(nodeDescriptor, nameof(nodeDescriptor)))
        {
            // The base constructor has already run with the server and node descriptors, so a null
            // browse filter is only rejected after they are stored; the exception still prevents
            // the half-built object from escaping.
            Always.RequiresNotNull(browseParameters, nameof(browseParameters));

            // The caller's instance is stored, not copied, so later changes made through that
            // reference show up in this object.
            _browseParameters = browseParameters;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public DABrowseArguments([NotNull] DABrowseArguments browseArguments)
            : base(Always.PassThroughNonNull(browseArguments, nameof(browseArguments)))
        {
            // The copy constructor makes its own browse parameters so that changing the copy never
            // reaches the source, which Clone relies on to return a deep copy.
            _browseParameters = new DABrowseParameters(browseArguments.BrowseParameters);
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="serverDescriptor">
        /// The <see cref="DANodeArguments.ServerDescriptor"/> is set to this value.
        /// </param>
        /// <param name="nodeDescriptor">
        /// The <see cref="DANodeArguments.NodeDescriptor"/> is set to this value.
        /// </param>
        /// <param name="browseParameters">
        /// The <see cref="BrowseParameters"/> is set to this value.
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        public DABrowseArguments([NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DABrowseParameters browseParameters)
            : this(null, Always.PassThroughNonNull(serverDescriptor, nameof(serverDescriptor)),
                Always.PassThroughNonNull(nodeDescriptor, nameof(nodeDescriptor)),
                Always.PassThroughNonNull(browseParameters, nameof(browseParameters)))
        {
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <param name="info">
        /// The SerializationInfo to populate with data.
        /// </param>
        /// <param name="context">
        /// Contains contextual information about the source or destination.
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        protected DABrowseArguments([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // The key must match the one written by GetObjectData; a missing or null entry fails
            // here instead of leaving the field null.
            _browseParameters = info.GetObjectNotNull<DABrowseParameters>("BrowseParameters");
        }

        /// <summary>
        /// Constructor for internal use.
        /// </summary>
        [ThrowsNothing]
        internal DABrowseArguments([NotNull] DAModelNodeDescriptor modelNodeDescriptor, [NotNull] DABrowseParameters browseParameters)
            : this(Check.PassThroughNonNull(modelNodeDescriptor, nameof(modelNodeDescriptor)).ServerDescriptor,
                Check.PassThroughNonNull(modelNodeDescriptor, nameof(modelNodeDescriptor)).NodeDescriptor,
                Check.PassThroughNonNull(browseParameters, nameof(browseParameters)))
        {
        }

        #endregion

        #region Utilities

        /// <summary>
        /// Default value for the <see cref="BrowseParameters"/> property.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] // Not needed for debugging.
        public static DABrowseParameters DefaultBrowseParameters
        {
            // A new instance is returned on every read, so callers may change the result without
            // affecting other default users; comparisons against it therefore rely on value
            // equality.
            [ThrowsNothing]
            get { return new DABrowseParameters(); }
        }

        #endregion

        #endregion


        #region Operators

        /// <summary>
        /// The "equal" operator.
        /// </summary>
        [ThrowsNothing]
        public static bool operator ==([CanBeNull] DABrowseArguments left, [CanBeNull] DABrowseArguments right)
        {
            // This goes through object.Equals(object, object), which handles null on either side
            // before calling the virtual Equals, so comparing two nulls gives true and one null
            // gives false.
            return Equals(left, right);
        }

        /// <summary>
        /// The "not equal" operator.
        /// </summary>
        [ThrowsNothing]
        public static bool operator !=([CanBeNull] DABrowseArguments left, [CanBeNull] DABrowseArguments right)
        {
            return !Equals(left, right);
        }

        #endregion


        #region Public Instance Properties

        /// <summary>
        /// <para>
        /// Returns or sets the "browseParameters" parameter of this object.
        /// </para>
        /// <para>
        /// Specifies which nodes will be returned.
        /// </para>
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [Description("Specifies which nodes will be returned.")]
        [DisplayName("Browse Parameters")]
        public DABrowseParameters BrowseParameters
        {
            [ThrowsNothing]
            get { return _browseParameters; }
            [Throws(typeof(ArgumentNullException))]
            set
            {
                // The field is never null once construction finishes, which lets Equals,
                // GetHashCode and serialization use it without checks.
                Always.RequiresNotNull(value, nameof(value));

                _browseParameters = value;
            }
        }

        #endregion


        #region Public Instance Methods

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <param name="obj">The <see cref="T:System.Object"/> to compare with the current <see cref="T:System.Object"/>. </param>
        [ThrowsNothing]
        public override bool Equals([CanBeNull] object obj)
        {
            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // An exact type match is required, so an instance of a derived class never equals a
            // base instance even when all fields match; this keeps equality symmetric.
            if (obj.GetType() != GetType())
                return false;
            return Equals((DABrowseArguments) obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type. <see cref="M:System.Object.GetHashCode"/> is suitable for use in hashing algorithms and data structures like a hash table.
        /// </summary>
        [ThrowsNothing]
        public override int GetHashCode()
        {
            unchecked
            {
                // Multiplying by 397 before the XOR keeps equal base and parameter hashes from
                // cancelling to zero; unchecked lets the product wrap instead of throwing on
                // overflow.
                return (base.GetHashCode()*397) ^ BrowseParameters.GetHashCode();
            }
        }

        /// <summary>
        /// <para>Creates a deep copy of the <see cref="DABrowseArguments"/> object.</para>
        /// </summary>
        /// <returns>A deep copy of the <see cref="DABrowseArguments"/> object.
        /// </returns>
        [ThrowsNothing]
        public override object Clone()
        {
            return DeepClone();
        }

        #region ISerializable Implementation

        /// <summary>
        /// Implementation of the <see cref="ISerializable.GetObjectData"/> interface method.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);

            // The key name is shared with the deserialization constructor, and both must change
            // together.
            info.AddValue("BrowseParameters", BrowseParameters);
        }

        #endregion

        #endregion


        #region Explicit Interface Implementation

        #region _DABrowseArguments Members

        // Hidden from the debugger because it only repeats ToString for COM clients.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] // For an early-bound Automation client, this would show nonsense.
        string _DABrowseArguments.DisplayString
        {
            [ThrowsNothing]
            get { return ToString(); }
        }

        [ThrowsNothing]
        void _DABrowseArguments.SetState(object state)
        {
            // This is exposed only through the COM interface so that Automation clients, which
            // cannot use the base member directly, can still set the state.
            base.SetState(state);
        }

        #endregion

        #endregion


        #region Protected Instance Methods

        #region Equality

        /// <summary>
        /// Checks whether this object equals another.
        /// </summary>
        /// <param name="other">
        /// The other object to compare with.
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        protected bool Equals([NotNull] DABrowseArguments other)
        {
            Always.RequiresNotNull(other, nameof(other));

            // Both the descriptors compared by the base and the browse parameters must match; this
            // must stay consistent with GetHashCode.
            return base.Equals(other)
                   && BrowseParameters.Equals(other.BrowseParameters);
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Constructs an object from its XML representation.
        /// </summary>
        /// <param name="reader">
        /// The <see cref="XmlReader"/> instance from which to construct the object.
        /// </param>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(XmlException))]
        protected override void ReadXmlElement(XmlReader reader)
        {
            Always.RequiresNotNull(reader, nameof(reader));

            // The base elements are read first because the XML writer emits them in the same
            // order, before BrowseParameters.
            base.ReadXmlElement(reader);

            // A missing element produces the default parameters, which matches the writer leaving
            // the element out when the value equals the default.
            BrowseParameters = reader.DeserializeWithDefault<DABrowseParameters>("BrowseParameters", XmlNs, DefaultBrowseParameters);
        }

        /// <summary>
        /// Writes an XML representation of this object.
        /// </summary>
        /// <param name="writer">
        /// The <see cref="XmlWriter"/> instance to which the object's XML representation will be written.
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));

            base.WriteXmlElement(writer);

            // The element is left out when the value equals the default, which keeps the XML
            // short; the reader fills that default back in.
            writer.SerializeWithDefault("BrowseParameters", XmlNs, BrowseParameters, DefaultBrowseParameters);
        }

        #endregion

        #endregion


        #region XML-Related

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] // Not needed for debugging.
        [NotNull]
        private string XmlNs
        {
            [ThrowsNothing]
            get { return ObjectUtilities.DataContractStaticNamespace(this); }
        }

        #endregion


        #region Private Instance Methods

        #region Utilities

        /// <summary>
        /// Returns a deep clone of this object.
        /// </summary>
        /// <returns>
        /// A deep clone of this object.
        /// </returns>
        [NotNull]
        [ThrowsNothing]
        private DABrowseArguments DeepClone()
        {
            return new DABrowseArguments(this);
        }

        #endregion


        #region Invariant

        [UsedImplicitly]
        [ThrowsNothing]
        private void ObjectInvariant()
        {
        }

        #endregion

        #region Reset/Should Serialize Methods for BrowseParameters

        /// <summary>
        /// Resets the <see cref="BrowseParameters"/> property.
        /// </summary>
        [ThrowsNothing]
        private void ResetBrowseParameters()
        {
            // The property setter is used so that the null check still applies.
            BrowseParameters = DefaultBrowseParameters;
        }

        /// <summary>
        /// Checks whether the <see cref="BrowseParameters"/> property should be serialized.
        /// </summary>
        [ThrowsNothing]
        private bool ShouldSerializeBrowseParameters()
        {
            // This is a value comparison against a fresh default, so it is true only when the
            // parameters differ in content.
            return BrowseParameters != DefaultBrowseParameters;
        }

        #endregion

        #endregion


        #region Private instance fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] // Accessed through a property.
        [NotNull]
        private DABrowseParameters _browseParameters;

        #endregion
    }
}
