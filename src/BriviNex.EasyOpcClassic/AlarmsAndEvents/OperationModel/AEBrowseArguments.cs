using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel.ComTypes;

namespace BriviNex.EasyOpc.AlarmsAndEvents.OperationModel
{
    /// <summary>
    /// Holds arguments needed to browse OPC A&amp;E server nodes.
    /// </summary>
    [Instances("BriviNex.EasyOpcFactory.AE.OperationModel.AEBrowseArgumentsInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [InheritTesters(false)]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Description("Holds arguments needed to browse OPC A&E server nodes.")]
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    [Designable]
    [DisplayName("OPC-A&E Browse Arguments")]
    [System.Runtime.InteropServices.Guid("31DEA70F-1E23-4CBC-8229-53304F8F703B")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_AEBrowseArguments))]
    [ComVisible(true)]
    [CLSCompliant(true)]
    [Serializable]
    public class AEBrowseArguments : AENodeArguments, _AEBrowseArguments
    {
        // Backing variables.
        /// <summary>
        /// Backing variable for the <see cref="BrowseParameters"/> property.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private AEBrowseParameters _browseParameters;

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <remarks>
        /// Needed for XML serialization. Shall not be used by user.
        /// </remarks>
        public AEBrowseArguments() : this(null, ServerDescriptor.Null, AENodeDescriptor.Null,
            AEBrowseParameters.Default)
        {
        }

        /// <summary>
        /// Constructor that specifies the state and the <see cref="ServerDescriptor">server descriptor</see>,
        /// the <see cref="AENodeDescriptor">node descriptor</see>, and the <see cref="AEBrowseParameters">browse parameters</see>.
        /// </summary>
        /// <param name="state">State.</param>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="nodeDescriptor">Node descriptor.</param>
        /// <param name="browseParameters">Browse parameters.</param>
        public AEBrowseArguments([CanBeNull] object state, [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] AENodeDescriptor nodeDescriptor, [NotNull] AEBrowseParameters browseParameters)
            : base(state, Always.PassThroughNonNull(serverDescriptor, nameof(serverDescriptor)),
                Always.PassThroughNonNull(nodeDescriptor, nameof(nodeDescriptor)))
        {
            // BrowseParameters is never null; this constructor, the setter and the serialization
            // paths all enforce that rule.
            Always.RequiresNotNull(browseParameters, nameof(browseParameters));

            _browseParameters = browseParameters;
        }

        /// <summary>
        /// A copy constructor.
        /// </summary>
        /// <param name="browseArguments">Original instance to copy.</param>
        /// <remarks>
        /// All the member properties are copied using cloning, such that the new instance is completely isolated from the original instance.
        /// </remarks>
        public AEBrowseArguments([NotNull] AEBrowseArguments browseArguments) : base(Always.PassThroughNonNull(
            browseArguments, nameof(browseArguments)))
        {
            // A new AEBrowseParameters is built from the source's parameters, so changing one
            // instance's parameters does not affect the copy. The base constructor copies the
            // inherited members.
            _browseParameters = new AEBrowseParameters(browseArguments.BrowseParameters);
        }

        /// <summary>
        /// Constructor that specifies the what server and what nodes to browse.
        /// </summary>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="nodeDescriptor">Node descriptor.</param>
        /// <param name="browseParameters">Browse parameters.</param>
        public AEBrowseArguments([NotNull] ServerDescriptor serverDescriptor,
            [NotNull] AENodeDescriptor nodeDescriptor, [NotNull] AEBrowseParameters browseParameters) : this(null,
            Always.PassThroughNonNull(serverDescriptor, nameof(serverDescriptor)),
            Always.PassThroughNonNull(nodeDescriptor, nameof(nodeDescriptor)),
            Always.PassThroughNonNull(browseParameters, nameof(browseParameters)))
        {
        }

        /// <summary>
        /// Serialization constructor.
        /// </summary>
        protected AEBrowseArguments([NotNull] SerializationInfo info, StreamingContext context) : base(
            Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // The base call already checked info; this check makes the rule explicit in this
            // constructor as well.
            Always.RequiresNotNull(info, nameof(info));

            // The key name must match the one written in GetObjectData. The stored parameters must
            // be non-null, which keeps the field's non-null rule after deserialization.
            _browseParameters = info.GetObjectNotNull<AEBrowseParameters>(nameof(BrowseParameters));
        }

        /// <summary>
        /// Default value of the <see cref="BrowseParameters"/> property.
        /// </summary>
        /// <value>
        /// The default value of the <see cref="BrowseParameters"/> property.
        /// </value>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static AEBrowseParameters DefaultBrowseParameters => new AEBrowseParameters();

        public static bool operator ==([CanBeNull] AEBrowseArguments left, [CanBeNull] AEBrowseArguments right)
        {
            // The static object.Equals returns true when both sides are null, false when only one
            // side is null, and otherwise calls the overridden Equals. This means the operators
            // never throw on null.
            return Equals(left, right);
        }

        public static bool operator !=([CanBeNull] AEBrowseArguments left, [CanBeNull] AEBrowseArguments right)
        {
            return !Equals(left, right);
        }

        #region Public Properties

        /// <summary>
        /// Specifies which nodes will be returned.
        /// </summary>
        /// <value>
        /// Specifies which nodes will be returned.
        /// </value>
        /// <remarks>
        /// The property value cannot be <b>null</b>, and an attempt to assign a <b>null</b> value to it will cause an
        /// <see cref="ArgumentNullException"/> to be thrown. If you do not know exactly what settings to use,
        /// you can use the <see cref="DefaultBrowseParameters"/> value.
        /// </remarks>
        [Description("Specifies which nodes will be returned.")]
        [DisplayName("Browse Parameters")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public AEBrowseParameters BrowseParameters
        {
            get => _browseParameters;
            set
            {
                // A null value is rejected with ArgumentNullException, which keeps the field
                // non-null for Equals and GetHashCode.
                Always.RequiresNotNull(value, nameof(value));

                _browseParameters = value;
            }
        }

        /// <summary>
        /// Determines whether the specified <see cref="Object">object</see> is equal to the current <see cref="Object">object</see>.
        /// </summary>
        /// <param name="obj">The <see cref="Object">object</see> to compare with the current <see cref="Object">object</see>.</param>
        /// <returns><b>true</b> if the specified <see cref="Object">object</see> is equal to the current <see cref="Object">object</see>; otherwise, <b>false</b>.</returns>
        public override bool Equals([CanBeNull] object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // An exact runtime type match is required, so an instance of a derived type never
            // equals an instance of this type. This keeps Equals symmetric across the hierarchy.
            if (obj.GetType() != GetType())
                return false;
            // The cast is safe here because the type check above passed and obj is non-null.
            return Equals((AEBrowseArguments)obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>An integer hash code that can be stored or used in comparisons.</returns>
        public override int GetHashCode()
        {
            // This combines the base hash with the parameters' hash using the same parts Equals
            // compares, so equal instances hash alike. The multiplier 397 spreads the base hash
            // before the XOR.
            return (base.GetHashCode() * 397) ^ BrowseParameters.GetHashCode();
        }

        /// <summary>
        /// Clone (deep copy) the object.
        /// </summary>
        public override object Clone()
        {
            // Cloning goes through the copy constructor, so a clone is as isolated from the
            // original as a copy made with that constructor.
            return DeepClone();
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);
            // This key is read back by the serialization constructor under the same name, so
            // renaming the property changes the stored format.
            info.AddValue(nameof(BrowseParameters), BrowseParameters);
        }

        #endregion

        // COM clients read this string; it always matches ToString.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _AEBrowseArguments.DisplayString => ToString();

        // This is the COM-facing entry point and it forwards unchanged to the inherited SetState.
        void _AEBrowseArguments.SetState(object state)
        {
            base.SetState(state);
        }

        #region Private and Protected Methods

        // This is reached from Equals(object) only after the null and type checks. Direct callers
        // must pass a non-null instance.
        protected bool Equals([NotNull] AEBrowseArguments other)
        {
            Always.RequiresNotNull(other, nameof(other));

            // The base-class state is compared first, and BrowseParameters is compared only when
            // the base parts are equal.
            return base.Equals(other) && BrowseParameters.Equals(other.BrowseParameters);
        }

        /// <summary>
        /// Reads the class data from an XML reader.
        /// </summary>
        /// <param name="reader">XML reader.</param>
        protected override void ReadXmlElement(XmlReader reader)
        {
            Always.RequiresNotNull(reader, nameof(reader));

            // Base-class data first
            base.ReadXmlElement(reader);
            // This must stay after the base-class read and in step with WriteXmlElement, because
            // the elements are read in the order they were written. When the element is absent,
            // the same DefaultBrowseParameters used on the write side is supplied, so a value
            // omitted on write comes back as the default.
            BrowseParameters = reader.DeserializeWithDefault<AEBrowseParameters>(nameof(BrowseParameters), XmlNs,
                DefaultBrowseParameters);
        }

        /// <summary>
        /// Writes the class data to an XML writer.
        /// </summary>
        /// <param name="writer">XML writer.</param>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));

            // Base-class data first
            base.WriteXmlElement(writer);
            // This passes the same default that ReadXmlElement falls back to. Changing one side
            // without the other would change what an omitted element reads back as.
            writer.SerializeWithDefault(nameof(BrowseParameters), XmlNs, BrowseParameters, DefaultBrowseParameters);
        }

        /// <summary>
        /// XML namespace.
        /// </summary>
        /// <value>
        /// XML namespace.
        /// </value>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string XmlNs => ObjectUtilities.DataContractStaticNamespace(this);

        [NotNull]
        private AEBrowseArguments DeepClone()
        {
            return new AEBrowseArguments(this);
        }

        // This is intentionally empty; UsedImplicitly marks it as found by reflection, so it is
        // not flagged as unused.
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion

        #region Auxiliary

        #region Methods used for serialization of optional/default elements and attributes

        private void ResetBrowseParameters()
        {
            // This assigns a freshly created default, so a reset instance never shares its
            // parameters object with another instance.
            BrowseParameters = DefaultBrowseParameters;
        }

        private bool ShouldSerializeBrowseParameters()
        {
            // DefaultBrowseParameters builds a new instance on every call, so this compares
            // against a fresh object. BrowseParameters is skipped in output only when that
            // comparison treats the two as equal.
            return BrowseParameters != DefaultBrowseParameters;
        }

        #endregion

        #pragma warning disable 108
        #pragma warning disable 114
        // This exposes the runtime type through the COM interface. Warnings 108 and 114 are
        // suppressed because this member hides the inherited GetType.
        Type _AEBrowseArguments.GetType() => base.GetType();
        #pragma warning restore 108
        #pragma warning restore 114

        #endregion
    }
}
