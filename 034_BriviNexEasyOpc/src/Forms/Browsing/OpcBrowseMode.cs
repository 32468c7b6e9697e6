/*
 * Holds the two settings that steer an OPC Classic browse dialog, on top of the base BrowseMode
 * state such as MultiSelect: the element type fixed as the anchor, and the element type the user
 * must pick. The setters raise OnPropertyChanged only on a real change. Equality, hashing, binary
 * serialization (GetObjectData paired with the deserialization constructor) and XML serialization
 * (WriteXmlElement paired with ReadXmlElement) each handle the base state first and then the two
 * element types in the same order. A new field must be added to all of them. The explicit
 * _OpcBrowseMode members expose the same state to COM clients.
 */
namespace BriviNex.EasyOpc.Forms.Browsing
{
    #region Using directives

    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Security;
    using System.Xml;
    using JetBrains.Annotations;
    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Forms.Browsing;
    using BriviNex.BaseLib.Testing;
    using BriviNex.BaseLib.Threading;
    using BriviNex.BaseLib.Xml;
    using BriviNex.EasyOpc.Forms.IDispatch.Browsing;

    #endregion

    /// <summary>
    /// Determines the OPC "Classic" user browsing mode.
    /// </summary>
    [Serializable]
    [CLSCompliant(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Description("Determines the OPC \"Classic\" user browsing mode.")]
    [ComDefaultInterface(typeof(_OpcBrowseMode))]
    [Designable]
    [Guid("B63C9B87-49B1-4190-8CCA-08049DBC5E91")]
    [Instances("BriviNex.EasyOpcClassicFactory.Forms.Browsing.OpcBrowseModeInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(OpcBrowseMode))]
    [KnownType(typeof(OpcElementType))]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class OpcBrowseMode : BrowseMode, _OpcBrowseMode, ICloneable
    {
        /// <summary>
        /// The default value of the <see cref="AnchorElementType"/> property.
        /// </summary>
        public const OpcElementType DefaultAnchorElementType = OpcElementType.None;

        /// <summary>
        /// The default value of the <see cref="SelectElementType"/> property.
        /// </summary>
        public const OpcElementType DefaultSelectElementType = OpcElementType.DANode;

        #region Fields

        // Has no initializer, so it starts at the enum value 0. DebuggerBrowsable hides the field
        // so the debugger shows only the property.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private OpcElementType _anchorElementType;

        // Initialized to match DefaultSelectElementType, so a default-constructed instance selects
        // OpcElementType.DANode.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private OpcElementType _selectElementType = OpcElementType.DANode;

        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="OpcBrowseMode"/> class.
        /// </summary>
        public OpcBrowseMode()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OpcBrowseMode"/> class.
        /// </summary>
        /// <param name="browseMode">An instance of the <see cref="OpcBrowseMode"/> class to use as a source of properties.</param>
        /// <exception cref="ArgumentNullException"><paramref name="browseMode"/> is <b>null</b>.</exception>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public OpcBrowseMode([NotNull] OpcBrowseMode browseMode)
            : base(browseMode)
        {
            // The base constructor has already copied the inherited state; the next two lines copy
            // only the element types declared in this class.
            ContractUtils.RequiresNotNull(browseMode, "browseMode");
            _anchorElementType = browseMode.AnchorElementType;
            _selectElementType = browseMode.SelectElementType;
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="info"/> is <b>null</b>.</exception>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private OpcBrowseMode([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");
            // The keys must match the names written by GetObjectData; SerializationInfo.GetValue
            // throws SerializationException when a key is missing.
            _anchorElementType = (OpcElementType) info.GetValue("AnchorElementType", typeof(OpcElementType));
            _selectElementType = (OpcElementType) info.GetValue("SelectElementType", typeof(OpcElementType));
        }

        #endregion


        #region Public Static Properties

        /// <summary>
        /// Gets the default instance of <see cref="OpcBrowseMode"/> created at the time of the reference.
        /// </summary>
        [NotNull]
        public static OpcBrowseMode Default
        {
            get
            {
                // Returns a new instance on every access, so a caller that changes the returned
                // object does not affect later callers.
                ContractUtils.EnsuresNotNullResult<OpcBrowseMode>();
                return new OpcBrowseMode();
            }
        }

        #endregion

        #region Public Operators

        /// <summary>
        /// Equality operator.
        /// </summary>
        public static bool operator ==([CanBeNull] OpcBrowseMode left, [CanBeNull] OpcBrowseMode right)
        {
            // This resolves to the static object.Equals. It returns true when both sides are null
            // or the same reference, false when exactly one side is null, and otherwise calls the
            // Equals(object) override below.
            return Equals(left, right);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        public static bool operator !=([CanBeNull] OpcBrowseMode left, [CanBeNull] OpcBrowseMode right)
        {
            // Defined as the negation of the same check, so == and != can never disagree.
            return false == Equals(left, right);
        }

        #endregion Public Operators

        #region Public Properties

        /// <summary>
        /// Type of the anchor element. Determines the part of the selection that is
        /// given on input and cannot be changed by the user.
        /// </summary>
        [DataMember]
        [RefreshProperties(RefreshProperties.All)]
        [Description("Type of the anchor element. Determines the part of the selection that is" +
                     " given on input and cannot be changed by the user.")]
        [DefaultValue(OpcElementType.None)]
        [PropertyBehavior(true)]
        public OpcElementType AnchorElementType
        {
            get
            {
                return _anchorElementType;
            }

            set
            {
                // The guard skips notifications when nothing changed; for example, assigning the
                // current value again raises no PropertyChanged.
                if (value != _anchorElementType)
                {
                    _anchorElementType = value;
                    OnPropertyChanged("AnchorElementType");
                }
            }
        }

        /// <summary>
        /// Gets and sets the type of the element that the user needs to select in
        /// order to finalize the dialog.
        /// </summary>
        [DataMember]
        [RefreshProperties(RefreshProperties.All)]
        [Description("The type of the element that the user needs to select in order to finalize the dialog.")]
        [DefaultValue(OpcElementType.DANode)]
        [PropertyBehavior(true)]
        public OpcElementType SelectElementType
        {
            get
            {
                return _selectElementType;
            }

            set
            {
                // Uses the same change guard as AnchorElementType. ReadXmlElement also goes
                // through this setter, so loading XML can raise notifications.
                if (value != _selectElementType)
                {
                    _selectElementType = value;
                    OnPropertyChanged("SelectElementType");
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Two instances are equal if their property values are equal.
        /// </summary>
        /// <param name="obj">The <see cref="Object">Object</see> to compare against.</param>
        public override bool Equals(object obj)
        {
            // Rejects null, short-cuts identical references, and requires the exact runtime type
            // before the typed comparison, so the cast below cannot fail.
            if (null == obj)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((OpcBrowseMode) obj);
        }

        /// <summary>
        /// The hash code.
        /// </summary>
        public override int GetHashCode()
        {
            // Combines the base hash with each enum cast to int by multiplying by 397 and XORing.
            // With a base hash of 1 and enum values 0 and 2, this gives 1*397^0 = 397, then
            // 397*397^2 = 157609^2 = 157611. The multiplication can overflow and wraps in an
            // unchecked context. The hash uses the same state that Equals compares, so equal
            // instances hash alike.
            int result = base.GetHashCode();
            result = (result*397) ^ (int) AnchorElementType;
            result = (result*397) ^ (int) SelectElementType;
            return result;
        }

        /// <summary>
        /// Determines whether an element of the specified type is a legal element to select.
        /// </summary>
        public bool IsSelectable(OpcElementType elementType)
        {
            // Only an exact match with SelectElementType counts; the anchor type and MultiSelect
            // play no part.
            return elementType == SelectElementType;
        }

        /// <summary>
        /// A string representation.
        /// </summary>
        public override string ToString()
        {
            // For example, anchor None and select DANode with MultiSelect on gives "None ->
            // DANode*"; with MultiSelect off the asterisk is left out.
            return string.Format(CultureInfo.CurrentCulture,
                                 "{0} -> {1}{2}", AnchorElementType, SelectElementType, MultiSelect ? "*" : "");
        }

        // COM clients read this display text through the interface, and it is always the same text
        // as ToString.
        string _OpcBrowseMode.DisplayString
        {
            get
            {
                return ToString();
            }
        }

        /// <summary>
        /// Clone function.
        /// </summary>
        [NotNull]
        OpcBrowseMode Clone()
        {
            ContractUtils.EnsuresNotNullResult<OpcBrowseMode>();
            // MemberwiseClone copies every field shallowly, inherited ones included, without
            // running a constructor. The two enum fields are copied by value, while any reference
            // fields held by the base class would be shared with the original.
            return (OpcBrowseMode) MemberwiseClone();
        }

        // The ICloneable entry point; it is the only caller of the private typed Clone above.
        object ICloneable.Clone()
        {
            return Clone();
        }

        #region GetObjectData method

        /// <summary>
        /// Deserialization and serialization support.
        /// </summary>
        /// <exception cref="System.ArgumentNullException"><paramref name="info"/> is <b>null</b>.</exception>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SecurityCritical]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // Base data is written first, then the two element types under the same keys the
            // deserialization constructor reads.
            NoContract.RequiresNotNull(info, "info");
            base.GetObjectData(info, context);
            info.AddValue("AnchorElementType", AnchorElementType);
            info.AddValue("SelectElementType", SelectElementType);
        }

        #endregion

        #region XML Serialization Support

        /// <summary>
        /// Xml Namespace.
        /// </summary>
        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // ReadXmlElement and WriteXmlElement both pass this value, so reading and writing
                // use one namespace.
                return "";
            }
        }

        /// <summary>
        /// Deserialization and serialization support.
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="reader"/> is <b>null</b>.</exception>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            NoContract.RequiresNotNull(reader, "reader");
            // Order matters because the reader is consumed in sequence. The base elements come
            // first, then AnchorElementType before SelectElementType, mirroring WriteXmlElement.
            // Both values go through the property setters.
            base.ReadXmlElement(reader);
            AnchorElementType = reader.ReadElementContentAsEnum<OpcElementType>("AnchorElementType", XmlNs);
            SelectElementType = reader.ReadElementContentAsEnum<OpcElementType>("SelectElementType", XmlNs);
        }

        /// <summary>
        /// Deserialization and serialization support.
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="writer"/> is <b>null</b>.</exception>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            NoContract.RequiresNotNull(writer, "writer");
            // Writes the base elements first, then the two element types in the order
            // ReadXmlElement expects.
            base.WriteXmlElement(writer);
            writer.WriteElementStringAsEnum("AnchorElementType", XmlNs, AnchorElementType);
            writer.WriteElementStringAsEnum("SelectElementType", XmlNs, SelectElementType);
        }

        #endregion

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        bool Equals([NotNull] OpcBrowseMode other)
        {
            // This private typed comparison is reached from Equals(object) only after its null and
            // exact-type checks.
            ContractUtils.RequiresNotNull(other, nameof(other));

            // Equality covers the base state and the two element types declared in this class.
            return base.Equals(other)
                && AnchorElementType==other.AnchorElementType
                && SelectElementType==other.SelectElementType;
        }

        // Implements the interface's GetType by returning this object's runtime type.
        Type _OpcBrowseMode.GetType()
        {
            return GetType();
        }

        // These explicit members forward to the inherited BrowseMode properties so COM clients can
        // reach them through _OpcBrowseMode.
        bool _OpcBrowseMode.ManualNodes
        {
            get
            {
                return ManualNodes;
            }
            set
            {
                ManualNodes = value;
            }
        }

        // MultiSelect also controls the trailing asterisk in ToString and DisplayString.
        bool _OpcBrowseMode.MultiSelect
        {
            get
            {
                return MultiSelect;
            }
            set
            {
                MultiSelect = value;
            }
        }

        bool _OpcBrowseMode.ShowListBranches
        {
            get
            {
                return ShowListBranches;
            }
            set
            {
                ShowListBranches = value;
            }
        }

        #endregion
    }
}
