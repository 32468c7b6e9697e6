using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.Contracts;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.ComponentModel;
using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

namespace BriviNex.BaseLib.Forms.Browsing.Generalized
{
    /// <summary>
    ///     Encapsulates parameters that control the mode of operation of a generic browse dialog.
    /// </summary>
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [ComVisible(false)]
    [Serializable]
    [CLSCompliant(true)]
    [Designable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Instances("BriviNex.BaseLibFactory.Forms.Browsing.BrowseModeInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(BrowseMode))]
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
    public class BrowseMode : Parameters, INotifyPropertyChanged
    {
        #region Constructors

        /// <summary>
        ///     Default constructor.
        /// </summary>
        public BrowseMode()
            : this(DefaultMultiSelect, DefaultManualNodes, DefaultShowListBranches)
        {
        }

        /// <summary>
        ///     Clone constructor.
        /// </summary>
        /// <param name="browseMode">
        ///     Instance to be cloned into this new one.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public BrowseMode([NotNull] BrowseMode browseMode)
            : this(browseMode.MultiSelect, browseMode.ManualNodes, browseMode.ShowListBranches)
        {
            // The chained constructor has already read the properties of browseMode, so a null
            // argument fails there with a NullReferenceException before this check runs.
            ContractUtils.RequiresNotNull(browseMode, "browseMode");
        }

        /// <summary>
        ///     For internal use.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected BrowseMode([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Base field values come from the base serialization constructor; the three flags are
            // read back here under the names GetObjectData writes.
            ContractUtils.RequiresNotNull(info, "info");
            _manualNodes = info.GetBoolean("ManualNodes");
            _multiSelect = info.GetBoolean("MultiSelect");
            _showListBranches = info.GetBoolean("ShowListBranches");
        }

        #endregion

        #region Private Constructors

        // Calling the property setters here raises PropertyChanged, but no handler can be attached
        // yet, so the event never fires during construction.
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private BrowseMode(bool multiSelect, bool manualNodes, bool showListBranches)
        {
            // Assignment order matters only for change notifications; each setter skips the
            // assignment when the value equals the field initializer.
            ManualNodes = manualNodes;
            MultiSelect = multiSelect;
            ShowListBranches = showListBranches;
        }

        #endregion

        #region Public Constants

        /// <summary>
        ///     Default value for the <see cref="ManualNodes"/> property.
        /// </summary>
        public const bool DefaultManualNodes = true;

        /// <summary>
        ///     Default value for the <see cref="MultiSelect"/> property.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        public const bool DefaultMultiSelect = false;

        /// <summary>
        ///     Default value for the <see cref="ShowListBranches"/> property.
        /// </summary>
        public const bool DefaultShowListBranches = true;

        #endregion

        #region Fields

        /// <summary>
        ///     Backing field for the <see cref="MultiSelect"/> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DefaultValue(false)]
        private bool _multiSelect;

        /// <summary>
        ///     Backing field for the <see cref="ManualNodes"/> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DefaultValue(true)]
        private bool _manualNodes = true;

        /// <summary>
        ///     Backing field for the <see cref="ShowListBranches"/> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DefaultValue(true)]
        private bool _showListBranches = true;

        #endregion

        #region Public Properties

        /// <summary>
        ///     An instance containing all the default values.
        /// </summary>
        [NotNull]
        public static BrowseMode Default
        {
            get
            {
                // A new instance is returned on every call, so callers may mutate the result
                // without affecting any other holder of Default.
                ContractUtils.EnsuresNotNullResult<BrowseMode>();

                // With the current constants this yields MultiSelect false, ManualNodes true and
                // ShowListBranches true.
                return new BrowseMode(DefaultMultiSelect, DefaultManualNodes, DefaultShowListBranches);
            }
        }

        /// <summary>
        ///     Determines whether the user will be allowed to add nodes manually.
        /// </summary>
        [DefaultValue(true)]
        [Description("Determines whether the user will be allowed to add nodes manually.")]
        [PropertyBehavior(true)]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool ManualNodes
        {
            get { return _manualNodes; }
            set
            {
                // Setting the same value again raises no PropertyChanged event, so bound views are
                // not refreshed redundantly.
                if (value != _manualNodes)
                {
                    _manualNodes = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        ///     Determines whether the dialog allows the user to select multiple nodes as output.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [Category("Mode")]
        [DefaultValue(false)]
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
                // Setting the same value again raises no PropertyChanged event;
                // RefreshProperties.All makes a property grid re-query every property after a
                // change.
                if (value != _multiSelect)
                {
                    _multiSelect = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        ///     Determines whether the list view will also show the browseable tree branches.
        /// </summary>
        [DefaultValue(true)]
        [Description("Determines whether the list view will also show the browseable tree branches.")]
        [PropertyBehavior(true)]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool ShowListBranches
        {
            get { return _showListBranches; }
            set
            {
                // Setting the same value again raises no PropertyChanged event.
                if (value != _showListBranches)
                {
                    _showListBranches = value;
                    OnPropertyChanged();
                }
            }
        }

        #endregion

        #region Public Methods

        ///<summary>
        ///     Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="BrowseMode"/>.
        ///</summary>
        ///<returns>
        ///     true if the specified <see cref="T:System.Object"/> is equal to the current
        ///     <see cref="BrowseMode"/>; otherwise, false.
        ///</returns>
        ///<param name="obj"> The <see cref="T:System.Object"/> to compare with the current
        ///     <see cref="BrowseMode"/>. </param>
        ///<filterpriority>2</filterpriority>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // Exact type comparison means an instance of a derived class never equals a BrowseMode
            // with the same flags, which keeps the comparison symmetric.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((BrowseMode)obj);
        }

        ///<summary>
        ///     Serves as a hash function for a particular type. <see cref="M:System.Object.GetHashCode"/> is suitable for use
        ///     in hashing algorithms and data structures like a hash table.
        ///</summary>
        ///<returns>
        ///     A hash code for the current <see cref="BrowseMode"/>.
        ///</returns>
        ///<filterpriority>2</filterpriority>
        public override int GetHashCode()
        {
            // Unchecked lets the multiply wrap instead of throwing if overflow checking is enabled
            // for the build.
            unchecked
            {
                // Each flag is folded in as (result * 397) ^ flag hash; bool hashes are 1 or 0.
                // For example ManualNodes true, MultiSelect false, ShowListBranches true gives 1,
                // then 397, then 157609 ^ 1 = 157608.
                int result = 0;
                result = (result * 397) ^ ManualNodes.GetHashCode();
                result = (result * 397) ^ MultiSelect.GetHashCode();
                result = (result * 397) ^ ShowListBranches.GetHashCode();
                return result;
            }
        }

        /// <summary>
        ///     Creates a deep copy of this instance.
        /// </summary>
        /// <returns>
        ///     A copy of this instance.
        /// </returns>
        public override object Clone()
        {
            // MemberwiseClone is enough as a deep copy because the only state shown is three bool
            // fields.
            return DeepClone();
        }

        /// <summary>
        ///     Occurs when a property value changes.
        /// </summary>
        [field: NonSerialized]
        [Description("Notifies clients that a property value has changed.")]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        ///     When implemented in a derived class, populates a SerializationInfo with the data needed to serialize the
        ///     target object.
        /// </summary>
        /// <param name="info">
        ///     The SerializationInfo to populate with data.
        /// </param>
        /// <param name="context">
        ///     The destination (see StreamingContext) for this serialization.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SecurityCritical]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // The three value names must match whatever reads them back during deserialization;
            // renaming them breaks previously stored data.
            NoContract.RequiresNotNull(info, "info");

            base.GetObjectData(info, context);
            info.AddValue("ManualNodes", ManualNodes);
            info.AddValue("MultiSelect", MultiSelect);
            info.AddValue("ShowListBranches", ShowListBranches);
        }

        #endregion

        #region Protected Methods

        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        protected void OnPropertyChanged([CallerMemberName] [NotNull] string propertyName = "")
        {
            ContractUtils.RequiresNotNull(propertyName, "propertyName");

            // Copying the delegate to a local first guards against a handler being removed between
            // the null check and the call.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        // Elements are read in the same order WriteXmlElement writes them. A missing element falls
        // back to its default, so output that omitted default values still round-trips.
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            base.ReadXmlElement(reader);
            // Assigning through the properties raises PropertyChanged for each value that differs
            // from the current one.
            ManualNodes = reader.ReadElementContentAsBooleanWithDefault("ManualNodes", XmlNs, DefaultManualNodes);
            MultiSelect = reader.ReadElementContentAsBooleanWithDefault("MultiSelect", XmlNs, DefaultMultiSelect);
            ShowListBranches = reader.ReadElementContentAsBooleanWithDefault("ShowListBranches", XmlNs, DefaultShowListBranches);
        }

        // Written values are passed along with their defaults; the write order must stay aligned
        // with ReadXmlElement.
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            writer.WriteElementStringAsBooleanWithDefault("ManualNodes", XmlNs, ManualNodes, DefaultManualNodes);
            writer.WriteElementStringAsBooleanWithDefault("MultiSelect", XmlNs, MultiSelect, DefaultMultiSelect);
            writer.WriteElementStringAsBooleanWithDefault("ShowListBranches", XmlNs, ShowListBranches, DefaultShowListBranches);
        }

        #endregion

        #region Private Properties

        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();

                return BriviNexForms.XmlNamespace;
            }
        }

        #endregion

        #region Private Methods

        [NotNull]
        private BrowseMode DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<BrowseMode>();

            // The PropertyChanged delegate field is copied too, so the clone shares the original's
            // subscribers.
            return (BrowseMode)MemberwiseClone();
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        private bool Equals([NotNull] BrowseMode other)
        {
            // Only the public Equals(object) reaches this after a null and type check, so other is
            // a non-null BrowseMode.
            ContractUtils.RequiresNotNull(other, "other");

            return
                ManualNodes.Equals(other.ManualNodes) && MultiSelect.Equals(other.MultiSelect) &&
                ShowListBranches.Equals(other.ShowListBranches);
        }

        #endregion

        #region Public Operators

        // The static object.Equals handles two nulls as equal and one null as unequal, then defers
        // to the overridden Equals.
        public static bool operator ==([CanBeNull] BrowseMode left, [CanBeNull] BrowseMode right)
        {
            return Equals(left, right);
        }

        public static bool operator !=([CanBeNull] BrowseMode left, [CanBeNull] BrowseMode right)
        {
            return !Equals(left, right);
        }

        #endregion
    }
}
