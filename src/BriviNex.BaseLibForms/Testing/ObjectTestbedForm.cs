using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Forms.Common.ComponentModel;
using BriviNex.BaseLib.Forms.Common.Extensions;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Persistence.Stores;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.Forms.Testing
{
    /// <summary>
    /// Object testbed for .NET objects.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ComVisible(false)]
    public class ObjectTestbedForm : Form
    {
        /// <summary>
        /// Currently selected type and its instance ("this").
        /// </summary>
        [CanBeNull]
        private BriviNex.BaseLib.Forms.Common.TypeInstance _selectedTypeInstance;

        /// <summary>
        /// True (not null) if this table is being initialized, so that SelectedIndexChanged event
        /// can be ignored as appropriate
        /// </summary>
        private bool _methodComboBoxInitializing;

        /// <summary>
        /// Method currently selected in the method combo box.
        /// </summary>
        [CanBeNull]
        private BriviNex.BaseLib.Forms.Common.MethodBaseWithParameters _selectedMethod;

        /// <summary>
        /// StaticObject property descriptor.
        /// </summary>
        [CanBeNull]
        private PropertyDescriptor _staticPropertyDescriptor;

        /// <summary>
        /// "This" property descriptor.
        /// </summary>
        [CanBeNull]
        private BriviNex.BaseLib.Forms.Common.DynamicPropertyDescriptor _thisPropertyDescriptor;

        /// <summary>
        /// Initial action that will be performed when the testbed form becomes active (GotFocus).
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ObjectTestbedFormAction _initialAction;

        /// <summary>
        /// Save Instance button "Enabled" state - Arguments portion.
        /// </summary>
        private bool _saveInstanceButtonEnabledA;

        /// <summary>
        /// Save Instance button "Enabled" state - InstanceList portion.
        /// </summary>
        private bool _saveInstanceButtonEnabledI;

        /// <summary>
        /// Type of a variable, in which a value selected to be loaded can be saved.
        /// </summary>
        [CanBeNull]
        private Type _loadInstanceSourceType;

        /// <summary>
        /// Type of a variable, in which a variale selected to be loaded into can be saved.
        /// </summary>
        [CanBeNull]
        private Type _loadInstanceDestType;

        /// <summary>
        /// ComboBox with image.
        /// </summary>
        [NotNull]
        private readonly BriviNex.BaseLib.Forms.Common.ComboBoxWithImage _methodComboBoxWithImage;

        /// <summary>
        /// True while an InvokeMethod method procesing is running.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _invokeMethodProcessing;

        /// <summary>
        /// True only if the form is active.
        /// </summary>
        private bool _isActive;

        /// <summary>
        /// Saves the original Text property when not using the property grid.
        /// </summary>
        [CanBeNull]
        private readonly string _initialText;

        /// <summary>
        /// Object disposer.
        /// </summary>
        [CanBeNull]
        private IContainer components;

        [NotNull]
        private readonly BriviNex.BaseLib.Forms.Common.DynamicProperties _events = new BriviNex.BaseLib.Forms.Common.DynamicProperties
        {
            DisplayValue = "",
        };

        /// <summary>
        /// Shared name-formatting settings used whenever a type name is rendered in the favorites
        /// list, the instance list, the method combo box and the argument grid;
        /// TypeNameFormatInfoChanged re-renders all of these after it changes. The events panel has
        /// its own TypeNameFormatInfo, which ImportedNamespaces and the format combo box update
        /// separately.
        /// </summary>
        [NotNull]
        private readonly TypeNameFormatInfo _typeNameFormatInfo = new TypeNameFormatInfo();

        /// <summary>
        /// Testbed form constructor.
        /// </summary>
        public ObjectTestbedForm()
        {
            // Must run first: every control field used below, and _initialText, depend on the
            // controls it creates.
            InitializeComponent();

            // Captured after InitializeComponent, so it holds the title set there; ResetText and
            // ShouldSerializeText compare the current Text against this value.
            _initialText = Text;

            leftSplitContainer.Panel2MinSize = 289;
            mainSplitContainer.Panel2MinSize = 150;
            rightSplitContainer.Panel1MinSize = 286;
            rightSplitContainer.Panel2MinSize = 134;

            // Initalize the images and other problematic things
            typesTreeView.ImageList = smallImageList;
            // Each tree view gets its own ObjectTestbedTreeNodeComparer, so namespace and type
            // nodes are kept sorted as FillTypesTree adds them.
            typesTreeView.TreeViewNodeSorter = new ObjectTestbedTreeNodeComparer();
            favoriteTypesTreeView.ImageList = smallImageList;
            favoriteTypesTreeView.TreeViewNodeSorter = new ObjectTestbedTreeNodeComparer();
            // Image keys later looked up by FillTypesTree and FillMethods refer to smallImageList,
            // so it is filled before any tree node or combo item is created.
            BriviNex.BaseLib.Forms.Common.MemberTypeImages.InitializeImageList(smallImageList);
            // Wraps the owner-drawn methodComboBox so its items are drawn with images from
            // smallImageList; this wrapper is disposed in Dispose together with components.
            _methodComboBoxWithImage = new BriviNex.BaseLib.Forms.Common.ComboBoxWithImage(methodComboBox,
               smallImageList);
            _methodComboBoxWithImage.SetToolTip(toolTip1);

            // Selecting the initial format item raises SelectedIndexChanged, which runs
            // TypeNameFormatInfoChanged while the trees, list and combo box are still empty.
            FillTypeNameDisplayComboBox();

            {
                // Only a DictionaryInstanceStore is hooked for cloning warnings, and only the
                // default store created with the field; a store later assigned through Instances
                // is not subscribed here.
                var dictionaryInstanceStore = _instances as DictionaryInstanceStore;
                if (dictionaryInstanceStore != null)
                    dictionaryInstanceStore.InstanceCloning += dictionaryInstanceStore_InstanceCloning;
            }

            // Initial fill of the instance list; clearAll is true, so the list view starts from
            // nothing.
            FillInstances(null, true, false);

            // Sets the initial enabled states with no type selected, so instantiate and use-type
            // start disabled.
            UpdateTypeButtons(null);
            // With no type selected, FillMethods adds only the "no methods" placeholder and
            // disables the combo box.
            FillMethods(true, true);
            UpdateMethodButtons();
            UpdateArgumentButtons();
        }

        /// <summary>
        /// Collects every type of every assembly loaded in the current AppDomain at the time of the
        /// call into one list. Assembly.GetTypes throws ReflectionTypeLoadException when some types
        /// of an assembly cannot be loaded, and that exception is not caught here.
        /// </summary>
        [NotNull]
        public static IEnumerable<Type> GetAllTypes()
        {
            var list = new List<Type>();
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                list.AddRange(assembly.GetTypes());
            return list;
        }

        /// <summary>
        /// Refreshes the list of instances.
        /// </summary>
        public void RefreshInstances([LocalizationRequired(false), CanBeNull] string newSelectedInstanceName, bool clearAll,
           bool refreshItemNames)
        {
            // Public entry to FillInstances, for callers that changed the store directly; a null
            // name keeps the current selection.
            FillInstances(newSelectedInstanceName, clearAll, refreshItemNames);
        }

        /// <summary>
        /// Keeps only types that are public, not value types and not interfaces. Type.IsPublic is
        /// false for nested types, so nested public classes are dropped too. Example: string stays,
        /// int and IDisposable are removed. The result is a new list, so later changes to the input
        /// sequence do not affect it.
        /// </summary>
        [NotNull]
        [ContractAnnotation("types: null => halt")]
        public static IEnumerable<Type> UsableTypes([NotNull] IEnumerable<Type> types)
        {
            // Throws before enumerating, so a null sequence never reaches the loop.
            Always.RequiresNotNull(types, nameof(types));

            List<Type> usableTypes = new List<Type>();
            foreach (Type type in types)
            {
                if (type.IsPublic && !type.IsValueType && !type.IsInterface)
                    usableTypes.Add(type);
            }

            return usableTypes;
        }

        public void SetOnlyUsableTypes([NotNull] IEnumerable<Type> types)
        {
            Always.RequiresNotNull(types, nameof(types));

            // Assigning through Types, not _types, so the tree view and extension method cache are
            // rebuilt for the filtered list.
            Types = UsableTypes(types);
        }

        /// <summary>
        /// .NET object types, that will be displayed.
        /// </summary>
        [NotNull, InvalidValue(null, typeof(ArgumentNullException))]
        public IEnumerable<Type> Types
        {
            get { return _types; }

            set
            {
                Always.RequiresNotNull(value, nameof(value));

                // The sequence as given, duplicates included, is what the getter returns; only the
                // tree and the cache use the distinct list.
                _types = value;
                var distinctedTypes = _types.Distinct();
                // The Distinct iterator is materialized once so the cache fill and the tree fill
                // do not each enumerate the source again.
                var list = distinctedTypes as IList<Type> ?? distinctedTypes.ToList();
                FillExtensionMethodCache(_extensionMethodCache, list);
                // onlyList false builds a namespace hierarchy, with type nodes showing the plain
                // Type.Name.
                FillTypesTree(typesTreeView, list, false);
            }
        } [NotNull] private IEnumerable<Type> _types = Array.Empty<Type>();

        /// <summary>
        /// .Net object types, that will be displayed, in the favorites listview. 
        /// </summary>
        [NotNull, InvalidValue(null, typeof(ArgumentNullException))]
        public IEnumerable<Type> FavoriteTypes
        {
            get { return _favoriteTypes; }

            set
            {
                Always.RequiresAllNotNull(value, nameof(value));

                _favoriteTypes = value;
                var distinctedTypes = _favoriteTypes.Distinct();
                var list = distinctedTypes as IList<Type> ?? distinctedTypes.ToList();
                // Fills the separate favorites cache; GetExtensionMethods reads only
                // _extensionMethodCache, so methods listed in the combo box come from the
                // all-types list.
                FillExtensionMethodCache(_extensionFavoriteMethodCache, list);
                // onlyList true builds a flat list whose node texts use the formatted type name,
                // which RefreshTypeNamesTypesTree can later re-render.
                FillTypesTree(favoriteTypesTreeView, list, true);

                // Make it the tab to be displayed
                typesTabControl.SelectedTab = list.Any() ? favoriteTypesTabPage : allTypesTabPage;
            }
        } [NotNull] private IEnumerable<Type> _favoriteTypes = Array.Empty<Type>();

        /// <summary>
        /// Maps extended type to a list of methods that extend it.
        /// </summary>
        /// <remarks>
        /// Note that <see cref="MultipleItemsForOneKeyDictionary{TKey,TValue}"/>
        /// is used because the same type may "appear" multiple times in .NET 4.7.2 (even though it is the same type).
        /// </remarks>
        [NotNull, ElementsNotNull]
        private readonly MultipleItemsForOneKeyDictionary<Type, MethodInfo> _extensionMethodCache =
            new();

        /// <summary>
        /// Maps extended type to a list of methods that extend it, for favorite types.
        /// </summary>
        /// <remarks>
        /// Note that <see cref="MultipleItemsForOneKeyDictionary{TKey,TValue}"/>
        /// is used because the same type may "appear" multiple times in .NET 4.7.2 (even though it is the same type).
        /// </remarks>
        [NotNull, ElementsNotNull]
        private readonly MultipleItemsForOneKeyDictionary<Type, MethodInfo> _extensionFavoriteMethodCache =
            new();

        /// <summary>
        /// Maximum of events allowed.
        /// </summary>
        public int MaximumEvents
        {
            // Pass-through to the events panel; this form keeps no value of its own.
            get { return eventsPropertyGridPanel.MaximumEvents; }
            set { eventsPropertyGridPanel.MaximumEvents = value; }
        }

        /// <summary>
        /// Curently selected type.
        /// </summary>
        [CanBeNull]
        public Type CurrentType
        {
            // Prefers the selected node of the visible tree and falls back to the hidden tree, so
            // a type stays current after switching tabs.
            get { return GetTypeFromTypesTreeViews(); }
            set
            {
                // Tries the visible tree without switching tabs, then the hidden tree with a tab
                // switch. A failed SelectType clears that tree's selection first. Setting null
                // finds no node in either tree, so both selections are cleared and nothing is
                // thrown; a non-null type found in neither tree throws.
                if (!SelectType(GetTypesTreeView(true), value, false))
                    if (!SelectType(GetTypesTreeView(false), value, true))
                        if (value != null)
                        {
                            // The message is formatted with the type's simple Name, not its
                            // formatted name.
                            throw new ArgumentException(
                                string.Format(CultureInfo.CurrentCulture, TestingResource.ObjectTestbedForm_CurrenTypeException_TextFormat, value.Name))
                                .SetErrorId("BriviNex.{1099BAC7}");
                        }
            }
        }

        /// <summary>
        /// Type of whatever set by the static constructor.
        /// </summary>
        [CanBeNull]
        public Type ThisType
        {
            // Null whenever no type has been chosen; the instance may be null even when a type is
            // set.
            get { return _selectedTypeInstance?.BaseInstanceType; }
            set
            {
                // Clearing an already empty selection returns early so FillMethods is not run
                // needlessly.
                if (value == null)
                {
                    var selectedTypeInstance = _selectedTypeInstance;
                    if (selectedTypeInstance == null)
                        return;
                    // _selectedTypeInstance is not null
                    {
                        _selectedTypeInstance = null;
                        eventsPropertyGridPanel.ThisType = null;
                        // Both flags are true, so the method list is refilled and falls back to
                        // the placeholder item.
                        SelectedTypeInstanceChanged(typeChanged: true, existInstanceChanged: true);
                    }
                }
                else if ((_selectedTypeInstance == null) || (_selectedTypeInstance.BaseInstanceType != value))
                {
                    // A new TypeInstance is created only when the type changes; setting the same
                    // type again keeps the existing instance. Example: with a Button instance
                    // selected, ThisType = typeof(Button) changes nothing, while ThisType =
                    // typeof(Label) drops the instance.
                    _selectedTypeInstance = new BriviNex.BaseLib.Forms.Common.TypeInstance(value, null);
                    // The events panel tracks the same type so it can list the events of the new
                    // type.
                    eventsPropertyGridPanel.ThisType = value;
                    SelectedTypeInstanceChanged(typeChanged: true, existInstanceChanged: true);
                }
            }
        }

        /// <summary>
        /// Instance of whatever set by the type constructor.
        /// </summary>
        [CanBeNull]
        public object ThisInstance
        {
            // Null both when no type is selected and when only a type without an instance is
            // selected.
            get { return _selectedTypeInstance?.Instance; }
            set
            {
                if (value == null)
                {
                    // Clearing keeps the selected type, so FillMethods then lists constructors and
                    // static members instead of instance methods.
                    var selectedTypeInstance = _selectedTypeInstance;
                    if (selectedTypeInstance == null)
                        return;
                    // _selectedTypeInstance is not null
                    if (selectedTypeInstance.Instance == null)
                        return;
                    // selectedTypeInstance.Instance is now not null
                    {
                        _selectedTypeInstance.Instance = null;
                        eventsPropertyGridPanel.ThisInstance = null;
                        SelectedTypeInstanceChanged(typeChanged: false, existInstanceChanged: true);
                    }
                }
                else
                {
                    // The runtime type of the value is used, which can be more derived than the
                    // currently selected type; a different type triggers a ThisType switch first.
                    Type instanceType = value.GetType();
                    //Compare the types first and make any necessary changes.
                    //This strange sitatition showed up with a maskedTextBox
                    //the was returning the object before the text had been changed.
                    if ((_selectedTypeInstance == null) ||
                       (_selectedTypeInstance.BaseInstanceType != instanceType))
                    {
                        // Told to set the instance of a different type.
                        ThisType = instanceType;
                    }
                    // Checked again after the possible ThisType switch, so the instance is stored
                    // only once the selection holds its exact runtime type; a type switch
                    // therefore refills the method list twice.
                    if ((_selectedTypeInstance != null) && (_selectedTypeInstance.BaseInstanceType == instanceType))
                    {
                        // Assigned into the existing TypeInstance, so the type fields set by
                        // ThisType stay as they were.
                        _selectedTypeInstance.Instance = value;
                        eventsPropertyGridPanel.ThisInstance = value;
                        SelectedTypeInstanceChanged(typeChanged: false, existInstanceChanged: true);
                    }
                }
            }
        }

        /// <summary>
        /// Action performed when the Test Bed is activated the first time - GotFocus on it.
        /// </summary>
        public ObjectTestbedFormAction InitialAction
        {
            // Read once in ObjectTestbedForm_Load and passed to DoAction; changing it after Load
            // has no effect.
            get { return _initialAction; }
            set { _initialAction = value; }
        }

        /// <summary>
        /// Show cloning-related warnings.
        /// </summary>
        public bool ShowCloneWarnings
        {
            // Also changed by the warning dialogs, which receive the backing field by ref and can
            // turn further warnings off.
            get { return _showCloneWarnings; }
            set { _showCloneWarnings = value; }
        } [DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool _showCloneWarnings = true;

        /// <summary>
        /// Instance store used to save and retrieve instances from.
        /// </summary>
        [NotNull, InvalidValue(null, typeof(ArgumentNullException))]
        public IInstanceStore Instances
        {
            get { return _instances; }
            set
            {
                // A null store is rejected before the field changes, so _instances always holds a
                // store.
                Always.RequiresNotNull(value, nameof(value));
                _instances = value;
                // clearAll is true, so every list item is rebuilt from the new store.
                FillInstances(null, true, false);
            }
        } [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)] private IInstanceStore _instances = new DictionaryInstanceStore();

        /// <summary>
        /// List of imported namespaces.
        /// </summary>
        [NotNull, InvalidValue(null, typeof(ArgumentNullException))]
        public IEnumerable<string> ImportedNamespaces
        {
            // Namespaces are stored in the shared format info, which all name renderings of this
            // form read.
            get { return _typeNameFormatInfo.ImportedNamespaces; }
            set
            {
                Always.RequiresNotNull(value, nameof(value));

                _typeNameFormatInfo.ImportedNamespaces = value;
                // Only the QualifiedAsNeeded format depends on the imported namespaces, so the
                // other formats skip the full refresh.
                if (_typeNameFormatInfo.TypeNameFormat == TypeNameFormat.QualifiedAsNeeded)
                {
                     TypeNameFormatInfoChanged();
                }

                // The events panel gets the namespaces in every format, since it keeps its own
                // format info.
                eventsPropertyGridPanel.TypeNameFormatInfo.ImportedNamespaces = value;
            }
        }

        [NotNull, ItemNotNull]
        private readonly List<BriviNex.BaseLib.Forms.Common.EventWithInstance> _eventsWithInstance =
            new();

        /// <summary>
        /// True while an InvokeMethod method processing is running.
        /// </summary>
        public bool InvokeMethodProcessing
        {
            // Read by the enabled-state methods through the field, and by the worker thread before
            // it posts results back.
            get
            {
                return _invokeMethodProcessing;
            }
            // Private: only InvokeMethodStart, the two result handlers and form closing change it,
            // and every change recomputes the enabled state of all button groups.
            private set
            {
                _invokeMethodProcessing = value;

                // Update enabled states of the key buttons
                methodComboBox.Enabled = !_invokeMethodProcessing;
                // The combo box is disabled above, so the selected method cannot change while the
                // worker thread is using it.
                UpdateMethodButtons();
                UpdateArgumentButtons();
                UpdateTypeButtons(CurrentType);
                UpdateInstanceButtons();
            }
        }

        /// <summary>
        /// Invariant method for Code Contracts tooling; nothing in this class calls it.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
#pragma warning disable S3878, UseArrayEmpty, CA1825
            Contract.Invariant(_types != null);
            Contract.Invariant(_favoriteTypes != null);
            Contract.Invariant(_extensionMethodCache != null);
            Contract.Invariant(_extensionFavoriteMethodCache != null);
            Contract.Invariant(_instances != null);
            Contract.Invariant(_eventsWithInstance != null);
#pragma warning restore UseArrayEmpty, CA1825
        }

        /// <summary>
        /// Initialize a tree view.
        /// </summary>
        private void FillTypesTree([NotNull] TreeView treeView, [NotNull] IEnumerable<Type> types, bool onlyList)
        {
            // BeginUpdate and EndUpdate around the rebuild stop the tree from repainting for each
            // added node.
            treeView.BeginUpdate();
            treeView.Nodes.Clear();

            // Fill types treeView
            foreach (Type type in types)
            {
                // Stays empty for the flat list and for types without a namespace, so those type
                // nodes are added at the root.
                string[] namespaceSections = new string[0];
                if (!onlyList && !string.IsNullOrEmpty(type.Namespace))
                    namespaceSections = type.Namespace.Split(Type.Delimiter);
                TreeNode parentNode = null;
                // Find or create namespaces
                {
                    foreach (string namespaceSection in namespaceSections)
                    {
                        TreeNode childNode = null;
                        // Each section is searched among the children of the previous section's
                        // node, starting at the root.
                        TreeNodeCollection parentNodes = parentNode != null ? parentNode.Nodes : treeView.Nodes;
                        foreach (TreeNode node in parentNodes)
                        {
                            // Namespace nodes are the ones with a null Tag; type nodes carry their
                            // Type, so a type named like a namespace section is never reused as a
                            // namespace node.
                            if (node.Tag == null)
                            {
                                if (string.Equals(node.Text, namespaceSection, StringComparison.Ordinal))
                                {
                                    childNode = node;
                                    break;
                                }
                            }
                        }
                        // A missing section node is created, so the first type of a namespace
                        // builds its whole path and later types reuse it.
                        if (childNode == null)
                        {
                            childNode = new TreeNode(namespaceSection);
                            childNode.ImageKey = "NamespaceImage";
                            childNode.SelectedImageKey = "NamespaceImage";
                            parentNodes.Add(childNode);
                        }
                        parentNode = childNode;
                    }
                }
                // Create the type node
                TreeNodeCollection treeNodeCollection = parentNode?.Nodes;
                if (treeNodeCollection == null)
                    treeNodeCollection = treeView.Nodes;
                string imageKey = BriviNex.BaseLib.Forms.Common.MemberTypeImages.GetImageKey(type, smallImageList);
                // The flat list shows the formatted name; the namespace tree shows Type.Name,
                // since the namespace is already given by the node's parents.
                TreeNode typeNode = new TreeNode(onlyList ?
                   TypeUtilitiesR.TypeToString(type, "", false, _typeNameFormatInfo) :
                   type.Name);
                typeNode.ImageKey = imageKey;
                typeNode.SelectedImageKey = imageKey;
                // The Type in Tag is what FindType, CurrentType and the refresh methods read back
                // from the node.
                typeNode.Tag = type;
                string? description = type.GetDescriptions();
                if (description != null)
                    typeNode.ToolTipText = type.Name + Environment.NewLine + Environment.NewLine + description;
                treeNodeCollection.Add(typeNode);
            }

            treeView.EndUpdate();
        }

        /// <summary>
        /// Walks only the given collection without recursing, so it fits the flat favorites list,
        /// whose type nodes are all at the root; nodes without a Type tag are left as they are.
        /// </summary>
        private void RefreshTypeNamesTypesTree([NotNull] IEnumerable nodes)
        {
            foreach (TreeNode node in nodes)
            {
                Type? type = node.Tag as Type;
                if (type != null)
                {
                    node.Text = TypeUtilitiesR.TypeToString(type, "", false, _typeNameFormatInfo);
                }
            }
        }

        /// <summary>
        /// Extension methods can only be declared in top-level, non-generic static classes, and
        /// static classes are sealed, so only such types are searched. Each method found is stored
        /// under the type of its first parameter, which is the type it extends.
        /// </summary>
        private static void FillExtensionMethodCache([NotNull, ElementsNotNull] MultipleItemsForOneKeyDictionary<Type, MethodInfo> extensionMethodCache, [NotNull] IEnumerable<Type> types)
        {
            // Cleared first, so the cache reflects only the types given in this call.
            extensionMethodCache.Clear();

            var extensionMethodsArray =
                from type in types
                where (type is not null) && type.IsSealed && !type.IsGenericType && !type.IsNested
                from method in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                select new { type, method };
            foreach (var typeMethod in extensionMethodsArray)
            {
                if (typeMethod.method.IsDefined(typeof(System.Runtime.CompilerServices.ExtensionAttribute), false))
                {
                    ParameterInfo[] methodParams = typeMethod.method.GetParameters();
                    // A method with no parameters cannot be an extension method, so it is skipped.
                    if (methodParams.Any())
                    {
                        var methodParam = methodParams[0];
                        if (methodParam != null)
                        {
                            var methodType = methodParam.ParameterType;
                            // The cache allows several methods per key, so two extension methods
                            // on the same first-parameter type are both kept.
                            extensionMethodCache.Add(methodType, typeMethod.method);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shared AfterSelect logic for both trees. Only a selection in the visible tree updates
        /// the type buttons; the other tree is then moved to the same type, or has its selection
        /// cleared when it does not contain it.
        /// </summary>
        private void TypesTreeViewAfterSelect([NotNull] object sender, [CanBeNull] TreeViewEventArgs e,
           [CanBeNull] TreeView synchronizeTreeView)
        {
            // e is null when SelectType reports a type that was not found, and then type is null.
            Type? type = e?.Node?.Tag as Type;

            if (GetTypesTreeView(true) == sender)
                UpdateTypeButtons(type);
            // SelectType's not-found path passes a null synchronizing tree back here, which ends
            // the mirroring between the two trees.
            if (synchronizeTreeView != null)
                SelectType(synchronizeTreeView, type, false);
        }

        private void typesTreeView_AfterSelect([NotNull] object sender, [NotNull] TreeViewEventArgs e)
        {
            TypesTreeViewAfterSelect(sender, e, favoriteTypesTreeView);
        }

        private void typesTreeView_DoubleClick([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Button.PerformClick raises Click only when the button can be selected, so a
            // double-click on a type that cannot be instantiated does nothing.
            instantiateButton.PerformClick();
        }

        private void favoriteTypesTreeView_AfterSelect([NotNull] object sender, [NotNull] TreeViewEventArgs e)
        {
            TypesTreeViewAfterSelect(sender, e, typesTreeView);
        }

        private void favoriteTypesTreeView_DoubleClick([NotNull] object sender, [NotNull] EventArgs e)
        {
            instantiateButton.PerformClick();
        }

        /// <summary>
        /// Selects the type in a treeview.
        /// </summary>
        /// <returns>
        /// True if the match was found.
        /// </returns>
        private bool SelectType([NotNull] TreeView treeView, [CanBeNull] Type type, bool ifFoundSetCurrent)
        {
            // Set the new value
            TreeNode treeNode = FindType(treeView.Nodes, type);
            // When the type is missing, the selection is cleared and the after-select logic is run
            // without a synchronizing tree, so the type buttons reflect having no type.
            if (treeNode == null)
            {
                treeView.SelectedNode = null;
                TypesTreeViewAfterSelect(treeView, null, null);
                return false;
            }
            // Switches to the tab holding the tree before selecting, so the found node is visible.
            if (ifFoundSetCurrent)
                SetCurrentTypesTreeView(treeView);
            // Setting SelectedNode raises AfterSelect, which runs TypesTreeViewAfterSelect and
            // synchronizes the other tree.
            treeView.SelectedNode = treeNode;
            return true;
        }

        /// <summary>
        /// Finds the specified type in a treeview.
        /// </summary>
        [CanBeNull]
        private static TreeNode FindType([NotNull] IEnumerable nodes, [CanBeNull] Type type)
        {
            // Depth-first search that returns the first matching node in tree order; a null type
            // matches nothing.
            if (type == null)
                return null;
            foreach (TreeNode node in nodes)
            {
                // Namespace nodes have a null Tag, so "as Type" yields null and they never match a
                // non-null type.
                if (node.Tag as Type == type)
                    return node;
                TreeNode childNode = FindType(node.Nodes, type);
                if (childNode != null)
                    return childNode;
            }
            return null;
        }

        /// <summary>
        /// Instantiation needs a public parameterless constructor, as GetConstructor with an empty
        /// array finds only public instance constructors. An abstract class with one still enables
        /// the button, and CreateInstance then reports the failure.
        /// </summary>
        private void UpdateTypeButtons([CanBeNull] Type type)
        {
            bool canInstantiate = false;
            bool canUse = false;
            if (type != null)
            {
                ConstructorInfo constructor = type.GetConstructor(Array.Empty<Type>());
                canInstantiate = constructor != null;
                canUse = true;
            }
            // Both buttons stay disabled while a method is being invoked, whatever the selected
            // type.
            instantiateButton.Enabled = canInstantiate && !_invokeMethodProcessing;
            useTypeButton.Enabled = canUse && !_invokeMethodProcessing;
        }

        private void UpdateMethodButtons()
        {
            // Enabled only when a real method is selected; the "no methods" placeholder leaves
            // _selectedMethod null.
            invokeButton.Enabled = (_selectedMethod != null) && !_invokeMethodProcessing;
        }

        private void UpdateArgumentButtons()
        {
            // Reads the value of the selected grid row together with its kind and whether a null
            // value was explicitly set.
            TypeInstance typeInstance =
               PropertyGridItemKindUtilities.GetSelectedPropertyGridEntryValue(argumentsPropertyGrid, out GridItemKind kind, out bool nullValueSpecified);
            bool isAnyProperty = PropertyGridItemKindUtilities.IsAnyProperty(typeInstance, kind);
            bool isAnyGlobalObject = PropertyGridItemKindUtilities.IsAnyGlobalObject(typeInstance, kind);
            bool canBeViewedInPropertyGrid = PropertyGridItemKindUtilities.CanBeViewedInPropertyGrid(typeInstance);

            // Rows for "this", method parameters and returned values can be saved to the store or
            // saved as new, even though they are not ordinary properties.
            bool editDestroysValue = (typeInstance != null) && (kind is
               GridItemKind.This or
               GridItemKind.MethodParameter or
               GridItemKind.MethodReturnedValue);

            // Default and null are offered only for property rows that do not already hold an
            // explicit null.
            defaultEntryButton.Enabled = isAnyProperty && !nullValueSpecified;
            nullEntryButton.Enabled = isAnyProperty && !nullValueSpecified;
            // Editing needs a value the grid can show, on a property or global-object row, and is
            // refused for an explicitly null value-type row.
            editEntryButton.Enabled =
               canBeViewedInPropertyGrid && (isAnyProperty || isAnyGlobalObject) &&
               !(((typeInstance?.CurrentInstanceType?.IsValueType) ?? false) && nullValueSpecified);
            // Only a non-null value can become "this", and not while an invocation is running.
            entryToThisButton.Enabled = isAnyProperty && (typeInstance != null) && (typeInstance.Instance != null) &&
               !_invokeMethodProcessing;

            // First half of the save button's condition; the instance-list half is set in
            // UpdateInstanceButtons.
            _saveInstanceButtonEnabledA = editDestroysValue || isAnyProperty;
            // The destination type for loading is the row's declared type, and is null for the
            // "this" row, for explicitly null rows and when nothing usable is selected. Example: a
            // selected method parameter of type string gives typeof(string).
            _loadInstanceDestType = (editDestroysValue || isAnyProperty) && !nullValueSpecified &&
               (kind != GridItemKind.This) && (typeInstance != null) ? typeInstance.BaseInstanceType : null;
            newInstanceButton.Enabled = editDestroysValue || isAnyProperty;

            UpdateArgumentInstanceButtons();
        }

        private void UpdateArgumentInstanceButtons()
        {
            // Saving needs both a usable grid row and a selected list entry; loading needs a
            // destination type from the grid and a stored value with a known type. The two types
            // are not compared here.
            saveInstanceButton.Enabled = _saveInstanceButtonEnabledA && _saveInstanceButtonEnabledI;
            loadInstanceButton.Enabled = (_loadInstanceDestType != null) && (_loadInstanceSourceType != null);
        }

        [CanBeNull]
        private string GetSelectedInstanceName()
        {
            // FocusedItem, not SelectedItems, decides which entry is meant, so SelectInstance sets
            // Focused as well as Selected.
            var focusedItem = instancesListView.FocusedItem;
            if (focusedItem == null)
                return null;
            // listView.FocusedItem is not null
            return focusedItem.Tag as string;
        }

        [CanBeNull]
        private BriviNex.BaseLib.Forms.Common.TypeInstance GetSelectedInstance()
        {
            string? name = GetSelectedInstanceName();
            if (name == null)
                return null;
            // A stored null value is reported as typeof(object) with a null instance.
            object instance = _instances.LoadInstance(name);
            Type type = instance?.GetType() ?? typeof(object);
            return new BriviNex.BaseLib.Forms.Common.TypeInstance(type, instance);
        }

        /// <summary>
        /// Warns once per clone according to how the store cloned the value; each dialog can turn
        /// off later warnings through the ref field. The ValueType case warns only when the
        /// instance type is a struct.
        /// </summary>
        private void dictionaryInstanceStore_InstanceCloning([NotNull] object sender,
           [NotNull] InstanceCloningEventArgs e)
        {
            switch (e.Method)
            {
                case CloneInstanceMethod.Constructor:
                    if (_showCloneWarnings)
                    {
                        StringInputBox.Show(this, TestingResource.TypeInstance_CloneInstance_Value_cloned_by_invoke_constructor_with_one_parameter,
                           TestingResource.TypeInstance_CloneInstance_Warning_Caption,
                           TestingResource.ObjectTestbedForm_InstanceCloning_Show_cloning_related_warnings, ref _showCloneWarnings);
                    }
                    break;
                case CloneInstanceMethod.ValueType:
                    if (e.InstanceType.IsStruct() && _showCloneWarnings)
                    {
                        // Make sure that the user understands the implications
                        StringInputBox.Show(this, TestingResource.TypeInstance_CloneInstance_Only_cloned_values_in_own_members__referenced_member_not_cloned_,
                           TestingResource.TypeInstance_CloneInstance_Warning_Caption,
                           TestingResource.ObjectTestbedForm_InstanceCloning_Show_cloning_related_warnings, ref _showCloneWarnings);
                    }
                    break;
                case CloneInstanceMethod.None:
                    if (_showCloneWarnings)
                        StringInputBox.Show(this, TestingResource.TypeInstance_CloneInstance_Value_cannot_be_cloned__It_is_used_the_current_instance_,
                           TestingResource.TypeInstance_CloneInstance_Warning_Caption,
                           TestingResource.ObjectTestbedForm_InstanceCloning_Show_cloning_related_warnings, ref _showCloneWarnings);
                    break;
            }
        }

        /// <summary>
        /// Reconciles the list view with the store: items are matched to store names through their
        /// Tag, existing items are kept, missing names get new items and items whose names left the
        /// store are removed. Example: list {a, b}, store {b, c} leaves b, adds c and removes a.
        /// </summary>
        private void FillInstances([LocalizationRequired(false), CanBeNull] string newSelectedInstanceName, bool clearAll,
           bool refreshItemNames)
        {
            // The current selection is read before the possible Items.Clear, which would otherwise
            // lose it.
            if (newSelectedInstanceName == null)
                newSelectedInstanceName = GetSelectedInstanceName();

            instancesListView.BeginUpdate();
            if (clearAll)
                instancesListView.Items.Clear();
            List<ListViewItem> leftoverItems = new List<ListViewItem>();
            // Starts with every current item; each item matched to a store name is removed from
            // this list, so what remains afterwards has no store entry.
            foreach (ListViewItem item in instancesListView.Items)
                leftoverItems.Add(item);
            foreach (string name in _instances.ListInstances())
            {
                ListViewItem item = null;
                foreach (ListViewItem leftoverItem in leftoverItems)
                {
                    if (string.Equals(leftoverItem.Tag as string, name))
                    {
                        item = leftoverItem;
                        break;
                    }
                }
                // Item text is rebuilt only for new items, or for all when refreshItemNames is set
                // after a format change.
                if (refreshItemNames || (item == null))
                {
                    // A null stored type is shown with the resource text for null values.
                    string typeName = TypeUtilitiesR.TypeToString(_instances.GetInstanceType(name),
                        TestingResource.ObjectTestbedForm__nullValueText, false, _typeNameFormatInfo);
                    string s = string.Format(CultureInfo.CurrentCulture,
                       TestingResource.ObjectTestbedForm_InstanceDisplayName_TextFormat, typeName, name);
                    if (item != null)
                        item.Text = s;
                    else
                    {
                        ListViewItem newItem = new ListViewItem(s);
                        newItem.Name = name;
                        // The store name goes into Tag, which every lookup in this form compares
                        // against; Name is set to the same string.
                        newItem.Tag = name;
                        instancesListView.Items.Add(newItem);
                    }
                }
                if (item != null)
                    leftoverItems.Remove(item);
            }
            foreach (ListViewItem item in leftoverItems)
            {
                instancesListView.Items.Remove(item);
            }
            instancesListView.EndUpdate();
            // Column width is recomputed after the rebuild to fit the longest text.
            instancesListView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);

            // Select currently selected node
            SelectInstance(newSelectedInstanceName);

            // Update enabled states of the key buttons
            UpdateInstanceButtons();
        }

        /// <summary>
        /// Selects the instance with the specified name.
        /// </summary>
        private void SelectInstance([LocalizationRequired(false), CanBeNull] string newSelectedInstanceName)
        {
            // A null name leaves the current selection alone; a name not in the list leaves
            // nothing selected, because the selection was cleared first.
            if (newSelectedInstanceName == null)
                return;

            instancesListView.SelectedItems.Clear();
            foreach (ListViewItem item in instancesListView.Items)
            {
                if (string.Equals(item.Tag as string, newSelectedInstanceName))
                {
                    // Focused is set because GetSelectedInstanceName reads FocusedItem.
                    item.Focused = true;
                    item.Selected = true;
                    return;
                }
            }
        }

        private void UpdateInstanceButtons()
        {
            string? name = GetSelectedInstanceName();
            // A stored null value gives a null type, which disables "instance to this" and loading
            // but still allows clone, rename and delete.
            Type? type = name == null ? null : _instances.GetInstanceType(name);
            bool valueIsPresent = name != null;
            instanceToThisButton.Enabled = valueIsPresent && type != null && !_invokeMethodProcessing;
            cloneInstanceButton.Enabled = valueIsPresent;
            renameInstanceButton.Enabled = valueIsPresent;
            deleteInstanceButton.Enabled = valueIsPresent;
            // Second half of the save button's condition, combined in
            // UpdateArgumentInstanceButtons.
            _saveInstanceButtonEnabledI = valueIsPresent;
            _loadInstanceSourceType = type;
            UpdateArgumentInstanceButtons();
        }

        [NotNull]
        private TreeView GetTypesTreeView(bool current)
        {
            // current true returns the tree on the visible tab, false the other one; for example,
            // with the favorites tab visible, false returns typesTreeView.
            if ((typesTabControl.SelectedTab == allTypesTabPage) == current)
                return typesTreeView;
            // Otherwise, result is favoriteTypesTreeView;
            return favoriteTypesTreeView;
        }

        private void SetCurrentTypesTreeView([NotNull] TreeView treeView)
        {
            // Returns when the tree is already on the visible tab, so no tab change event is
            // raised.
            if (GetTypesTreeView(true) == treeView)
                return;
            if (treeView == typesTreeView)
                typesTabControl.SelectedTab = allTypesTabPage;
            if (treeView == favoriteTypesTreeView)
                typesTabControl.SelectedTab = favoriteTypesTabPage;
        }

        /// <summary>
        /// Sets the type first, then the created instance; if creation fails, the type is cleared
        /// as well so no half-chosen type remains.
        /// </summary>
        private void instantiateButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            Type? type = CurrentType;
            ThisType = type;
            if (type != null)
            {
                ThisInstance = CreateInstance(type);
                if (ThisInstance == null)
                    // Something went wrong above, so cancel the ThisType as well
                    ThisType = null;
            }
        }

        [CanBeNull]
        private Type GetTypeFromTypesTreeViews()
        {
            // Falls back to the hidden tree when the visible one has nothing selected or has a
            // namespace node selected.
            var treeNode = GetTypesTreeView(true).SelectedNode;
            var selectedType = treeNode?.Tag as Type;
            if (selectedType != null)
                return selectedType;
            var hiddenTreeNode = GetTypesTreeView(false).SelectedNode;
            return hiddenTreeNode?.Tag as Type;
        }

        /// <summary>
        /// Chooses the type without an instance, so only constructors and static members are
        /// listed.
        /// </summary>
        private void UseTypeButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            ThisType = CurrentType;
            // The type was just set, so this only drops an instance left from the same type.
            ThisInstance = null;
        }

        /// <summary>
        /// The method list is rebuilt only when at least one flag is set.
        /// </summary>
        private void SelectedTypeInstanceChanged(bool typeChanged, bool existInstanceChanged)
        {
            if (typeChanged || existInstanceChanged)
                FillMethods(inherit: true, addExtensionMethods: true);
        }

        private void ThisChanged()
        {
            SelectedTypeInstanceChanged(typeChanged: false, existInstanceChanged: false);
        }

        /// <summary>
        /// Rebuilds the argument grid for the item now selected in the combo box. The placeholder
        /// string item has no ExtendedMemberInfo, so it yields no method and the grid shows only
        /// the type rows.
        /// </summary>
        private void SelectedMethodChanged()
        {
            MethodBase methodBase = null;
            bool isExtension = false;

            ComboBoxItem comboBoxItem = methodComboBox.SelectedItem as ComboBoxItem;
            if (comboBoxItem != null)
            {
                // OK; string items will give false
                var extendedMemberInfo = comboBoxItem.Tag as ExtendedMemberInfo;
                if (extendedMemberInfo != null)
                {
                    methodBase = extendedMemberInfo.Member as MethodBase;
                    isExtension = extendedMemberInfo.IsExtension;
                }
            }
            // Wraps the member with its parameters, using the shared format info and marking
            // extension methods.
            _selectedMethod = methodBase != null ? new MethodBaseWithParameters(methodBase, true, _typeNameFormatInfo, isExtension) : null;
            // Without a selected type the grid is emptied and the stored descriptors reset,
            // because ToThis relies on _thisPropertyDescriptor belonging to the grid on screen.
            if (_selectedTypeInstance != null)
                argumentsPropertyGrid.SelectedObject = MakeArgumentsProperties(_selectedTypeInstance.BaseInstanceType,
                   _selectedTypeInstance.Instance, _selectedMethod);
            else
            {
                argumentsPropertyGrid.SelectedObject = null;
                _staticPropertyDescriptor = null;
                _thisPropertyDescriptor = null;
                // Called directly so the argument buttons are recomputed for the empty grid.
                argumentsPropertyGrid_SelectedGridItemChanged(argumentsPropertyGrid,
                   new SelectedGridItemChangedEventArgs(null, null));
            }
            UpdateMethodButtons();
        }

        /// <summary>
        /// Collects every cached method whose first-parameter type is assignable from the given
        /// type. Example: a method cached under Control is listed for Button, while one cached
        /// under Button is not listed for Control. Only the all-types cache is read.
        /// </summary>
        [NotNull, ItemNotNull]
        private MemberInfo[] GetExtensionMethods([NotNull] Type extendedType)
        {
            var memberList = new List<MemberInfo>();
            foreach (var kvp in _extensionMethodCache)
            {
                Type extensionMethodType = kvp.Key;
                var extensionMethodList = kvp.Value;
                if (extensionMethodType.IsAssignableFrom(extendedType))
                    memberList.AddRange(extensionMethodList);
            }
            return memberList.ToArray();
        }

        /// <summary>
        /// Fills the list of methods available.
        /// </summary>
        private void FillMethods(bool inherit, bool addExtensionMethods)
        {
            // Suppresses methodComboBox_SelectedIndexChanged while items are cleared and added, so
            // the argument grid is rebuilt only once, at the end.
            _methodComboBoxInitializing = true;
            methodComboBox.Items.Clear();
            if (_selectedTypeInstance != null)
            {
                Type baseInstanceType = _selectedTypeInstance.BaseInstanceType;
                var memberFilters = new List<MemberFilter>();
                // FlattenHierarchy only adds inherited public static members; inherited public
                // instance members are returned by GetMembers without it.
                BindingFlags inheritBindingFlags = inherit ? BindingFlags.FlattenHierarchy : 0;
                if (_selectedTypeInstance.Instance != null)
                {
                    memberFilters.Add(new MemberFilter
                    {
                        BindingFlags = BindingFlags.Instance | inheritBindingFlags | BindingFlags.Public,
                        MemberTypes = MemberTypes.Method,
                    });
                    if (addExtensionMethods)
                    {
                        memberFilters.Add(new MemberFilter
                        {
                            IsExtension = true,
                            MemberTypes = MemberTypes.Method,
                        });
                    }
                }
                else
                    memberFilters.Add(new MemberFilter
                    {
                        BindingFlags = BindingFlags.Instance | inheritBindingFlags | BindingFlags.Public,
                        MemberTypes = MemberTypes.Constructor,
                    });

                memberFilters.Add(new MemberFilter
                {
                    BindingFlags = BindingFlags.Static | inheritBindingFlags | BindingFlags.Public,
                    MemberTypes = MemberTypes.Constructor | MemberTypes.Method,
                });

                foreach (MemberFilter memberFilter in memberFilters)
                {
                    MemberInfo[] memberInfos;
                    // Extension filters take their members from the cache instead of reflection,
                    // so their BindingFlags are not used.
                    if (memberFilter.IsExtension)
                        memberInfos = GetExtensionMethods(baseInstanceType);
                    else
                        memberInfos = baseInstanceType.GetMembers(memberFilter.BindingFlags);

                    foreach (MemberInfo memberInfo in memberInfos)
                    {
                        // Keeps a member only if its kind is among the filter's kinds, for example
                        // only constructors for the no-instance filter.
                        if ((memberInfo.MemberType & memberFilter.MemberTypes) != 0)
                        {
                            // Constructors are not MethodInfo, so they pass this test; only
                            // methods are checked for special names.
                            if ((!(memberInfo is MethodInfo)) || (!((MethodInfo)memberInfo).IsSpecialName))
                            {
                                string? description = memberInfo.GetDescriptions();
                                if (memberFilter.IsExtension)
                                {
                                    // Extension entries get a description naming the extended
                                    // parameter and the declaring class, placed before any
                                    // existing description.
                                    string extendedParameter = memberInfo.GetParameterString(0, true, "{0}", _typeNameFormatInfo) ?? "";
                                    string extensionClass = TypeUtilitiesR.TypeToString(memberInfo.DeclaringType, "", true, _typeNameFormatInfo);
                                    string extensionDetails = string.Format(CultureInfo.CurrentCulture, TestingResource.ObjectTestbedForm_Method_ExtensionDetails_TextFormat, extendedParameter, extensionClass);
                                    if (description == null)
                                        description = extensionDetails;
                                    else
                                        description = extensionDetails + Environment.NewLine + Environment.NewLine + description;
                                }
                                // The item text comes from the member signature, the Tag keeps the
                                // member and its extension flag, and the image is chosen by member
                                // kind.
                                methodComboBox.Items.Add(new ComboBoxItem(
                                   MemberInfoExtensionR.GetMemberInfoString(memberInfo, true, true, _typeNameFormatInfo, memberFilter.IsExtension))
                                {
                                    Tag = new ExtendedMemberInfo(memberInfo, memberFilter.IsExtension),
                                    ImageKey = BriviNex.BaseLib.Forms.Common.MemberTypeImages.GetImageKey(memberInfo, memberFilter.IsExtension),
                                    ToolTipText = description
                                });
                            }
                        }
                    }
                }
            }
            // With no members, the placeholder is selected while the initializing flag is still
            // set, so its selection raises no rebuild.
            if (methodComboBox.Items.Count == 0)
            {
                methodComboBox.Items.Add(TestingResource.ObjectTestbedForm_FillMethods_NoMethods);
                methodComboBox.SelectedItem = methodComboBox.Items[0];
                methodComboBox.Enabled = false;
            }
            else
            {
                methodComboBox.Enabled = true;
            }
            _methodComboBoxWithImage.SetDropDownHeight(20);
            _methodComboBoxInitializing = false;
            // Raised explicitly after the flag is cleared, so the grid is rebuilt for the first
            // selected item, or for none.
            methodComboBox_SelectedIndexChanged(methodComboBox, EventArgs.Empty);
        }

        /// <summary>
        /// Re-renders the text of each member item with the current format; the placeholder string
        /// is left unchanged.
        /// </summary>
        private void RefreshTypeNamesMethods()
        {
            foreach (object item1 in methodComboBox.Items)
            {
                ComboBoxItem? item = item1 as ComboBoxItem;
                if (item != null)
                {
                    ExtendedMemberInfo? extendedMemberInfo = item.Tag as ExtendedMemberInfo;
                    if (extendedMemberInfo != null)
                    {
                        item.Text = MemberInfoExtensionR.GetMemberInfoString(
                            extendedMemberInfo.Member, true, true, _typeNameFormatInfo, extendedMemberInfo.IsExtension);
                    }
                }
            }
            // Refresh repaints the owner-drawn items with their new texts.
            methodComboBox.Refresh();
        }

        /// <summary>
        /// Makes a list of dynamic properties from a .Net object.
        /// </summary>
        [NotNull]
        private DynamicProperties MakeArgumentsProperties([NotNull] Type type, [CanBeNull] object instance,
           [CanBeNull] BriviNex.BaseLib.Forms.Common.MethodBaseWithParameters methodWithParameters)
        {
            // Row order in the grid: the static type row, the "this" row when an instance exists,
            // then for a method a separator, its parameters and its returned value.
            DynamicProperties dynamicProperties = new DynamicProperties
            {
                DisplayValue = "",
            };

            // The static row wraps the type in a StaticObject; its descriptor is stored in a field
            // for later use.
            _staticPropertyDescriptor = dynamicProperties.AddProperty(new BriviNex.BaseLib.Forms.Common.DynamicPropertyDescriptor(
               string.Format(CultureInfo.CurrentCulture, TestingResource.ObjectTestbedForm_ThisTypeDisplayName_TextFormat, type.Name),
               typeof(StaticObject),
               false,
               new Attribute[]
               {
                  new PropertyKindAttribute(GridItemKind.Static),
               },
               -3)
            {
                Value = new StaticObject(type)
                {
                    DisplayValue = "",
                },
            });

            if (instance != null)
            {
                // The "this" row's descriptor is stored so ToThis can replace its value without
                // rebuilding the grid; the display name includes the instance's string form.
                _thisPropertyDescriptor = dynamicProperties.AddProperty(new BriviNex.BaseLib.Forms.Common.DynamicPropertyDescriptor(
                   string.Format(CultureInfo.CurrentCulture, TestingResource.ObjectTestbedForm_ThisTypeInstanceDisplayName_TextFormat, type.Name, instance),
                   type,
                   false,
                   new Attribute[]
                   {
                      new PropertyKindAttribute(GridItemKind.This),
                   },
                   -2)
                {
                    Value = instance,
                })
                as BriviNex.BaseLib.Forms.Common.DynamicPropertyDescriptor;
            }
            else
                _thisPropertyDescriptor = null;

            // Without a method only the type rows are shown.
            if (methodWithParameters != null)
            {
                // Separator
                dynamicProperties.AddProperty(new BriviNex.BaseLib.Forms.Common.DynamicPropertyDescriptor(
                   methodWithParameters.MethodBase.GetMemberInfoString(true, true, _typeNameFormatInfo, methodWithParameters.IsExtension),
                   typeof(string),
                   true,
                   new Attribute[]
                   {
                      new PropertyKindAttribute(GridItemKind.NoProperty),
                   },
                   -1)
                {
                    // The separator carries no value; its NoProperty kind makes
                    // UpdateArgumentButtons treat it as not editable.
                    Value = null,
                    DisplayNameFormat = TestingResource.ObjectTestbedForm_SeparatorBeforeMethodParameters,
                    TypeNameFormatInfo = _typeNameFormatInfo,
                });
                {
                    // Parameters
                    foreach (MethodParameter parameter in methodWithParameters.Parameters)
                    {
                        // Parameter rows are the descriptors held by the method's parameter
                        // objects, so the grid shows their values.
                        dynamicProperties.AddProperty(parameter.AsPropertyDescriptor);
                    }
                }
                {
                    // Returned value
                    if (methodWithParameters.ReturnedValue != null)
                    {
                        // Added only when the method has a returned-value descriptor.
                        dynamicProperties.AddProperty(methodWithParameters.ReturnedValue);
                    }
                }
            }

            return dynamicProperties;
        }

        private void argumentsPropertyGrid_SelectedGridItemChanged([NotNull] object sender,
           [NotNull] SelectedGridItemChangedEventArgs e)
        {
            // Any change of the selected row recomputes the entry, save and load buttons.
            UpdateArgumentButtons();
        }

        /// <summary>
        /// Starts the selected method through InvokeMethodStart when invocation is supported,
        /// otherwise shows a warning.
        /// </summary>
        private void invokeButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            // The button is disabled when there is no method - just have this for safety
            if (_selectedMethod == null)
            {
                // Reached only if a click arrives with no method selected.
                return;
            }
            // Test if the method is supported
            if (_selectedMethod.InvokeIsSupported)
            {
                // Call this method to avoid direct invocation of the method from an event
                InvokeMethodStart(_selectedMethod, _selectedTypeInstance?.Instance);
            }
            else
            {
                StringInputBox.Show(this,
                   TestingResource.ObjectTestbedForm_InvokeMethod_Methods_with_generic_parameters_are_not_supported,
                   TestingResource.ObjectTestbedForm_InvokeMethod_Warning_Caption);
            }
        }

        /// <summary>
        /// Invokes the specified method on the specified instance (which can be null).
        /// </summary>
        private void InvokeMethodStart([NotNull] BriviNex.BaseLib.Forms.Common.MethodBaseWithParameters method, [CanBeNull] object instance)
        {
            // The form is not active - do not Invoke
            if (!_isActive)
                return;

            // "Disable" several buttons, etc.
            InvokeMethodProcessing = true;

            // Call the method from a thread
            Thread thread = ThreadUtilities.CreateProtected(InvokeMethod0);
            // A background thread does not keep the process alive if the form goes away while a
            // method is still running.
            thread.IsBackground = true;
            // The thread name includes the method, which helps tell worker threads apart.
            thread.Name = nameof(InvokeMethodStart) + "(" + method + ")";
            // Method and instance travel in one object, as the thread entry point receives a
            // single argument.
            thread.Start(new InvokeMethod0Parameters(method, instance));
        }

        /// <summary>
        /// Worker-thread body: invokes the method on the given instance and posts the outcome to
        /// the UI thread with BeginInvoke. Results and exceptions are posted only while processing
        /// is still flagged, so a closed form gets no callbacks.
        /// </summary>
        private void InvokeMethod0([NotNull] object parameters)
        {
            InvokeMethod0Parameters? invokeMethod0Parameters = parameters as InvokeMethod0Parameters;
            // Anything other than the expected parameter object ends the thread without doing
            // anything.
            if (invokeMethod0Parameters == null)
                return;

            try
            {
                // The form is not active - do not Invoke
                if (!_isActive)
                    return;

                // Any exception is caught here, whether thrown by the invoked method itself or by
                // the reflection call.
                MethodParametersAndReturnedValue mparv = invokeMethod0Parameters.Method.Invoke1(invokeMethod0Parameters.Instance);

                // Form closing sets the flag false, which drops the result instead of posting it
                // to a form that is closing.
                if (_invokeMethodProcessing)
                {
                    BeginInvoke((MethodInvoker)delegate()
                    {
                        InvokeMethod1(invokeMethod0Parameters.Method, mparv);
                    });
                }
            }
            catch (Exception exception)
            {
                // Exceptions are posted only while the form is active and still processing.
                if (_invokeMethodProcessing && _isActive)
                {
                    BeginInvoke((MethodInvoker)delegate()
                    {
                        InvokeMethodE(exception);
                    });
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread: stores output parameters and the returned value, refreshes the
        /// grid and re-enables the controls.
        /// </summary>
        private void InvokeMethod1([NotNull] BriviNex.BaseLib.Forms.Common.MethodBaseWithParameters method,
           [NotNull] MethodParametersAndReturnedValue methodParameters)
        {
            // Save out parameters and return value
            method.Save(methodParameters);
            // Parameters may have been changed - refresh
            argumentsPropertyGrid.Refresh();

            // "Enable" several buttons, etc.
            InvokeMethodProcessing = false;
        }

        /// <summary>
        /// Runs on the UI thread after a failed invocation; the grid is refreshed first because
        /// parameters may have changed before the failure.
        /// </summary>
        private void InvokeMethodE([NotNull] Exception exception)
        {
            // The form is not active - do not Invoke
            if (!_isActive)
                return;

            // Parameters may have been changed - refresh
            argumentsPropertyGrid.Refresh();

            // "Enable" several buttons, etc.
            InvokeMethodProcessing = false;

            // The inner exception is shown when present, so an exception wrapped by the invocation
            // layer appears as the one the invoked code threw.
            ExceptionBox.ShowOne(this, exception.InnerException ?? exception, TestingResource.ObjectTestbedForm_InvokeMethod_Exception_Caption);
        }

        private void defaultEntryButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            // The three true flags distinguish a default-value reset from the null reset of
            // nullEntryButton_Click.
            PropertyGridItemKindUtilities.SetSelectedPropertyGridEntryValueToDefault(argumentsPropertyGrid, true, true, true);
        }

        private void nullEntryButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            PropertyGridItemKindUtilities.SetSelectedPropertyGridEntryValueToDefault(argumentsPropertyGrid, false, false, false);
        }

        private void editEntryButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Checked again because the handler can run even when the button state has changed
            // since it was last evaluated.
            if (!editEntryButton.Enabled)
                return;
            BriviNex.BaseLib.Forms.Common.TypeInstance typeInstance = PropertyGridItemKindUtilities.GetSelectedPropertyGridEntryValue(argumentsPropertyGrid);
            var selectedGridItem = argumentsPropertyGrid.SelectedGridItem;
            if (typeInstance != null)
            {
                if (typeInstance.Instance != null)
                {
                    // Opens the value in a separate viewer; a reference type is edited in place
                    // there.
                    PropertyGridItemKindUtilities.ShowObject(typeInstance.Instance, TestingResource.ObjectTestbedForm_EditEntry_Caption, false, true, false);

                    // For value types, assign back the value into the property
                    // (this also fixes enum editing inside structures)
                    if (typeInstance.Instance.GetType().IsValueType)
                    {
                        // A value type is edited as a boxed copy, so the edited value must be
                        // written back into the grid row.
                        PropertyGridItemKindUtilities.SetPropertyGridEntryValue(argumentsPropertyGrid, selectedGridItem,
                           typeInstance.Instance);
                    }
                    else
                    {
                        argumentsPropertyGrid.Refresh();
                    }
                }
            }
        }

        private void entryToThisButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            // true also updates the "this" row's stored value when the type matches.
            ToThis(PropertyGridItemKindUtilities.GetSelectedPropertyGridEntryValue(argumentsPropertyGrid), true);
        }

        private void saveInstanceButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            BriviNex.BaseLib.Forms.Common.TypeInstance typeInstance = PropertyGridItemKindUtilities.GetSelectedPropertyGridEntryValue(argumentsPropertyGrid);
            string? name = GetSelectedInstanceName();
            if ((typeInstance != null) && (name != null))
            {
                // Overwrites the store entry selected in the list with the grid value, without any
                // dialog, then keeps that entry selected.
                RefreshInstances(AddToInstances(InstanceCommand.Save, name, typeInstance.Instance), false, false);
            }
        }

        private void newInstanceButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            BriviNex.BaseLib.Forms.Common.TypeInstance typeInstance = PropertyGridItemKindUtilities.GetSelectedPropertyGridEntryValue(argumentsPropertyGrid);
            if (typeInstance != null)
            {
                // Prompts for a name, stores the value and selects the new entry; cancelling
                // leaves the list as it was.
                RefreshInstances(AddToInstances(InstanceCommand.New, null, typeInstance.Instance), false, false);
            }
        }

        /// <summary>
        /// Operations handled by AddToInstances; Delete is declared but AddToInstances returns null
        /// for it.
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
        /// Stores a value under a name and returns that name, or null when nothing was stored. New,
        /// Clone and Rename ask for a name, proposing the given name or the value's type name plus
        /// the current number of entries, and ask before overwriting. Save uses the given name
        /// directly.
        /// </summary>
        [CanBeNull]
        private string AddToInstances(InstanceCommand command, [LocalizationRequired(false), CanBeNull] string destName, [CanBeNull] object value)
        {
            // A null value is treated as typeof(object) for the proposed name.
            Type type = value?.GetType() ?? typeof(object);

            // Find the name
            string? sourceName = null;
            string? destName1 = null;
            switch (command)
            {
                case InstanceCommand.New:
                case InstanceCommand.Clone:
                case InstanceCommand.Rename:
                    {
                        // Example: saving a new Point value when the store has 3 entries proposes
                        // "Point3"; renaming "a" with 3 entries proposes "a3".
                        destName1 = destName?.ToString() ?? type.Name;
                        if (command == InstanceCommand.Rename)
                            sourceName = destName;
                        // Additional number to the default instance name
                        destName1 += _instances.ListInstances().Count().ToString(CultureInfo.InvariantCulture);
                        // Display an input dialog
                        destName1 = StringInputBox.Show(this,
                           TestingResource.ObjectTestbedForm_AddToInstances_Instance_name_, destName1,
                           TestingResource.ObjectTestbedForm_NewCloneRenameInstance_InstanceName_Caption);
                        // An empty or cancelled name ends the operation with nothing stored.
                        if (string.IsNullOrEmpty(destName1))
                            return null;
                        // Overwriting an existing name needs an explicit Yes; the dialog defaults
                        // to No.
                        if ((_instances.InstanceExists(destName1)) && (StringInputBox.Show(this,
                           string.Format(CultureInfo.CurrentCulture, TestingResource.ObjectTestbedForm_AddToInstances_Property_of_name__0__exist__Rewrite_its_value_, destName1),
                           TestingResource.ObjectTestbedForm_AddToInstances_NameExistCaption,
                           MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2)
                          != DialogResult.Yes))
                            return null;
                    }
                    break;
                case InstanceCommand.Save:
                    // Save without a target name stores nothing.
                    if (destName == null)
                        break;
                    destName1 = destName.ToString();
                    break;
                default:
                    return null;
            }

            if (destName1 == null)
                return null;
            // Note that the value would be cloned here (that is where the behavior occurs)
            _instances.SaveInstance(destName1, value);

            // The old entry is removed only after the value is stored under the new name, and only
            // for a rename to a different name, so the value is never lost.
            if ((sourceName != null) && !string.Equals(sourceName, destName1) && (_instances.InstanceExists(sourceName)))
                _instances.RemoveInstance(sourceName);
            return destName1;
        }

        /// <summary>
        /// Returns the new instance, or null after showing an error; when creation fails without an
        /// exception, an InvalidOperationException is reported instead.
        /// </summary>
        [CanBeNull]
        private object CreateInstance([NotNull] Type type)
        {
            object? newThisInstance;
            Exception? exception;
            if (type.TryCreateInstance(out newThisInstance, out exception))
                return newThisInstance;

            // Something went wrong
            if (exception == null)
                exception = new InvalidOperationException().SetErrorId("BriviNex.{CB395CEF}");

            PropertyGridItemKindUtilities.ShowErrorMessage(this, TestingResource.ObjectTestbedForm_CreateInstanceOnError_Cannot_create_instance_TextFormat, exception, TestingResource.ObjectTestbedForm_ErrorMessage_Caption);
            return null;
        }

        private void instanceToThisButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            string? name = GetSelectedInstanceName();
            if (name != null)
            {
                // The type comes from the store; a stored null value gives a null type, which
                // clears "this".
                Type? type = _instances.GetInstanceType(name);
                ThisType = type;
                if (type != null)
                {
                    ThisInstance = _instances.LoadInstance(name);
                    // A stored null cannot become "this", so the type set just above is cleared
                    // again.
                    if (ThisInstance == null)
                        // Something went wrong above, so cancel the ThisType as well
                        ThisType = null;
                }
            }
        }

        /// <summary>
        /// When the value's type equals the selected type and the grid has a "this" row, the
        /// instance is replaced in place without refilling the method list or the grid; otherwise
        /// the ThisInstance setter rebuilds both.
        /// </summary>
        private void ToThis([CanBeNull] BriviNex.BaseLib.Forms.Common.TypeInstance typeInstance, bool setGridValue)
        {
            if (typeInstance != null && typeInstance.Instance != null)
            {
                if ((_selectedTypeInstance != null) && typeInstance.CurrentInstanceType == _selectedTypeInstance.BaseInstanceType &&
                   _thisPropertyDescriptor != null)
                {
                    _selectedTypeInstance.Instance = typeInstance.Instance;

                    //Value needs to be set if it's either a value type or a struct
                    //due to the fact that the code gets the value
                    if (setGridValue)
                    {
                        // The argumentsPropertyGrid_PropertyValueChanged path passes false, since
                        // the grid row already holds the edited value.
                        _thisPropertyDescriptor.Value = _selectedTypeInstance.Instance;
                    }

                    argumentsPropertyGrid.Refresh();
                    // The events panel must follow the new instance, as the ThisInstance setter
                    // would have told it.
                    eventsPropertyGridPanel.ThisInstance = _selectedTypeInstance.Instance;
                    ThisChanged();
                }
                else
                {
                    ThisInstance = typeInstance.Instance;
                }
            }
        }

        private void loadInstanceButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            var typeInstance = GetSelectedInstance();
            if (typeInstance != null)
            {
                // Writes the stored value into the selected grid row; the row's type was only
                // checked through the button's enabled state.
                PropertyGridItemKindUtilities.SetSelectedPropertyGridEntryValue(argumentsPropertyGrid,
                    typeInstance.Instance);
            }
        }

        private void cloneInstanceButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            BriviNex.BaseLib.Forms.Common.TypeInstance typeInstance = GetSelectedInstance();
            string? name = GetSelectedInstanceName();
            if ((typeInstance != null) && (name != null))
            {
                // The clone proposal starts from the current name; the returned name, or null,
                // becomes the selection.
                string? newName = AddToInstances(InstanceCommand.Clone, name, typeInstance.Instance);
                RefreshInstances(newName, false, false);
            }
        }

        private void renameInstanceButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            BriviNex.BaseLib.Forms.Common.TypeInstance typeInstance = GetSelectedInstance();
            string? name = GetSelectedInstanceName();
            if ((typeInstance != null) && (name != null))
            {
                // Rename passes the current name, which AddToInstances removes after saving under
                // the new one.
                string? newName = AddToInstances(InstanceCommand.Rename, name, typeInstance.Instance);
                RefreshInstances(newName, false, false);
            }
        }

        /// <summary>
        /// Picks the entry to select after a deletion: the next item in list order, or the previous
        /// one when the name is last. Example: items a, b, c; deleting b gives c, deleting c gives
        /// b, and a lone item gives null.
        /// </summary>
        [CanBeNull]
        private string GetNextInstanceName([LocalizationRequired(false), CanBeNull] string name)
        {
            if (name == null)
                return null;
            string lastName = null;
            bool secondPass = false;
            foreach (object value in instancesListView.Items)
            {
                var item = (ListViewItem)value;
                string? thisName = item.Tag as string;
                if (secondPass && thisName != null)
                    return thisName;
                if (string.Equals(thisName, name))
                    secondPass = true;
                else
                    lastName = thisName;
            }
            return lastName;
        }

        private void deleteInstanceButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            string? name = GetSelectedInstanceName();
            if (name != null)
            {
                // Computed before removal, because afterwards the deleted name is no longer in the
                // list.
                string? newName = GetNextInstanceName(name);
                _instances.RemoveInstance(name);
                RefreshInstances(newName, false, false);
            }
        }

        private void ObjectTestbedForm_FormClosing([NotNull] object sender, [NotNull] FormClosingEventArgs e)
        {
            // Cleared first, so a running worker does not invoke or post results once closing has
            // started.
            _isActive = false;

            // This cannot be done in Dispose, because eventsPropertyGridPanel may already be disposed at that time.
            ThisType = null;

            // Allow auto-exit of the thread (could have been placed into Dispose, but seemed safer this way).
            InvokeMethodProcessing = false;
        }

        private void methodComboBox_SelectedIndexChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Ignores selection changes raised while FillMethods is rebuilding the items.
            if (_methodComboBoxInitializing)
                return;
            SelectedMethodChanged();
        }

        private void instancesListView_SelectedIndexChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            UpdateInstanceButtons();
        }

        private void instancesListView_DoubleClick([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Double-clicking an entry acts like "instance to this"; nothing happens while that
            // button is disabled.
            instanceToThisButton.PerformClick();
        }

        /// <summary>
        /// With ShouldSerializeText, follows the Reset/ShouldSerialize convention: Text counts as
        /// changed only when it differs from the title captured in the constructor.
        /// </summary>
        protected void ResetText()
        {
            Text = _initialText;
        }

        protected bool ShouldSerializeText()
        {
            return Text != _initialText;
        }

        private void typesTabControl_SelectedIndexChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Switching tabs changes which tree is visible, and with it the type the buttons refer
            // to.
            UpdateTypeButtons(CurrentType);
        }

        private void ObjectTestbedForm_Load([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Enhance the PropertyGrid
            argumentsPropertyGrid.EnablePropertyGridExtensions(true, true, true, false);
            argumentsPropertyGrid.AddPropertyCustomOrderTab(false, true, true);
            DoAction(_initialAction);
        }

        /// <summary>
        /// Runs the requested action only if its button is enabled at that moment; any other value
        /// does nothing.
        /// </summary>
        private void DoAction(ObjectTestbedFormAction action)
        {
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

        private void typeNameDisplayComboBox_SelectedIndexChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Only ComboBoxItem entries tagged with a TypeNameFormat change the format; anything
            // else is ignored.
            ComboBoxItem? comboBoxItem = typeNameDisplayComboBox.SelectedItem as ComboBoxItem;
            if (comboBoxItem != null)
            {
                Object? tag = comboBoxItem.Tag;
                if (tag is TypeNameFormat)
                {
                    TypeNameFormat value = (TypeNameFormat)tag;
                    _typeNameFormatInfo.TypeNameFormat = value;
                    TypeNameFormatInfoChanged();
                    // The events panel keeps its own format info, so the new format is copied into
                    // it.
                    eventsPropertyGridPanel.TypeNameFormatInfo.TypeNameFormat = _typeNameFormatInfo.TypeNameFormat;
                }
            }
        }

        /// <summary>
        /// Re-renders every formatted type name; the all-types tree is not touched because its type
        /// nodes show the plain Type.Name.
        /// </summary>
        private void TypeNameFormatInfoChanged()
        {
            RefreshTypeNamesTypesTree(favoriteTypesTreeView.Nodes);
            // refreshItemNames true rewrites the text of existing list items, not just new ones.
            RefreshInstances(null, false, true);
            RefreshTypeNamesMethods();
            argumentsPropertyGrid.Refresh();
        }

        /// <summary>
        /// The combo box is sorted, so the items' order differs from the order added here; the
        /// initial selection is therefore found by tag, not by index.
        /// </summary>
        private void FillTypeNameDisplayComboBox()
        {
            typeNameDisplayComboBox.Items.Add(new ComboBoxItem(TestingResource.ObjectTestbedForm_TypeNameFormat_FullyQualified) { Tag = TypeNameFormat.FullyQualified });
            typeNameDisplayComboBox.Items.Add(new ComboBoxItem(TestingResource.ObjectTestbedForm_TypeNameFormat_QualifiedAsNeeded) { Tag = TypeNameFormat.QualifiedAsNeeded });
            typeNameDisplayComboBox.Items.Add(new ComboBoxItem(TestingResource.ObjectTestbedForm_TypeNameFormat_Unqualified) { Tag = TypeNameFormat.Unqualified });

            // Select the initial item
            foreach (object item1 in typeNameDisplayComboBox.Items)
            {
                ComboBoxItem? item = item1 as ComboBoxItem;
                if (item != null)
                {
                    object? tag = item.Tag;
                    if (tag is TypeNameFormat)
                    {
                        TypeNameFormat value = (TypeNameFormat)tag;
                        if (value == _typeNameFormatInfo.TypeNameFormat)
                        {
                            // Selecting raises SelectedIndexChanged, which applies the format once
                            // at startup.
                            typeNameDisplayComboBox.SelectedItem = item1;
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// An edited "this" row holding a value type or a string yields a new object rather than a
        /// changed one, so ToThis adopts it as the instance. Other edits only refresh the grid so
        /// dependent rows show current values.
        /// </summary>
        private void argumentsPropertyGrid_PropertyValueChanged([NotNull] object s,
           [NotNull] PropertyValueChangedEventArgs e)
        {
            if ((e.ChangedItem != null) && (PropertyGridItemKindUtilities.RetrieveGridItemKind(e.ChangedItem) == GridItemKind.This))
            {
                // The value's runtime type is preferred; the declared property type is used when
                // the new value is null.
                Type? instanceType = e.ChangedItem.Value?.GetType() ?? e.ChangedItem.PropertyDescriptor?.PropertyType;
                if (instanceType != null)
                {
                    if (instanceType.IsValueType || instanceType == typeof(string))
                    {
                        // false because the grid row already holds the new value.
                        ToThis(new BriviNex.BaseLib.Forms.Common.TypeInstance(instanceType, e.ChangedItem.Value), false);
                        return;
                    }
                }
            }
            argumentsPropertyGrid.Refresh();
        }

        private void ObjectTestbedForm_VisibleChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Marks the form active once its window handle exists; invocations are refused until
            // then, and only form closing clears the flag again.
            if (IsHandleCreated)
                _isActive = true;
        }

        protected override void Dispose(bool disposing)
        {
            // The combo box wrapper is disposed only inside this check, together with components.
            if (disposing && (components != null))
            {
                components.Dispose();
                _methodComboBoxWithImage.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Creates all controls and the form layout: a left split with the type tabs above the
        /// instance list, a right split with the method combo box and argument grid above the
        /// events panel, each with a button column. It also connects every control event handler
        /// used in this class.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ObjectTestbedForm));
            this.mainSplitContainer = new System.Windows.Forms.SplitContainer();
            this.leftSplitContainer = new System.Windows.Forms.SplitContainer();
            this.typesPanel = new System.Windows.Forms.Panel();
            this.typesTabControl = new System.Windows.Forms.TabControl();
            this.allTypesTabPage = new System.Windows.Forms.TabPage();
            this.typesTreeView = new System.Windows.Forms.TreeView();
            this.favoriteTypesTabPage = new System.Windows.Forms.TabPage();
            this.favoriteTypesTreeView = new System.Windows.Forms.TreeView();
            this.typeNameDisplayComboBox = new System.Windows.Forms.ComboBox();
            this.TypeNameDisplayLabel = new System.Windows.Forms.Label();
            this.typeButtonsPanel = new System.Windows.Forms.Panel();
            this.useTypeButton = new System.Windows.Forms.Button();
            this.instantiateButton = new System.Windows.Forms.Button();
            this.instancesPanel = new System.Windows.Forms.Panel();
            this.instancesListView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.instancesLabel = new System.Windows.Forms.Label();
            this.instanceButtonsPanel = new System.Windows.Forms.Panel();
            this.deleteInstanceButton = new System.Windows.Forms.Button();
            this.renameInstanceButton = new System.Windows.Forms.Button();
            this.cloneInstanceButton = new System.Windows.Forms.Button();
            this.loadInstanceButton = new System.Windows.Forms.Button();
            this.instanceToThisButton = new System.Windows.Forms.Button();
            this.rightSplitContainer = new System.Windows.Forms.SplitContainer();
            this.methodPanel = new System.Windows.Forms.Panel();
            this.argumentsPropertyGrid = new System.Windows.Forms.PropertyGrid();
            this.argumentsLabel = new System.Windows.Forms.Label();
            this.methodComboBox = new System.Windows.Forms.ComboBox();
            this.methodLabel = new System.Windows.Forms.Label();
            this.methodButtonsPanel = new System.Windows.Forms.Panel();
            this.newInstanceButton = new System.Windows.Forms.Button();
            this.saveInstanceButton = new System.Windows.Forms.Button();
            this.entryToThisButton = new System.Windows.Forms.Button();
            this.editEntryButton = new System.Windows.Forms.Button();
            this.nullEntryButton = new System.Windows.Forms.Button();
            this.defaultEntryButton = new System.Windows.Forms.Button();
            this.invokeButton = new System.Windows.Forms.Button();
            this.eventsPropertyGridPanel = new BriviNex.BaseLib.Forms.Common.EventsPropertyGridPanel();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.image18x10List = new System.Windows.Forms.ImageList(this.components);
            this.smallImageList = new System.Windows.Forms.ImageList(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.mainSplitContainer)).BeginInit();
            this.mainSplitContainer.Panel1.SuspendLayout();
            this.mainSplitContainer.Panel2.SuspendLayout();
            this.mainSplitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.leftSplitContainer)).BeginInit();
            this.leftSplitContainer.Panel1.SuspendLayout();
            this.leftSplitContainer.Panel2.SuspendLayout();
            this.leftSplitContainer.SuspendLayout();
            this.typesPanel.SuspendLayout();
            this.typesTabControl.SuspendLayout();
            this.allTypesTabPage.SuspendLayout();
            this.favoriteTypesTabPage.SuspendLayout();
            this.typeButtonsPanel.SuspendLayout();
            this.instancesPanel.SuspendLayout();
            this.instanceButtonsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rightSplitContainer)).BeginInit();
            this.rightSplitContainer.Panel1.SuspendLayout();
            this.rightSplitContainer.Panel2.SuspendLayout();
            this.rightSplitContainer.SuspendLayout();
            this.methodPanel.SuspendLayout();
            this.methodButtonsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainSplitContainer
            // 
            this.mainSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainSplitContainer.Location = new System.Drawing.Point(0, 0);
            this.mainSplitContainer.MinimumSize = new System.Drawing.Size(300, 0);
            this.mainSplitContainer.Name = "mainSplitContainer";
            // 
            // mainSplitContainer.Panel1
            // 
            this.mainSplitContainer.Panel1.Controls.Add(this.leftSplitContainer);
            this.mainSplitContainer.Panel1MinSize = 150;
            // 
            // mainSplitContainer.Panel2
            // 
            this.mainSplitContainer.Panel2.Controls.Add(this.rightSplitContainer);
            this.mainSplitContainer.Size = new System.Drawing.Size(1264, 725);
            this.mainSplitContainer.SplitterDistance = 420;
            this.mainSplitContainer.TabIndex = 0;
            // 
            // leftSplitContainer
            // 
            this.leftSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.leftSplitContainer.Location = new System.Drawing.Point(0, 0);
            this.leftSplitContainer.MinimumSize = new System.Drawing.Size(0, 262);
            this.leftSplitContainer.Name = "leftSplitContainer";
            this.leftSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // leftSplitContainer.Panel1
            // 
            this.leftSplitContainer.Panel1.Controls.Add(this.typesPanel);
            this.leftSplitContainer.Panel1.Controls.Add(this.typeButtonsPanel);
            this.leftSplitContainer.Panel1MinSize = 70;
            // 
            // leftSplitContainer.Panel2
            // 
            this.leftSplitContainer.Panel2.Controls.Add(this.instancesPanel);
            this.leftSplitContainer.Panel2.Controls.Add(this.instanceButtonsPanel);
            this.leftSplitContainer.Size = new System.Drawing.Size(420, 725);
            this.leftSplitContainer.SplitterDistance = 432;
            this.leftSplitContainer.TabIndex = 0;
            // 
            // typesPanel
            // 
            this.typesPanel.Controls.Add(this.typesTabControl);
            this.typesPanel.Controls.Add(this.typeNameDisplayComboBox);
            this.typesPanel.Controls.Add(this.TypeNameDisplayLabel);
            this.typesPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.typesPanel.Location = new System.Drawing.Point(0, 0);
            this.typesPanel.Name = "typesPanel";
            this.typesPanel.Size = new System.Drawing.Size(339, 432);
            this.typesPanel.TabIndex = 0;
            // 
            // typesTabControl
            // 
            this.typesTabControl.Controls.Add(this.allTypesTabPage);
            this.typesTabControl.Controls.Add(this.favoriteTypesTabPage);
            this.typesTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.typesTabControl.Location = new System.Drawing.Point(0, 34);
            this.typesTabControl.Multiline = true;
            this.typesTabControl.Name = "typesTabControl";
            this.typesTabControl.SelectedIndex = 0;
            this.typesTabControl.Size = new System.Drawing.Size(339, 398);
            this.typesTabControl.TabIndex = 2;
            this.typesTabControl.SelectedIndexChanged += new System.EventHandler(this.typesTabControl_SelectedIndexChanged);
            // 
            // allTypesTabPage
            // 
            this.allTypesTabPage.Controls.Add(this.typesTreeView);
            this.allTypesTabPage.Location = new System.Drawing.Point(4, 22);
            this.allTypesTabPage.Name = "allTypesTabPage";
            this.allTypesTabPage.Size = new System.Drawing.Size(331, 372);
            this.allTypesTabPage.TabIndex = 0;
            this.allTypesTabPage.Text = "All Types";
            this.allTypesTabPage.UseVisualStyleBackColor = true;
            // 
            // typesTreeView
            // 
            this.typesTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.typesTreeView.Location = new System.Drawing.Point(0, 0);
            this.typesTreeView.Name = "typesTreeView";
            this.typesTreeView.ShowNodeToolTips = true;
            this.typesTreeView.Size = new System.Drawing.Size(331, 372);
            this.typesTreeView.TabIndex = 1;
            this.typesTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.typesTreeView_AfterSelect);
            this.typesTreeView.DoubleClick += new System.EventHandler(this.typesTreeView_DoubleClick);
            // 
            // favoriteTypesTabPage
            // 
            this.favoriteTypesTabPage.Controls.Add(this.favoriteTypesTreeView);
            this.favoriteTypesTabPage.Location = new System.Drawing.Point(4, 22);
            this.favoriteTypesTabPage.Name = "favoriteTypesTabPage";
            this.favoriteTypesTabPage.Size = new System.Drawing.Size(331, 372);
            this.favoriteTypesTabPage.TabIndex = 1;
            this.favoriteTypesTabPage.Text = "Favorite Types";
            this.favoriteTypesTabPage.UseVisualStyleBackColor = true;
            // 
            // favoriteTypesTreeView
            // 
            this.favoriteTypesTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.favoriteTypesTreeView.Location = new System.Drawing.Point(0, 0);
            this.favoriteTypesTreeView.Name = "favoriteTypesTreeView";
            this.favoriteTypesTreeView.ShowLines = false;
            this.favoriteTypesTreeView.ShowNodeToolTips = true;
            this.favoriteTypesTreeView.ShowPlusMinus = false;
            this.favoriteTypesTreeView.ShowRootLines = false;
            this.favoriteTypesTreeView.Size = new System.Drawing.Size(331, 372);
            this.favoriteTypesTreeView.TabIndex = 2;
            this.favoriteTypesTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.favoriteTypesTreeView_AfterSelect);
            this.favoriteTypesTreeView.DoubleClick += new System.EventHandler(this.favoriteTypesTreeView_DoubleClick);
            // 
            // typeNameDisplayComboBox
            // 
            this.typeNameDisplayComboBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.typeNameDisplayComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.typeNameDisplayComboBox.FormattingEnabled = true;
            this.typeNameDisplayComboBox.Location = new System.Drawing.Point(0, 13);
            this.typeNameDisplayComboBox.MaxDropDownItems = 20;
            this.typeNameDisplayComboBox.Name = "typeNameDisplayComboBox";
            this.typeNameDisplayComboBox.Size = new System.Drawing.Size(339, 21);
            this.typeNameDisplayComboBox.Sorted = true;
            this.typeNameDisplayComboBox.TabIndex = 4;
            this.typeNameDisplayComboBox.SelectedIndexChanged += new System.EventHandler(this.typeNameDisplayComboBox_SelectedIndexChanged);
            // 
            // TypeNameDisplayLabel
            // 
            this.TypeNameDisplayLabel.AutoSize = true;
            this.TypeNameDisplayLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.TypeNameDisplayLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.TypeNameDisplayLabel.Location = new System.Drawing.Point(0, 0);
            this.TypeNameDisplayLabel.Name = "TypeNameDisplayLabel";
            this.TypeNameDisplayLabel.Size = new System.Drawing.Size(98, 13);
            this.TypeNameDisplayLabel.TabIndex = 3;
            this.TypeNameDisplayLabel.Text = "Type name display:";
            // 
            // typeButtonsPanel
            // 
            this.typeButtonsPanel.Controls.Add(this.useTypeButton);
            this.typeButtonsPanel.Controls.Add(this.instantiateButton);
            this.typeButtonsPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.typeButtonsPanel.Location = new System.Drawing.Point(339, 0);
            this.typeButtonsPanel.Name = "typeButtonsPanel";
            this.typeButtonsPanel.Size = new System.Drawing.Size(81, 432);
            this.typeButtonsPanel.TabIndex = 1;
            // 
            // useTypeButton
            // 
            this.useTypeButton.Location = new System.Drawing.Point(4, 86);
            this.useTypeButton.Name = "useTypeButton";
            this.useTypeButton.Size = new System.Drawing.Size(75, 23);
            this.useTypeButton.TabIndex = 1;
            this.useTypeButton.Text = "Use type >";
            this.useTypeButton.UseVisualStyleBackColor = true;
            this.useTypeButton.Click += new System.EventHandler(this.UseTypeButton_Click);
            // 
            // instantiateButton
            // 
            this.instantiateButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.instantiateButton.Location = new System.Drawing.Point(4, 57);
            this.instantiateButton.Name = "instantiateButton";
            this.instantiateButton.Size = new System.Drawing.Size(75, 23);
            this.instantiateButton.TabIndex = 0;
            this.instantiateButton.Text = "Instantiate >";
            this.instantiateButton.UseVisualStyleBackColor = true;
            this.instantiateButton.Click += new System.EventHandler(this.instantiateButton_Click);
            // 
            // instancesPanel
            // 
            this.instancesPanel.Controls.Add(this.instancesListView);
            this.instancesPanel.Controls.Add(this.instancesLabel);
            this.instancesPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.instancesPanel.Location = new System.Drawing.Point(0, 0);
            this.instancesPanel.Name = "instancesPanel";
            this.instancesPanel.Size = new System.Drawing.Size(339, 289);
            this.instancesPanel.TabIndex = 0;
            // 
            // instancesListView
            // 
            this.instancesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.instancesListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.instancesListView.FullRowSelect = true;
            this.instancesListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.instancesListView.HideSelection = false;
            this.instancesListView.Location = new System.Drawing.Point(0, 13);
            this.instancesListView.MultiSelect = false;
            this.instancesListView.Name = "instancesListView";
            this.instancesListView.ShowGroups = false;
            this.instancesListView.Size = new System.Drawing.Size(339, 276);
            this.instancesListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.instancesListView.TabIndex = 1;
            this.instancesListView.UseCompatibleStateImageBehavior = false;
            this.instancesListView.View = System.Windows.Forms.View.Details;
            this.instancesListView.SelectedIndexChanged += new System.EventHandler(this.instancesListView_SelectedIndexChanged);
            this.instancesListView.DoubleClick += new System.EventHandler(this.instancesListView_DoubleClick);
            // 
            // instancesLabel
            // 
            this.instancesLabel.AutoSize = true;
            this.instancesLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.instancesLabel.Location = new System.Drawing.Point(0, 0);
            this.instancesLabel.Name = "instancesLabel";
            this.instancesLabel.Size = new System.Drawing.Size(56, 13);
            this.instancesLabel.TabIndex = 0;
            this.instancesLabel.Text = "Instances:";
            // 
            // instanceButtonsPanel
            // 
            this.instanceButtonsPanel.Controls.Add(this.deleteInstanceButton);
            this.instanceButtonsPanel.Controls.Add(this.renameInstanceButton);
            this.instanceButtonsPanel.Controls.Add(this.cloneInstanceButton);
            this.instanceButtonsPanel.Controls.Add(this.loadInstanceButton);
            this.instanceButtonsPanel.Controls.Add(this.instanceToThisButton);
            this.instanceButtonsPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.instanceButtonsPanel.Location = new System.Drawing.Point(339, 0);
            this.instanceButtonsPanel.Name = "instanceButtonsPanel";
            this.instanceButtonsPanel.Size = new System.Drawing.Size(81, 289);
            this.instanceButtonsPanel.TabIndex = 1;
            // 
            // deleteInstanceButton
            // 
            this.deleteInstanceButton.Location = new System.Drawing.Point(3, 243);
            this.deleteInstanceButton.Name = "deleteInstanceButton";
            this.deleteInstanceButton.Size = new System.Drawing.Size(75, 40);
            this.deleteInstanceButton.TabIndex = 4;
            this.deleteInstanceButton.Text = "Delete instance";
            this.deleteInstanceButton.UseVisualStyleBackColor = true;
            this.deleteInstanceButton.Click += new System.EventHandler(this.deleteInstanceButton_Click);
            // 
            // renameInstanceButton
            // 
            this.renameInstanceButton.Location = new System.Drawing.Point(3, 197);
            this.renameInstanceButton.Name = "renameInstanceButton";
            this.renameInstanceButton.Size = new System.Drawing.Size(75, 40);
            this.renameInstanceButton.TabIndex = 3;
            this.renameInstanceButton.Text = "Rename instance";
            this.renameInstanceButton.UseVisualStyleBackColor = true;
            this.renameInstanceButton.Click += new System.EventHandler(this.renameInstanceButton_Click);
            // 
            // cloneInstanceButton
            // 
            this.cloneInstanceButton.Location = new System.Drawing.Point(3, 151);
            this.cloneInstanceButton.Name = "cloneInstanceButton";
            this.cloneInstanceButton.Size = new System.Drawing.Size(75, 40);
            this.cloneInstanceButton.TabIndex = 2;
            this.cloneInstanceButton.Text = "Clone instance";
            this.cloneInstanceButton.UseVisualStyleBackColor = true;
            this.cloneInstanceButton.Click += new System.EventHandler(this.cloneInstanceButton_Click);
            // 
            // loadInstanceButton
            // 
            this.loadInstanceButton.Location = new System.Drawing.Point(3, 59);
            this.loadInstanceButton.Name = "loadInstanceButton";
            this.loadInstanceButton.Size = new System.Drawing.Size(75, 40);
            this.loadInstanceButton.TabIndex = 1;
            this.loadInstanceButton.Text = "Load instance >";
            this.loadInstanceButton.UseVisualStyleBackColor = true;
            this.loadInstanceButton.Click += new System.EventHandler(this.loadInstanceButton_Click);
            // 
            // instanceToThisButton
            // 
            this.instanceToThisButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.instanceToThisButton.Location = new System.Drawing.Point(3, 13);
            this.instanceToThisButton.Name = "instanceToThisButton";
            this.instanceToThisButton.Size = new System.Drawing.Size(75, 40);
            this.instanceToThisButton.TabIndex = 0;
            this.instanceToThisButton.Text = "Instance to \'this\'";
            this.instanceToThisButton.UseVisualStyleBackColor = true;
            this.instanceToThisButton.Click += new System.EventHandler(this.instanceToThisButton_Click);
            // 
            // rightSplitContainer
            // 
            this.rightSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rightSplitContainer.Location = new System.Drawing.Point(0, 0);
            this.rightSplitContainer.MinimumSize = new System.Drawing.Size(0, 307);
            this.rightSplitContainer.Name = "rightSplitContainer";
            this.rightSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // rightSplitContainer.Panel1
            // 
            this.rightSplitContainer.Panel1.Controls.Add(this.methodPanel);
            this.rightSplitContainer.Panel1.Controls.Add(this.methodButtonsPanel);
            // 
            // rightSplitContainer.Panel2
            // 
            this.rightSplitContainer.Panel2.Controls.Add(this.eventsPropertyGridPanel);
            this.rightSplitContainer.Size = new System.Drawing.Size(840, 725);
            this.rightSplitContainer.SplitterDistance = 431;
            this.rightSplitContainer.TabIndex = 0;
            // 
            // methodPanel
            // 
            this.methodPanel.Controls.Add(this.argumentsPropertyGrid);
            this.methodPanel.Controls.Add(this.argumentsLabel);
            this.methodPanel.Controls.Add(this.methodComboBox);
            this.methodPanel.Controls.Add(this.methodLabel);
            this.methodPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.methodPanel.Location = new System.Drawing.Point(0, 0);
            this.methodPanel.Name = "methodPanel";
            this.methodPanel.Size = new System.Drawing.Size(759, 431);
            this.methodPanel.TabIndex = 0;
            // 
            // argumentsPropertyGrid
            // 
            this.argumentsPropertyGrid.CategoryForeColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.argumentsPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.argumentsPropertyGrid.Location = new System.Drawing.Point(0, 47);
            this.argumentsPropertyGrid.Name = "argumentsPropertyGrid";
            this.argumentsPropertyGrid.PropertySort = System.Windows.Forms.PropertySort.NoSort;
            this.argumentsPropertyGrid.Size = new System.Drawing.Size(759, 384);
            this.argumentsPropertyGrid.TabIndex = 3;
            this.argumentsPropertyGrid.ToolbarVisible = false;
            this.argumentsPropertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.argumentsPropertyGrid_PropertyValueChanged);
            this.argumentsPropertyGrid.SelectedGridItemChanged += new System.Windows.Forms.SelectedGridItemChangedEventHandler(this.argumentsPropertyGrid_SelectedGridItemChanged);
            // 
            // argumentsLabel
            // 
            this.argumentsLabel.AutoSize = true;
            this.argumentsLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.argumentsLabel.Location = new System.Drawing.Point(0, 34);
            this.argumentsLabel.Name = "argumentsLabel";
            this.argumentsLabel.Size = new System.Drawing.Size(60, 13);
            this.argumentsLabel.TabIndex = 2;
            this.argumentsLabel.Text = "Arguments:";
            // 
            // methodComboBox
            // 
            this.methodComboBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.methodComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.methodComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.methodComboBox.FormattingEnabled = true;
            this.methodComboBox.Location = new System.Drawing.Point(0, 13);
            this.methodComboBox.MaxDropDownItems = 20;
            this.methodComboBox.Name = "methodComboBox";
            this.methodComboBox.Size = new System.Drawing.Size(759, 21);
            this.methodComboBox.Sorted = true;
            this.methodComboBox.TabIndex = 1;
            this.methodComboBox.SelectedIndexChanged += new System.EventHandler(this.methodComboBox_SelectedIndexChanged);
            // 
            // methodLabel
            // 
            this.methodLabel.AutoSize = true;
            this.methodLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.methodLabel.Location = new System.Drawing.Point(0, 0);
            this.methodLabel.Name = "methodLabel";
            this.methodLabel.Size = new System.Drawing.Size(46, 13);
            this.methodLabel.TabIndex = 0;
            this.methodLabel.Text = "Method:";
            // 
            // methodButtonsPanel
            // 
            this.methodButtonsPanel.Controls.Add(this.newInstanceButton);
            this.methodButtonsPanel.Controls.Add(this.saveInstanceButton);
            this.methodButtonsPanel.Controls.Add(this.entryToThisButton);
            this.methodButtonsPanel.Controls.Add(this.editEntryButton);
            this.methodButtonsPanel.Controls.Add(this.nullEntryButton);
            this.methodButtonsPanel.Controls.Add(this.defaultEntryButton);
            this.methodButtonsPanel.Controls.Add(this.invokeButton);
            this.methodButtonsPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.methodButtonsPanel.Location = new System.Drawing.Point(759, 0);
            this.methodButtonsPanel.Name = "methodButtonsPanel";
            this.methodButtonsPanel.Size = new System.Drawing.Size(81, 431);
            this.methodButtonsPanel.TabIndex = 1;
            // 
            // newInstanceButton
            // 
            this.newInstanceButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.newInstanceButton.Location = new System.Drawing.Point(3, 238);
            this.newInstanceButton.Name = "newInstanceButton";
            this.newInstanceButton.Size = new System.Drawing.Size(75, 40);
            this.newInstanceButton.TabIndex = 6;
            this.newInstanceButton.Text = "Save as new >";
            this.newInstanceButton.UseVisualStyleBackColor = true;
            this.newInstanceButton.Click += new System.EventHandler(this.newInstanceButton_Click);
            // 
            // saveInstanceButton
            // 
            this.saveInstanceButton.Location = new System.Drawing.Point(3, 192);
            this.saveInstanceButton.Name = "saveInstanceButton";
            this.saveInstanceButton.Size = new System.Drawing.Size(75, 40);
            this.saveInstanceButton.TabIndex = 5;
            this.saveInstanceButton.Text = "Save instance >";
            this.saveInstanceButton.UseVisualStyleBackColor = true;
            this.saveInstanceButton.Click += new System.EventHandler(this.saveInstanceButton_Click);
            // 
            // entryToThisButton
            // 
            this.entryToThisButton.Location = new System.Drawing.Point(3, 134);
            this.entryToThisButton.Name = "entryToThisButton";
            this.entryToThisButton.Size = new System.Drawing.Size(75, 23);
            this.entryToThisButton.TabIndex = 4;
            this.entryToThisButton.Text = "Entry to \'this\'";
            this.entryToThisButton.UseVisualStyleBackColor = true;
            this.entryToThisButton.Click += new System.EventHandler(this.entryToThisButton_Click);
            // 
            // editEntryButton
            // 
            this.editEntryButton.Location = new System.Drawing.Point(3, 105);
            this.editEntryButton.Name = "editEntryButton";
            this.editEntryButton.Size = new System.Drawing.Size(75, 23);
            this.editEntryButton.TabIndex = 3;
            this.editEntryButton.Text = "Edit entry...";
            this.editEntryButton.UseVisualStyleBackColor = true;
            this.editEntryButton.Click += new System.EventHandler(this.editEntryButton_Click);
            // 
            // nullEntryButton
            // 
            this.nullEntryButton.Location = new System.Drawing.Point(3, 76);
            this.nullEntryButton.Name = "nullEntryButton";
            this.nullEntryButton.Size = new System.Drawing.Size(75, 23);
            this.nullEntryButton.TabIndex = 2;
            this.nullEntryButton.Text = "Null entry";
            this.nullEntryButton.UseVisualStyleBackColor = true;
            this.nullEntryButton.Click += new System.EventHandler(this.nullEntryButton_Click);
            // 
            // defaultEntryButton
            // 
            this.defaultEntryButton.Location = new System.Drawing.Point(3, 47);
            this.defaultEntryButton.Name = "defaultEntryButton";
            this.defaultEntryButton.Size = new System.Drawing.Size(75, 23);
            this.defaultEntryButton.TabIndex = 1;
            this.defaultEntryButton.Text = "Default entry";
            this.defaultEntryButton.UseVisualStyleBackColor = true;
            this.defaultEntryButton.Click += new System.EventHandler(this.defaultEntryButton_Click);
            // 
            // invokeButton
            // 
            this.invokeButton.Location = new System.Drawing.Point(3, 13);
            this.invokeButton.Name = "invokeButton";
            this.invokeButton.Size = new System.Drawing.Size(75, 23);
            this.invokeButton.TabIndex = 0;
            this.invokeButton.Text = "Invoke";
            this.invokeButton.UseVisualStyleBackColor = true;
            this.invokeButton.Click += new System.EventHandler(this.invokeButton_Click);
            // 
            // eventsPropertyGridPanel
            // 
            this.eventsPropertyGridPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.eventsPropertyGridPanel.Location = new System.Drawing.Point(0, 0);
            this.eventsPropertyGridPanel.Name = "eventsPropertyGridPanel";
            this.eventsPropertyGridPanel.Size = new System.Drawing.Size(840, 290);
            this.eventsPropertyGridPanel.TabIndex = 0;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.ShowImageMargin = false;
            this.contextMenuStrip1.Size = new System.Drawing.Size(36, 4);
            // 
            // image18x10List
            // 
            this.image18x10List.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("image18x10List.ImageStream")));
            this.image18x10List.TransparentColor = System.Drawing.Color.Magenta;
            this.image18x10List.Images.SetKeyName(0, "ManageEvents18x10");
            // 
            // smallImageList
            // 
            this.smallImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.smallImageList.ImageSize = new System.Drawing.Size(16, 16);
            this.smallImageList.TransparentColor = System.Drawing.Color.Magenta;
            // 
            // ObjectTestbedForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1264, 725);
            this.Controls.Add(this.mainSplitContainer);
            this.Name = "ObjectTestbedForm";
            this.Text = "Object Testbed";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ObjectTestbedForm_FormClosing);
            this.Load += new System.EventHandler(this.ObjectTestbedForm_Load);
            this.VisibleChanged += new System.EventHandler(this.ObjectTestbedForm_VisibleChanged);
            this.mainSplitContainer.Panel1.ResumeLayout(false);
            this.mainSplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mainSplitContainer)).EndInit();
            this.mainSplitContainer.ResumeLayout(false);
            this.leftSplitContainer.Panel1.ResumeLayout(false);
            this.leftSplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.leftSplitContainer)).EndInit();
            this.leftSplitContainer.ResumeLayout(false);
            this.typesPanel.ResumeLayout(false);
            this.typesPanel.PerformLayout();
            this.typesTabControl.ResumeLayout(false);
            this.allTypesTabPage.ResumeLayout(false);
            this.favoriteTypesTabPage.ResumeLayout(false);
            this.typeButtonsPanel.ResumeLayout(false);
            this.instancesPanel.ResumeLayout(false);
            this.instancesPanel.PerformLayout();
            this.instanceButtonsPanel.ResumeLayout(false);
            this.rightSplitContainer.Panel1.ResumeLayout(false);
            this.rightSplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rightSplitContainer)).EndInit();
            this.rightSplitContainer.ResumeLayout(false);
            this.methodPanel.ResumeLayout(false);
            this.methodPanel.PerformLayout();
            this.methodButtonsPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Control fields assigned in InitializeComponent; the constructor and all handlers assume
        /// they exist.
        /// </summary>
        [NotNull] private System.Windows.Forms.SplitContainer mainSplitContainer;
        [NotNull] private System.Windows.Forms.SplitContainer leftSplitContainer;
        [NotNull] private System.Windows.Forms.Panel typesPanel;
        [NotNull] private System.Windows.Forms.TreeView typesTreeView;
        [NotNull] private System.Windows.Forms.Panel typeButtonsPanel;
        [NotNull] private System.Windows.Forms.Button useTypeButton;
        [NotNull] private System.Windows.Forms.Button instantiateButton;
        [NotNull] private System.Windows.Forms.Panel instancesPanel;
        [NotNull] private System.Windows.Forms.Label instancesLabel;
        [NotNull] private System.Windows.Forms.Panel instanceButtonsPanel;
        [NotNull] private System.Windows.Forms.Button deleteInstanceButton;
        [NotNull] private System.Windows.Forms.Button renameInstanceButton;
        [NotNull] private System.Windows.Forms.Button cloneInstanceButton;
        [NotNull] private System.Windows.Forms.Button loadInstanceButton;
        [NotNull] private System.Windows.Forms.Button instanceToThisButton;
        [NotNull] private System.Windows.Forms.SplitContainer rightSplitContainer;
        [NotNull] private System.Windows.Forms.Panel methodPanel;
        /// <summary>
        /// Shows the rows built by MakeArgumentsProperties; its selection drives
        /// UpdateArgumentButtons.
        /// </summary>
        [NotNull] private System.Windows.Forms.PropertyGrid argumentsPropertyGrid;
        [NotNull] private System.Windows.Forms.Label argumentsLabel;
        /// <summary>
        /// Owner-drawn and sorted; items are ComboBoxItem entries, or a single placeholder string
        /// when there are no members.
        /// </summary>
        [NotNull] private System.Windows.Forms.ComboBox methodComboBox;
        [NotNull] private System.Windows.Forms.Label methodLabel;
        [NotNull] private System.Windows.Forms.Panel methodButtonsPanel;
        [NotNull] private System.Windows.Forms.Button saveInstanceButton;
        [NotNull] private System.Windows.Forms.Button entryToThisButton;
        [NotNull] private System.Windows.Forms.Button editEntryButton;
        [NotNull] private System.Windows.Forms.Button nullEntryButton;
        [NotNull] private System.Windows.Forms.Button defaultEntryButton;
        [NotNull] private System.Windows.Forms.Button invokeButton;
        [NotNull] private System.Windows.Forms.ImageList smallImageList;
        [NotNull] private System.Windows.Forms.ToolTip toolTip1;
        [NotNull] private System.Windows.Forms.Button newInstanceButton;
        [NotNull] private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        [NotNull] private System.Windows.Forms.ImageList image18x10List;
        /// <summary>
        /// Each item's Tag holds the store name used by every lookup; the list is sorted and allows
        /// a single selection.
        /// </summary>
        [NotNull] private System.Windows.Forms.ListView instancesListView;
        [NotNull] private System.Windows.Forms.ColumnHeader columnHeader1;
        [NotNull] private System.Windows.Forms.TabControl typesTabControl;
        [NotNull] private System.Windows.Forms.TabPage allTypesTabPage;
        [NotNull] private System.Windows.Forms.TabPage favoriteTypesTabPage;
        [NotNull] private System.Windows.Forms.TreeView favoriteTypesTreeView;
        [NotNull] private System.Windows.Forms.ComboBox typeNameDisplayComboBox;
        [NotNull] private System.Windows.Forms.Label TypeNameDisplayLabel;
        [NotNull] private BriviNex.BaseLib.Forms.Common.EventsPropertyGridPanel eventsPropertyGridPanel;

        /// <summary>
        /// Parameters passed to the thread that invokes a method.
        /// </summary>
        private class InvokeMethod0Parameters
        {
            /// <summary>
            /// Bundles the method and instance for the worker thread started in InvokeMethodStart.
            /// </summary>
            public InvokeMethod0Parameters([NotNull] BriviNex.BaseLib.Forms.Common.MethodBaseWithParameters method, [CanBeNull] object instance)
            {
                Method = method;
                Instance = instance;
            }

            [NotNull]
            public BriviNex.BaseLib.Forms.Common.MethodBaseWithParameters Method { get; }

            /// <summary>
            /// Null for static methods and constructors, as passed from the current selection.
            /// </summary>
            [CanBeNull]
            public object Instance { get; }

            /// <summary>
            /// Invariant method for Code Contracts tooling: the method must never be null.
            /// </summary>
            [UsedImplicitly]
            private void ObjectInvariant()
            {
                Contract.Invariant(Method != null);
            }
        }

        /// <summary>
        /// Specifies which members are listed in the method combo box.
        /// </summary>
        private class MemberFilter
        {
            /// <summary>
            /// Reflection flags passed to GetMembers; not used when IsExtension is set.
            /// </summary>
            public BindingFlags BindingFlags;
            /// <summary>
            /// Member kinds kept from the GetMembers result, tested with a bitwise AND.
            /// </summary>
            public MemberTypes MemberTypes;
            /// <summary>
            /// When true, members come from the extension method cache instead of reflection and
            /// are shown as extension methods.
            /// </summary>
            public bool IsExtension;
        }
    }
}
