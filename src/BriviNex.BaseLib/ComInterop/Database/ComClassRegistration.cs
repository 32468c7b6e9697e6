using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Microsoft.Win32;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.ComInterop.Database
{
    /// <summary>
    /// COM class registration.
    /// </summary>
    [Serializable]
    [CLSCompliant(true), ComVisible(false)]
    [Designable]
    [Editor("BriviNex.BaseLib.Design.ComClassRegistrationEditor, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class ComClassRegistration : ICloneable, INotifyPropertyChanged, ISupportInitialize
    {
        #region Public constants

        /// <summary>
        /// The empty string doubles as "not set": Register, RegisterClass and the ProgID writers
        /// compare against these defaults to decide whether to write or delete a value, so an empty
        /// name or ProgID is never written to the registry.
        /// </summary>
        public const string DefaultHumanReadableName = "";
        public const string DefaultObjectId = "";
        public const string DefaultProgId = "";
        public const bool DefaultUseComponentCategoriesManager = false;
        public const string DefaultVersionIndependentProgId = "";

        /// <summary>
        /// An empty CLSID marks a null registration; IsNull tests for it and ComRegistrar refuses
        /// to register or unregister such an instance.
        /// </summary>
        public static readonly Guid DefaultClsid = Guid.Empty;
        public static readonly Guid DefaultTypeLibId = Guid.Empty;

        #endregion


        #region Public static properties

        /// <summary>
        /// Returns a new empty collection on every read, so callers may mutate the result without
        /// affecting other instances; it serves as the default and as the comparison baseline for
        /// "no categories".
        /// </summary>
        [NotNull]
        public static Collection<Guid> DefaultImplementedCategories
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<Collection<Guid>>();

                return new Collection<Guid>();
            }
        }

        /// <summary>
        /// Each read builds a fresh instance with an empty CLSID, so IsNull is true on it and
        /// changes to one Null object never leak to another.
        /// </summary>
        [NotNull]
        public static ComClassRegistration Null
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<ComClassRegistration>();

                return new ComClassRegistration();
            }
        }

        #endregion


        #region Public instance constructors

        /// <summary>
        /// Constructor with default values.
        /// </summary>
        public ComClassRegistration()
            : this(DefaultClsid, DefaultProgId, DefaultVersionIndependentProgId)
        { }

        /// <summary>
        /// The copy gets its own category collection via ToList, so editing the copy's categories
        /// leaves the source untouched; the null check runs after the chained constructor, which
        /// already dereferences the argument.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public ComClassRegistration([NotNull] ComClassRegistration comClassRegistration)
            : this(comClassRegistration.Clsid,
            comClassRegistration.ProgId,
            comClassRegistration.VersionIndependentProgId,
            new Collection<Guid>(comClassRegistration.ImplementedCategories.ToList()))
        {
            ContractUtils.RequiresNotNull(comClassRegistration, "comClassRegistration");
            HumanReadableName = comClassRegistration.HumanReadableName;
            TypeLibId = comClassRegistration.TypeLibId;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ComClassRegistration"/> class
        /// with specified values.
        /// </summary>
        /// <param name="clsid">
        /// Clsid of the class.
        /// </param>
        public ComClassRegistration(Guid clsid)
            : this(clsid, DefaultProgId, DefaultVersionIndependentProgId)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ComClassRegistration"/> class
        /// with specified values.
        /// </summary>
        /// <param name="clsid">
        /// Clsid of the class.
        /// </param>
        /// <param name="progId">
        /// ProgID of the class.
        /// </param>
        /// <param name="versionIndependentProgId">
        /// Version-Independent ProgId of the class.
        /// </param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ComClassRegistration(Guid clsid, [NotNull] string progId, [NotNull] string versionIndependentProgId)
            : this(clsid, progId, versionIndependentProgId, DefaultImplementedCategories)
        {
            // These checks run after the chained constructor, which performs the same checks
            // first.
            ContractUtils.RequiresNotNull(progId, "progId");
            ContractUtils.RequiresNotNull(versionIndependentProgId, "versionIndependentProgId");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ComClassRegistration"/> class
        /// with specified values.
        /// </summary>
        /// <param name="clsid">
        /// Clsid of the class.
        /// </param>
        /// <param name="progId">
        /// ProgID of the class.
        /// </param>
        /// <param name="versionIndependentProgId">
        /// Version-Independent ProgId of the class.
        /// </param>
        /// <param name="implementedCategories">
        /// Collection of categories implemented by the class.
        /// </param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ComClassRegistration(Guid clsid, [NotNull] string progId, [NotNull] string versionIndependentProgId, [NotNull] Collection<Guid> implementedCategories)
        {
            ContractUtils.RequiresNotNull(progId, "progId");
            ContractUtils.RequiresNotNull(versionIndependentProgId, "versionIndependentProgId");
            ContractUtils.RequiresNotNull(implementedCategories, "implementedCategories");

            // The human-readable name and type library ID always start at their defaults here;
            // only the setters can change them.
            _clsid = clsid;
            _humanReadableName = DefaultHumanReadableName;
            _progId = progId;
            _versionIndependentProgId = versionIndependentProgId;
            // The collection is stored by reference, not copied, so later changes by the caller
            // show up in this instance.
            _implementedCategories = implementedCategories;
            _typeLibId = DefaultTypeLibId;
        }

        #endregion


        #region Public instance operators

        /// <summary>
        /// Reference equality first so two nulls compare equal and one null never reaches Equals.
        /// </summary>
        public static bool operator==([CanBeNull] ComClassRegistration first, [CanBeNull] ComClassRegistration second)
        {
            if (ReferenceEquals(first, second))
                return true;
            if (ReferenceEquals(first, null) || ReferenceEquals(second, null))
                return false;
            return first.Equals(second);
        }

        public static bool operator!=([CanBeNull] ComClassRegistration first, [CanBeNull] ComClassRegistration second)
        {
            return !(first == second);
        }

        #endregion


        #region Public instance properties

        /// <summary>
        /// Clsid (Class ID) of the COM class. That is the string form of GUID of its CLSID.
        /// </summary>
        [Description("COM object's class identifier (CLSID).")]
        [RefreshProperties(RefreshProperties.All)]
        [Editor("BriviNex.BaseLib.Design.GuidCreateNewEditor, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
        public Guid Clsid
        {
            get { return _clsid; }
            set
            {
                // Change notification is raised only when the value actually differs, so assigning
                // the same value is silent.
                Guid oldValue = _clsid;
                _clsid = value;
                if (_clsid != oldValue)
                    OnPropertyChanged();
            }
        }

        /// <summary>
        /// Human Readable Name of the COM class.
        /// </summary>
        [DefaultValue(DefaultHumanReadableName)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [Description("A human readable name that can be displayed in the user interface.")]
        [RefreshProperties(RefreshProperties.All)]
        [NotNull]
        public string HumanReadableName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return _humanReadableName;
            }
            set
            {
                // Null is rejected to keep the non-null invariant that RegisterClass and
                // GetHashCode rely on.
                ContractUtils.RequiresNotNull(value, "value");
                string oldValue = _humanReadableName;
                _humanReadableName = value;
                if (_humanReadableName != oldValue)
                    OnPropertyChanged();
            }
        }

        /// <summary>
        /// ProgID of the COM class.
        /// </summary>
        [DefaultValue(DefaultProgId)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [Description("A string value indicating the programmatic identifier (ProgID) of the COM object.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProgID")]
        [RefreshProperties(RefreshProperties.All)]
        [NotNull]
        public string ProgId
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return _progId;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                string oldValue = _progId;
                _progId = value;
                if (_progId != oldValue)
                    OnPropertyChanged();
            }
        }

        /// <summary>
        /// Version-Independent ProgID of the COM class.
        /// </summary>
        [DefaultValue(DefaultVersionIndependentProgId)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [Description("Version-independent programmatic identifier of the COM object application.")]
        [RefreshProperties(RefreshProperties.All)]
        [NotNull]
        public string VersionIndependentProgId
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return _versionIndependentProgId;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                string oldValue = _versionIndependentProgId;
                _versionIndependentProgId = value;
                if (_versionIndependentProgId != oldValue)
                    OnPropertyChanged();
            }
        }

        /// <summary>
        /// Class IDs of categories implemented by the COM class.
        /// </summary>
        [Description("The component categories implemented by the class.")]
        [RefreshProperties(RefreshProperties.All)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor("BriviNex.BaseLib.Design.ImplementedCategoriesEditor, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        [NotNull]
        public Collection<Guid> ImplementedCategories
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<Collection<Guid>>();
                return _implementedCategories;
            }
            // Only derived classes may replace the whole collection; outside callers edit its
            // contents instead. The comparison is by reference, so swapping in an equal but
            // distinct collection still notifies.
            protected set
            {
                ContractUtils.RequiresNotNull(value, "value");
                Collection<Guid> oldValue = _implementedCategories;
                _implementedCategories = value;
                if (_implementedCategories != oldValue)
                    OnPropertyChanged();
            }
        }

        [Category("Classification")]
        [Description("Determines whether this object is a null COM class registration.")]
        [DefaultValue(true)]
        public bool IsNull
        {
            // Only the CLSID decides nullness; a registration with a ProgID but an empty CLSID
            // still counts as null.
            get { return Clsid == Guid.Empty; }
        }

        /// <summary>
        /// Gets the object ID, that is either ProgID, {CLSID), or ProgID/{CLSID}.
        /// </summary>
        [Description("Contains the object ID, i.e. ProgID, {CLSID}, or ProgID/{CLSID}.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProgID")]
        [DefaultValue(DefaultObjectId)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [NotNull]
        public string ObjectId
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();

                // ProgID/{CLSID} when both are known, else whichever of them is.
                if (IsNull)
                    return ProgId;
                return (ProgId.Length == 0) ? ClsidString : ProgId + "/" + ClsidString;
            }
        }

        /// <summary>
        /// LIBID of the COM class.
        /// </summary>
        [Description("The globally unique identifier (GUID) of the Type Library associated with a COM object.")]
        [RefreshProperties(RefreshProperties.All)]
        public Guid TypeLibId
        {
            get { return _typeLibId; }
            set
            {
                Guid oldValue = _typeLibId;
                _typeLibId = value;
                if (_typeLibId != oldValue)
                    OnPropertyChanged();
            }
        }

        #endregion


        #region Public instance methods

        public override bool Equals([CanBeNull] object obj)
        {
            if (ReferenceEquals(obj, null))
                return false;
            // Exact type match so a base instance never equals a derived one, keeping equality
            // symmetric.
            if (GetType() != obj.GetType())
                return false;
            ComClassRegistration other = (ComClassRegistration) obj;
            return Equals(other);
        }

        /// <summary>
        /// Categories are left out, matching Equals, which also ignores them; uses ordinal string
        /// hashes while Equals compares with the current culture.
        /// </summary>
        public override int GetHashCode()
        {
            return Clsid.GetHashCode()
                ^ HumanReadableName.GetHashCode()
                ^ ProgId.GetHashCode()
                ^ TypeLibId.GetHashCode()
                ^ VersionIndependentProgId.GetHashCode();
        }

        public void Register([NotNull] RegistryKey classesRootRegistryKey)
        {
            ContractUtils.RequiresNotNull(classesRootRegistryKey, "classesRootRegistryKey");
            // Uses the registry-based category method by default since
            // DefaultUseComponentCategoriesManager is false.
            Register(classesRootRegistryKey, DefaultUseComponentCategoriesManager);
        }

        /// <summary>
        /// Registers this component in the Windows Registry.
        /// </summary>
        /// <param name="classesRootRegistryKey">
        /// Open HKEY_CLASSES_ROOT key to write to.
        /// </param>
        /// <param name="useComponentCategoriesManager">
        /// <b>True</b> to use the Windows API-based method - new and recommended, available on Windows 2000 and higher;
        /// <b>False</b> to use the Registry-based method - old and less programmer-friendly, available on Windows 98 and higher,
        /// but still available on the latest systems.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "ComClassRegistration")]
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "CreateSubKey")]
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "OpenSubKey")]
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "RegistryKey")]
        [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
        public virtual void Register([NotNull] RegistryKey classesRootRegistryKey, bool useComponentCategoriesManager)
        {
            ContractUtils.RequiresNotNull(classesRootRegistryKey, "classesRootRegistryKey");

            // The CLSID key must already exist and be writable; it is opened rather than created
            // so a missing CLSID root is reported instead of silently created.
            RegistryKey clsidRegistryKey = classesRootRegistryKey.OpenSubKey(Constants.ClsidRegistryKeyName, true);
            if (clsidRegistryKey == null)
                throw new InvalidOperationException(Strings.ExceptionComClassRegistration_RegistryKeyWasNotFound("CLSID"));
            try
            {
                // CreateSubKey opens the class key if it already exists, so re-registering
                // overwrites values in place rather than failing.
                RegistryKey classRegistryKey = clsidRegistryKey.CreateSubKey(ClsidString);
                try
                {
                    RegisterClass(classRegistryKey);
                    RegisterClassCategories(classRegistryKey, useComponentCategoriesManager);
                }
                finally
                {
                    classRegistryKey.TryClose();
                }

                // ProgID keys are written only when set; an empty ProgID would otherwise create a
                // key named "" under the classes root.
                if (ProgId != DefaultProgId)
                {
                    RegistryKey progIdRegistryKey = classesRootRegistryKey.CreateSubKey(ProgId);
                    try
                    {
                        RegisterProgId(progIdRegistryKey);
                    }
                    finally
                    {
                        progIdRegistryKey.TryClose();
                    }
                }

                if (VersionIndependentProgId != DefaultVersionIndependentProgId)
                {
                    // The version-independent key points back to the CLSID and its CurVer names
                    // ProgId, so it is best written with ProgId already set.
                    RegistryKey versionIndependentProgIdRegistryKey = classesRootRegistryKey.CreateSubKey(VersionIndependentProgId);
                    try
                    {
                        RegisterVersionIndependentProgId(versionIndependentProgIdRegistryKey);
                    }
                    finally
                    {
                        versionIndependentProgIdRegistryKey.TryClose();
                    }
                }
            }
            finally
            {
                // Every opened key is closed in finally blocks so an exception in any step still
                // releases the handles.
                clsidRegistryKey.TryClose();
            }
        }

        public void Unregister([NotNull] RegistryKey classesRootRegistryKey)
        {
            ContractUtils.RequiresNotNull(classesRootRegistryKey, "classesRootRegistryKey");
            Unregister(classesRootRegistryKey, DefaultUseComponentCategoriesManager);
        }

        /// <summary>
        /// Unregisters this component in the Windows Registry.
        /// </summary>
        /// <param name="classesRootRegistryKey">
        /// Open HKEY_CLASSES_ROOT key to write to.
        /// </param>
        /// <param name="useComponentCategoriesManager">
        /// <b>True</b> to use the Windows API-based method - new and recommended, available on Windows 2000 and higher;
        /// <b>False</b> to use the Registry-based method - old and less programmer-friendly, available on Windows 98 and higher,
        /// but still available on the latest systems.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "ComClassRegistration")]
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "OpenSubKey")]
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "RegistryKey")]
        [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
        public virtual void Unregister([NotNull] RegistryKey classesRootRegistryKey, bool useComponentCategoriesManager)
        {
            ContractUtils.RequiresNotNull(classesRootRegistryKey, "classesRootRegistryKey");

            RegistryKey clsidRegistryKey = classesRootRegistryKey.OpenSubKey(Constants.ClsidRegistryKeyName, true);
            if (clsidRegistryKey == null)
                throw new InvalidOperationException(Strings.ExceptionComClassRegistration_RegistryKeyWasNotFound("CLSID"));
            try
            {
                // Categories are removed before the class tree; once the class key is gone there
                // is nothing left beneath it to remove.
                UnregisterClassCategories(clsidRegistryKey, useComponentCategoriesManager);
                // Only the CLSID tree is removed; ProgID and version-independent ProgID keys
                // written by Register stay in place.
                UnregisterClass(clsidRegistryKey);
            }
            finally
            {
                clsidRegistryKey.TryClose();
            }
        }

        public override string ToString()
        {
            ContractUtils.EnsuresNotNullResult<string>();

            return String.Format(CultureInfo.CurrentCulture, "Clsid:{0}", ObjectId);
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        /// <remarks>
        /// This is a deep (i.e. true structural) clone, NOT shallow/MemberwiseClone.
        /// </remarks>
        public virtual object Clone()
        {
            // A deep clone, so the copy's categories collection is independent of this one.
            return DeepClone();
        }

        #endregion


        #region Public instance events

        /// <summary>
        /// Fired when a property value changes.
        /// </summary>
        [field: NonSerialized]
        [Description("Occurs when a property value changes.")]
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion


        #region ISupportInitialize Interface

        /// <summary>
        /// Setup before initialization of a component from properties.
        /// </summary>
        public void BeginInit()
        {
            // Clears in place rather than replacing the collection, so designer-supplied items
            // added during initialization land in the existing instance.
            ImplementedCategories.Clear();
        }

        public void EndInit()
        {
            // Nothing to do.
        }

        #endregion


        #region Protected instance methods

        /// <summary>
        /// Indicates whether the current <see cref="ComClassRegistration"/> instance is equal to
        /// another <see cref="ComClassRegistration"/> instance.
        /// </summary>
        /// <param name="other">
        /// A <see cref="ComClassRegistration"/> instance to compare with this instance.
        /// </param>
        /// <returns>
        /// <b>True</b> to indicate the instances are equal, <b>false</b> otherwise.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] ComClassRegistration other)
        {
            ContractUtils.RequiresNotNull(other, "other");

            // Categories are not compared, so two registrations differing only in categories are
            // equal; strings use culture-aware comparison.
            return Clsid == other.Clsid
                && string.Equals(HumanReadableName, other.HumanReadableName, StringComparison.CurrentCulture)
                && string.Equals(ProgId, other.ProgId, StringComparison.CurrentCulture)
                && TypeLibId == other.TypeLibId
                && string.Equals(VersionIndependentProgId, other.VersionIndependentProgId, StringComparison.CurrentCulture);
        }

        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        protected virtual void OnPropertyChanged([CallerMemberName, CanBeNull] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Registers COM class in Windows Registry.
        /// </summary>
        /// <param name="classRegistryKey">
        /// Open registry key representing the COM class.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "ComClassRegistration")]
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "CreateSubKey")]
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "ProgID")]
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "RegisterClass")]
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "RegistryKey")]
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "TypeLib")]
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "VersionIndependentProgID")]
        [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
        protected virtual void RegisterClass([NotNull] RegistryKey classRegistryKey)
        {
            ContractUtils.RequiresNotNull(classRegistryKey, "classRegistryKey");

            // ProgID
            if (HumanReadableName != DefaultHumanReadableName)
                classRegistryKey.SetValue(null, HumanReadableName);
            // For each optional value, an empty setting deletes any stale subkey left by an
            // earlier registration; missing keys are tolerated by passing false.
            if (ProgId == DefaultProgId)
                classRegistryKey.DeleteSubKey("ProgID", false);
            else
                classRegistryKey.CreateSubKey("ProgID").SetValue(null, ProgId);
            // VersionIndependentProgID
            if (VersionIndependentProgId == DefaultVersionIndependentProgId)
                classRegistryKey.DeleteSubKey("VersionIndependentProgID", false);
            else
                classRegistryKey.CreateSubKey("VersionIndependentProgID").SetValue(null, VersionIndependentProgId);
            // TypeLib
            if (TypeLibId == DefaultTypeLibId)
                classRegistryKey.DeleteSubKey("TypeLib", false);
            else
                classRegistryKey.CreateSubKey("TypeLib").SetValue(null, TypeLibId.ToString("B"));
        }

        /// <summary>
        /// Registers COM class categories in the Windows Registry.
        /// </summary>
        /// <param name="classRegistryKey">
        /// Open registry key representing the COM class.
        /// </param>
        /// <param name="useComponentCategoriesManager">
        /// <b>True</b> to use the Windows API-based method - new and recommended, available on Windows 2000 and higher;
        /// <b>False</b> to use the Registry-based method - old and less programmer-friendly, available on Windows 98 and higher,
        /// but still available on the latest systems.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "ComClassRegistration")]
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "CreateSubKey")]
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "RegisterClassCategories")]
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "RegistryKey")]
        [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
        protected virtual void RegisterClassCategories([NotNull] RegistryKey classRegistryKey, bool useComponentCategoriesManager)
        {
            ContractUtils.RequiresNotNull(classRegistryKey, "classRegistryKey");

            // Categories
            if (ImplementedCategories.SequenceEqual(DefaultImplementedCategories))
                classRegistryKey.DeleteSubKeyTree("Implemented Categories", false);
            else
            {
                RegistryKey implementedCategoriesKey = classRegistryKey.CreateSubKey("Implemented Categories");
                foreach (Guid category in ImplementedCategories)
                {
                    // Each category becomes an empty subkey named by its braced GUID.
                    implementedCategoriesKey.CreateSubKey(category.ToString("B"));
                }
            }
        }

        /// <summary>
        /// Registers COM ProgID in the Windows Registry.
        /// </summary>
        /// <param name="progIdRegistryKey">
        /// Open registry key representing the COM ProgID.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "ComClassRegistration")]
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "CreateSubKey")]
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "RegistryKey")]
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "RegisterProgId")]
        [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
        protected virtual void RegisterProgId([NotNull] RegistryKey progIdRegistryKey)
        {
            ContractUtils.RequiresNotNull(progIdRegistryKey, "progIdRegistryKey");

            // HumanReadableName
            if (HumanReadableName != DefaultHumanReadableName)
                progIdRegistryKey.SetValue(null, HumanReadableName);

            // CLSID
            RegistryKey clsidRegistryKey = progIdRegistryKey.CreateSubKey("CLSID");
            // The ProgID's CLSID value uses the same braced form as the class key name so the two
            // resolve to each other.
            clsidRegistryKey.SetValue(null, ClsidString);
        }

        /// <summary>
        /// Registers COM Version-Independent ProgID in the Registry.
        /// </summary>
        /// <param name="versionIndependentProgIdRegistryKey">
        /// Open registry key representing the COM version-independent ProgID.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "ComClassRegistration")]
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "CreateSubKey")]
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "RegistryKey")]
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "RegisterVersionIndependentProgId")]
        [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
        protected virtual void RegisterVersionIndependentProgId([NotNull] RegistryKey versionIndependentProgIdRegistryKey)
        {
            ContractUtils.RequiresNotNull(versionIndependentProgIdRegistryKey, "versionIndependentProgIdRegistryKey");

            // HumanReadableName
            if (HumanReadableName != DefaultHumanReadableName)
                versionIndependentProgIdRegistryKey.SetValue(null, HumanReadableName);

            // CLSID
            RegistryKey clsidRegistryKey = versionIndependentProgIdRegistryKey.CreateSubKey("CLSID");
            clsidRegistryKey.SetValue(null, ClsidString);

            // CurVer
            RegistryKey curverRegistryKey = versionIndependentProgIdRegistryKey.CreateSubKey("CurVer");
            // CurVer names the versioned ProgID; it is written even when ProgId is empty.
            curverRegistryKey.SetValue(null, ProgId, RegistryValueKind.String);
        }

        /// <summary>
        /// Unregisters COM class from Windows Registry.
        /// </summary>
        /// <param name="clsidRegistryKey">
        /// Open registry key for the coclass.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected virtual void UnregisterClass([NotNull] RegistryKey clsidRegistryKey)
        {
            ContractUtils.RequiresNotNull(clsidRegistryKey, "clsidRegistryKey");

            // Removes the whole class subtree, including categories, ProgID pointers and TypeLib
            // under it.
            clsidRegistryKey.TryDeleteSubKeyTree(Clsid.ToString("B"));
        }

        /// <summary>
        /// Unregisters ComClass categories in the Registry.
        /// </summary>
        /// <param name="clsidRegistryKey">
        /// </param>
        /// <param name="useComponentCategoriesManager">
        /// <b>True</b> to use the Windows API-based method - new and recommended, available on Windows 2000 and higher;
        /// <b>False</b> to use the Registry-based method - old and less programmer-friendly, available on Windows 98 and higher,
        /// but still available on the latest systems.
        /// </param>
        protected virtual void UnregisterClassCategories([NotNull] RegistryKey clsidRegistryKey,
            bool useComponentCategoriesManager)
        {
            ContractUtils.RequiresNotNull(clsidRegistryKey, "clsidRegistryKey");

            // Categories
            clsidRegistryKey.TryDeleteSubKeyTree(Clsid.ToString("B") + @"\Implemented Categories");
        }

        #endregion


        #region Private instance properties

        /// <summary>
        /// Gets the String representation of <see cref="Clsid"/> in the "B" format, including the curly brackets.
        /// </summary>
        [NotNull]
        private string ClsidString
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // The "B" format wraps the GUID in braces, which is the form used as the class key
                // name under CLSID.
                return Clsid.ToString("B");
            }
        }

        #endregion


        #region Private instance methods

        [NotNull]
        private ComClassRegistration DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<ComClassRegistration>();

            // A copy of the runtime type, with its own category collection and no event handlers.
            var clone = (ComClassRegistration) MemberwiseClone();
            clone.PropertyChanged = null;
            clone._implementedCategories = new Collection<Guid>(ImplementedCategories.ToList());
            return clone;
        }

        #endregion


        #region Object invariant

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // These are class fields, are always initialized with non-null values and never assigned null.
            // Therefore, non-null contract would always be fulfilled.
            Contract.Invariant(_humanReadableName != null);
            // The constructors and setters reject null for these fields, so each invariant holds
            // after every public call.
            Contract.Invariant(_implementedCategories != null);
            Contract.Invariant(_progId != null);
            Contract.Invariant(_versionIndependentProgId != null);
        }

        #endregion


        #region Private fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Guid _clsid;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _humanReadableName;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private Collection<Guid> _implementedCategories;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _progId;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Guid _typeLibId;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _versionIndependentProgId;

        #endregion


        #region ResetXxx and ShouldSerializeXxx methods

        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TurnOff")]
        private void ResetClsid()
        {
            Clsid = DefaultClsid;
        }

        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TurnOff")]
        private bool ShouldSerializeClsid()
        {
            return Clsid != DefaultClsid;
        }

        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TurnOff")]
        private void ResetImplementedCategories()
        {
            // Assigning a fresh empty collection replaces the reference and so raises
            // PropertyChanged.
            ImplementedCategories = DefaultImplementedCategories;
        }

        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TurnOff")]
        private bool ShouldSerializeImplementedCategories()
        {
            // Compared as a set, so order and duplicates are ignored when deciding whether to
            // serialize.
            return !new GuidSet(ImplementedCategories).SetEquals(DefaultImplementedCategories);
        }

        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TurnOff")]
        private void ResetTypeLibId()
        {
            TypeLibId = DefaultTypeLibId;
        }

        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TurnOff")]
        private bool ShouldSerializeTypeLibId()
        {
            return TypeLibId != DefaultTypeLibId;
        }

        #endregion
    }
}
