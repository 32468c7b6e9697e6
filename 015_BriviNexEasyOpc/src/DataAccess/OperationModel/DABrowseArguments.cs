using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml.Extensions;

using BriviNex.EasyOpc.DataAccess.OperationModel.ComTypes;

namespace BriviNex.EasyOpc.DataAccess.OperationModel
{
    /// <summary>
    /// Holds arguments needed to browse OPC DA server nodes.
    /// </summary>
    [Serializable]
    [SuppressMessage("Microsoft.Interoperability", "CA1409:ComVisibleTypesShouldBeCreatable")]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(_DABrowseArguments))]
    [Guid("05A9B1B0-B642-4093-8F94-0E4F86A7F786")]
    [DisplayName("OPC-DA Browse Arguments")]
    [Description("Holds arguments needed to browse OPC DA server nodes.")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Designable]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Instances("BriviNex.EasyOpcFactory.DA.OperationModel.DABrowseArgumentsInstances, BriviNex.EasyOpcFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [InheritTesters(false)]
    public class DABrowseArguments : DANodeArguments, _DABrowseArguments
    {
        #region Auxiliary declarations

        /// <summary>Default instance of <see cref="BrowseParameters"/> structure.</summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static DABrowseParameters DefaultBrowseParameters => new();

        #endregion

        #region Construction

        /// <summary>
        /// Default constructor.
        /// </summary>
        public DABrowseArguments()
            : this(null, ServerDescriptor.Null, DANodeDescriptor.Null, DABrowseParameters.Default)
        {
        }

        /// <summary>
        ///  Constructs an object from specified state, server descriptor,
        ///  node descriptor and browse parameters.</summary>
        /// <param name="state">Generic state of the object, typically used by client. Can be null reference.</param>
        /// <param name="serverDescriptor">Server descriptor argument.</param>
        /// <param name="nodeDescriptor">Node descriptor argument.</param>
        /// <param name="browseParameters">Browse parameters argument.</param>
        /// <exception cref="ArgumentNullException"><paramref name="serverDescriptor" /></exception>
        /// <exception cref="ArgumentNullException"><paramref name="nodeDescriptor" /></exception>
        /// <exception cref="ArgumentNullException"><paramref name="browseParameters" /></exception>
        public DABrowseArguments([CanBeNull] object state, [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DABrowseParameters browseParameters)
            : base(state, Always.PassThroughNonNull(serverDescriptor, nameof(serverDescriptor)), Always.PassThroughNonNull(nodeDescriptor, nameof(nodeDescriptor)))
        {
            // The server and node descriptors are checked on the way into the base constructor, so
            // only the browse parameters remain to be checked here; a null value throws before the
            // field is ever assigned, keeping the field non-null.
            Always.RequiresNotNull(browseParameters, nameof(browseParameters));

            // The caller's instance is stored as given, not copied, so later changes the caller
            // makes to it show through this object.
            this._browseParameters = browseParameters;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="browseArguments">Source object to copy properties from.</param>
        /// <exception cref="ArgumentNullException"><paramref name="browseArguments" /></exception>
        public DABrowseArguments([NotNull] DABrowseArguments browseArguments)
            : base(Always.PassThroughNonNull(browseArguments, nameof(browseArguments)))
        {
            // Unlike the main constructor, the copy constructor builds a new parameters object, so
            // a copy and its source never share browse parameters and editing one cannot change
            // the other.
            this._browseParameters = new DABrowseParameters(browseArguments.BrowseParameters);
        }

        /// <summary>
        /// Auxiliary constructor (for "unrestricted" serialization).
        /// </summary>
        /// <param name="serverDescriptor">Server descriptor argument.</param>
        /// <param name="nodeDescriptor">Node descriptor argument.</param>
        /// <param name="browseParameters">Browse parameters argument.</param>
        /// <exception cref="ArgumentNullException"><paramref name="serverDescriptor" /></exception>
        /// <exception cref="ArgumentNullException"><paramref name="nodeDescriptor" /></exception>
        /// <exception cref="ArgumentNullException"><paramref name="browseParameters" /></exception>
        public DABrowseArguments([NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DABrowseParameters browseParameters)
            : this(null, Always.PassThroughNonNull(serverDescriptor, nameof(serverDescriptor)), Always.PassThroughNonNull(nodeDescriptor, nameof(nodeDescriptor)),
                Always.PassThroughNonNull(browseParameters, nameof(browseParameters))) {}

        /// <summary>
        /// SerializationInfo-based protected constructor, required by <see cref="ISerializable"/>.
        /// </summary>
        /// <param name="info">Deserialization info.</param>
        /// <param name="context">Streaming context.</param>
        protected DABrowseArguments([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // The info argument was already checked when it was passed to the base constructor;
            // this check repeats it for this constructor's own contract.
            Always.RequiresNotNull(info, nameof(info));

            // The entry name must match the one GetObjectData writes, nameof(BrowseParameters);
            // renaming the property changes the key and breaks reading data serialized earlier.
            this._browseParameters = info.GetObjectNotNull<DABrowseParameters>(nameof(BrowseParameters));
        }

        #endregion

        #region Construction - internal

        /// <summary>
        /// Constructor from node descriptor and handle arguments (internal, extending factory API).
        /// </summary>
        /// <param name="modelNodeDescriptor">The model node descriptor.</param>
        /// <param name="browseParameters">The browse parameters.</param>
        /// <exception cref="ArgumentNullException"><paramref name="modelNodeDescriptor" /> is a <see langword="null"/> reference.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="browseParameters" /> is a <see langword="null"/> reference.</exception>
        internal DABrowseArguments([NotNull] InformationModel.DAModelNodeDescriptor modelNodeDescriptor,
            [NotNull] DABrowseParameters browseParameters)
            : this(Check.PassThroughNonNull(modelNodeDescriptor, nameof(modelNodeDescriptor)).ServerDescriptor,
                Check.PassThroughNonNull(modelNodeDescriptor, nameof(modelNodeDescriptor)).NodeDescriptor,
                Check.PassThroughNonNull(browseParameters, nameof(browseParameters)))
        {
        }

        #endregion

        #region Operators

        /// <summary>
        /// Determines whether two objects are equal.
        /// </summary>
        /// <param name="left">The first object.</param>
        /// <param name="right">The second object.</param>
        /// <returns>true if objects are equal, false otherwise.</returns>
        public static bool operator ==([CanBeNull] DABrowseArguments left, [CanBeNull] DABrowseArguments right)
        {
            // The static object.Equals handles two nulls (true) and a single null (false) before
            // calling the virtual Equals, so these operators never throw on null operands.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether two objects are not equal.
        /// </summary>
        /// <param name="left">The first object.</param>
        /// <param name="right">The second object.</param>
        /// <returns>true if objects are not equal, false otherwise.</returns>
        public static bool operator !=([CanBeNull] DABrowseArguments left, [CanBeNull] DABrowseArguments right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Specifies which nodes will be returned.
        /// </summary>
        [Description("Specifies which nodes will be returned.")]
        [DisplayName("Browse Parameters")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public DABrowseParameters BrowseParameters
        {
            get => _browseParameters;
            set
            {
                // Null is rejected so that Equals, GetHashCode and serialization can dereference
                // the value without checks; this matches the InvalidValue attribute that expects
                // ArgumentNullException.
                Always.RequiresNotNull(value, nameof(value));

                _browseParameters = value;
            }
        }

        #endregion

        #region Private fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private DABrowseParameters _browseParameters;

        #endregion

        #region Public Methods

        /// <summary>
        /// Determines equality between this object and specified object.
        /// </summary>
        /// <param name="obj">Another object to compare to this one.</param>
        /// <returns>true if objects are equal, false otherwise.</returns>
        public override bool Equals([CanBeNull] object obj)
        {
            // The exact runtime type must match, not just assignability, so a derived instance
            // never equals a base instance and the comparison stays symmetric.
            if (obj is null) { return false; }
            if (ReferenceEquals(this, obj)) { return true; }
            if (obj.GetType() != GetType()) { return false; }
            return Equals((DABrowseArguments)obj);
        }

        /// <summary>
        /// Returns hash code for this object.
        /// </summary>
        /// <returns>Hash code.</returns>
        public override int GetHashCode()
        {
            // Multiplying the base hash by 397 before the XOR keeps equal base and parameter
            // hashes from cancelling to zero, which a plain XOR would do.
            return (base.GetHashCode() * 397) ^ BrowseParameters.GetHashCode();
        }

        /// <summary>
        /// Returns a deep clone of this object. Does not copy the <see cref="ArgumentBase.State "/> property reference.
        /// </summary>
        /// <returns>Cloned object.</returns>
        public override object Clone()
        {
            // The clone goes through the copy constructor, so the browse parameters are copied,
            // not shared.
            return DeepClone();
        }

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Streaming context.</param>
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);
            // The key written here must stay identical to the one the deserialization constructor
            // reads.
            info.AddValue(nameof(BrowseParameters), BrowseParameters);
        }

        /// <summary>
        /// Implementation of <see cref="_DABrowseArguments.DisplayString"/> property for the <see cref="_DABrowseArguments"/>
        /// COM-visible interface.
        /// </summary>
        /// <include file='ComComments.xml' path='comments/comment[@id="Comment_DisplayString"]/*'/>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _DABrowseArguments.DisplayString => ToString();

        /// <summary>
        /// Implementation of the <see cref="_DABrowseArguments.SetState"/> method for the <see cref="_DABrowseArguments"/>
        /// COM-visible interface.
        /// </summary>
        /// <include file='ComComments.xml' path='comments/comment[@id="Comment_SetState_1"]/*'/>
        /// <include file='ComComments.xml' path='comments/comment[@id="Comment_SetState_2"]/*'/>
        void _DABrowseArguments.SetState(object state)
        {
            // Note: Cannot simply inherit this method since it is implemented *explicitly*
            // in the immediate base class...
            base.SetState(state);
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Determines equality with another object. Used by <see cref="Equals(object)"/>.
        /// </summary>
        /// <param name="other">The other object.</param>
        protected bool Equals([NotNull] DABrowseArguments other)
        {
            Always.RequiresNotNull(other, nameof(other));

            // The base comparison covers the state held by the base class; the browse parameters
            // are compared separately because the base class does not know about them.
            return
#pragma warning disable 253
                base.Equals(other) &&
#pragma warning restore 253
                BrowseParameters.Equals(other.BrowseParameters);
        }

        /// <summary>
        /// Implementation of the XML de-serialization.
        /// </summary>
        /// <param name="reader">XML reader that points to an element to be read.</param>
        /// <include file='XmlComments.xml' path='comments/comment[@id="Comment_XmlDeserialization"]/*'/>
        protected override void ReadXmlElement(XmlReader reader)
        {
            Always.RequiresNotNull(reader, nameof(reader));

            // The base class must read its own elements first, because the XML reader is
            // forward-only and the elements must be consumed in the order WriteXmlElement writes
            // them.
            base.ReadXmlElement(reader);
            // A missing element falls back to a fresh default instance, so the setter's null check
            // always receives a value.
            this.BrowseParameters = reader.DeserializeWithDefault(nameof(BrowseParameters), XmlNs, DefaultBrowseParameters);
        }

        /// <summary>
        /// Implementation of the XML serialization.
        /// </summary>
        /// <param name="writer">XML writer to write the data to.</param>
        /// <include file='XmlComments.xml' path='comments/comment[@id="Comment_XmlSerialization"]/*'/>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));

            // The base class writes its elements first; this order must match ReadXmlElement.
            base.WriteXmlElement(writer);
            writer.SerializeWithDefault(nameof(BrowseParameters), XmlNs, this.BrowseParameters, DefaultBrowseParameters);
        }
        #endregion

        #region Implementation

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs => this.DataContractStaticNamespace();

        /// <summary>
        /// Returns a deep clone of this object.
        /// </summary>
        /// <returns>Clone of this object.</returns>
        [NotNull]
        private DABrowseArguments DeepClone()
        {
            return new DABrowseArguments(this);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        private void ResetBrowseParameters()
        {
            // DefaultBrowseParameters returns a new instance on each access, so a reset never
            // shares an instance with another object.
            BrowseParameters = DefaultBrowseParameters;
        }

        private bool ShouldSerializeBrowseParameters()
        {
            // The result depends on DABrowseParameters equality, not reference identity, since
            // each access to the default creates a new object; this is a designer and serializer
            // hook found by its naming pattern.
            return BrowseParameters != DefaultBrowseParameters;
        }

        #endregion

        #region Explicit _DABrowseArguments Members

        Type
            _DABrowseArguments.GetType()
        {
            // This explicitly implements the COM interface's GetType by returning the real runtime
            // type.
            return base.GetType();
        }
        #endregion
    }
}
