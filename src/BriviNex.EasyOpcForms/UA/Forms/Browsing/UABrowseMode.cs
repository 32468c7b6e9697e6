using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;

using JetBrains.Annotations;

using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Browsing;
using BriviNex.EasyOpc.UA.Forms.Browsing.ComTypes;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Browsing.Generalized;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.EasyOpc.UA.Forms.Browsing
{
    #region Class UABrowseMode

    /// <summary>
    /// Specifies how the OPC-UA user dialog should behave.
    /// </summary>
    [System.CLSCompliant(true)]
    [Serializable]
    [InstancesAttribute("BriviNex.EasyOpcFactory.UA.Forms.Browsing.UABrowseModeInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [InstancesAttribute(typeof(UABrowseMode))]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ComVisible(true)]
    [GuidAttribute("25209B73-641B-4045-B486-E6E72C7DBE8B")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_UABrowseMode))]
    [Description("Determines the OPC-UA user browsing mode.")]
    [DisplayName("OPC-UA Browse Mode")]
    [GeneratedTestCategoryAttribute("OpcUA")]
    [Designable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class UABrowseMode : BrowseMode, _UABrowseMode
    {
        #region Public Static Properties

        /// <summary>
        /// Returns a new instance with default properties.
        /// </summary>

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UABrowseMode Default
        {
            // A new instance is created on every read, so a caller may modify it without affecting
            // other callers.
            get { return new UABrowseMode(); }
        }

        /// <summary>
        /// Returns a new instance of <see cref="UANodeBrowseFilter"/> with default properties.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UANodeBrowseFilter DefaultNodeBrowseFilter
        {
            // A new filter is created on every read, so the constructor, the reset method and the
            // XML fallback each get their own instance.
            get { return new UANodeBrowseFilter(); }
        }

        #endregion

        #region Public Static Constants

        /// <summary>
        /// Default value for the <see cref="AnchorElementType"/> property (<see cref="UAElementType.None"/>).
        /// </summary>
        public const UAElementType DefaultAnchorElementType = UAElementType.None;

        /// <summary>
        /// Default value for the <see cref="SelectableNodeClasses"/> property (<see cref="UANodeClass.Variable"/>).
        /// </summary>
        public const UANodeClass DefaultSelectableNodeClasses = UANodeClass.Variable;

        /// <summary>
        /// Default value for the <see cref="SelectElementType"/> property (<see cref="UAElementType.Node"/>).
        /// </summary>
        public const UAElementType DefaultSelectElementType = UAElementType.Node;

        #endregion

        #region Operator Overloads

        /// <summary>
        /// Determines whether the specified <see cref="UABrowseMode"/> instances are considered equal.
        /// </summary>
        /// <param name="left">The first instance to compare.</param>
        /// <param name="right">The second instance to compare. </param>
        /// <returns>True if the left object is considered equal to the right; otherwise false.</returns>
        /// <remarks>
        /// Instances where both <paramref name="left"/> and <paramref name="right"/> are <c>null</c>
        /// are considered equal. Uses the <see cref="Equals(UABrowseMode)"/> method.
        /// </remarks>
        public static bool operator ==([CanBeNull] UABrowseMode left, [CanBeNull] UABrowseMode right)
        {
            // object.Equals returns true for the same reference or two nulls and false when only
            // one side is null. Otherwise it calls the Equals(object) override.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether the specified <see cref="UABrowseMode"/> instances are not considered equal.
        /// </summary>
        /// <param name="left">The first instance to compare.</param>
        /// <param name="right">The second instance to compare. </param>
        /// <returns>True if the left object is not considered equal to the right; otherwise false.</returns>
        /// <remarks>
        /// Instances where both <paramref name="left"/> and <paramref name="right"/> are <c>null</c>
        /// are considered equal. Uses the <see cref="Equals(UABrowseMode)"/> method.
        /// </remarks>
        public static bool operator !=([CanBeNull] UABrowseMode left, [CanBeNull] UABrowseMode right)
        {
            // Null handling matches operator ==, so two nulls are not unequal.
            return !Equals(left, right);
        }

        #endregion

        #region Construction

        /// <summary>
        /// Initializes an instance with default property values.
        /// </summary>
        public UABrowseMode()
        {
            // Initialize non-zero value type properties.
            AnchorElementType = DefaultAnchorElementType;
            // Initialize non-null value type properties.
            SelectableNodeClasses = DefaultSelectableNodeClasses;
            // These assignments set the documented defaults that DefaultValue attributes
            // advertise. If a constant changes, the XML fallbacks must change with it.
            SelectElementType = DefaultSelectElementType;

            // Initialize non-null reference properties.
            _nodeBrowseFilter = DefaultNodeBrowseFilter;
        }

        /// <summary>
        /// Initializes a new instance with the specified source instance.
        /// </summary>
        /// <param name="browseMode">An instance to take the values of properties from. Must not be <c>null</c>.</param>
        /// <exception cref="ArgumentNullException"><paramref name="browseMode"/> is <c>null</c>.</exception>
        public UABrowseMode([NotNull] UABrowseMode browseMode)
            : base(Always.PassThroughNonNull(browseMode, nameof(browseMode)))
        {
            // Copy value type properties.
            AnchorElementType = browseMode.AnchorElementType;
            // Copy reference type properties.
            _nodeBrowseFilter = (UANodeBrowseFilter) browseMode.NodeBrowseFilter.Clone();
            SelectableNodeClasses = browseMode.SelectableNodeClasses;
            SelectElementType = browseMode.SelectElementType;
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Streaming context.</param>
        private UABrowseMode([NotNull] SerializationInfo info, StreamingContext context) :
            base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            // The keys must match the names used in GetObjectData. Values are looked up by name,
            // so read order does not need to follow write order.
            AnchorElementType = info.GetObject<UAElementType>("AnchorElementType");
            _nodeBrowseFilter = info.GetObjectNotNull<UANodeBrowseFilter>("NodeBrowseFilter");
            SelectableNodeClasses = info.GetObject<UANodeClass>("SelectableNodeClasses");
            SelectElementType = info.GetObject<UAElementType>("SelectElementType");
        }

        #endregion

        #region Public Instance Properties

        /// <summary>
        /// Type of the anchor element. Determines the part of the selection that is given on input and cannot be changed by the user.
        /// </summary>
        /// <value>
        /// The property value.
        /// </value>
        [DefaultValue(DefaultAnchorElementType)]
        [Description("Type of the anchor element. Determines the part of the selection that is given on input and cannot be changed by the user.")]
        [DisplayName("Anchor Element Type")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues(typeof(UAElementType))]
        public UAElementType AnchorElementType { get; set; }

        /// <summary>
        /// Filter for OPC-UA node browsing.
        /// </summary>
        /// <value>
        /// Value of the property.
        /// </value>
        /// <exception cref="ArgumentNullException">
        /// Attempted assignment of a <c>null</c> value.
        /// </exception>
        [Description("Filter for OPC-UA node browsing.")]
        [DisplayName("Node Browse Filter")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues(typeof(UANodeBrowseFilter))]
        public UANodeBrowseFilter NodeBrowseFilter
        {
            get { return _nodeBrowseFilter; }
            set
            {
                // This keeps _nodeBrowseFilter non-null, which Equals relies on when it calls
                // NodeBrowseFilter.Equals without a null check. The constructors assign the field
                // directly and do not pass through this check.
                Always.RequiresNotNull(value, nameof(value));
                _nodeBrowseFilter = value;
            }
        }

        /// <summary>
        /// The classes of nodes that the user is allowed to select in the dialog.
        /// </summary>
        /// <value>
        /// Value of the property.
        /// </value>
        [DefaultValue(DefaultSelectableNodeClasses)]
        [Description("The classes of nodes that the user is allowed to select in the dialog.")]
        [DisplayName("Selectable Node Classes")]
        [Editor(@"BriviNex.BaseLib.Forms.Design.FlagsEnumEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues(typeof(UANodeClass))]
        public UANodeClass SelectableNodeClasses { get; set; }

        /// <summary>
        /// The type of the element that the user needs to select in order to finalize the dialog.
        /// </summary>
        /// <value>
        /// Value of the property.
        /// </value>
        [DefaultValue(DefaultSelectElementType)]
        [Description("The type of the element that the user needs to select in order to finalize the dialog.")]
        [DisplayName("Select Element Type")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues(typeof(UAElementType))]
        public UAElementType SelectElementType { get; set; }

        #endregion

        #region Predicates

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>
        /// True if the specified object is equal to the current object; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // The exact runtime type is compared, so a plain BrowseMode with the same base values
            // is never equal. This check also guarantees the cast below cannot throw.
            if (obj.GetType() != GetType())
                return false;
            return Equals((UABrowseMode) obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Int32"/> hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        [SuppressMessage("Microsoft.Usage", "CA2303:Do not hardcode locale-specific strings as generic method parameters", Justification = "Type name and empty string independent of locale.")]
        [SuppressMessage("Microsoft.Usage", "CA2301:Do not call overridable methods in constructors", Justification = "Initializer used intentionally.")]
        public override int GetHashCode()
        {
            // unchecked lets the multiply wrap instead of throwing OverflowException. For example,
            // a base hash of 10,000,000 times 397 is 3,970,000,000, which wraps to -324,967,296.
            // Only the base hash and the two element types are mixed in, so equal instances always
            // hash equally, because Equals compares these fields and more.
            unchecked
            {
                var result = base.GetHashCode();
                // With a base hash of 1 and both casts giving 0, the result is (1*397)*397 =
                // 157609.
                result = (result*397) ^ (int) AnchorElementType;
                result = (result*397) ^ (int) SelectElementType;
                return result;
            }
        }

        /// <summary>
        /// Decides whether a node element of the specified kind can be selected in the dialog.
        /// </summary>
        /// <param name="elementType">Element type.</param>
        /// <returns><c>True</c> if the element type can be selected in the dialog, <c>false</c> otherwise.</returns>
        public bool IsSelectable(UAElementType elementType)
        {
            // Only SelectElementType is consulted. SelectableNodeClasses and AnchorElementType
            // play no part in this decision.
            if (elementType != SelectElementType)
                return false;
            return true;
        }

        #endregion

        #region Overridden Instance Methods

        /// <summary>
        /// Returns a <see cref="String"/> that represents the current <see cref="Object"/>.
        /// </summary>
        /// <returns>A <see cref="String"/> that represents the current <see cref="Object"/>.</returns>
        public override string ToString()
        {
            // With AnchorElementType None, SelectElementType Node and MultiSelect set, this yields
            // "None -> Node*". Without MultiSelect it yields "None -> Node".
            return string.Format(System.Globalization.CultureInfo.CurrentCulture,
                "{0} -> {1}{2}",
                AnchorElementType, SelectElementType,
                MultiSelect ? "*" : "");
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Creates and returns a copy of this object.
        /// </summary>
        /// <returns>Copy of this object.</returns>
        /// <remarks>
        /// Uses <see cref="DeepClone()"/>.
        /// </remarks>
        [NotNull]
        public override object Clone()
        {
            // Cloning goes through the copy constructor, so any new field must be copied there to
            // appear in clones.
            return DeepClone();
        }

        #endregion

        #region ISerializable Members

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The destination for this serialization.</param>
        [SecurityCritical]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // This rejects a null info before the base class or AddValue touches it.
            Always.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);

            // Base data is added first. The key strings here are the contract with the
            // deserialization constructor, so renaming one breaks reading of stored data.
            info.AddValue("AnchorElementType", AnchorElementType);
            info.AddValue("NodeBrowseFilter", NodeBrowseFilter);
            info.AddValue("SelectElementType", SelectElementType);
            info.AddValue("SelectableNodeClasses", SelectableNodeClasses);
        }

        #endregion

        #region _UABrowseMode Members

        // COM clients get the same text as ToString through the default interface.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UABrowseMode.DisplayString => ToString();

        #endregion

        #region XML Serialization Support

        /// <summary>
        /// (To support XML serialization.) Descendant classes must provide this method, which reads one object from XML representation.
        /// </summary>
        /// <param name="reader">The XmlReader instance.</param>
        protected override void ReadXmlElement(XmlReader reader)
        {
            base.ReadXmlElement(reader);

            // Elements are read in the same order WriteXmlElement writes them, after the base
            // elements. The fallback values repeat the Default* constants literally, so they must
            // change together with those constants and with the writer.
            AnchorElementType = reader.ReadElementContentAsEnumWithDefault<UAElementType>("AnchorElementType", XmlNs, UAElementType.None);
            NodeBrowseFilter = reader.DeserializeWithDefault("NodeBrowseFilter", XmlNs, DefaultNodeBrowseFilter);
            SelectElementType = reader.ReadElementContentAsEnumWithDefault<UAElementType>("SelectElementType", XmlNs, UAElementType.Node);
            SelectableNodeClasses = reader.ReadElementContentAsEnumWithDefault<UANodeClass>("SelectableNodeClasses", XmlNs, UANodeClass.Variable);
        }

        /// <summary>
        /// (To support XML serialization.) Descendant classes must provide this method, which writes one object into XML representation.
        /// </summary>
        /// <param name="writer">The XmlWriter instance.</param>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);

            // Keep this order and these fallback values in step with ReadXmlElement, since the
            // reader consumes elements one after another.
            writer.WriteElementStringAsEnumWithDefault("AnchorElementType", XmlNs, AnchorElementType, UAElementType.None);
            writer.SerializeWithDefault("NodeBrowseFilter", XmlNs, NodeBrowseFilter, DefaultNodeBrowseFilter);
            writer.WriteElementStringAsEnumWithDefault("SelectElementType", XmlNs, SelectElementType, UAElementType.Node);
            writer.WriteElementStringAsEnumWithDefault("SelectableNodeClasses", XmlNs, SelectableNodeClasses, UANodeClass.Variable);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            // This is evaluated on every access and is used for both reading and writing, so both
            // sides share one namespace.
            get { return ObjectUtilities.DataContractStaticNamespace<UABrowseMode>(this); }
        }

        #endregion

        #region Generic Implementation


        /// <summary>
        /// Creates and returns a deep copy of this object.
        /// </summary>
        /// <returns>Deep copy of this object.</returns>
        [NotNull]
        private UABrowseMode DeepClone()
        {
            return new UABrowseMode(this);
        }

        /// <summary>
        /// Determines whether the specified instance is equal to this instance.
        /// </summary>
        /// <param name="other">Other instance to compare to.</param>
        /// <returns>True if objects are equal, false otherwise.</returns>
        private bool Equals([NotNull] UABrowseMode other)
        {
            // Every field compared here must also be written by GetObjectData, WriteXmlElement and
            // the copy constructor, or round-tripped objects stop comparing equal.
            return base.Equals(other)
                   && AnchorElementType == other.AnchorElementType
                   && NodeBrowseFilter.Equals(other.NodeBrowseFilter)
                   && SelectableNodeClasses == other.SelectableNodeClasses
                   && SelectElementType == other.SelectElementType;
        }

        [UsedImplicitly]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "By design.")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "Call intentional.")]
        [SuppressMessage("Microsoft.Usage", "CA1805:DoNotInitializeUnnecessarily", Justification = "Clarity")]
        private void ObjectInvariant()
        {
        }

        #endregion

        #region Generated Code

        /// <summary>
        /// Resets the value of the specified property to its default.
        /// </summary>
        private void ResetNodeBrowseFilter()
        {
            // The component model finds this method by name and pairs it with
            // ShouldSerializeNodeBrowseFilter. NodeBrowseFilter has no DefaultValue attribute, so
            // this pair supplies the reset and serialize decisions for a property grid.
            NodeBrowseFilter = DefaultNodeBrowseFilter;
        }

        // Designers call this by naming convention to decide whether to persist the property.
        private bool ShouldSerializeNodeBrowseFilter()
        {
            return NodeBrowseFilter != DefaultNodeBrowseFilter;
        }

        #endregion

        #region Private Fields

        // ReSharper disable once ReplaceWithFieldKeyword
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UANodeBrowseFilter _nodeBrowseFilter;

        #endregion

        #region ComTypes::_UABrowseMode Members

        // GetType is not virtual, so base.GetType() still reports the runtime type UABrowseMode,
        // not BrowseMode.
        Type _UABrowseMode.GetType()
        {
            return base.GetType();
        }

        // With ClassInterfaceType.None, COM sees only _UABrowseMode, so inherited settings are
        // forwarded explicitly. The base. prefix reaches the inherited members, not these
        // interface members.
        bool _UABrowseMode.ManualNodes
        {
            get => base.ManualNodes;
            set => base.ManualNodes = value;
        }

        bool _UABrowseMode.MultiSelect
        {
            get => base.MultiSelect;
            set => base.MultiSelect = value;
        }

        bool _UABrowseMode.ShowListBranches
        {
            get => base.ShowListBranches;
            set => base.ShowListBranches = value;
        }

        #endregion
    }

    #endregion
}
