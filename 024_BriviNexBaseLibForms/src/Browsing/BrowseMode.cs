/*
 * Holds three boolean options for tree browsing (manual node adding, multi-select output and
 * whether list views show branches) and raises PropertyChanged whenever one of them actually
 * changes value. Each property setter writes its backing field and then calls OnPropertyChanged,
 * which fills in the property name automatically. Equality and hashing use the three current
 * values, so two instances with the same settings compare equal. The event itself is not
 * serialized, so a copy restored from serialized data starts with no subscribers.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Tree browsing mode.
    /// </summary>
    [Designable]
    [Serializable]
    [Instances(typeof(BrowseMode))]
    [Instances("BriviNex.BaseLibFactory.Forms.Browsing.BrowseModeInstances, BriviNex.BaseLibFactory, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class BrowseMode : Parameters, INotifyPropertyChanged
    {
        /// <summary>Default property value.</summary>
        public const bool DefaultManualNodes = true;

        /// <summary>Default property value.</summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        public const bool DefaultMultiSelect = false;

        /// <summary>Default property value.</summary>
        public const bool DefaultShowListBranches = true;


        /// <summary>
        /// Constructor. Initializes a new instance of the <see cref="BrowseMode"/> class.
        /// </summary>
        public BrowseMode()
            : this(false, true, true)
        {
        }

        // Hidden from the debugger so that only the ManualNodes property is shown; it starts as
        // true to match DefaultManualNodes.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DefaultValue(true)]
        private bool _manualNodes = true;

        /// <summary>
        /// Determines whether the user will be allowed to add nodes manually.
        /// </summary>
        [Description("Determines whether the user will be allowed to add nodes manually.")]
        [ValidValue(true)]
        [PropertyBehavior(true)]
        [ValidValue(false)]
        [DefaultValue(true)]
        public bool ManualNodes
        {
            get { return _manualNodes; }
            set
            {
                // The comparison means assigning the current value does nothing and raises no
                // event, so listeners only hear about real changes.
                if (value != _manualNodes)
                {
                    _manualNodes = value;
                    // CallerMemberName supplies "ManualNodes" as the property name here, so
                    // renaming the property also changes the name that listeners receive.
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Determines whether the dialog allows the user to select multiple nodes as output.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [Description("Determines whether the dialog allows the user to select multiple nodes as output.")]
        [RefreshProperties(RefreshProperties.All)]
        [DefaultValue(false)]
        [ValidValue(true)]
        [Category("Mode")]
        [ValidValue(false)]
        [PropertyBehavior(true)]
        public bool MultiSelect
        {
            get { return _multiSelect; }
            set
            {
                // Same guard as in ManualNodes: the event is raised only when the stored value
                // actually flips.
                if (value != _multiSelect)
                {
                    _multiSelect = value;
                    OnPropertyChanged();
                }
            }
        }

        // Has no initializer, so it starts as false, which matches DefaultMultiSelect.
        [DefaultValue(false)] [DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool _multiSelect;

        // Starts as true to match DefaultShowListBranches and is hidden from the debugger in
        // favour of the property.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DefaultValue(true)]
        private bool _showListBranches = true;

        /// <summary>
        /// Determines whether the list view will also show the browseable tree branches.
        /// </summary>
        [Description("Determines whether the list view will also show the browseable tree branches.")]
        [ValidValue(true)]
        [PropertyBehavior(true)]
        [ValidValue(false)]
        [DefaultValue(true)]
        public bool ShowListBranches
        {
            get { return _showListBranches; }
            set
            {
                // As in the other setters, the event fires only on a real change.
                if (value != _showListBranches)
                {
                    _showListBranches = value;
                    OnPropertyChanged();
                }
            }
        }


        // The parameter order is multiSelect, manualNodes, showListBranches, which differs from
        // the order of the assignments below. The public constructor's (false, true, true)
        // therefore means MultiSelect false, ManualNodes true and ShowListBranches true. These
        // match the field initializers, so no setter detects a change during default construction.
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private BrowseMode(bool multiSelect, bool manualNodes, bool showListBranches)
        {
            ManualNodes = manualNodes;
            MultiSelect = multiSelect;
            ShowListBranches = showListBranches;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        private bool Equals([NotNull] BrowseMode other)
        {
            // Compares only the three option values. Inherited state is not part of the
            // comparison.
            return ManualNodes == other.ManualNodes && MultiSelect == other.MultiSelect && ShowListBranches == other.ShowListBranches;
        }

        /// <summary>Tests for object equality.</summary>
        /// <param name="obj">Object to compare.</param>
        /// <returns>True if the objects are equal.</returns>
        public override bool Equals([CanBeNull] object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Requires the exact same runtime type, so an instance of a derived class never equals
            // a plain BrowseMode, even when all three flags match.
            if (obj.GetType() != this.GetType())
                return false;
            return Equals((BrowseMode) obj);
        }

        /// <summary>
        /// Gets a hash code for the object.
        /// </summary>
        /// <returns>Hash code.</returns>
        public override int GetHashCode()
        {
            unchecked
            {
                // The result depends on mutable properties, so changing a property after the
                // instance is stored in a hash-based collection makes it unfindable there. Worked
                // example for the defaults (true, false, true), where a bool hashes to 1 for true
                // and 0 for false: 0*397^1 = 1, then 1*397^0 = 397, then 397*397^1 = 157609^1 =
                // 157608.
                int result = 0;
                result = (result * 397) ^ (ManualNodes.GetHashCode());
                result = (result * 397) ^ (MultiSelect.GetHashCode());
                result = (result * 397) ^ (ShowListBranches.GetHashCode());
                return result;
            }
        }

        /// <summary>
        /// Notifies clients that a property value has changed.
        /// </summary>
        [Description("Notifies clients that a property value has changed.")]
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Implements the behavior when a property changes.
        /// </summary>
        /// <param name="propertyName">The name of the property that is changed.</param>
        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        protected void OnPropertyChanged([NotNull] [CallerMemberName] string propertyName = "")
        {
            // Checks the name before any handler runs. The default "" only applies when the caller
            // passes nothing and CallerMemberName cannot supply a name.
            Requires.NotNull(propertyName, nameof(propertyName));

            // Copying the delegate to a local means a subscriber removed between the null check
            // and the call cannot cause a null invocation.
            var handler = PropertyChanged;
            if (handler != null)
                handler.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>Test for instances equivalence.</summary>
        /// <param name="left">Left instance.</param>
        /// <param name="right">Right instance.</param>
        /// <returns>True if instances are equivalent.</returns>
        public static bool operator ==([CanBeNull] BrowseMode left, [CanBeNull] BrowseMode right)
        {
            // This resolves to the static object.Equals. That method returns true when both sides
            // are null and false when only one is null; otherwise it calls the virtual Equals
            // above. It therefore never re-enters this operator.
            return Equals(left, right);
        }

        /// <summary>Test for instances non-equivalence.</summary>
        /// <param name="left">Left instance.</param>
        /// <param name="right">Right instance.</param>
        /// <returns>False if instances are equivalent.</returns>
        public static bool operator !=([CanBeNull] BrowseMode left, [CanBeNull] BrowseMode right)
        {
            // Defined as the exact negation of the == operator, so the two operators can never
            // disagree.
            return !Equals(left, right);
        }
    }
}
