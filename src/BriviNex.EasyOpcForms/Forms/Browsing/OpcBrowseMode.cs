#region Using directives

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms.Browsing.Generalized;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.Forms.Browsing.ComTypes;
using BriviNex.BaseLib.Contracts;
using BriviNex.BaseLib.Xml.Extensions;

#endregion

namespace BriviNex.EasyOpc.Forms.Browsing
{
    /// <summary>
    /// Determines the OPC "Classic" user browsing mode.
    /// </summary>
    ///
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("B63C9B87-49B1-4190-8CCA-08049DBC5E91")]
    [ComDefaultInterface(typeof(_OpcBrowseMode))]

    [KnownType(typeof(OpcElementType))]

    [CLSCompliant(true)]
    [Description("Determines the OPC \"Classic\" user browsing mode.")]
    [Designable]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [GeneratedTestCategory("OpcClassic")]
    [Instances(typeof(OpcBrowseMode))]
    [Instances("BriviNex.EasyOpcFactory.Forms.Browsing.OpcBrowseModeInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [Serializable]
    public sealed class OpcBrowseMode : BrowseMode, _OpcBrowseMode
    {
        #region Public constants

        /// <summary>
        /// Default value for the <see cref="AnchorElementType"/> property.
        /// </summary>
        public const OpcElementType DefaultAnchorElementType = OpcElementType.None;

        /// <summary>
        /// Default value for the <see cref="SelectElementType"/> property.
        /// </summary>
        public const OpcElementType DefaultSelectElementType = OpcElementType.DANode;

        #endregion

        #region Public constructors

        /// <summary>
        /// Class constructor.
        /// </summary>
        ///
        public OpcBrowseMode()
        : base()
        {
        }

        /// <summary>
        /// A copy constructor.
        /// </summary>
        ///
        /// <param name="browseMode">
        /// The original.
        /// </param>
        ///
        /// <exception cref="ArgumentNullException">
        /// <paramref name="browseMode"/> is a null reference (<c>Nothing</c> in Microsoft Visual Basic).
        /// </exception>
        ///
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public OpcBrowseMode([NotNull] OpcBrowseMode browseMode)
        : base(browseMode)
        {
            ContractUtils.RequiresNotNull(browseMode, nameof(browseMode));

            _anchorElementType = browseMode.AnchorElementType;
            _selectElementType = browseMode.SelectElementType;
        }

        /// <summary>
        /// A deserialization constructor.
        /// </summary>
        ///
        /// <param name="info">
        /// A <see cref="SerializationInfo"/> object containing the serialized object data.
        /// </param>
        /// <param name="context">
        /// Contextual information about the source or destination.
        /// </param>
        ///
        /// <exception cref="ArgumentNullException">
        /// <paramref name="info"/> is a null reference (<c>Nothing</c> in Microsoft Visual Basic).
        /// </exception>
        ///
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private OpcBrowseMode([NotNull] SerializationInfo info, StreamingContext context)
        : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, nameof(info));

            _anchorElementType = (OpcElementType) info.GetValue(nameof(AnchorElementType), typeof(OpcElementType));
            _selectElementType = (OpcElementType) info.GetValue(nameof(SelectElementType), typeof(OpcElementType));
        }

        #endregion

        #region Public static properties

        /// <summary>
        /// An instance with default properties.
        /// </summary>
        ///
        [NotNull]
        public static OpcBrowseMode Default
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<OpcBrowseMode>();
                return new OpcBrowseMode();
            }
        }

        #endregion

        #region Public static operators

        /// <summary>
        /// Determines whether two specified values are equal.
        /// </summary>
        ///
        /// <param name="left">
        /// The first value to compare.
        /// </param>
        /// <param name="right">
        /// The second value to compare.
        /// </param>
        ///
        /// <returns>
        /// true if the values of <paramref name="left"/> and <paramref name="right"/> are equal;
        /// otherwise, false.
        /// </returns>
        ///
        public static bool operator ==([CanBeNull] OpcBrowseMode left, [CanBeNull] OpcBrowseMode right)
        {
            // Static object.Equals returns true when both are null, false when only one is null,
            // and otherwise calls the overridden Equals(object), so the operators never throw on
            // null.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether two specified values are not equal.
        /// </summary>
        ///
        /// <param name="left">
        /// The first value to compare.
        /// </param>
        /// <param name="right">
        /// The second value to compare.
        /// </param>
        ///
        /// <returns>
        /// true if the values of <paramref name="left"/> and <paramref name="right"/> are not equal;
        /// otherwise, false.
        /// </returns>
        ///
        public static bool operator !=([CanBeNull] OpcBrowseMode left, [CanBeNull] OpcBrowseMode right)
        {
            // Kept as the exact negation of the == operator so the two operators can never
            // disagree.
            return !Equals(left, right);
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Type of the anchor element. Determines the part of the selection that is given on input and cannot be
        /// changed by the user.
        /// </summary>
        ///
        [DataMember]
        [DefaultValue(OpcElementType.None)]
        [Description("Type of the anchor element. Determines the part of the selection that is given on input and " +
                     "cannot be changed by the user.")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        public OpcElementType AnchorElementType
        {
            get
            {
                return _anchorElementType;
            }
            set
            {
                // A notification is raised only on a real change, so assigning the current value
                // again fires no PropertyChanged.
                if (value != _anchorElementType)
                {
                    _anchorElementType = value;
                    // The string must match the property name exactly, or bound controls and
                    // RefreshProperties.All will not pick up the change.
                    OnPropertyChanged("AnchorElementType");
                }
            }
        }

        /// <summary>
        /// The type of the element that the user needs to select in order to finalize the dialog.
        /// </summary>
        ///
        [DataMember]
        [DefaultValue(OpcElementType.DANode)]
        [Description("The type of the element that the user needs to select in order to finalize the dialog.")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        public OpcElementType SelectElementType
        {
            get
            {
                return _selectElementType;
            }
            set
            {
                // Same rule as AnchorElementType: assigning an unchanged value raises nothing.
                if (value != _selectElementType)
                {
                    _selectElementType = value;
                    // The string must match the property name exactly for binding to react.
                    OnPropertyChanged("SelectElementType");
                }
            }
        }

        #endregion

        #region Overridden methods

        /// <remarks>
        /// Two objects are equal if they have the same values in all their
        /// public properties.
        /// </remarks>
        ///
        public override bool Equals(object obj)
        {
            // A null argument is never equal, which keeps Equals(null) false as the object
            // contract requires.
            if (obj is null)
                return false;

            // Same reference short-cuts the member-by-member comparison.
            if (ReferenceEquals(this, obj))
                return true;

            // Exact runtime type match is required, so a base BrowseMode with the same inherited
            // values is not equal; this keeps equality symmetric.
            if (obj.GetType() != GetType())
                return false;

            // The cast is safe here because the type check above proved obj is an OpcBrowseMode.
            return Equals((OpcBrowseMode) obj);
        }

        /// <remarks>
        /// The hash code is calculated from the hash codes of all the public
        /// properties in the object.
        /// </remarks>
        ///
        public override int GetHashCode()
        {
            unchecked
            {
                // Starts from the base hash so inherited members take part, matching the
                // base.Equals call in the private Equals. The unchecked block lets the
                // multiplication wrap instead of throwing on overflow.
                int hashCode = base.GetHashCode();
                // Multiply by 397 and XOR in the enum value; for example, a running hash of 1 and
                // an enum value of 2 give 1 * 397 = 397 and 397 ^ 2 = 399.
                hashCode = (hashCode * 397) ^ (int) AnchorElementType;
                // Every member compared in Equals must feed the hash, so two equal instances
                // always hash alike.
                hashCode = (hashCode * 397) ^ (int) SelectElementType;
                return hashCode;
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Determines if a element of certain type can be selected
        /// with the <see cref="OpcBrowseMode"/> settings.
        /// </summary>
        ///
        /// <param name="elementType">
        /// The type of the element.
        /// </param>
        ///
        /// <returns>
        /// True if the element is of the type that can be selected.
        /// </returns>
        ///
        public bool IsSelectable(OpcElementType elementType)
        {
            // Only an exact match with SelectElementType counts; AnchorElementType and MultiSelect
            // play no part in this test.
            return elementType == SelectElementType;
        }

        /// <summary>
        /// Returns a readable text representation of the object.
        /// </summary>
        ///
        /// <returns>
        /// A string containing the text representation of the object.
        /// </returns>
        /// 
        /// <remarks>
        /// This method can be useful if you need to quickly browse the object contents, for example during
        /// debugging, without having to resort to specialized visualizers.
        /// The implementation always returns a single-line text, other aspects of the implementation are not
        /// guaranteed, in particular the actual content of the returned string is subject to change.
        /// </remarks>
        ///
        public override string ToString()
        {
            // Yields single-line text such as "None -> DANode", with a trailing "*" appended when
            // MultiSelect is on.
            return $"{AnchorElementType.ToString()} -> {SelectElementType.ToString()}"
                + (MultiSelect ? "*" : "");
        }

        // COM clients get the same text as ToString, because the interface member cannot be the
        // overridden object method itself.
        string _OpcBrowseMode.DisplayString => ToString();

        #endregion

        #region Public members of BrowseMode

        /// <summary>
        /// Returns a deep copy of the <see cref="OpcBrowseMode"/> instance.
        /// </summary>
        ///
        /// <returns>
        /// A new deep copy of this instance.
        /// </returns>
        ///
        public override object Clone()
        {
            // Returns a new instance each time, never this, so changes to the clone do not reach
            // the original.
            return DeepClone();
        }

        /// <summary>
        /// Adds to the existing <see cref="SerializationInfo"/>, values necessary for serialization
        /// of this object.
        /// </summary>
        ///
        /// <param name="info">
        /// A <see cref="SerializationInfo"/> object containing the serialized object data.
        /// </param>
        /// <param name="context">
        /// Contextual information about the source or destination.
        /// </param>
        ///
        /// <exception cref="ArgumentNullException">
        /// <paramref name="info"/> is a null reference (<c>Nothing</c> in Microsoft Visual Basic).
        /// </exception>
        ///
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SecurityCritical]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, nameof(info));

            // The base adds its own values first; entries are looked up by name, so each key must
            // stay unique across base and derived classes.
            base.GetObjectData(info, context);
            // The key is the property name, so renaming the property changes the stored key and
            // previously saved streams will not supply the value under the new name.
            info.AddValue(nameof(AnchorElementType), AnchorElementType);
            info.AddValue(nameof(SelectElementType), SelectElementType);
        }

        #endregion

        #region Protected members of BrowseMode

        /// <summary>
        /// Reads an object data from a XML element, the reader is positioned immediately after the Read operation,
        /// so as not to limit the format, to leave room for schema evolution.
        /// </summary>
        ///
        /// <param name="reader">
        /// The <see cref="XmlReader"/> stream from which the object is to be deserialized.
        /// The reader is positioned at a path node on input.
        /// </param>
        ///
        /// <exception cref="ArgumentNullException">
        /// <paramref name="reader"/> is a null reference (<c>Nothing</c> in Microsoft Visual Basic).
        /// </exception>
        ///
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            NoContract.RequiresNotNull(reader, nameof(reader));

            // The base consumes its own elements first; the reader moves forward only, so this
            // order must mirror WriteXmlElement exactly.
            base.ReadXmlElement(reader);
            // Elements are read in sequence: AnchorElementType must come before SelectElementType,
            // as they are written.
            AnchorElementType = reader.ReadElementContentAsEnum<OpcElementType>(nameof(AnchorElementType), XmlNs);
            SelectElementType = reader.ReadElementContentAsEnum<OpcElementType>(nameof(SelectElementType), XmlNs);
        }

        /// <summary>
        /// Writes an object to a XML element, the writer is positioned immediately after the Write operation,
        /// so as not to limit the format, to leave room for schema evolution.
        /// </summary>
        ///
        /// <exception cref="ArgumentNullException">
        /// <paramref name="writer"/> is a null reference (<c>Nothing</c> in Microsoft Visual Basic).
        /// </exception>
        ///
        /// <param name="writer">
        /// The <see cref="XmlWriter"/> stream to which the object is serialized.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            NoContract.RequiresNotNull(writer, nameof(writer));

            // Base elements are written first so the reader sees them in the order ReadXmlElement
            // expects.
            base.WriteXmlElement(writer);
            writer.WriteElementStringAsEnum(nameof(AnchorElementType), XmlNs, AnchorElementType);
            // Writing order here and reading order in ReadXmlElement must be changed together.
            writer.WriteElementStringAsEnum(nameof(SelectElementType), XmlNs, SelectElementType);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Namespace of this XML element.
        /// </summary>
        ///
        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return this.DataContractStaticNamespace();
            }
        }

        /// <remarks>
        /// This is implemented manually because the auto-generated version is not really "deep".
        /// </remarks>
        [NotNull]
        private OpcBrowseMode DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<OpcBrowseMode>();
            // Properties are copied one by one into a fresh instance; all of them are enums or
            // bools, so the copy shares nothing with the original.
            var result = new OpcBrowseMode();
            result.AnchorElementType = AnchorElementType;
            result.ManualNodes = ManualNodes;
            result.MultiSelect = MultiSelect;
            result.SelectElementType = SelectElementType;
            result.ShowListBranches = ShowListBranches;
            return result;
        }

        /// <summary>
        /// Determines whether the specified <see cref="OpcBrowseMode"/> instance is equal to this instance.
        /// </summary>
        /// 
        /// <param name="other">
        /// The object to compare with the current instance.
        /// </param>
        ///
        /// <returns>
        /// True if the specified object is equal to the current instance; otherwise, false.
        /// </returns>
        ///
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        private bool Equals([NotNull] OpcBrowseMode other)
        {
            ContractUtils.RequiresNotNull(other, nameof(other));

            // The base comparison covers the inherited settings such as MultiSelect, so only the
            // two members declared here are compared locally.
            return base.Equals(other)
                && AnchorElementType == other.AnchorElementType
                && SelectElementType == other.SelectElementType;
        }

        #endregion

        #region COM-visible "extended-interface" prototypes
        #pragma warning disable 419
        // ReSharper disable UnusedParameter.Global
        // ReSharper disable MemberCanBeMadeStatic.Local
        // ReSharper disable MemberCanBePrivate.Global

        Type _OpcBrowseMode.GetType()
        {
            // Exposes the runtime type to COM clients, which cannot reach object.GetType through
            // the interface.
            return base.GetType();
        }

        // Each COM accessor forwards to the base property, so COM and .NET callers read and write
        // the same state and the base change notifications still fire.
        bool _OpcBrowseMode.ManualNodes
        {
            get
            {
                return base.ManualNodes;
            }
            set
            {
                base.ManualNodes = value;
            }
        }

        bool _OpcBrowseMode.MultiSelect
        {
            get
            {
                return base.MultiSelect;
            }
            set
            {
                base.MultiSelect = value;
            }
        }

        bool _OpcBrowseMode.ShowListBranches
        {
            get
            {
                return base.ShowListBranches;
            }
            set
            {
                base.ShowListBranches = value;
            }
        }

        // ReSharper restore MemberCanBePrivate.Global
        // ReSharper restore MemberCanBeMadeStatic.Local
        // ReSharper restore UnusedParameter.Global
        #pragma warning restore 419
        #endregion COM-visible "extended-interface" prototypes

        #region Type data

        /// <summary>
        /// Anchor element type.
        /// </summary>
        ///
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private OpcElementType _anchorElementType = OpcElementType.None;

        // The initial values equal DefaultAnchorElementType and DefaultSelectElementType, which
        // the DefaultValue attributes and the default-value testers rely on; change them together.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private OpcElementType _selectElementType = OpcElementType.DANode;

        #endregion
    }
}
