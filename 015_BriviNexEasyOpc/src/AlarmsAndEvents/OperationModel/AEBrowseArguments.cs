using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.EasyOpc.AlarmsAndEvents.OperationModel
{
    // Browse request settings: server, starting node and node filters. They are compared by value
    // and copied deeply. Binary, data-contract and XML forms must all carry the same members.
    [Serializable]
    [ComVisible(true)]
    [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords")]
    [System.Runtime.InteropServices.ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._AEBrowseArguments))]
    [CLSCompliant(true)]
    [Description("Holds arguments needed to browse OPC A&E server nodes.")]
    [Designable]
    [DisplayName("OPC-A&E Browse Arguments")]
    [Guid("31DEA70F-1E23-4CBC-8229-53304F8F703B")]
    [InheritTesters(false)]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib")]
    [Instances("BriviNex.EasyOpcFactory.AE.OperationModel.AEBrowseArgumentsInstances, BriviNex.EasyOpcFactory")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
#pragma warning disable 1591 // Missing XML comment for publicly visible type or member
    public class AEBrowseArguments : AENodeArguments, ComTypes._AEBrowseArguments
#pragma warning restore 1591
    {
        // Never null after any constructor or the setter.
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private AEBrowseParameters _browseParameters;

        /// <summary>
        /// Default value.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static AEBrowseParameters DefaultBrowseParameters => new AEBrowseParameters();

        // --- Constructors ---

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <remarks>
        /// This constructor has been created because it is required by the Visual Studio Designer.
        /// However we don't want to encourage using it in any other way than creating instances with Visual Designer.
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "0")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "2")]
        public AEBrowseArguments()
            : this(null, ServerDescriptor.Null, AENodeDescriptor.Null, AEBrowseParameters.Default)
        {
        }

        /// <summary>
        /// Full value constructor.
        /// </summary>
        /// <param name="state">Arbitrary object with user-specific data.</param>
        /// <param name="serverDescriptor">Server descriptor proper for browsing a server.</param>
        /// <param name="nodeDescriptor">Node descriptor proper for browsing a tree under the specified node.</param>
        /// <param name="browseParameters">Browse parameters.</param>
        public AEBrowseArguments([CanBeNull] object state, [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] AENodeDescriptor nodeDescriptor, [NotNull] AEBrowseParameters browseParameters)
            : base(state,
                Always.PassThroughNonNull(serverDescriptor, nameof(serverDescriptor)),
                Always.PassThroughNonNull(nodeDescriptor, nameof(nodeDescriptor)))
        {
            // Checked before assignment so the field is never null, as ObjectInvariant requires.
            Always.RequiresNotNull(browseParameters, nameof(browseParameters));
            _browseParameters = browseParameters;
        }

        /// <summary>
        /// Value copy constructor.
        /// </summary>
        /// <param name="browseArguments">Object to copy values from.</param>
        public AEBrowseArguments([NotNull] AEBrowseArguments browseArguments)
            : base(Always.PassThroughNonNull(browseArguments, nameof(browseArguments)))
        {
            // Copies the parameters through their own copy constructor, so a clone and its source
            // never share one parameters object and editing one leaves the other unchanged.
            _browseParameters = new AEBrowseParameters(browseArguments.BrowseParameters);
        }

        /// <summary>
        /// Vanilla constructor.
        /// </summary>
        /// <param name="serverDescriptor">Server descriptor proper for browsing a server.</param>
        /// <param name="nodeDescriptor">Node descriptor proper for browsing a tree under the specified node.</param>
        /// <param name="browseParameters">Browse parameters.</param>
        public AEBrowseArguments([NotNull] ServerDescriptor serverDescriptor, [NotNull] AENodeDescriptor nodeDescriptor,
            [NotNull] AEBrowseParameters browseParameters)
            : this(null,
                Always.PassThroughNonNull(serverDescriptor, nameof(serverDescriptor)),
                Always.PassThroughNonNull(nodeDescriptor, nameof(nodeDescriptor)),
                Always.PassThroughNonNull(browseParameters, nameof(browseParameters)))
        {
        }

        /// <summary>
        /// SerializationInfo constructor (describing the minimal constructor set requirement for [Serializable] classes).
        /// </summary>
        /// <param name="info">The System.Runtime.Serialization.SerializationInfo to populate with data.</param>
        /// <param name="context">The destination (see System.Runtime.Serialization.StreamingContext) for this serialization.</param>
        protected AEBrowseArguments([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            Always.RequiresNotNull(info, nameof(info));
            // Throws rather than returning null when the entry is missing, which keeps the field
            // non-null after deserialization.
            _browseParameters = info.GetObjectNotNull<AEBrowseParameters>("BrowseParameters");
        }

        // --- Comparison and equality magic methods ---

        /// <summary>
        /// Determines whether the specified <see cref="System.Object">object</see>s are equal.
        /// </summary>
        /// <param name="left">The first object to compare.</param>
        /// <param name="right">The second object to compare.</param>
        /// <returns>Value indicating whether the objects are equal.</returns>
        public static bool operator ==([CanBeNull] AEBrowseArguments left, [CanBeNull] AEBrowseArguments right)
        {
            // The static object.Equals returns true for two nulls and false for one null, and
            // otherwise calls the Equals override, so neither operand needs a null check here.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object">object</see>s are different.
        /// </summary>
        /// <param name="left">The first object to compare.</param>
        /// <param name="right">The second object to compare.</param>
        /// <returns>Value indicating whether the objects are different.</returns>
        public static bool operator !=([CanBeNull] AEBrowseArguments left, [CanBeNull] AEBrowseArguments right)
        {
            return !Equals(left, right);
        }

        // --- Interface ---

        /// <summary>
        /// Specifies which nodes will be returned.
        /// </summary>
        [Description("Specifies which nodes will be returned.")]
        [DisplayName("Browse Parameters")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public AEBrowseParameters BrowseParameters
        {
            get { return _browseParameters; }
            set {
                // Null is refused here so the non-null rule holds after construction as well;
                // designers are told by InvalidValue to expect ArgumentNullException.
                Always.RequiresNotNull(value, nameof(value));
                _browseParameters = value;
            }
        }

        /// <summary>
        /// Determines whether this instance and the specified <see cref="System.Object">object</see> have the same value.
        /// </summary>
        /// <param name="obj">The object to compare to this instance.</param>
        /// <returns>Value indicating whether the object is equal to this instance.</returns>
        public override bool Equals([CanBeNull] object obj)
        {
            if (obj == null)
            {
                // This instance is certainly not equal to null.
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                // Same reference always means equality.
                return true;
            }
            // If objects are of different types, they are different.
            if (obj.GetType() != GetType())
            {
                // Exact type match rather than "is", so a derived class with extra state is never
                // equal to a plain instance, and a.Equals(b) stays symmetric.
                return false;
            }
            // Compare values for this instance and the other object.
            return Equals((AEBrowseArguments)obj);
        }

        /// <summary>
        /// Hash function.
        /// </summary>
        /// <remarks>
        /// Records the "X OR X * P1 OR X * P2 OR ..." value (X is the result obtained by base class,
        /// P1, P2, ... are primes), which can be useful for keyed collections.
        /// </remarks>
        /// <returns>A hash code with approximately random distribution.</returns>
        public override int GetHashCode()
        {
            // Multiplication binds tighter than XOR, so this is (base * 397) ^ params; for a base
            // hash of 1 and a parameters hash of 5 the result is 397 ^ 5 = 392. Overflow wraps in
            // the default unchecked context. Both parts are the same ones Equals compares, so
            // equal objects get equal hashes.
            return base.GetHashCode()*397 ^ BrowseParameters.GetHashCode();
        }

        /// <summary>
        /// Creates a deep copy of this instance.
        /// </summary>
        /// <returns>The cloned object.</returns>
        public override object Clone()
        {
            return DeepClone();
        }

        /// <summary>
        /// Records serialization information required for [Serializable] classes.
        /// </summary>
        /// <param name="info">A <see cref="SerializationInfo"/> instance to which serialization information is added.</param>
        /// <param name="context">Serialization context.</param>
        [SuppressMessage("Microsoft.Security", "CA2123:OverrideLinkDemandsShouldBeIdenticalToBase")]
        [SuppressMessage("Microsoft.Security", "CA2114:MethodSecurityShouldBeASupersetOfType")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);
            // The key "BrowseParameters" must stay identical to the one read in the
            // SerializationInfo constructor, or saved data can no longer be loaded.
            info.AddValue("BrowseParameters", BrowseParameters);
        }

        /// <summary>
        /// Converts to the string representation.
        /// </summary>
        /// <returns>String representation.</returns>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._AEBrowseArguments.DisplayString => ToString();

        /// <summary>
        /// Sets the arbirary <see cref="State">state</see> information.
        /// </summary>
        /// <param name="state">Object with user-specific state information.</param>
        void ComTypes._AEBrowseArguments.SetState(object state)
        {
            // Exposes the inherited state setter to COM clients, which cannot reach it through the
            // class interface.
            base.SetState(state);
        }

        /// <summary>
        /// Determines whether this instance and another <see cref="AEBrowseArguments"/> object have the same value.
        /// </summary>
        /// <param name="other">The <see cref="AEBrowseArguments"/> object to compare to this instance.</param>
        /// <returns>Value indicating whether the <see cref="AEBrowseArguments"/> object is equal to this instance.</returns>
        protected bool Equals([NotNull] AEBrowseArguments other)
        {
            Always.RequiresNotNull(other, nameof(other));

            // Base state (state object, server and node descriptors) is compared first, and the
            // parameters are compared only if it matches.
            return base.Equals(other) && BrowseParameters.Equals(other.BrowseParameters);
        }

        /// <summary>
        /// Deserializes the properties of this object from the XML element that is the current node of the given reader.
        /// </summary>
        /// <param name="reader">Reader.</param>
        protected override void ReadXmlElement(XmlReader reader)
        {
            Always.RequiresNotNull(reader, nameof(reader));

            base.ReadXmlElement(reader);
            // When the element is absent the default is used; assignment goes through the property
            // setter, so a null result is rejected there rather than stored.
            BrowseParameters = reader.DeserializeWithDefault(nameof(BrowseParameters), XmlNs, DefaultBrowseParameters);
        }

        /// <summary>
        /// Serializes the properties of this object into the XML element that is the current node of the given writer.
        /// </summary>
        /// <param name="writer">Writer.</param>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));

            base.WriteXmlElement(writer);
            // Writes through the same name, namespace and default as ReadXmlElement, so both sides
            // must be changed together.
            writer.SerializeWithDefault(nameof(BrowseParameters),
                XmlNs, BrowseParameters, DefaultBrowseParameters);
        }

        // --- Implementation ---
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string XmlNs => ObjectUtilities.DataContractStaticNamespace(this);

        [NotNull]
        private AEBrowseArguments DeepClone()
        {
            // Deep copying relies entirely on the copy constructor, so new fields must be copied
            // there too.
            return new AEBrowseArguments(this);
        }

        // Called by reflection rather than from this file, which is why it looks unused.
        [UsedImplicitly]
        [SuppressMessage("Microsoft.Usage", "CA1811:AvoidUncalledPrivateCode")]
        private void ObjectInvariant()
        {
            // Every constructor and the setter check BrowseParameters for null, so this should
            // never fail.
            Invariant.Require(BrowseParameters != null);
        }

        /// <summary>
        /// Resets the <see cref="BrowseParameters"/> property to its default value.
        /// </summary>
        private void ResetBrowseParameters()
        {
            // Used by designers to restore the default; it assigns a new default instance, never a
            // shared one.
            BrowseParameters = DefaultBrowseParameters;
        }

        /// <summary>
        /// Tells if the <see cref="BrowseParameters"/> property should be serialized.
        /// </summary>
        /// <returns>True if the property value should be serialized.</returns>
        private bool ShouldSerializeBrowseParameters()
        {
            // DefaultBrowseParameters builds a new instance on every read, so this test only skips
            // serialization when the inequality operator of AEBrowseParameters compares by value;
            // a reference comparison would always report a difference and always serialize.
            return BrowseParameters != DefaultBrowseParameters;
        }

        /// <summary>
        /// Provides the type of this object.
        /// </summary>
        /// <returns>Type object.</returns>
        Type ComTypes._AEBrowseArguments.GetType()
        {
            // Returns the runtime type of the instance, so COM callers see the same type that the
            // Equals comparison uses.
            return base.GetType();
        }
    }
}
