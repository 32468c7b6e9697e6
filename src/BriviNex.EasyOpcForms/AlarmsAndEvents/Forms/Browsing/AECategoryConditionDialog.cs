/*
 * Wraps an OPC Alarms and Events browsing form as a common dialog in which the user picks one
 * event condition under a given server and event category. Callers set ServerDescriptor and
 * CategoryId as inputs and may set ConditionName to preselect a condition. RunDialog checks the
 * license, obtains a client, configures the reused BrowseNodesForm with its browseable,
 * presentations, selection and options, and then shows it. On OK the chosen condition node fills
 * ConditionElement and overwrites ConditionName. Construction and Reset both restore defaults
 * through ResetArguments. A COM-facing explicit interface forwards to the same members and narrows
 * the category ID to int.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Drawing;
using BriviNex.BaseLib.Drawing.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Licensing.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Browsing.Extensions;
using BriviNex.BaseLib.Widgets.Licensing;
using BriviNex.Easy.Internal;
using BriviNex.EasyOpc.AlarmsAndEvents.Browsing;
using BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing.ComTypes;
using BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing.Implementation;
using BriviNex.EasyOpc.AlarmsAndEvents.Forms.Design;
using BriviNex.EasyOpc.Forms.Implementation;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
// ReSharper disable RedundantUsingDirective

namespace BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing
{
    #region Class AECategoryConditionDialog

    /// <summary>
    /// <b>Dialog</b> from which the user can select OPC-A&amp;E <b>category</b> available on a specified event condition.   
    /// </summary>
    [DisplayName("OPC-A&E Category Condition Dialog")]
    [Description("Displays a dialog box from which the user "+
        "can select OPC-A&E category available on a specified event condition.")]
    [Designable]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ComDefaultInterface(typeof(_AECategoryConditionDialog))]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [Guid("AF092523-2775-4EC6-A912-4B047711E11D")]
    [ComVisible(true)]
    [ToolboxBitmap(typeof(AECategoryConditionDialog))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [GeneratedTestCategory("OpcClassic")]
    [GeneratedTestCategory("OpcAlarmsAndEvents")]
    public sealed class AECategoryConditionDialog : AEDialog, _AECategoryConditionDialog
    {
        #region Constants

        /// <summary>
        /// Default value of the <see cref="CategoryId"/> property.
        /// </summary>
        public const long DefaultCategoryId = 0;

        /// <summary>
        /// Default value of the <see cref="ConditionName"/> property.
        /// </summary>
        public const string DefaultConditionName = "";

        #endregion

        #region Properties

        #region Property CategoryId

        /// <summary>
        /// Event category ID.
        /// </summary>
        [Category("Inputs")]
        [Description("Event category ID.")]
        [DisplayName("Category ID")]
        [DefaultValue(DefaultCategoryId)]
        [Editor("BriviNex.EasyOpc.AlarmsAndEvents.Forms.Design.AECategoryEditor, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]

        [InvalidValue(1*int.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(1*long.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(uint.MaxValue + 1L, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(1*long.MaxValue, typeof(ArgumentOutOfRangeException))]
        [ValidValue(0L)]
        [ValidValue(1L)]
        [ValidValue(1000L)]
        [ValidValue(99999999L)]
        [ValidValue(uint.MaxValue - 1L)]
        [ValidValue((long)uint.MaxValue)]
        public long CategoryId
        {
            // Returns the stored value as is; no validation happens on read.
            [Pure]
            get { return this._categoryId; }
            // Validation runs before the store, so a rejected value leaves the previous category
            // ID in place.
            set
            {
                // The test values listed on this property accept 0 through uint.MaxValue and
                // expect ArgumentOutOfRangeException for values such as -1 or uint.MaxValue + 1.
                AEUtilities.ValidateCategoryId(value, "value");
                // The value is later used to build the category node in MakeNodePath and the
                // browse presentation in RunDialog.
                this._categoryId = value;
            }
        }
        /// <summary>
        /// Backing store for the <see cref="CategoryId"/> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long _categoryId;

        #endregion

        #region Property ConditionName

        /// <summary>
        /// Event condition name.
        /// </summary>
        [NotNull]
        [Category("Inputs/Outputs")]
        [Description("Event condition name.")]
        [DisplayName("Condition Name")]
        [DefaultValue(DefaultConditionName)]
        [Editor("BriviNex.EasyOpc.AlarmsAndEvents.Forms.Design.AEConditionEditor, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string ConditionName
        {
            // Never null, because the setter and ResetArguments only ever store non-null strings.
            [Pure]
            get { return this._conditionName; }
            // An empty string means no condition is preselected; null is rejected rather than
            // treated as empty.
            set
            {
                // Throws ArgumentNullException for null, matching the InvalidValue test attribute
                // above.
                Always.RequiresNotNull(value, "value");
                // RunDialog overwrites this with the selected node's name when the user confirms,
                // so the property is both an input and an output.
                this._conditionName = value;
            }
        }
        /// <summary>
        /// Backing store for the <see cref="ConditionName"/> property.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _conditionName;

        #endregion

        #region Property ServerDescriptor

        /// <summary>
        /// Contains information necessary to identify and connect to an OPC server, such as the server's ProgID.
        /// </summary>
        [Category("Inputs")]
        [Description("Contains information necessary to identify and connect to an OPC server, "+
           "such as the server's ProgID.")]
        [DisplayName("Server Descriptor")]
        [DefaultValue(typeof(ServerDescriptor), "")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public ServerDescriptor ServerDescriptor
        {
            // Returns the stored descriptor, which RunDialog passes to every node and to the
            // browse presentation it creates.
            [Pure]
            // ReSharper disable once EventExceptionNotDocumented
            get { return this._serverDescriptor; }
            // ReSharper disable once EventExceptionNotDocumented
            set
            {
                // Null is rejected here, which keeps the NotNull contract on the backing field.
                Always.RequiresNotNull(value, "value");
                // The descriptor is not copied or checked further at this point.
                this._serverDescriptor = value;
            }
        }
        /// <summary>
        /// Backing store for the <see cref="ServerDescriptor"/> property.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ServerDescriptor _serverDescriptor;

        #endregion

        #region Property ConditionElement

        /// <summary>
        /// Contains information gathered about an OPC event condition.
        /// </summary>
        [Category("Outputs")]
        [Description("Contains information gathered about an OPC event condition.")]
        [DisplayName("Condition Element")]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AEConditionElement ConditionElement
        {
            // Stays null until a dialog run ends with OK; ResetArguments clears it again.
            [Pure]
            get { return this._conditionElement; }
            // Only RunDialog and ResetArguments assign this, so callers can read the result but
            // not seed it.
            private set { this._conditionElement = value; }
        }
        /// <summary>
        /// Backing store for the <see cref="ConditionElement"/> property.
        /// </summary>
        private AEConditionElement _conditionElement;

        #endregion
        #endregion

        /// <summary>
        /// Form used for browsing.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly BrowseNodesForm _browseNodesForm = new BrowseNodesForm();

        /// <summary>
        /// Container.
        /// </summary>
        [CanBeNull]
        // ReSharper disable once UnusedAutoPropertyAccessor.Local
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IContainer components;

        #region Construction and destruction (including Dispose)

        /// <summary>
        /// Creates a new instance of the class.
        /// </summary>
        public AECategoryConditionDialog()
        {
            // Under COM activation the licensing context gains the COM interface type, and
            // CheckLicense later tests for that type to demand the extra COM license option. The
            // container constructor below skips this step.
            if (BaseLib.Runtime.InteropServices.Internal.Globals.ActivatedByCom(1))
                ((ILicensingContextHolder)this).Context = LicensingContext.Empty.AddContextType(typeof(_AECategoryConditionDialog));
            Construct();
        }

        /// <summary>
        /// Constructor that handles an externally supplied container.
        /// </summary>
        /// <param name="container">Component container to which this component adds itself.</param>
        public AECategoryConditionDialog([NotNull] IContainer container)
        {
            // The container is checked before Construct runs, so a null container throws before
            // any initialization work.
            Always.RequiresNotNull(container, "container");
            // Construct runs first so that the instance is fully initialized before the container
            // can see it.
            Construct();
            // Adding to the container ties this component's lifetime to it.
            container.Add(this);
        }

        #endregion

        #region Public simple methods

        /// <summary>
        /// Resets members of this object to their default values.
        /// </summary>
        public override void Reset()
        {
            // Restores inputs and clears the ConditionElement output, using the same path as
            // construction.
            ResetArguments();
        }

        #endregion

        #region Private properties

        /// <summary>
        /// Supported "families" of servers.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ServerFamilies ServerFamilies
        {
            // Fixed to the Alarms and Events family, whatever the instance's settings are.
            [Pure]
            get { return ServerFamilies.OpcAlarmsAndEvents; }
        }

        /// <summary>
        /// Collection of condition names from <see cref="ConditionName"/> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        [ItemNotNull]
        private Collection<string> ConditionNames
        {
            // Builds a new collection on each read, so callers cannot change the stored name
            // through it.
            [Pure]
            get
            {
                // Yields one element for a non-empty name, so that a single condition path can be
                // preselected.
                if (!ConditionName.IsEmpty())
                    return new Collection<string>
                    {
                        ConditionName,
                    };
                // An empty name gives an empty collection, so RunDialog then preselects nothing.
                return new Collection<string>();
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Checks the license, both standard and COM.
        /// </summary>
        private bool CheckLicense([CanBeNull] IWin32Window owner)
        {
            // This branch applies only when the constructor recorded COM activation in the
            // licensing context.
            if (((ILicensingContextHolder)this).Context.ContextTypes.Contains(typeof(_AECategoryConditionDialog)))
            {
                // PerformLicensedAction reports whether the validation in the delegate passed;
                // false aborts the dialog before any browsing starts.
                if (!CommonUtilities.PerformLicensedAction(owner, delegate
                {
                    // Checks for the COM interface license option for this type; the message text
                    // is the one shown when the check fails.
                    EasyOpcCapabilities.Current.ValidateLicenseOption(this.GetStaticType(), this,
                        "ComInterface",
                        "License for COM interface is not granted. Obtain and install proper license to resolve this error.",
                        "BriviNex.{CED22C2B}");
                }))
                    return false;
            }

            // This validation applies to every caller, whether or not COM activation took place.
            if (!CommonUtilities.PerformLicensedAction(owner, delegate
            {
                // Validates the browsing-dialog license against this instance's licensing context.
                Globals.LicensingForBrowsingDialogs.ValidateLicense(this, ((ILicensingContextHolder)this).Context);
            }))
                return false;

            // Reached only when every applicable license check passed.
            return true;
        }

        /// <summary>
        /// Common construction
        /// </summary>
        private void Construct()
        {
            // The components container must exist before any later use or disposal.
            InitializeComponent();
            // Gives a new instance the same default inputs and cleared output as Reset.
            ResetArguments();
        }

        /// <summary>
        /// Creates the <see cref="BrowseNodesControlOptions"/> that will properly configure the 
        /// <see cref="BrowseNodesControl"/> control inside the form displayed by the <see cref="RunDialog"/> method.
        /// </summary>
        [NotNull]
        private BrowseNodesControlOptions CreateControlOptions()
        {
            // Builds new options on each call; RunDialog assigns them after the browseable,
            // selection and presentation are already set. The form information box is three lines
            // tall (3 × DefaultLineHeight + 3) and the node information box is one line tall.
            return new BrowseNodesControlOptions
            {
                ShowBackwardButton = false,
                ShowForwardButton = false,
                ShowFormInformationBox = true,
                ShowListWithLeaves = true,
                ShowUpButton = false,
                ListAllowViewDetails = true,
                ShowImagesInNodesList = true,
                ShowImagesInNodesTree = false,
                ShowImagesInSelectedNodesList = false,
                ShowNodeInformationLabel = true,
                ShowNodeInformationBox = true,
                ToolBarLocation = BrowseNodesToolBarLocation.BottomOnForm,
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
        }

        /// <summary>
        /// Makes the node path ("path" to make the control focus the right node).
        /// </summary>
        /// <param name="conditionName"></param>
        /// <param name="forFocus"></param>
        [NotNull]
        private IEnumerable<object> MakeNodePath([NotNull] string conditionName, bool forFocus = false)
        {
            // The path lists nodes from the top down, starting with the category.
            var nodePath = new List<object>();
            // The category node always comes first and uses the current ServerDescriptor and
            // CategoryId, not values from the condition.
            nodePath.Add(new AECategoryBrowseNode(ServerDescriptor, CategoryId));
            // For focus with an empty name, the path stops at the category, e.g. "" gives
            // [category] so the control opens on the category. A non-empty name such as "Level"
            // gives [category, condition "Level"]. Selection paths (forFocus false) always get
            // both nodes.
            if ((!forFocus) || (conditionName != DefaultConditionName))
                nodePath.Add(new AEConditionBrowseNode(ServerDescriptor, CategoryId, conditionName));
            // Returned as a list, which RunDialog assigns to SelectedNodePaths or CurrentPath.
            return nodePath;
        }

        /// <summary>
        /// Marked as used implicitly and has an empty body, so it enforces no rules here.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// Assigns through the public setters, so each default passes the same validation as a
        /// caller's value.
        /// </summary>
        private void ResetArguments()
        {
            // The descriptor is reset first, before the category and condition that only make
            // sense under it.
            ServerDescriptor = ServerDescriptor.Null;
            // 0 lies inside the accepted range, so this assignment does not throw.
            CategoryId = DefaultCategoryId;
            // Resetting to "" also clears any preselection, through ConditionNames.
            ConditionName = DefaultConditionName;

            // Outputs
            ConditionElement = null;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are disposed only on explicit disposal, not from a finalizer.
            if (disposing) if (components != null)
            {
                // Disposes the container created in InitializeComponent.
                components.Dispose();
            }
            // Base disposal runs last, whether or not components existed.
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        // ReSharper disable once MemberCanBeMadeStatic.Local
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion

        #endregion

        /// <summary>
        /// When overridden in a derived class, specifies a common dialog box. 
        /// The dialog that is displayed is based on the object that inherits the System.Windows.Forms.CommonDialog
        /// class.
        /// </summary>
        /// <returns>
        /// One of the System.Windows.Forms.DialogResult values.
        /// </returns>
        /// <param name="hwndOwner">Window handle of the owner window. </param>
        protected override bool RunDialog(IntPtr hwndOwner)
        {
            // License
            if (!CheckLicense(Win32Window.FromIntPtr(hwndOwner)))
                return false;

            // The client is obtained from the client selector, behind the licence checks above.
            return RunDialog(hwndOwner, ObtainClient());
        }

        /// <summary>
        /// Shows the dialog that browses with the given OPC-A&amp;E client, and takes over the choice.
        /// </summary>
        internal bool RunDialog(IntPtr hwndOwner, [NotNull] IEasyAEClient client)
        {

            // Form Appearance
            _browseNodesForm.StartPosition = AppearanceNeedsRefresh
                ? FormStartPosition.WindowsDefaultLocation
                : FormStartPosition.Manual;
            // The form is a long-lived field that is reused across runs, so when no refresh is
            // needed it keeps its earlier position and size. With a refresh it starts at the
            // Windows default location with size 465 × 420 scaled by SizeFactor, e.g. a factor of
            // 2 gives 930 × 840.
            if (AppearanceNeedsRefresh)
                _browseNodesForm.Size = new Size(465, 420).Multiply(SizeFactor);
            // The minimum size is not scaled by SizeFactor.
            _browseNodesForm.MinimumSize = new Size(335, 315);

            // Browsing
            var easyClient = client;
            // Browsing starts from the given client, with a type match on AECategoryBrowseNode
            // applied to the browseable.
            _browseNodesForm.Browseable = new AECategoryConditionBrowseable(easyClient)
                .TypeMatch(new HashSet<Type> { typeof(AECategoryBrowseNode) });
            // Single selection lets the result step below treat the selection as exactly one path.
            _browseNodesForm.MultiSelect = false;
            // Sets the minimum level on the form to 1.
            _browseNodesForm.MinimumLevel = 1;
            // The composite pairs category and condition presentations, so both node kinds in a
            // path can be shown.
            _browseNodesForm.NodePresentation = new CompositeNodePresentation
            {
                new AECategoryNodePresentation(),
                new AEConditionNodePresentation(),
            };
            // Preselects the current condition under the current category, or nothing when
            // ConditionName is empty.
            _browseNodesForm.SelectedNodePaths = ConditionNames.Select(conditionName => MakeNodePath(conditionName));
            // Opens the view on the condition, or on the category alone when no condition name is
            // set.
            _browseNodesForm.CurrentPath = MakeNodePath(ConditionName, true);
            // The presentation gets the same client, descriptor and category ID as the node paths
            // above, so they all refer to the same category.
            _browseNodesForm.BrowsePresentation = new AECategoryConditionBrowsePresentation(easyClient, ServerDescriptor,
                CategoryId);
            // Options are assigned last, after every other form setting for this run.
            _browseNodesForm.Options = CreateControlOptions();
            // Any result other than OK returns false and leaves ConditionName and ConditionElement
            // as they were.
            if (_browseNodesForm.ShowDialog(hwndOwner) != DialogResult.OK)
                return false;

            // Outputs
            var aeConditionBrowseNode = (AEConditionBrowseNode)_browseNodesForm.SelectedNodePaths.NonNullSingle().NonNullLast();
            // Takes the one selected path and its last node, which the cast expects to be a
            // condition node, and reads its gathered element.
            ConditionElement = aeConditionBrowseNode.ConditionElement;
            // Overwrites the input name, so showing the dialog again preselects the user's last
            // choice.
            ConditionName = aeConditionBrowseNode.Name;

            // True signals OK to the common dialog base, which the base then reports to the
            // caller.
            return true;
        }

        #region Private implementation of the _AECategoryConditionDialog
        /// <summary>
        /// Gives COM clients the runtime type through the interface.
        /// </summary>
        System.Type _AECategoryConditionDialog.GetType()
        {
            // Calls the object's own GetType, so the result is the runtime type.
            return GetType();
        }

        /// <summary>
        /// Forwards to the inherited Tag, so COM and .NET callers share one value.
        /// </summary>
        object _AECategoryConditionDialog.Tag
        {
            // Returns whatever was last stored through either route.
            get { return Tag; }
            set { Tag = value; }
        }

        /// <summary>
        /// Forwards to the inherited SizeFactorName, which affects the scaled form size in
        /// RunDialog through SizeFactor.
        /// </summary>
        string _AECategoryConditionDialog.SizeFactorName
        {
            // No validation is added on this route.
            get { return SizeFactorName; }
            set { SizeFactorName = value; }
        }

        /// <summary>
        /// Read-only text for COM clients, taken from ToString.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _AECategoryConditionDialog.DisplayString
        {
            // ReSharper disable once InvokeAsExtensionMethod
            get { return ToString(); }
        }

        /// <summary>
        /// Lets COM callers show the dialog with an owner window; the result comes from the base
        /// ShowDialog.
        /// </summary>
        DialogResult _AECategoryConditionDialog.ShowDialog(IWin32Window owner)
        {
            // Goes through the base dialog flow, which ends up calling RunDialog.
            return ShowDialog(owner);
        }

        /// <summary>
        /// The interface uses int, while the class property holds a long.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int _AECategoryConditionDialog.CategoryId
        {
            // The value is narrowed to int, so IDs above int.MaxValue wrap negative: uint.MaxValue
            // (4294967295) reads back as -1.
            get { return (int)CategoryId; }
            // Passes through uint, so a negative int such as -1 becomes 4294967295, which the
            // class setter accepts. No COM value can fall outside 0 to uint.MaxValue.
            set { CategoryId = (uint) value; }
        }

        /// <summary>
        /// Routes to the same property that RunDialog updates after a confirmed choice.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _AECategoryConditionDialog.ConditionName
        {
            // Returns the stored name, which is never null.
            get { return ConditionName; }
            // A null from COM is turned into "" instead of reaching the setter's
            // ArgumentNullException, so the preselection is cleared.
            set { ConditionName = value ?? ""; }
        }
        #endregion
    }

    #endregion
}
