/*
 * Wraps a reusable node-browsing form so the user can pick OPC Alarms and Events attributes that
 * belong to one event category on one server. Callers set ServerDescriptor, CategoryId,
 * MultiSelect and optionally AttributeIds, then show the dialog. RunDialog runs the license
 * checks, obtains a client and configures the form. It preselects and focuses
 * category-then-attribute node paths built from the current IDs. On OK it replaces AttributeIds
 * and AttributeElements with the chosen attributes, in matching order. AttributeId and
 * AttributeElement are views derived from those collections, and the explicit interface members
 * expose the same state to COM with IDs narrowed to 32-bit ints.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Browsing.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Drawing;
using BriviNex.BaseLib.Drawing.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Licensing.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Widgets.Licensing;
using BriviNex.Easy.Internal;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.Browsing;
using BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing.Implementation;
using BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing.ComTypes;
using BriviNex.EasyOpc.Forms.Implementation;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing
{
    /// <summary>
    /// Displays a dialog box from which the user can select OPC-A&AE event attributes.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_AEAttributeDialog))]
    [DisplayName("OPC-A&E Attribute Dialog")]
    [Description("Displays a dialog box from which the user can select OPC-A&E event attributes.")]
    [Guid("E88F9177-F957-4612-94FA-DF9DCEA09779")]
    [Designable]
    [ToolboxBitmap(typeof(AEAttributeDialog))]
    [GeneratedTestCategory("OpcAlarmsAndEvents")]
    [GeneratedTestCategory("OpcClassic")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [CLSCompliant(true)]
    public sealed class AEAttributeDialog : AEDialog, _AEAttributeDialog
    {
        /// <summary>
        /// Default value of the attribute ID.
        /// </summary>
        public const long DefaultAttributeId = 0L;

        /// <summary>
        /// Default value of the multi-select flag.
        /// </summary>
        public const bool DefaultMultiSelect = true;

        /// <summary>
        /// Default value of the category ID.
        /// </summary>
        public const long DefaultCategoryId = 0L;

        // Debug-related

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        // ReSharper disable once ArrangeTypeMemberModifiers
        // ReSharper disable once InconsistentNaming
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private IContainer components;

        /// <summary>
        /// Constructor.
        /// </summary>
        public AEAttributeDialog()
        {
            // When the component is created through COM, the COM interface type is added to the
            // licensing context. RunDialog checks for that type and, if it is present, also
            // requires the separate COM-interface license option before browsing.
            if (BaseLib.Runtime.InteropServices.Internal.Globals.ActivatedByCom(1))
            {
                ((ILicensingContextHolder)this).Context = LicensingContext.Empty.AddContextType(typeof(_AEAttributeDialog));
            }
            // Construct must run in every constructor so the NotNull fields (server descriptor, ID
            // and element collections) hold default values before any property is read.
            Construct();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="container">Container for this component.</param>
        public AEAttributeDialog([NotNull] IContainer container)
        {
            // The container is checked before any construction work, so a null argument throws
            // without building the component.
            Always.RequiresNotNull(container, nameof(container));
            Construct();
            // Adding the component only after Construct means the container receives a fully
            // initialised dialog; per the standard IContainer contract, disposing the container
            // also disposes this dialog.
            container.Add(this);
        }

        /// <summary>
        /// Gets or sets a flag indicating whether the dialog allows multiple selection.
        /// </summary>
        [Category("Mode")]
        [Description("Determines whether the dialog allows the user to select multiple attributes as output.")]
        [DisplayName("Multi-select")]
        [DefaultValue(DefaultMultiSelect)]
        public bool MultiSelect
        {
            [PureAttribute]
            get { return _multiSelect; }
            // No validation is done here; the value is copied into the browse form by SetupForm on
            // each show, so a change takes effect the next time the dialog is displayed.
            set { _multiSelect = value; }
        }

        // ReSharper disable once RedundantNameQualifier
        // ReSharper disable once ArrangeTypeMemberModifiers
        // ReSharper disable once InconsistentNaming
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _multiSelect = DefaultMultiSelect;

        /// <summary>
        /// Server descriptor containing information necessary to identify and connect to the OPC server.
        /// </summary>
        [Category("Inputs")]
        [Description("Contains information necessary to identify and connect to an OPC server, such as the server's ProgID.")]
        [DisplayName("Server Descriptor")]
        [DefaultValue(typeof(ServerDescriptor), "")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public ServerDescriptor ServerDescriptor
        {
            [PureAttribute]
            get { return _serverDescriptor; }
            set
            {
                // Null is rejected; ResetArguments uses ServerDescriptor.Null rather than null to
                // express "no server".
                Always.RequiresNotNull(value, nameof(value));
                _serverDescriptor = value;
            }
        }

        // ReSharper disable once ArrangeTypeMemberModifiers
        // ReSharper disable once ConvertToAutoProperty
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private ServerDescriptor _serverDescriptor;

        /// <summary>
        /// The ID of the category whose attributes the dialog should show.
        /// </summary>
        [Category("Inputs")]
        [Description("Event category ID.")]
        [DisplayName("Category ID")]
        [Editor("BriviNex.EasyOpc.AlarmsAndEvents.Forms.Design.AECategoryEditor, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [DefaultValue(DefaultCategoryId)]
        [ValidValue(0L)]
        [ValidValue(1L)]
        [ValidValue(1000L)]
        [ValidValue(99999999L)]
        [ValidValue(4294967294L)]
        [ValidValue(4294967295L)]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2147483648, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0x100000000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(unchecked((long)(0x8000000000000000)), typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0x7FFFFFFFFFFFFFFF, typeof(ArgumentOutOfRangeException))]
        public long CategoryId
        {
            [PureAttribute]
            get { return _categoryId; }
            set
            {
                // The ValidValue and InvalidValue attributes above record the expected behaviour:
                // 0 through 4294967295 (the unsigned 32-bit range) are accepted, while negatives
                // and 0x100000000 or more throw ArgumentOutOfRangeException.
                AEUtilities.ValidateCategoryId(value, nameof(value));
                _categoryId = value;
            }
        }

        // ReSharper disable once ArrangeTypeMemberModifiers
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        // ReSharper disable once InconsistentNaming
        private long _categoryId;

        /// <summary>
        /// The ID of the attribute whose information was obtained during the last call to <see cref="M:BriviNex.BaseLib.Forms.Common.CommonDialog.ShowDialog(System.Windows.Forms.IWin32Window)"/>.
        /// If multiple attributes were returned, the first attribute in <see cref="P:BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing.AEAttributeDialog.AttributeIds"/> is returned.
        /// </summary>
        [Category("Inputs/Outputs")]
        [Description("Event attribute ID.")]
        [DisplayName("Attribute ID")]
        [Editor("BriviNex.EasyOpc.AlarmsAndEvents.Forms.Design.AEAttributeEditor, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [DefaultValue(DefaultAttributeId)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [ValidValue(0L)]
        [ValidValue(1L)]
        [ValidValue(1000L)]
        [ValidValue(99999999L)]
        [ValidValue(4294967294L)]
        [ValidValue(4294967295L)]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2147483648, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0x100000000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(unchecked((long)(0x8000000000000000)), typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0x7fffffffffffffff, typeof(ArgumentOutOfRangeException))]
        [RefreshProperties(RefreshProperties.All)]
        public long AttributeId
        {
            // There is no backing field; the scalar is computed from AttributeIds through
            // SoloElementOrValue, with 0 as the fallback value.
            [PureAttribute]
            get { return AttributeIds.SoloElementOrValue(DefaultAttributeId); }
            // tested
            set
            {
                AEUtilities.ValidateAttributeId(value, nameof(value));
                // A new collection replaces the old one rather than clearing it, so a collection
                // instance obtained earlier from AttributeIds is not altered by this setter.
                AttributeIds = new Collection<long>();
                // Zero means "no attribute": setting 5 yields the collection [5], while setting 0
                // yields an empty collection.
                if (value != DefaultAttributeId)
                    AttributeIds.Add(value);
            }
        }

        /// <summary>
        /// Collection of attribute Ids.
        /// </summary>
        [Category("Inputs/Outputs")]
        [Description("A collection of attribute Ids.")]
        [DisplayName("Attribute IDs")]
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [RefreshProperties(RefreshProperties.All)]
        public Collection<long> AttributeIds
        {
            [PureAttribute]
            get { return _attributeIds; }
            // tested
            set
            {
                // The caller's collection is stored as given, not copied, so later edits the
                // caller makes to it are seen by the dialog and by the AttributeId getter.
                Always.RequiresNotNull(value, nameof(value));
                _attributeIds = value;
            }
        }

        // ReSharper disable once ArrangeTypeMemberModifiers
        // ReSharper disable once InconsistentNaming
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Collection<long> _attributeIds;

        /// <summary>
        /// Information about the attribute whose information was obtained during the last call to <see cref="M:BriviNex.BaseLib.Forms.Common.CommonDialog.ShowDialog(System.Windows.Forms.IWin32Window)"/>.
        /// If multiple attributes were returned, the first attribute in <see cref="P:BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing.AEAttributeDialog.AttributeElements"/> is returned.
        /// </summary>
        [Category("Outputs")]
        [Description("Contains information gathered about an OPC event attribute.")]
        [DisplayName("Attribute Element")]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AEAttributeElement AttributeElement
        {
            [PureAttribute]
            get { return AttributeElements.SoloElementOrDefault(); }
        }

        /// <summary>
        /// Collection of attribute elements.
        /// </summary>
        [Category("Outputs")]
        [Description("A collection of attribute elements.")]
        [DisplayName("Attribute Elements")]
        [ItemNotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [RefreshProperties(RefreshProperties.All)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AEAttributeElementCollection AttributeElements
        {
            [PureAttribute]
            get { return _attributeElements; }
            [NotNull]
            private set { _attributeElements = value; }
        }

        // ReSharper disable once ArrangeTypeMemberModifiers
        [NotNull]
        [ItemNotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        // ReSharper disable once InconsistentNaming
        private AEAttributeElementCollection _attributeElements;

        /// <summary>
        /// Returns the current settings of the object to the default settings.
        /// </summary>
        public override void Reset()
        {
            // Restores the server descriptor, category ID and both ID and element collections;
            // MultiSelect is not touched by ResetArguments and keeps its current value.
            ResetArguments();
        }

        // ReSharper disable once ConvertToAutoProperty
        // ReSharper disable once ArrangeTypeMemberModifiers
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _AEAttributeDialog.DisplayString => ToString();

        // ReSharper disable once ArrangeModifiersOrder
        // ReSharper disable once ArrangeTypeMemberModifiers
        DialogResult _AEAttributeDialog.ShowDialog(IWin32Window owner)
        {
            // Forwards to the inherited ShowDialog, which leads into the RunDialog override below.
            return ShowDialog(owner);
        }

        // ReSharper disable once ArrangeTypeMemberModifiers
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int _AEAttributeDialog.AttributeId
        {
            // Narrowing uses a plain cast, so in an unchecked context IDs above int.MaxValue wrap
            // to negatives; for example, 4294967295 becomes -1.
            get { return (int)AttributeId; }
            // Reinterpreting through uint undoes that wrap: -1 becomes 4294967295 and is then
            // widened to long, so a 32-bit ID survives a round trip through COM.
            set { AttributeId = (uint)value; }
        }

        // ReSharper disable once ArrangeTypeMemberModifiers
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        Int32Collection _AEAttributeDialog.AttributeIds
        {
            // A new Int32Collection is built from a fresh list on every get, so changes a COM
            // client makes to the returned collection are not written back to AttributeIds.
            get { return new Int32Collection(AttributeIds.Select(l => (int)l).ToList()); }
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                // Each int goes through uint before widening, so negative values map to the upper
                // unsigned range; for example, -2 becomes 4294967294.
                AttributeIds = new Collection<long>(value.Select(i => (long)(uint)i).ToList());
            }
        }

        // ReSharper disable once ArrangeTypeMemberModifiers
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int _AEAttributeDialog.CategoryId
        {
            // Uses the same wrapping cast as the COM AttributeId: category 4294967294 is returned
            // as -2.
            get { return (int)CategoryId; }
            // Passes through the validating CategoryId setter after the unsigned reinterpretation,
            // so every int is accepted here.
            set { CategoryId = (uint)value; }
        }

        /// <summary>
        /// Handles event data for the
        /// <see cref="M:BriviNex.BaseLib.Forms.Common.CommonDialog.RunDialog(System.IntPtr)"/> method.
        /// </summary>
        protected override bool RunDialog(IntPtr hwndOwner)
        {
            // Licensing
            if (((ILicensingContextHolder)this).Context.ContextTypes.Contains(typeof(_AEAttributeDialog)))
            {
                // .NET application license check.
                if (!CommonUtilities.PerformLicensedAction(Win32Window.FromIntPtr(hwndOwner), () =>
                {
                    // Runs only for COM-activated instances: validates the "ComInterface" license
                    // option for this component's static type.
                    EasyOpcCapabilities.Current.
                        ValidateLicenseOption(this.GetStaticType(), this, "ComInterface",
                            "License for COM interface is not granted. Obtain and install proper license to resolve this error.",
                            "BriviNex.{2B4ECC5B}");
                }))
                {
                    // A failed COM license check ends the dialog with a false result before any
                    // client is created or any form is shown.
                    return false;
                }
            }
            // The assembly license check runs for every caller, using the licensing context set up
            // in the constructor; it must pass before ObtainClient is called.
            if (!CommonUtilities.PerformLicensedAction(Win32Window.FromIntPtr(hwndOwner), () =>
            {
                // .NET assembly license check.
                Globals.LicensingForBrowsingDialogs.ValidateLicense(this, ((ILicensingContextHolder)this).Context);
            }))
            {
                // Returning false here leaves inputs and outputs exactly as they were before the
                // call.
                return false;
            }

            // The client is obtained from the client selector, behind the licence checks above.
            return RunDialog(hwndOwner, ObtainClient());
        }

        /// <summary>
        /// Shows the dialog that browses with the given OPC-A&amp;E client, and takes over the choice.
        /// </summary>
        internal bool RunDialog(IntPtr hwndOwner, [NotNull] IEasyAEClient client)
        {
            var easyAEClient = client;
            // The shared form is reconfigured on each show, so changes to MultiSelect, CategoryId
            // or ServerDescriptor between shows are applied.
            SetupForm(easyAEClient);
            // Each current ID becomes a two-node path [category, attribute] so the form can mark
            // the previously chosen attributes as selected.
            _browseNodesForm.SelectedNodePaths = AttributeIds.Select(attributeId => MakeNodePath(attributeId));
            // The focus path is built with forFocus set, so when AttributeId is 0 it holds only
            // the category node and browsing opens at the category level.
            _browseNodesForm.CurrentPath = MakeNodePath(AttributeId, true);
            // Any result other than OK leaves AttributeIds and AttributeElements unchanged from
            // before the call.
            if (_browseNodesForm.ShowDialog(hwndOwner) != DialogResult.OK)
                return false;
            // Both output collections are replaced with new instances only after OK, so a canceled
            // dialog never leaves them half-filled.
            AttributeElements = new AEAttributeElementCollection();
            AttributeIds = new Collection<long>();
            foreach (var nodePath in _browseNodesForm.SelectedNodePaths)
            {
                // The last node of each selected path is cast to an attribute node; a path ending
                // in any other node type throws InvalidCastException here.
                var attributeElement = ((AEAttributeBrowseNode)nodePath.NonNullLast()).AttributeElement;
                AttributeElements.Add(attributeElement);
                // The ID is taken from the element itself, keeping AttributeIds and
                // AttributeElements parallel: index i of one always describes index i of the
                // other.
                AttributeIds.Add(attributeElement.AttributeId);
            }
            // True signals that the outputs now reflect the user's choice; an empty selection
            // yields two empty collections.
            return true;
        }

        // ReSharper disable once UnusedAutoPropertyAccessor.Local
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ServerFamilies ServerFamilies { [PureAttribute] get { return ServerFamilies.OpcAlarmsAndEvents; } }

        // ReSharper disable once ArrangeTypeMemberModifiers
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        // ReSharper disable once InconsistentNaming
        private readonly BrowseNodesForm _browseNodesForm = new BrowseNodesForm();

        /// <summary>
        /// Order matters: InitializeComponent creates the components container first, then
        /// ResetArguments fills the NotNull properties through their validating setters.
        /// </summary>
        private void Construct()
        {
            InitializeComponent();
            ResetArguments();
        }

        /// <summary>
        /// Builds a fresh options object on each SetupForm call. The form information box is three
        /// default lines tall plus 3 pixels, and the node information box is one line plus 3
        /// pixels.
        /// </summary>
        [NotNull]
        private BrowseNodesControlOptions CreateControlOptions()
        {
            var options = new BrowseNodesControlOptions
            {
                ShowBackwardButton = false,
                ShowForwardButton = false,
                ShowFormInformationBox = true,
                ShowListWithLeaves = true,
                ShowUpButton = false,
                ListAllowAllViews = true,
                ShowImagesInNodesList = true,
                ShowImagesInNodesTree = false,
                ShowImagesInSelectedNodesList = false,
                ShowNodeInformationLabel = true,
                ShowNodeInformationBox = true,
                ToolBarLocation = BrowseNodesToolBarLocation.LeftOnForm,
                ShowStatusInformation = true,
                ShowListViewButton = true,
                ShowListViewViewMenuItemsInToolBar = false,
                ShowSearchBox = false,
                TurnErrorsPaneOnOff = null,
                TurnNodeInformationPaneOnOff = null,
                ToolBarVerticalHeight = 33,
                FormInformationBoxHeight = 3 * BrowseNodesControlOptions.DefaultLineHeight + 3,
                NodeInformationBoxHeight = BrowseNodesControlOptions.DefaultLineHeight + 3,
            };
            return options;
        }

        /// <summary>
        /// Builds a path rooted at the current category. For CategoryId 1000 and attribute 5 the
        /// path is [category 1000, attribute 5]. With forFocus set and attribute 0, the path is
        /// just [category 1000]. Without forFocus, the attribute node is always appended, even for
        /// 0.
        /// </summary>
        [NotNull]
        private IEnumerable<object> MakeNodePath(long attributeId, bool forFocus = false)
        {
            var result = new List<object>
            {
                new AECategoryBrowseNode(ServerDescriptor, CategoryId),
            };
            if ((!forFocus) || (attributeId != DefaultAttributeId))
                result.Add(new AEAttributeBrowseNode(ServerDescriptor, CategoryId, attributeId));

            return result;
        }

        /// <summary>
        /// When the inherited AppearanceNeedsRefresh flag is set, the form is centred on its parent
        /// and sized to 535×420 scaled by SizeFactor. Otherwise the form is placed manually and
        /// keeps the size and location it had from the previous show.
        /// </summary>
        private void SetupForm([NotNull] IEasyAEClient easyAEClient)
        {
            _browseNodesForm.StartPosition = AppearanceNeedsRefresh ?
                FormStartPosition.CenterParent :
                FormStartPosition.Manual;
            if (AppearanceNeedsRefresh)
                _browseNodesForm.Size = new Size(535, 420).Multiply(SizeFactor);
            // The minimum size is a fixed 335×315 and is not scaled by SizeFactor.
            _browseNodesForm.MinimumSize = new Size(335, 315);
            // The attribute browseable is wrapped by TypeMatch with a set containing only the
            // category node type.
            _browseNodesForm.Browseable = new AEAttributeBrowseable(easyAEClient).TypeMatch(
                new HashSet<Type>
                {
                    typeof(AECategoryBrowseNode),
                });
            // A minimum level of 1 works together with the two-level paths built by MakeNodePath.
            _browseNodesForm.MinimumLevel = 1;
            _browseNodesForm.MultiSelect = MultiSelect;
            // Both attribute and category presentations are combined so the form can render either
            // kind of node.
            _browseNodesForm.NodePresentation = new CompositeNodePresentation
            {
                new AEAttributeNodePresentation(),
                new AECategoryNodePresentation(),
            };
            // The browse presentation captures the server descriptor and category ID as they are
            // at setup time, which is why SetupForm runs on every show.
            _browseNodesForm.BrowsePresentation = new AEAttributeBrowsePresentation(easyAEClient, ServerDescriptor, CategoryId);
            _browseNodesForm.Options = CreateControlOptions();
        }

        /// <summary>
        /// Every value goes through its public setter, so each one is checked the same way as a
        /// caller-supplied value.
        /// </summary>
        private void ResetArguments()
        {
            ServerDescriptor = ServerDescriptor.Null;
            CategoryId = DefaultCategoryId;
            ResetAttributeIds();
            ResetAttributeElements();
        }

        // ReSharper disable once MemberCanBeMadeStatic.Local
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        [ItemNotNull]
        // ReSharper disable once InconsistentNaming
        private static AEAttributeElementCollection DefaultAttributeElements
        {
            // A new empty collection is returned on every read, so the reset never shares an
            // instance with earlier outputs.
            get { return new AEAttributeElementCollection(); }
        }

        private void ResetAttributeElements()
        {
            // Uses the private setter; any collection previously read from AttributeElements is
            // left as it was.
            AttributeElements = DefaultAttributeElements;
        }

        private bool ShouldSerializeAttributeElements()
        {
            // Follows the ShouldSerialize naming pattern used by designer serialization, comparing
            // against a newly created default collection.
            return (AttributeElements != DefaultAttributeElements);
        }

        private bool ShouldSerializeAttributeIds()
        {
            // AttributeIds is written to designer code only when it holds at least one ID.
            return (AttributeIds.Count != 0);
        }

        private void ResetAttributeIds()
        {
            // A new collection is assigned instead of clearing, matching the AttributeId setter so
            // no collection handed out earlier is modified.
            AttributeIds = new Collection<long>();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on explicit disposal, not during finalization.
            if (disposing)
            {
                // components can be null if disposal happens before InitializeComponent has run.
                components?.Dispose();
            }
            // The base class is always called so its own cleanup runs whichever path was taken.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
        }

        #region _AEAttributeDialog Members

        // ReSharper disable once RedundantNameQualifier
        Type _AEAttributeDialog.GetType()
        {
            // Returns the runtime type of this object for COM clients, which cannot call
            // Object.GetType directly.
            return GetType();
        }

        // ReSharper disable once ConvertToAutoProperty
        // ReSharper disable once ArrangeTypeMemberModifiers
        object _AEAttributeDialog.Tag
        {
            // Forwards to the inherited Tag, so COM and .NET callers read and write the same
            // value.
            get { return Tag; }
            set { Tag = value; }
        }

        // ReSharper disable once ConvertToAutoProperty
        // ReSharper disable once ArrangeTypeMemberModifiers
        string _AEAttributeDialog.SizeFactorName
        {
            // Forwards to the inherited SizeFactorName, the named factor behind the SizeFactor
            // used when SetupForm scales the initial form size.
            get { return SizeFactorName; }
            set { SizeFactorName = value; }
        }

        #endregion
    }
}
