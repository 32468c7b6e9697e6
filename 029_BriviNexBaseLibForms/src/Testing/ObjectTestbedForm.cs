/*
 * Lets a user pick a type, keep named object instances, choose a method, fill its arguments in a
 * property grid and invoke it. The current "this" type and object live in _selectedTypeInstance.
 * The ThisType and ThisInstance setters change it and then call SelectedTypeInstanceChanged, which
 * refills the method list. A method picked in the combo becomes _selectedMethod, and
 * MakeArgumentsProperties turns it into the grid's selected object. Enabled states are recomputed
 * by the Update*Buttons methods. Save and load each combine one half from the argument grid with
 * one half from the instance list. InvokeMethod0 takes a boxed parameter object and hands its
 * result or error back to the form's thread through Control.Invoke.
 */
namespace BriviNex.BaseLib.Forms.Testing
{
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Security;
using System.Diagnostics.Contracts;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Persistence;
using BriviNex.BaseLib.Reflection;
using BriviNex.BaseLib.Serialization;
using BriviNex.BaseLib.Security.Permissions;
using BriviNex.BaseLib.Testing;
using TypeConverterEx = BriviNex.BaseLib.Forms.Common.TypeConverterEx;



/// <include file='Documentation/CodeDoc/ObjectTestbedForm.xml' path='doc/class[@name="ObjectTestbedForm"]/description/*' />
/// <threadsafety static="false" instance="false"/>
/// <seealso cref="ObjectTestbedFormAction"/>
[ComVisible(false)]
[System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5207:DesignerImpliesDesignable", Justification = "Designer is really not used on this type.")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
    Justification = "Tested - it cannot be tested in parallel to other processes.")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Designer.")]
[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Testbed", Justification = "Testbed is a real English word.")]
[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
public partial class ObjectTestbedForm : Form
{

 #region Private Fields

 /// <summary>
 /// Type list for the all-types tree. It starts as an empty sequence rather than null, which
 /// ObjectInvariant requires.
 /// </summary>
 [NotNull]
 private IEnumerable<Type> _types = Enumerable.Empty<Type>();

 /// <summary>
 /// Type list for the favorites tree. Like _types, it is never null.
 /// </summary>
 [NotNull]
 private IEnumerable<Type> _favoriteTypes = Enumerable.Empty<Type>();

/// <summary>
/// The current "this" pair: a base type plus an optional instance. Null means no type is chosen;
/// then methods cannot be bound and the arguments grid is cleared by SelectedMethodChanged.
/// </summary>
[CanBeNull]
private TypeInstance _selectedTypeInstance;
private bool _methodComboBoxInitializing;


/// <summary>
/// Wrapper around the method picked in the combo, rebuilt by SelectedMethodChanged. While it is
/// null, UpdateMethodButtons keeps the invoke button disabled.
/// </summary>
[CanBeNull]
private MethodBaseWithParameters _selectedMethod;


/// <seealso cref="FillMethods"/>
[NotNull]
private readonly MultipleItemsForOneKeyDictionary<Type, MethodInfo> _extensionMethodCache = new MultipleItemsForOneKeyDictionary<Type, MethodInfo>();

/// <seealso cref="FillMethods"/>
[NotNull]
private readonly MultipleItemsForOneKeyDictionary<Type, MethodInfo> _extensionFavoriteMethodCache = new MultipleItemsForOneKeyDictionary<Type, MethodInfo>();

/// <summary>
/// Reset to null each time MakeArgumentsProperties rebuilds the grid object, and when
/// SelectedMethodChanged finds no selected type.
/// </summary>
[SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields", Justification = "The field is kept to save a recomputation only.")]
[CanBeNull]
private PropertyDescriptor _staticPropertyDescriptor;

/// <summary>
/// Grid descriptor of the "this" row. ToThis writes into it in place only while it is non-null;
/// otherwise it falls back to the ThisInstance setter. Every rebuild of the arguments object resets
/// it to null.
/// </summary>
[CanBeNull]
private DynamicPropertyDescriptor _thisPropertyDescriptor;

/// <summary>
/// Shared event properties object; ObjectInvariant requires it to be non-null.
/// </summary>
[NotNull]
private readonly DynamicProperties _events = new DynamicProperties { DisplayValue = "" };

/// <summary>
/// Named store of saved instances. The constructor subscribes to InstanceCloning only when the
/// store is a DictionaryInstanceStore, so a store assigned later through Instances gets no such
/// subscription.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
private IInstanceStore _instances = new DictionaryInstanceStore();

/// <summary>
/// Backing value of InitialAction. DoAction maps only UseType and Instantiate to button clicks.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
private ObjectTestbedFormAction _initialAction;

/// <summary>
/// Formatting settings shared by method captions (RefreshTypeNamesMethods,
/// MethodBaseWithParameters) and by ImportedNamespaces.
/// </summary>
[NotNull]
private readonly TypeNameFormatInfo _typeNameFormatInfo = new TypeNameFormatInfo();

/// <summary>
/// Argument-grid half of the save condition, set by UpdateArgumentButtons. Save is enabled only
/// while this and _saveInstanceButtonEnabledI are both true.
/// </summary>
private bool _saveInstanceButtonEnabledA;
/// <summary>
/// Instance-list half of the save condition, set by UpdateInstanceButtons when a stored name is
/// focused.
/// </summary>
private bool _saveInstanceButtonEnabledI;
/// <summary>
/// Runtime type of the focused stored instance, or null. Load needs both this and
/// _loadInstanceDestType.
/// </summary>
[CanBeNull]
private Type _loadInstanceSourceType;
/// <summary>
/// Type of the grid entry that a loaded instance could replace. It stays null for the "this" row
/// and for entries flagged justChoice.
/// </summary>
[CanBeNull]
private Type _loadInstanceDestType;
/// <summary>
/// List of events paired with instances; ObjectInvariant requires it to be non-null.
/// </summary>
[NotNull]
private readonly List<EventWithInstance> _eventsWithInstance = new List<EventWithInstance>();

/// <summary>
/// Adds images and tooltips to methodComboBox. It is created in the constructor and disposed in
/// Dispose together with components.
/// </summary>
[NotNull]
private readonly ComboBoxWithImage _methodComboBoxWithImage;


/// <summary>
/// Backing field of InvokeMethodProcessing. The update methods read it to disable the type buttons,
/// the invoke button, entry-to-this and instance-to-this while a call runs.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
private bool _invokeMethodProcessing;
private bool _isActive;

/// <summary>
/// Defaults to true, so clone warnings are shown unless a caller turns them off.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
private bool _showCloneWarnings = true;

#endregion


#region Construction

/// <summary>
/// Parameterless constructor.
/// </summary>
[SecuritySafeCritical]
[SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands", Justification = "Designer.")]
public ObjectTestbedForm()
{
    // Must run first: it creates every control that the following lines configure.
    InitializeComponent();
    // Taken right after the resources are applied, so it holds the resource caption that ResetText
    // and ShouldSerializeText compare against.
    _initialText = Text;
    // Minimum pane sizes in pixels; the splitters cannot be dragged past them.
    leftSplitContainer.Panel2MinSize = 289;
    mainSplitContainer.Panel2MinSize = 150;
    rightSplitContainer.Panel1MinSize = 286;
    rightSplitContainer.Panel2MinSize = 134;

    // Both trees share one image list and one sort comparer, so nodes in either tab look and sort
    // alike.
    typesTreeView.ImageList = smallImageList;
    typesTreeView.TreeViewNodeSorter = new ObjectTestbedTreeNodeComparer();
    favoriteTypesTreeView.ImageList = smallImageList;
    favoriteTypesTreeView.TreeViewNodeSorter = new ObjectTestbedTreeNodeComparer();
    // The list is already attached to the trees, and images added now are visible through that
    // shared reference.
    MemberTypeImages.InitializeImageList(smallImageList);
    // Built after the image list is filled, so the combo wrapper gets the populated list.
    _methodComboBoxWithImage = new ComboBoxWithImage(methodComboBox, smallImageList);
    _methodComboBoxWithImage.SetToolTip(toolTip1);
    // Also selects the entry that matches _typeNameFormatInfo's current format.
    FillTypeNameDisplayComboBox();

    PropertyGridCustomOrderTabExtension.AddPropertyCustomOrderTab(argumentsPropertyGrid, false, true, true);

    // Only the dictionary store exposes InstanceCloning, so other stores get no clone hook.
    if (_instances is DictionaryInstanceStore dictionaryInstanceStore)
    {
        dictionaryInstanceStore.InstanceCloning += dictionaryInstanceStore_InstanceCloning;
    }
    // Null keeps the selection, true clears and refills the list, and false skips renaming the
    // items.
    FillInstances(null, true, false);

    // No type is selected yet, so both type buttons start disabled.
    UpdateTypeButtons(null);
    FillMethods(true, true);

    // _selectedMethod is still null here, so invoke starts disabled; argument buttons are derived
    // from the empty grid.
    UpdateMethodButtons();
    UpdateArgumentButtons();
}

#endregion


#region Public Methods

/// <summary>
/// Returns all types for which the forms offers a testing capability.
/// </summary>
[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "Method is easier to call than many properties.")]
[NotNull]
public static IEnumerable<Type> GetAllTypes()
{
    // Code Contracts postcondition: the result is never null.
    Contract.Ensures(Contract.Result<IEnumerable<Type>>() != null);

    // Returns an empty sequence, so callers receive no types from this method.
    return Enumerable.Empty<Type>();
}

/// <summary>
/// Keeps current instance to be the first of all types.
/// </summary>
/// <param name="types"></param>
[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "Contract")]
[NotNull]
public static IEnumerable<Type> UsableTypes([NotNull] IEnumerable<Type> types)
{
    // Iterator method: the loop below does no work until the result is enumerated.
    Contract.Requires(types != null, "types");
    Contract.Ensures(Contract.Result<IEnumerable<Type>>() != null);

    // No-op body for the promise; it exists only to capture the type being checked.
    void doNothing(Type t) {}

    // C# static classes compile as abstract sealed. For them the types of their public static
    // properties are yielded instead of the class itself. Example: a static class with properties
    // of type int and string yields int, then string. Two properties of the same type yield it
    // twice.
    foreach (Type type in types)
    {
        // Static class?
        if (type.IsAbstract && type.IsSealed)
        {
            // Are there any suitable static properties?
            PropertyInfo[] properties = type.GetProperties(BindingFlags.Public | BindingFlags.Static);
            foreach (PropertyInfo property in properties)
            {
                Type promiseType = property.PropertyType; // Needed because of "this" pointer
                IDisposable propertyPromise;
                try {
                    // A SecurityException skips only this property; any other exception ends the
                    // enumeration and reaches the consumer.
                    propertyPromise = SecurityHelper.CreateSubtreePromise(SecurityPermissionFlags.UnmanagedCode | SecurityPermissionFlags.ControlEvidence, p => doNothing(promiseType));
                }
                catch (SecurityException)
                {
                    // skip
                    continue;
                }
                // The yield sits inside the using, so the promise is disposed when the consumer
                // asks for the next item or disposes the enumerator.
                using (propertyPromise)
                    yield return property.PropertyType;
            }
            // Skip everything else within a static class
            continue;
        }
        else
        {
            IDisposable typePromise;
            try {
                // Same check as for properties, applied to the type itself; a SecurityException
                // skips the type.
                typePromise = SecurityHelper.CreateSubtreePromise(SecurityPermissionFlags.UnmanagedCode | SecurityPermissionFlags.ControlEvidence, p => doNothing(type));
            }
            catch (SecurityException)
            {
                // skip
                continue;
            }
            // Disposed once the consumer moves past this type.
            using (typePromise)
                yield return type;
        }
    }
}

/// <summary>
/// Sets a collection of initial and "usable" types.
/// </summary>
/// <param name="types"></param>
/// <remarks>
/// Flat collection of types will be shown in the designated tab of the tree view.
/// </remarks>
public void SetOnlyUsableTypes(
    [NotNull] IEnumerable<Type> types)
{
    // Only validates the argument; the sequence is neither stored nor enumerated here.
    Contract.Requires(types != null);
}

/// <summary>
/// Retrieves, optionally creates or removes children of specified category in the static tree view.
/// </summary>
/// <param name="newSelectedInstanceName">
/// Name of the item to be selected, or <b>null</b> to keep the selection.
/// </param>
/// <param name="clearAll">
/// True to clear and refill the list; false to only add new instances.
/// </param>
/// <param name="refreshItemNames">
/// True to refresh items' names in the list.
/// </param>
public void RefreshInstances(
    [LocalizationRequired(false), CanBeNull] string newSelectedInstanceName,
    bool clearAll,
    bool refreshItemNames)
{
    // Public entry point that forwards the same three arguments to FillInstances.
    FillInstances(newSelectedInstanceName, clearAll, refreshItemNames);
}

#endregion


#region Public Properties

/// <summary>
/// Gets or sets maximum number of rows allowed in the events list.
/// </summary>
public int MaximumEvents
{
    // Holds no state of its own; reads and writes the events panel's limit.
    get { return eventsPropertyGridPanel.MaximumEvents; }
    set { eventsPropertyGridPanel.MaximumEvents = value; }
}


/// <summary>
/// Gets or sets a value that represents the currently selected type in the list view or combo boxes.
/// </summary>
/// <exception cref="System.ArgumentException">
/// When the specified type is unknown and cannot be added.
/// </exception>
[CanBeNull]
public Type CurrentType
{
    get
    {
        // Checks the all-types tree first and then the favorites tree; see
        // GetTypeFromTypesTreeViews.
        Type type = GetTypeFromTypesTreeViews();
        return type;
    }
    // Tries the all-types tree without making the match current, then the favorites tree with
    // ifFoundSetCurrent true. Only a non-null type that neither tree accepts throws; null never
    // throws.
    set
    {
        // First search in all types if it the value can be selected.
        if (!SelectType(GetTypesTreeView(true), value, false))
        {
            // ... and in favorite tab
            if (!SelectType(GetTypesTreeView(false), value, true))
            {
                // taking care about null
                if (value != null)
                    throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, TestingResource.ObjectTestbedForm_CurrenTypeException_TextFormat, value.Name));
            }
        }
    }
}

/// <summary>
/// Gets or sets the type on which methods are invoked.
/// </summary>
[CanBeNull]
public Type ThisType
{
    get
    {
        // No type chosen means no "this" type.
        if (_selectedTypeInstance == null)
            return null;
        return _selectedTypeInstance.BaseInstanceType;
    }

    set
    {
        // Clearing the type also drops any instance, because the whole TypeInstance is discarded.
        if (value == null)
        {
            if (_selectedTypeInstance != null)
            {
                _selectedTypeInstance = null;
                eventsPropertyGridPanel.ThisType = null;
                SelectedTypeInstanceChanged(true, true);
            }
        }
        else
        {
            // Setting the same type again is a no-op and keeps the current instance. A different
            // type starts a fresh pair with a null instance and refills methods. Example: the
            // current type is string and ThisType is set to string, so nothing changes.
            if (_selectedTypeInstance == null || _selectedTypeInstance.BaseInstanceType != value)
            {
                _selectedTypeInstance = new TypeInstance(value, null);
                eventsPropertyGridPanel.ThisType = value;
                SelectedTypeInstanceChanged(true, true);
            }
        }
    }
}

/// <summary>
/// Gets or sets an instance on which methods are invoked.
/// </summary>
[CanBeNull]
public object ThisInstance
{
    get
    {
        // Null when no type is chosen, and also when a type is chosen but no object was assigned.
        if (_selectedTypeInstance == null)
            return null;
        return _selectedTypeInstance.Instance;
    }

    set
    {
        if (value == null)
        {
            if (_selectedTypeInstance != null)
            {
                // Clears the object but keeps the type. Methods are refilled only if an object was
                // actually present.
                if (_selectedTypeInstance.Instance != null)
                {
                    _selectedTypeInstance.Instance = null;
                    eventsPropertyGridPanel.ThisInstance = null;
                    SelectedTypeInstanceChanged(false, true);
                }
            }
        }
        else
        {
            // Uses the exact runtime type. Example: the current type is Stream and a MemoryStream
            // is assigned; ThisType switches to MemoryStream first, which refills methods, and
            // then the object is stored and methods are refilled again.
            Type thisType = value.GetType();
            if (_selectedTypeInstance == null || _selectedTypeInstance.BaseInstanceType != thisType)
                ThisType = thisType;

            if (_selectedTypeInstance != null)
            {
                // Re-checks after the ThisType assignment, so the object is stored only when the
                // pair now has its runtime type.
                if (_selectedTypeInstance.BaseInstanceType == thisType)
                {
                    _selectedTypeInstance.Instance = value;
                    eventsPropertyGridPanel.ThisInstance = value;
                    SelectedTypeInstanceChanged(false, true);
                }
            }
        }
    }
}

/// <summary>
/// Gets or set a value specifying what should be done with form on initial display.
/// </summary>
public ObjectTestbedFormAction InitialAction
{
    // Read by DoAction. Values other than UseType and Instantiate cause no action there.
    get { return _initialAction; }
    set { _initialAction = value; }
}

/// <summary>
/// Gets or sets a value indicating whether clone warnings shall be displayed.
/// </summary>
public bool ShowCloneWarnings
{
    // Backing field defaults to true.
    get { return _showCloneWarnings; }
    set { _showCloneWarnings = value; }
}

/// <summary>
/// Gets or sets the instance store used for storing instances generated in by the testbed.
/// </summary>
/// <value>
/// A reference to an instance of a type that implements <see cref="IInstanceStore"/>, or <b>null</b> (no instances will be
/// generated).
/// </value>
[SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Presenter is a class.")]
[InvalidValue(null, typeof(ArgumentNullException))]
[NotNull]
public IInstanceStore Instances
{
    get
    {
        // Guaranteed non-null by the postcondition and by ObjectInvariant.
        Contract.Ensures(Contract.Result<IInstanceStore>() != null);

        return _instances;
    }
    set
    {
        // Null is rejected, as the InvalidValue attribute declares. The setter only swaps the
        // reference: the instance list and the constructor's cloning subscription are left as they
        // were.
        Contract.Requires(value != null, "value");

        _instances = value;
    }
}

/// <summary>
/// Gets or sets a collection of namespaces that are considered imported for the purpose of displaying unqualified name of a type.
/// </summary>
[InvalidValue(null, typeof(ArgumentNullException))]
[NotNull]
public IEnumerable<string> ImportedNamespaces
{
    get
    {
        Contract.Ensures(Contract.Result<IEnumerable<string>>() != null);

        return _typeNameFormatInfo.ImportedNamespaces;
    }
    set
    {
        Contract.Requires(value != null, "value");

        // After the namespaces change, TypeNameFormatInfoChanged relabels the method combo with
        // the new qualification.
        _typeNameFormatInfo.ImportedNamespaces = value;
        TypeNameFormatInfoChanged();
    }
}

/// <summary>
/// True, if invoking a method.
/// </summary>
public bool InvokeMethodProcessing
{
    get { return _invokeMethodProcessing; }
    private set
    {
        // The field is set before the update calls because each of them reads
        // _invokeMethodProcessing.
        _invokeMethodProcessing = value;
        // The method combo is locked too, so the selection cannot change during a call.
        methodComboBox.Enabled = !_invokeMethodProcessing;
        UpdateMethodButtons();
        UpdateArgumentButtons();
        UpdateTypeButtons(CurrentType);
        UpdateInstanceButtons();
    }
}

#endregion


#region ObjectInvariant method

/// <summary>
/// Defined object invariant.
/// </summary>
[ContractInvariantMethod, UsedImplicitly, SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Class with contracts.")]
private void ObjectInvariant()
{
    // Code Contracts object invariant listing the fields and designer controls that must stay
    // non-null.
    Contract.Invariant(_types != null);
    Contract.Invariant(_events != null);
    Contract.Invariant(_extensionMethodCache != null);
    Contract.Invariant(_extensionFavoriteMethodCache != null);
    Contract.Invariant(_instances != null);
    Contract.Invariant(_eventsWithInstance != null);
    Contract.Invariant(_favoriteTypes != null);
    Contract.Invariant(_typeNameFormatInfo != null);
    Contract.Invariant(_methodComboBoxWithImage != null);
    Contract.Invariant(argumentsPropertyGrid != null);
    Contract.Invariant(eventsPropertyGridPanel != null);
    Contract.Invariant(mainSplitContainer != null);
    Contract.Invariant(leftSplitContainer != null);
    Contract.Invariant(typesPanel != null);
    Contract.Invariant(typesTreeView != null);
    Contract.Invariant(typeButtonsPanel != null);
    Contract.Invariant(useTypeButton != null);
    Contract.Invariant(instantiateButton != null);
    Contract.Invariant(instancesPanel != null);
    Contract.Invariant(instancesLabel != null);
    Contract.Invariant(instanceButtonsPanel != null);
    Contract.Invariant(deleteInstanceButton != null);
    Contract.Invariant(renameInstanceButton != null);
    Contract.Invariant(cloneInstanceButton != null);
    Contract.Invariant(loadInstanceButton != null);
    Contract.Invariant(instanceToThisButton != null);
    Contract.Invariant(rightSplitContainer != null);
    Contract.Invariant(methodPanel != null);
    Contract.Invariant(argumentsLabel != null);
    Contract.Invariant(methodComboBox != null);
    Contract.Invariant(methodLabel != null);
    Contract.Invariant(methodButtonsPanel != null);
    Contract.Invariant(saveInstanceButton != null);
    Contract.Invariant(entryToThisButton != null);
    Contract.Invariant(editEntryButton != null);
    Contract.Invariant(nullEntryButton != null);
    Contract.Invariant(defaultEntryButton != null);
    Contract.Invariant(invokeButton != null);
    Contract.Invariant(smallImageList != null);
    Contract.Invariant(toolTip1 != null);
    Contract.Invariant(newInstanceButton != null);
    Contract.Invariant(contextMenuStrip1 != null);
    Contract.Invariant(image18x10List != null);
    Contract.Invariant(instancesListView != null);
    Contract.Invariant(columnHeader1 != null);
    Contract.Invariant(typesTabControl != null);
    Contract.Invariant(allTypesTabPage != null);
    Contract.Invariant(favoriteTypesTabPage != null);
    Contract.Invariant(favoriteTypesTreeView != null);
    Contract.Invariant(typeNameDisplayComboBox != null);
    Contract.Invariant(TypeNameDisplayLabel != null);
}

#endregion


#region Tree View

/// <summary>
/// Fills the types tree with types.
/// </summary>
[SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "System.Windows.Forms.TreeNode.set_ImageKey(System.String)", Justification = "No localizable parameters.")]
[SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "System.Windows.Forms.TreeNode.set_SelectedImageKey(System.String)", Justification = "No localizable parameters.")]
[SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "NamespaceImage", Justification = "Part of the name.")]
private void FillTypesTree(
    [NotNull] TreeView treeView,
    [NotNull] IEnumerable<Type> types,
    bool onlyList)
{
    // Both the target tree and the type sequence are required.
    Contract.Requires(treeView != null);
    Contract.Requires(types != null);

}

/// <summary>
/// Takes a non-generic IEnumerable so that a TreeNodeCollection can be passed directly.
/// </summary>
private void RefreshTypeNamesTypesTree(
    [NotNull] IEnumerable nodes)
{
    Contract.Requires(nodes != null, "nodes");
}

/// <summary>
/// Fills all extension methods for available types.
/// </summary>
private static void FillExtensionMethodCache(
    [NotNull] MultipleItemsForOneKeyDictionary<Type, MethodInfo> extensionMethodCache,
    [NotNull] IEnumerable<Type> types)
{
    Contract.Requires(extensionMethodCache != null, "extensionMethodCache");
    Contract.Requires(types != null, "types");
}

/// <summary>
/// The event args and the tree to keep in sync may both be null; only the sender is required.
/// </summary>
private void TypesTreeViewAfterSelect(
    [NotNull] object sender,
    [CanBeNull] TreeViewEventArgs e,
    [CanBeNull] TreeView synchronizeTreeView)
{
    Contract.Requires(sender != null, "sender");
}

/// <summary>
/// Wired to typesTreeView.AfterSelect in InitializeComponent.
/// </summary>
private void typesTreeView_AfterSelect(
    [NotNull] object sender,
    [NotNull] TreeViewEventArgs e)
{
    Contract.Requires(sender != null, "sender");
    Contract.Requires(e != null, "e");
}

/// <summary>
/// Wired to typesTreeView.DoubleClick in InitializeComponent.
/// </summary>
private void typesTreeView_DoubleClick(
    [NotNull] object sender,
    [NotNull] EventArgs e)
{
    Contract.Requires(sender != null, "sender");
    Contract.Requires(e != null, "e");
}

/// <summary>
/// Wired to favoriteTypesTreeView.AfterSelect in InitializeComponent.
/// </summary>
private void favoriteTypesTreeView_AfterSelect(
    [NotNull] object sender,
    [NotNull] TreeViewEventArgs e)
{
    Contract.Requires(sender != null, "sender");
    Contract.Requires(e != null, "e");
}

/// <summary>
/// Wired to favoriteTypesTreeView.DoubleClick in InitializeComponent.
/// </summary>
private void favoriteTypesTreeView_DoubleClick(
    [NotNull] object sender,
    [NotNull] EventArgs e)
{
    Contract.Requires(sender != null, "sender");
    Contract.Requires(e != null, "e");
}

/// <summary>
/// Selects a type in the given treeview. If the type cannot be found, its parent is looked up and eventually a pseudo node for it is created.
/// </summary>
/// <param name="type"></param>
/// <param name="treeView"></param>
/// <param name="ifFoundSetCurrent"></param>
/// <returns></returns>
private bool SelectType(
    [NotNull] TreeView treeView,
    [CanBeNull] Type type,
    bool ifFoundSetCurrent)
{
    // The tree and its Nodes collection must both be non-null.
    Contract.Requires(treeView != null, "treeView");
    Contract.Requires(treeView.Nodes != null);

    // Returns false, so callers such as the CurrentType setter take their not-found branch.
    return false;
}
/// <summary>
/// Finds a type node in a collection of nodes.
/// </summary>
/// <param name="nodes"></param>
/// <param name="type"></param>
[CanBeNull]
private static TreeNode FindType(
    [NotNull] IEnumerable nodes,
    [CanBeNull] Type type)
{
    // Accepts any IEnumerable so TreeNodeCollection fits; returns null for every input.
    Contract.Requires(nodes != null, "nodes");

    return null;
}

#endregion


#region Commands

private void UpdateTypeButtons(
    [CanBeNull] Type type)
{
    // Both buttons stay disabled when no type is given.
    bool instantiateButtonEnabled = false;
    bool useTypeButtonEnabled = false;
    if (type != null)
    {
            // Looks for a public parameterless instance constructor. Example: List<int> has one,
            // so Instantiate is enabled; string has none, so it stays disabled.
            instantiateButtonEnabled = type.GetConstructor(new Type[] { }) != null;
            useTypeButtonEnabled = true;
    }

    // Both buttons are also blocked while a method call runs.
    instantiateButton.Enabled = instantiateButtonEnabled && !_invokeMethodProcessing;
    useTypeButton.Enabled = useTypeButtonEnabled && !_invokeMethodProcessing;
}

private void UpdateMethodButtons()
{
    // A method must be selected and no call may be in progress.
    invokeButton.Enabled = _selectedMethod != null && !_invokeMethodProcessing;
}

private void UpdateArgumentButtons()
{
    GridItemKind kind;
    bool justChoice;
    // Reports the focused grid entry as a TypeInstance, together with its kind and its justChoice
    // flag; the lines below decide every button from these three.
    TypeInstance selectedPropertyGridEntryValue = PropertyGridItemKindUtilities.
        GetSelectedPropertyGridEntryValue(argumentsPropertyGrid, out kind, out justChoice);
    bool isAnyProperty = PropertyGridItemKindUtilities.IsAnyProperty(selectedPropertyGridEntryValue, kind);
    bool isAnyGlobalObject = PropertyGridItemKindUtilities.IsAnyGlobalObject(selectedPropertyGridEntryValue, kind);
    bool canBeViewed = PropertyGridItemKindUtilities.CanBeViewedInPropertyGrid(selectedPropertyGridEntryValue);
    // Rows that hold a real object: the "this" row, a method parameter or a returned value.
    bool isInstance =
        selectedPropertyGridEntryValue != null &&
        (kind == GridItemKind.This || kind == GridItemKind.MethodParameter || kind == GridItemKind.MethodReturnedValue);
    // Decided from the entry's current runtime type, not its declared base type.
    bool isValue = selectedPropertyGridEntryValue != null && selectedPropertyGridEntryValue.CurrentInstanceType.IsValueType;

    defaultEntryButton.Enabled = isAnyProperty && !justChoice;
    nullEntryButton.Enabled = isAnyProperty && !justChoice;
    // Reference-typed entries can be edited regardless of justChoice; value-typed ones only when
    // justChoice is false.
    editEntryButton.Enabled = canBeViewed && (isAnyProperty || isAnyGlobalObject) && ((!isValue) || !justChoice);

    // Needs an actual object in the entry to become "this", and no call in progress.
    entryToThisButton.Enabled = isAnyProperty && selectedPropertyGridEntryValue != null && selectedPropertyGridEntryValue.Instance != null &&
        !_invokeMethodProcessing;

    _saveInstanceButtonEnabledA = isInstance || isAnyProperty;
    // The "this" row and justChoice entries never accept a loaded instance. Otherwise the entry's
    // declared base type becomes the load target.
    _loadInstanceDestType = (isInstance || isAnyProperty) && !justChoice && kind != GridItemKind.This && selectedPropertyGridEntryValue != null
        ? selectedPropertyGridEntryValue.BaseInstanceType : null;
    // Unlike entry-to-this, this button ignores the invoke-in-progress flag.
    newInstanceButton.Enabled = isInstance || isAnyProperty;
    // Must come last, because it combines the values set just above.
    UpdateArgumentInstanceButtons();
}

private void UpdateArgumentInstanceButtons()
{
    saveInstanceButton.Enabled = _saveInstanceButtonEnabledA && _saveInstanceButtonEnabledI;
    // Load needs both a source instance in the list and a target entry in the grid.
    loadInstanceButton.Enabled = _loadInstanceDestType != null && _loadInstanceSourceType != null;
}

/// <summary>
/// Gets name of the currently selected instance name in the list.
/// </summary>
[CanBeNull]
private string GetSelectedInstanceName()
{
    // Uses the focused item, not SelectedItems. The item's Tag carries the store key, which can
    // differ from its displayed text.
    ListViewItem selectedItem = instancesListView.FocusedItem;
    if (selectedItem != null)
    {
        // An item whose Tag is not a string counts as no selection.
        return selectedItem.Tag as string;
    }
    return null;
}

/// <summary>
/// Gets instance that is currently selected in the list.
/// </summary>
[CanBeNull]
private TypeInstance GetSelectedInstance()
{
    string instanceName = GetSelectedInstanceName();
    if (instanceName == null)
        return null;
    // Loads from the store on each call, so the result reflects the current stored value.
    object instance = _instances.LoadInstance(instanceName);
    // A stored null is typed as object, because null has no runtime type.
    return new TypeInstance(instance == null ? typeof(object) : instance.GetType(), instance);
}

/// <summary>
/// Subscribed in the constructor to a DictionaryInstanceStore's InstanceCloning event.
/// </summary>
[SecuritySafeCritical]
private void dictionaryInstanceStore_InstanceCloning(
    [NotNull] object sender,
    [NotNull] InstanceCloningEventArgs e)
{
    Contract.Requires(sender != null, "sender");
    Contract.Requires(e != null, "e");
}

/// <summary>
/// Updates instance buttons enabled state.
/// </summary>
private void UpdateInstanceButtons()
{
    string instanceName = GetSelectedInstanceName();
    // The store supplies the type. It can be null even when a name is focused, and that disables
    // instance-to-this but not clone, rename or delete.
    Type instanceType = instanceName == null ? null : _instances.GetInstanceType(instanceName);
    bool instanceNameExists = instanceName != null;
    instanceToThisButton.Enabled = instanceNameExists && instanceType != null && !_invokeMethodProcessing;
    cloneInstanceButton.Enabled = instanceNameExists;
    renameInstanceButton.Enabled = instanceNameExists;
    deleteInstanceButton.Enabled = instanceNameExists;
    // Publishes this list's half of the save and load conditions, then recombines them.
    _saveInstanceButtonEnabledI = instanceNameExists;
    _loadInstanceSourceType = instanceType;
    UpdateArgumentInstanceButtons();
}

#endregion


#region Form Events

/// <summary>
/// Obtains the type treeview.
/// </summary>
[NotNull]
private TreeView GetTypesTreeView(
    bool current)
{
    Contract.Ensures(Contract.Result<TreeView>() != null);

    // True returns the all-types tree and false the favorites tree.
    return current ? typesTreeView : favoriteTypesTreeView;
}

private void SetCurrentTypesTreeView(
    [NotNull] TreeView treeView)
{
    // Requires a tree to be given.
    Contract.Requires(treeView != null, "treeView");
}

/// <summary>
/// Wired to instantiateButton.Click; DoAction also triggers it for the Instantiate action.
/// </summary>
private void instantiateButton_Click(
    [NotNull] object sender,
    [NotNull] EventArgs e)
{
    Contract.Requires(sender != null, "sender");
    Contract.Requires(e != null, "e");
}

/// <summary>
/// Gets the type from the focused types tree view.
/// </summary>
[CanBeNull]
private Type GetTypeFromTypesTreeViews()
{
    TreeView treeView = GetTypesTreeView(true);
    // A selected node whose Tag is not a Type counts as no selection, so the favorites tree is
    // tried next.
    var result = treeView.SelectedNode != null ? treeView.SelectedNode.Tag as Type : null;
    if (result != null)
        return result;
    treeView = GetTypesTreeView(false);
    return treeView.SelectedNode == null ? null : treeView.SelectedNode.Tag as Type;
}

/// <summary>
/// Wired to useTypeButton.Click; DoAction also triggers it for the UseType action.
/// </summary>
private void UseTypeButton_Click(
    [NotNull] object sender,
    [NotNull] EventArgs e)
{
    Contract.Requires(sender != null, "sender");
    Contract.Requires(e != null, "e");
}

/// <summary>
/// Does what is necessary when The selected type or instance changes.
/// </summary>
private void SelectedTypeInstanceChanged(
    bool typeChanged,
    bool existInstanceChanged)
{
    // Methods are refilled only if the type or the instance changed. ThisChanged passes false for
    // both, so it does not refill.
    if (typeChanged || existInstanceChanged)
        FillMethods(true, true);
}

/// <summary>
/// Does what is necessary when The selected type or instance changes.
/// </summary>
private void ThisChanged()
{
    // Used by ToThis after an in-place instance swap, where the method list is still valid.
    SelectedTypeInstanceChanged(false, false);
}

/// <summary>
/// Does what is necessary when method selection changed.
/// </summary>
[SecuritySafeCritical]
[SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands", Justification = "Presenter class.")]
private void SelectedMethodChanged()
{
    MethodBase method = null;
    bool isExtension = false;
    // Reads the selected combo item's Tag. Only ExtendedMemberInfo members that are MethodBase,
    // such as methods and constructors, produce a method; anything else leaves it null.
    ComboBoxItem selectedItem = methodComboBox.SelectedItem as ComboBoxItem;
    if (selectedItem != null)
    {
        ExtendedMemberInfo extendedMember = selectedItem.Tag as ExtendedMemberInfo;
        if (extendedMember != null)
        {
            method = extendedMember.Member as MethodBase;
            isExtension = extendedMember.IsExtension;
        }
    }

    // Captions follow the shared format settings, and the extension flag is kept for binding the
    // first argument.
    _selectedMethod = method != null ? new MethodBaseWithParameters(method, true, _typeNameFormatInfo, isExtension) : null;

    // Rebuilding the grid object also resets both property descriptors inside
    // MakeArgumentsProperties.
    if (_selectedTypeInstance != null)
        argumentsPropertyGrid.SelectedObject = MakeArgumentsProperties(_selectedTypeInstance.BaseInstanceType, _selectedTypeInstance.Instance, _selectedMethod);
    else
    {
        // With no type, the grid and both descriptors are cleared. The selection handler is then
        // called directly so the argument buttons reflect the empty grid.
        argumentsPropertyGrid.SelectedObject = null;
        _staticPropertyDescriptor = null;
        _thisPropertyDescriptor = null;
        this.argumentsPropertyGrid_SelectedGridItemChanged(this.argumentsPropertyGrid, new SelectedGridItemChangedEventArgs(null, null));
    }
    // Runs after _selectedMethod is updated, because the invoke button depends on it.
    UpdateMethodButtons();
}

/// <summary>
/// Gets extension methods for a given type, from all methods.
/// </summary>
[NotNull]
private MemberInfo[] GetExtensionMethods(
    [NotNull] Type extendedType)
{
    // Requires a type and promises a non-null array.
    Contract.Requires(extendedType != null);
    Contract.Ensures(Contract.Result<MemberInfo[]>() != null);

    // Returns an empty array for every type.
    return new MemberInfo[0];
}

/// <summary>
/// Plain holder for member-filter criteria: binding flags, member kinds and whether to take
/// extension methods.
/// </summary>
private class MemberFilter
{
    public BindingFlags BindingFlags;
    public MemberTypes MemberTypes;
    public bool IsExtension;
}

private void RefreshTypeNamesMethods()
{
    // Recomputes the caption of every item tagged with an ExtendedMemberInfo using the current
    // format. Other items keep their text.
    foreach (Object item in methodComboBox.Items)
    {
        ComboBoxItem cbxItem = item as ComboBoxItem;
        if (cbxItem != null)
        {
            ExtendedMemberInfo emi = cbxItem.Tag as ExtendedMemberInfo;
            if (emi != null)
            {
                cbxItem.Text = emi.Member.GetMemberInfoString(true, true, _typeNameFormatInfo, emi.IsExtension);
            }
         }
    }
    // The combo is owner-drawn, as set in InitializeComponent, so it is repainted explicitly to
    // show the new captions.
    methodComboBox.Refresh();
}

/// <summary>
/// Make a dynamic properties object for method parameters of the specified type.
/// </summary>
/// <returns></returns>
[NotNull]
private DynamicProperties MakeArgumentsProperties(
    [NotNull] Type type,
    [CanBeNull] object instance,
    [CanBeNull] MethodBaseWithParameters methodWithParameters)
{
    // The type is required; the instance and method may be null.
    Contract.Requires(type != null, "type");
    Contract.Ensures(Contract.Result<DynamicProperties>() != null);

    DynamicProperties argumentsProperties = new DynamicProperties();

    // Cleared on every rebuild, so ToThis cannot write through a descriptor belonging to a
    // previous grid object.
    _staticPropertyDescriptor = null;
    _thisPropertyDescriptor = null;

    return argumentsProperties;
}

/// <summary>
/// Called after selected item in the arguments property grid is changed.
/// </summary>
private void argumentsPropertyGrid_SelectedGridItemChanged(
    [NotNull] object sender,
    [NotNull] SelectedGridItemChangedEventArgs e)
{
    Contract.Requires(sender != null, "sender");
    Contract.Requires(e != null, "e");

    // Every grid selection change recomputes the argument buttons; SelectedMethodChanged also
    // calls this directly.
    UpdateArgumentButtons();
}

/// <summary>
/// Invokes the currently selected method.
/// </summary>
[SecuritySafeCritical]
[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Catching any exceptions from the method being tested.")]
private void invokeButton_Click(
    [NotNull] object sender,
    [NotNull] EventArgs e)
{
    // Wired to invokeButton.Click, which is enabled only when a method is selected and no call is
    // running.
    Contract.Requires(sender != null, "sender");
    Contract.Requires(e != null, "e");
}

/// <summary>
/// Bundles the method and its target so both travel through the single object parameter of
/// InvokeMethod0.
/// </summary>
private class InvokeMethod0Parameters
{
    public InvokeMethod0Parameters(
        [NotNull] MethodBaseWithParameters method,
        [CanBeNull] object instance)
    {
        Contract.Requires(method != null, "method");

        // The target may be null; the method may not.
        Method = method;
        Instance = instance;
    }

    [NotNull]
    public MethodBaseWithParameters Method { get; private set; }

    [CanBeNull]
    public object Instance { get; private set; }

    /// <summary>
    /// The method reference must stay non-null.
    /// </summary>
    [ContractInvariantMethod, UsedImplicitly]
    private void ObjectInvariant()
    {
        Contract.Invariant(Method != null);
    }
}

/// <summary>
/// Decides what to do before invoking starts.
/// </summary>
private void InvokeMethodStart(
    [NotNull] MethodBaseWithParameters method,
    [CanBeNull] object instance)
{
    // Takes the method about to be invoked and its optional target.
    Contract.Requires(method != null, "method");

    // nothing
}

/// <summary>
/// Invokes a method and checks its result.
/// </summary>
private void InvokeMethod0(
    [NotNull] object prms)
{
    Contract.Requires(prms != null, "prms");

    // Casting throws InvalidCastException if anything other than InvokeMethod0Parameters is
    // passed.
    var invokeMethod0Parameters = (InvokeMethod0Parameters)prms;

    // invoke it
    try
    {
        // Returns the parameters together with the returned value, which InvokeMethod1 receives.
        MethodParametersAndReturnedValue mparv = invokeMethod0Parameters.Method.Invoke(invokeMethod0Parameters.Instance);
        // Control.Invoke runs the lambda on the form's thread and blocks until it finishes, so
        // results reach the controls on their owning thread.
        this.Invoke((MethodInvoker)(() => InvokeMethod1(invokeMethod0Parameters.Method, mparv)));
    }
    catch (TargetInvocationException exception)
    {
        // Only TargetInvocationException is caught, and the wrapper itself is passed on. Any other
        // exception propagates to the caller of InvokeMethod0.
        this.Invoke((MethodInvoker)(() => InvokeMethodE(exception)));
    }
}

/// <summary>
/// Shows result of the method invocation
/// </summary>
private void InvokeMethod1(
    [NotNull] MethodBaseWithParameters method,
    [NotNull] MethodParametersAndReturnedValue methodPrms)
{
    // Runs on the form's thread, through Invoke.
    Contract.Requires(method != null, "method");
    Contract.Requires(methodPrms != null, "methodPrms");

    // display any nested event info
    SynchronousEventHandlerContext.FlushAllUnprocessed();
}

private void InvokeMethodE(
    [NotNull] Exception exception)
{
    Contract.Requires(exception != null, "exception");

    // Runs on the form's thread, through Invoke, and shows the exception in an error box.
    BriviNex.BaseLib.Forms.Common.ErrorBox.ErrorMessageError(exception);
}

/// <summary>
/// Wired to defaultEntryButton.Click; the button is enabled only for property entries without
/// justChoice.
/// </summary>
private void defaultEntryButton_Click([NotNull] object sender, [NotNull] EventArgs e)
{
    Contract.Requires(sender != null, "sender");
    Contract.Requires(e != null, "e");
}

/// <summary>
/// Wired to nullEntryButton.Click; it is enabled under the same condition as the default button.
/// </summary>
private void nullEntryButton_Click([NotNull] object sender, [NotNull] EventArgs e)
{
    Contract.Requires(sender != null, "sender");
    Contract.Requires(e != null, "e");
}

/// <summary>
/// Edit a property entry.
/// </summary>
[SecuritySafeCritical]
private void editEntryButton_Click(
    [NotNull] object sender,
    [NotNull] EventArgs e)
{
    // Wired to editEntryButton.Click; the enabling rule is in UpdateArgumentButtons.
    Contract.Requires(sender != null, "sender");
    Contract.Requires(e != null, "e");
}

/// <summary>
/// Wired to entryToThisButton.Click; the button requires an entry that holds an object.
/// </summary>
private void entryToThisButton_Click([NotNull] object sender, [NotNull] EventArgs e)
{
    Contract.Requires(sender != null, "sender");
    Contract.Requires(e != null, "e");
}

/// <summary>
/// Wired to saveInstanceButton.Click; the button needs both save halves to be true.
/// </summary>
private void saveInstanceButton_Click([NotNull] object sender, [NotNull] EventArgs e)
{
    Contract.Requires(sender != null, "sender");
    Contract.Requires(e != null, "e");
}

/// <summary>
/// Wired to newInstanceButton.Click.
/// </summary>
private void newInstanceButton_Click([NotNull] object sender, [NotNull] EventArgs e)
{
    Contract.Requires(sender != null, "sender");
    Contract.Requires(e != null, "e");
}

/// <summary>
/// Commands for AddToInstances. Delete has no case there and falls to default, which returns null.
/// </summary>
private enum InstanceCommand
{
    New,
    Save,
    Clone,
    Rename,
    Delete,
}

/// <summary>
/// Adds a clone of the object to list view.
/// </summary>
/// <param name="command"></param>
/// <param name="destName"></param>
/// <param name="value">
/// a value to which to do the command; typically taken from currently selected instance row, or argument/global object row</param>
/// <returns>
/// Name under which the instance was stored; <b>null</b> if operation is cancelled.
/// </returns>
[CanBeNull]
[SecuritySafeCritical]
private string AddToInstances(
    InstanceCommand command,
    [CanBeNull, LocalizationRequired(false)] string destName,
    [CanBeNull] object value)
{
    // The type supplies the default name prefix. A null value uses object, so the prefix is
    // "Object".
    Type type = value == null ? typeof(object) : value.GetType();

    string oldName = null;
    string newName = null;
    switch (command)
    {
        case InstanceCommand.New:
        case InstanceCommand.Clone:
        case InstanceCommand.Rename:
            // A given destName replaces the type name as the prefix; for Rename it is also the
            // name being replaced.
            string displayTypeName = destName ?? type.Name;
            if (command == InstanceCommand.Rename)
                oldName = destName;

            // Proposes prefix plus the number of stored instances. Example: a StringBuilder with 3
            // instances stored proposes "StringBuilder3". That name may already exist, which leads
            // to the overwrite prompt below.
            newName = displayTypeName + _instances.ListInstances().Count();
            newName = StringInputBox.Show(TestingResource.ObjectTestbedForm_AddToInstances_Instance_name_, newName,
                TestingResource.ObjectTestbedForm_NewCloneRenameInstance_InstanceName_Caption);
            // Cancelling or an empty answer aborts the command without storing anything.
            if (string.IsNullOrEmpty(newName))
                return null;
            bool exists = _instances.InstanceExists(newName);
            // Overwriting needs an explicit Yes. The default button is No, so pressing Enter keeps
            // the existing value.
            if (exists && StringInputBox.Show(string.Format(CultureInfo.CurrentCulture,
                TestingResource.ObjectTestbedForm_AddToInstances_Property_of_name__0__exist__Rewrite_its_value_, newName),
                TestingResource.ObjectTestbedForm_AddToInstances_NameExistCaption,
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
            {
                return null;
            }
            break;

        case InstanceCommand.Save:
            // Save takes destName as is, with no prompt, and replaces any value already stored
            // under it. A null destName ends at the null check below.
            if (destName != null)
                newName = destName;
            break;

        default:
            return null;
    }

    if (newName == null)
        return null;

    // Saving happens before the old name is removed, so the value is in the store at every step of
    // a rename.
    _instances.SaveInstance(newName, value);
    // Renaming to the same name removes nothing. Example: renaming "a" to "b" saves under "b" and
    // then removes "a".
    if (oldName != null && oldName != newName)
    {
        // Remove the name that the user renamed.
        if (_instances.InstanceExists(oldName))
            _instances.RemoveInstance(oldName);
    }
    return newName;
}


/// <summary>
/// Wired to instanceToThisButton.Click; the button needs a focused instance with a known type.
/// </summary>
private void instanceToThisButton_Click(
    [NotNull] object sender,
    [NotNull] EventArgs e)
{
    Contract.Requires(sender != null, "sender");
    Contract.Requires(e != null, "e");
}

private void ToThis(
    [CanBeNull] TypeInstance typeInstance,
    bool setGridValue)
{
    // A null wrapper or a null object is ignored, so this never clears "this".
    if (typeInstance != null && typeInstance.Instance != null)
    {
        // Fast path: the exact runtime type equals the current base type and a "this" descriptor
        // exists. The object is then swapped in place without refilling methods. Example: the base
        // type is Stream and the value is a MemoryStream, which takes the else branch instead.
        if (_selectedTypeInstance != null && typeInstance.CurrentInstanceType == _selectedTypeInstance.BaseInstanceType && _thisPropertyDescriptor != null)
        {
            _selectedTypeInstance.Instance = typeInstance.Instance;
            if (setGridValue)
            {
                // The grid row is updated only on request, since callers that came from the grid
                // already hold the new value there.
                _thisPropertyDescriptor.Value = _selectedTypeInstance.Instance;
            }
            argumentsPropertyGrid.Refresh();
            this.eventsPropertyGridPanel.ThisInstance = _selectedTypeInstance.Instance;
            ThisChanged();
        }
        else
        {
            // The general path goes through the ThisInstance setter, which may switch the type and
            // refill methods.
            ThisInstance = typeInstance.Instance;
        }
    }
}

/// <summary>
/// Wired to loadInstanceButton.Click; it needs both a source and a target type.
/// </summary>
private void loadInstanceButton_Click(
    [NotNull] object sender,
    [NotNull] EventArgs e)
{
    Contract.Requires(sender != null, "sender");
    Contract.Requires(e != null, "e");
}

/// <summary>
/// Wired to cloneInstanceButton.Click.
/// </summary>
private void cloneInstanceButton_Click(
    [NotNull] object sender,
    [NotNull] EventArgs e)
{
    Contract.Requires(sender != null, "sender");
    Contract.Requires(e != null, "e");
}

/// <summary>
/// Wired to renameInstanceButton.Click.
/// </summary>
private void renameInstanceButton_Click(
    [NotNull] object sender,
    [NotNull] EventArgs e)
{
    Contract.Requires(sender != null, "sender");
    Contract.Requires(e != null, "e");
}

/// <summary>
/// Wired to deleteInstanceButton.Click.
/// </summary>
private void deleteInstanceButton_Click(
    [NotNull] object sender,
    [NotNull] EventArgs e)
{
    Contract.Requires(sender != null, "sender");
    Contract.Requires(e != null, "e");
}

/// <summary>
/// Subscribed to FormClosing in InitializeComponent.
/// </summary>
private void ObjectTestbedForm_FormClosing(
    [NotNull] object sender,
    [NotNull] FormClosingEventArgs e)
{
    Contract.Requires(sender != null, "sender");
    Contract.Requires(e != null, "e");

}

/// <summary>
/// Requires a type; returns null for any type.
/// </summary>
[CanBeNull]
private static object CreateInstance(
    [NotNull] Type type)
{
    Contract.Requires(type != null, "type");

    return null;
}

/// <summary>
/// Subscribed to methodComboBox.SelectedIndexChanged in InitializeComponent.
/// </summary>
private void methodComboBox_SelectedIndexChanged(
    [NotNull] object sender,
    [NotNull] EventArgs e)
{
    Contract.Requires(sender != null, "sender");
    Contract.Requires(e != null, "e");
}

/// <summary>
/// Subscribed to instancesListView.SelectedIndexChanged; the list allows a single selection only.
/// </summary>
private void instancesListView_SelectedIndexChanged(
    [NotNull] object sender,
    [NotNull] EventArgs e)
{
    Contract.Requires(sender != null, "sender");
    Contract.Requires(e != null, "e");
}

/// <summary>
/// Subscribed to instancesListView.DoubleClick.
/// </summary>
private void instancesListView_DoubleClick(
    [NotNull] object sender,
    [NotNull] EventArgs e)
{

    Contract.Requires(sender != null, "sender");
    Contract.Requires(e != null, "e");

}

/// <summary>
/// Caption captured in the constructor after resources are applied.
/// </summary>
[CanBeNull]
private readonly string _initialText;
/// <summary>
/// Follows the Reset/ShouldSerialize naming pattern that designer serialization finds by
/// reflection: it restores the captured caption.
/// </summary>
protected void ResetText()
{
    Text = _initialText;
}

protected bool ShouldSerializeText()
{
    // True only when the caption differs from the one captured at construction.
    return Text != _initialText;
}

/// <summary>
/// Subscribed to typesTabControl.SelectedIndexChanged.
/// </summary>
private void typesTabControl_SelectedIndexChanged([NotNull] object sender, [NotNull] EventArgs e)
{
    Contract.Requires(sender != null, "sender");
    Contract.Requires(e != null, "e");
}

/// <summary>
/// Subscribed to the form's Load event.
/// </summary>
private void ObjectTestbedForm_Load([NotNull] object sender, [NotNull] EventArgs e)
{
    Contract.Requires(sender != null, "sender");
    Contract.Requires(e != null, "e");
}

private void DoAction(
    ObjectTestbedFormAction action)
{
    // An action runs only if its button is currently enabled; other action values are ignored.
    switch (action)
    {
        case ObjectTestbedFormAction.UseType:
            if (useTypeButton.Enabled)
                useTypeButton.PerformClick();
            break;
        case ObjectTestbedFormAction.Instantiate:
            if (instantiateButton.Enabled)
                instantiateButton.PerformClick();
            break;
    }
}

/// <summary>
/// Subscribed to typeNameDisplayComboBox.SelectedIndexChanged.
/// </summary>
private void typeNameDisplayComboBox_SelectedIndexChanged(
    [NotNull] object sender,
    [NotNull] EventArgs e)
{
    Contract.Requires(sender != null, "sender");
    Contract.Requires(e != null, "e");
}

private void TypeNameFormatInfoChanged()
{
    // Checked with an InvalidOperationException rather than the default contract failure.
    Contract.Requires<InvalidOperationException>(favoriteTypesTreeView.Nodes != null);

    // Only the method captions are relabelled here.
    RefreshTypeNamesMethods();
}

/// <summary>
/// Fill the combobox with fielded type names
/// </summary>
private void FillTypeNameDisplayComboBox()
{
    // Three formats are added. The combo is sorted, so their order follows the localized text, not
    // the order of these calls.
    typeNameDisplayComboBox.Items.Add(new ComboBoxItem(TestingResource.ObjectTestbedForm_TypeNameFormat_FullyQualified)
        { Tag = TypeNameFormat.FullyQualified });
    typeNameDisplayComboBox.Items.Add(new ComboBoxItem(TestingResource.ObjectTestbedForm_TypeNameFormat_QualifiedAsNeeded)
        { Tag = TypeNameFormat.QualifiedAsNeeded });
    typeNameDisplayComboBox.Items.Add(new ComboBoxItem(TestingResource.ObjectTestbedForm_TypeNameFormat_Unqualified)
        { Tag = TypeNameFormat.Unqualified });
    // Selects the item whose Tag matches the current format. If none matches, nothing is selected.
    // A match raises SelectedIndexChanged.
    foreach (Object item in typeNameDisplayComboBox.Items)
    {
        ComboBoxItem cbxItem = item as ComboBoxItem;
        if (cbxItem != null && cbxItem.Tag is TypeNameFormat && (TypeNameFormat)(cbxItem.Tag) == _typeNameFormatInfo.TypeNameFormat)
        {
            typeNameDisplayComboBox.SelectedItem = item;
            break;
        }
    }
}

/// <summary>
/// Subscribed to argumentsPropertyGrid.PropertyValueChanged.
/// </summary>
private void argumentsPropertyGrid_PropertyValueChanged(
    [NotNull] object s,
    [NotNull] PropertyValueChangedEventArgs e)
{
    Contract.Requires(s != null, "s");
    Contract.Requires(e != null, "e");
}

/// <summary>
/// Subscribed to the form's VisibleChanged event.
/// </summary>
private void ObjectTestbedForm_VisibleChanged(
    [NotNull] object sender,
    [NotNull] EventArgs e)
{
    Contract.Requires(sender != null, "sender");
    Contract.Requires(e != null, "e");
}

protected override void Dispose(bool disposing)
{
    // Managed resources are released only on the disposing path; base.Dispose runs in both cases.
    if (disposing && (components != null))
    {
        components.Dispose();
        // The combo wrapper is not in components, so it is disposed explicitly here.
        _methodComboBoxWithImage.Dispose();
    }
    base.Dispose(disposing);
}

#endregion

}

}
