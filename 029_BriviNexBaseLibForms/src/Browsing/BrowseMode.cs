using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

namespace BriviNex.BaseLib.Forms.Browsing
{
    // Browse options for the tree-and-list dialog: three flags with defaults, value equality over
    // those flags, change notification, and binary, data-contract and XML serialization.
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
    [Instances("BriviNex.BaseLibFactory.Forms.Browsing.BrowseModeInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(BrowseMode))]
    [Serializable]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Designable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    public class BrowseMode : Parameters, ICloneable, INotifyPropertyChanged
    {
        /// <summary>
        /// Defines the default value for the <see cref="ManualNodes"/> property.
        /// </summary>
        public const bool DefaultManualNodes = true; // Serves as both a default value and a fallback.

        /// <summary>
        /// Defines the default value for the <see cref="MultiSelect"/> property.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        public const bool DefaultMultiSelect = false; // Serves as both a default value and a fallback.

        /// <summary>
        /// Defines the default value for the <see cref="ShowListBranches"/> property.
        /// </summary>
        public const bool DefaultShowListBranches = true; // Serves as both a default value and a fallback.

        /// <summary>
        /// Initializes a new instance of the <see cref="BrowseMode"/> class.
        /// </summary>
        public BrowseMode()
            : this(false, true, true)
        {
            // no other code here
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BrowseMode"/> class, as a copy of another instance.
        /// </summary>
        /// <param name="browseMode">The instance to copy.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public BrowseMode([NotNull] BrowseMode browseMode)
            : this(browseMode.MultiSelect, browseMode.ManualNodes, browseMode.ShowListBranches)
        {
            ContractUtils.RequiresNotNull(browseMode, "browseMode");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BrowseMode"/> class.
        /// </summary>
        /// <param name="info">The information.</param>
        /// <param name="context">The context.</param>
        /// <include file='UserDocumentation.xml' path='//Constructor[@name="SerializationInfo-StreamingContext"]/*'/>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected BrowseMode([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");
            ManualNodes = info.GetBoolean("ManualNodes");
            MultiSelect = info.GetBoolean("MultiSelect");
            ShowListBranches = info.GetBoolean("ShowListBranches");
        }

        // The setters run after the field initializers, so values equal to the current ones raise
        // nothing, and no handler can be attached yet anyway. The default constructor passes
        // false, true, true, which matches the three Default constants.
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private BrowseMode(bool multiSelect, bool manualNodes, bool showListBranches)
        {
            ManualNodes = manualNodes;
            MultiSelect = multiSelect;
            ShowListBranches = showListBranches;
        }

        /// <summary>
        /// Indicates whether the two instances of the <see cref="BrowseMode"/> class are
        /// equal.
        /// </summary>
        /// <param name="left">The left value to compare.</param>
        /// <param name="right">The right value to compare.</param>
        /// <returns><b>true</b> if the left value is equal to the right value; <b>false</b>
        /// otherwise.</returns>
        public static bool operator ==([CanBeNull] BrowseMode left, [CanBeNull] BrowseMode right)
        {
            // The static object.Equals returns true when both sides are null and false when only
            // one is; otherwise it calls the virtual Equals below.
            return Equals(left, right);
        }

        /// <summary>
        /// Indicates whether the two instances of the <see cref="BrowseMode"/> class are not
        /// equal.
        /// </summary>
        /// <param name="left">The left value to compare.</param>
        /// <param name="right">The right value to compare.</param>
        /// <returns><b>true</b> if the left value is not equal to the right value; <b>false</b>
        /// otherwise.</returns>
        public static bool operator !=([CanBeNull] BrowseMode left, [CanBeNull] BrowseMode right)
        {
            return !Equals(left, right);
        }

        // The initializer must match DefaultManualNodes so that a new instance starts at the value
        // the XML writer leaves out.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DefaultValue(true)]
        private bool _manualNodes = DefaultManualNodes;
        /// <summary>
        /// Specifies whether the user will be allowed to add nodes manually.
        /// </summary>
        /// <remarks>
        /// <para>The default value is <b>true</b>. (The <see cref="DefaultManualNodes"/> contains
        /// the same value.) This value serves as both a default value and a fallback. Setting the property
        /// to the default value causes the XML serializer to omit setting the property
        /// explicitly in the output XML.</para>
        /// </remarks>
        [DefaultValue(DefaultManualNodes)]
        [Description("Determines whether the user will be allowed to add nodes manually.")]
        [PropertyBehavior(true)]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool ManualNodes
        {
            get { return _manualNodes; }
            set
            {
                // Notifies only on a real change, so assigning the same value again, as
                // ReadXmlElement may, raises no PropertyChanged.
                if (value != _manualNodes)
                {
                    _manualNodes = value;
                    OnPropertyChanged();
                }
            }
        }

        // There is no initializer, so this relies on the bool default of false matching
        // DefaultMultiSelect. If that constant changes, add an initializer. RefreshProperties.All
        // makes a property grid re-read every property when this one changes.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DefaultValue(DefaultMultiSelect)]
        private bool _multiSelect;
        /// <summary>
        /// Specifies whether the dialog allows the user to select multiple nodes as output.
        /// </summary>
        /// <remarks>
        /// The default value is <b>false</b>. (The <see cref="DefaultMultiSelect"/> contains
        /// the same value.) This value serves as both a default value and a fallback. Setting the property
        /// to the default value causes the XML serializer to omit setting the property
        /// explicitly in the output XML.</remarks>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [DefaultValue(DefaultMultiSelect)]
        [Category("Mode")]
        [Description("Determines whether the dialog allows the user to select multiple nodes as output.")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool MultiSelect
        {
            get { return _multiSelect; }
            set
            {
                if (value != _multiSelect)
                {
                    _multiSelect = value;
                    OnPropertyChanged();
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DefaultValue(true)]
        private bool _showListBranches = DefaultShowListBranches;
        /// <summary>
        /// Specifies whether the list view will also show the browseable
        /// tree branches.
        /// </summary>
        /// <remarks>
        /// <para>The default value is <b>true</b>. (The <see cref="DefaultShowListBranches"/> contains
        /// the same value.) This value serves as both a default value and a fallback. Setting the property
        /// to the default value causes the XML serializer to omit setting the property
        /// explicitly in the output XML.</para>
        /// </remarks>
        [DefaultValue(DefaultShowListBranches)]
        [Description("Determines whether the list view will also show the browseable tree branches.")]
        [PropertyBehavior(true)]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool ShowListBranches
        {
            get { return _showListBranches; }
            set
            {
                if (value != _showListBranches)
                {
                    _showListBranches = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Indicates whether this instance and a specified object are equal.
        /// </summary>
        /// <param name="obj">Another object to compare to. </param>
        /// <returns>
        /// true if <paramref name="obj"/> and this instance are the same type and represent
        /// the same value; otherwise, false. 
        /// </returns>
        public override bool Equals(object obj)
        {
            // Requires the exact same runtime type, so a subclass instance never equals a plain
            // BrowseMode with the same flags, and equality stays symmetric.
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((BrowseMode) obj);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer that is the hash code for this instance.
        /// </returns>
        public override int GetHashCode()
        {
            // Uses the same three flags as Equals, in a fixed order. bool hashes to 1 or 0. For
            // the defaults (true, false, true): 1, then 397, then 157609 ^ 1 = 157608.
            unchecked
            {
                int result = 0;
                result = (result*397) ^ ManualNodes.GetHashCode();
                result = (result*397) ^ MultiSelect.GetHashCode();
                result = (result*397) ^ ShowListBranches.GetHashCode();
                return result;
            }
        }

        // The copy carries only the three flags. PropertyChanged subscribers are not carried over.
        object ICloneable.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// Occurs when a property value has changed.
        /// </summary>
        [Description("Notifies clients that a property value has changed.")]
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SecurityCritical]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // Base data is written first. The three key names here are the names a deserializer
            // must look up.
            NoContract.RequiresNotNull(info, "info");
            base.GetObjectData(info, context);
            info.AddValue("ManualNodes", ManualNodes);
            info.AddValue("MultiSelect", MultiSelect);
            info.AddValue("ShowListBranches", ShowListBranches);
        }

        // ReadXmlElement and WriteXmlElement both use this one value, so the element namespace
        // stays the same for reading and writing.
        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return ""; // Just to allow the "ensures result not null" contract.
            }
        }

        [NotNull]
        private BrowseMode Clone()
        {
            ContractUtils.EnsuresNotNullResult<BrowseMode>();
            // The argument order follows the private constructor (multiSelect, manualNodes,
            // showListBranches), not the order of the properties. Swapping them mixes up the
            // flags.
            return new BrowseMode(MultiSelect, ManualNodes, ShowListBranches);
        }

        /// <summary>
        ///     Notifies clients that a property value has changed.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        protected void OnPropertyChanged([CallerMemberName, NotNull] string propertyName = "")
        {
            ContractUtils.RequiresNotNull(propertyName, "propertyName");
            // The null-conditional call reads the delegate once, so a handler removed between the
            // check and the call cannot cause a null dereference.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Generates an object from its XML representation.
        /// </summary>
        /// <include file='UserDocumentation.xml' path='//Method[@name="ReadXml"]/*'/>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // Elements are read in the order WriteXmlElement writes them: base content first, then
            // ManualNodes, MultiSelect, ShowListBranches. Keep both methods in step. Each setter
            // raises PropertyChanged only for a value that differs.
            base.ReadXmlElement(reader);
            ManualNodes = reader.ReadElementContentAsBooleanWithDefault("ManualNodes", XmlNs, DefaultManualNodes);
            MultiSelect = reader.ReadElementContentAsBooleanWithDefault("MultiSelect", XmlNs, DefaultMultiSelect);
            ShowListBranches = reader.ReadElementContentAsBooleanWithDefault("ShowListBranches", XmlNs, DefaultShowListBranches);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // Each call gets the default as well as the value, which is what lets a value equal to
            // its default be left out of the output.
            writer.WriteElementStringAsBooleanWithDefault("ManualNodes", XmlNs, ManualNodes, DefaultManualNodes);
            writer.WriteElementStringAsBooleanWithDefault("MultiSelect", XmlNs, MultiSelect, DefaultMultiSelect);
            writer.WriteElementStringAsBooleanWithDefault("ShowListBranches", XmlNs, ShowListBranches, DefaultShowListBranches);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        private bool Equals([NotNull] BrowseMode other)
        {
            ContractUtils.RequiresNotNull(other, "other");
            // Only the three flags take part. Base class state does not affect equality or the
            // hash code.
            return ManualNodes.Equals(other.ManualNodes) && MultiSelect.Equals(other.MultiSelect) && ShowListBranches.Equals(other.ShowListBranches);
        }
    }
}
