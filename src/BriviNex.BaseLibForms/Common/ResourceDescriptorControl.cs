/*
 * Edits the UrlString of a ResourceDescriptor through one UriStringInput and offers a designer for
 * that descriptor. Setting Value stores the descriptor, reloads the input's text and enabled
 * state, refreshes the default-action button, and raises ValueChanged. Reading Value first copies
 * the current input text back into the descriptor. A designer for the value is built on request
 * from the control's ServiceProvider. OverrideServices swaps in an IDesignerComposition that
 * merges the parent's designer choices with types registered through SetDefaultDesignerType and
 * AddDesignerType. That designer supplies extra context-menu verbs and the action run when the
 * default-action button is pressed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib.ComponentModel.Utilities;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Design;
using BriviNex.BaseLib.Forms.Design.Extensions;
using BriviNex.BaseLib.Forms.Krypton.Toolkit;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.OperationModel.Generic.Internal;
using IDefaultAction = BriviNex.BaseLib.ComponentModel.Design.IDefaultAction;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Resource descriptor control.
    /// </summary>
    [ComVisible(false)]
    [ToolboxItem(false)]
    [BaseLib.Annotations.Designable(false)]
    [BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class ResourceDescriptorControl : UserValueControl
    {
        /// <summary />
        [JetBrains.Annotations.CanBeNull]
        private System.Type _defaultDesignerType;

        /// <summary />
        [JetBrains.Annotations.ItemNotNull]
        [JetBrains.Annotations.NotNull]
        private readonly HashSet<Type> _designerTypeSet = new HashSet<Type>();

        /// <summary />
        [JetBrains.Annotations.CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ResourceDescriptor _value;

        /// <summary />
        [JetBrains.Annotations.CanBeNull]
        private IContainer components;

        /// <summary />
        [JetBrains.Annotations.NotNull]
        private UriStringInput uriStringInput1;

        /// <summary />
        [JetBrains.Annotations.NotNull]
        private MemberAttributeBasedToolTip memberAttributeBasedToolTip1;

        /// <summary />
        [JetBrains.Annotations.NotNull]
        private MemberPathExtender memberPathExtender1;

        /// <summary />
        [JetBrains.Annotations.NotNull]
        private ResetSetToolStripItemProvider resetSetToolStripItemProvider1;

        /// <summary />
        [JetBrains.Annotations.NotNull]
        private MemberPathBasedContextMenuStrip memberPathBasedContextMenuStrip1;

        /// <summary>
        /// Constructor.
        /// </summary>
        public ResourceDescriptorControl()
        {
            // InitializeComponent creates uriStringInput1, so it must run before the handler is
            // attached; reversing the two lines would dereference a null field.
            InitializeComponent();
            this.uriStringInput1.ContextMenuOpening += this.UriStringInput1OnContextMenuOpening;
        }

        #region Public Properties

        /// <summary/>
        [DefaultValue(false)]
        public bool UpdateDefaultActionVisuals { get; set; }

        /// <summary>
        /// Value.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        public ResourceDescriptor Value
        {
            get
            {
                // The getter changes the stored descriptor on every read, so GetDesigner and
                // GetControlValue always see the text as currently typed; a null Value is returned
                // unchanged and an empty input is stored as "" rather than null.
                if (_value != null)
                {
                    _value.UrlString = this.uriStringInput1.Text ?? "";
                }
                return _value;
            }
            set
            {
                // The field is stored before RefreshControls because RefreshControls and
                // GetDesigner read it; when the new UrlString differs from the shown text, the
                // TextChanged handler raises ValueChanged too, so one set can raise it twice.
                _value = value;
                RefreshControls();
                OnValueChanged();
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Adds <paramref name="designerType"/> to the collection of designers shown.
        /// </summary>
        /// <param name="designerType">Designer type to be added.</param>
        public void AddDesignerType([JetBrains.Annotations.NotNull] Type designerType)
        {
            // The set ignores duplicates; nothing is refreshed here, so the default-action button
            // reflects a new type only after Value is next set.
            _designerTypeSet.Add(Always.PassThroughNonNull(designerType, nameof(designerType)));
        }

        /// <summary>
        /// Sets the default designer to the specified type.
        /// </summary>
        /// <param name="defaultDesignerType">Type of the default designer.</param>
        /// <remarks>
        /// If <b>null</b> is passed as the <paramref name="defaultDesignerType"/> parameter, then no designer is created and
        /// used, but the designers specified using the <see cref="AddDesignerType"/> method are still in effect.
        /// </remarks>
        public void SetDefaultDesignerType([JetBrains.Annotations.NotNull] Type defaultDesignerType)
        {
            // The stored type is read lazily by the composition built in OverrideServices, where
            // it takes precedence over the parent's default designer type.
            _defaultDesignerType = Always.PassThroughNonNull(defaultDesignerType, nameof(defaultDesignerType));
        }
        #endregion

        #region Implementation of IUserValueControl

        /// <summary>
        /// Gets a value indicating whether this entity can have a null value.
        /// </summary>
        public override bool IsNullable
        {
            get { return false; }
        }

        /// <summary>
        /// Gets a value indicating whether this entity has a polymorphic value.
        /// </summary>
        public override bool IsPolymorphic
        {
            get { return false; }
        }

        /// <summary/>
        [DisplayName("Is Read-Write")]
        public override bool IsReadWrite
        {
            get { return true; }
        }

        /// <summary/>
        public override int PageId
        {
            get { return 0; }
        }

        /// <summary />
        public override object GetControlValue()
        {
            return this.Value;
        }

        /// <summary />
        public override void SetControlValue(object value)
        {
            // A null argument clears the value; an object of any other type throws
            // InvalidCastException from the cast.
            this.Value = (ResourceDescriptor) value;
        }

        #endregion

        #region Events

        /// <summary />
        [field: NonSerialized()]
        [Browsable(true)]
        public event ValueEventHandler<KryptonContextMenuItemCollection> ContextMenuOpening;

        /// <summary />
        [field: NonSerialized()]
        [Browsable(true)]
        public event HandledEventHandler DefaultActionInvoked;

        /// <summary />
        [Browsable(true)]
        [field: NonSerialized]
        public event PropertyChangedEventHandler ValueChanged;
        #endregion

        #region Protected Methods

        /// <summary />
        [JetBrains.Annotations.CanBeNull]
        protected IDesigner GetDesigner()
        {
            // Reading Value pushes the input text into the descriptor first; nothing here keeps
            // the designer, so each caller asks for a new one, and a null value yields null.
            var value = this.Value;
            return value == null
                ? null
                : (IDesigner)TypeDescriptorUtilities.CreateAndInitializeDesignerForValue(value,typeof(IDesigner),this.ServiceProvider);
        }

        /// <summary />
        protected void OnValueChanged()
        {
            // Both direct sets and typing report the change under the property name "Value".
            ValueChanged?.Invoke(this,new PropertyChangedEventArgs("Value"));
        }

        #region UserValueControl Override
        /// <summary />
        protected override void OverrideServices(OverridingServiceProvider overridingServiceProvider)
        {
            // The base override runs first so that the parent-provided composition can be fetched
            // and captured before it is replaced.
            Always.RequiresNotNull(overridingServiceProvider,nameof(overridingServiceProvider));

            base.OverrideServices(overridingServiceProvider);

            // We need to store original (parent-provided) value into a local to prevent modified closure/closure hoisting
            // warnings from ReSharper.
            var baseDesignerComposition = overridingServiceProvider.GetService<IDesignerComposition>();

            // Default designer type: this control's own type if set, otherwise the parent's,
            // otherwise null; designer types list the parent's entries first, then this control's
            // set in HashSet order, without removing types present in both.
            overridingServiceProvider.AddServiceOverride(typeof(IDesignerComposition),new FunctionDefinedDesignerComposition(
                (component,type) => _defaultDesignerType ?? baseDesignerComposition?.GetDefaultDesignerType(component,type),
                (component,type) =>
                {
                    var list = new List<Type>();
                    if (baseDesignerComposition != null)
                        list.AddRange(baseDesignerComposition.GetDesignerTypes(component,type));
                    list.AddRange(_designerTypeSet);
                    return list;
                }));
        }
        #endregion
        #endregion

        #region Private Methods

        /// <summary/>
        private void OnContextMenuOpening([JetBrains.Annotations.NotNull] ValueEventArgs<KryptonContextMenuItemCollection> e)
        {
            ContextMenuOpening?.Invoke(this,e);
        }

        /// <summary />
        private void OnDefaultActionInvoked([JetBrains.Annotations.NotNull] HandledEventArgs e)
        {
            DefaultActionInvoked?.Invoke(this,e);
        }

        /// <summary />
        private void RefreshControls()
        {
            // A null descriptor clears the text and disables the input, so nothing can be typed
            // without a value to hold it.
            this.uriStringInput1.Text = _value?.UrlString;

            var isDataSourceAvailable = _value != null;

            this.uriStringInput1.Enabled = isDataSourceAvailable;

            RefreshDefaultAction();
        }

        /// <summary />
        private void RefreshDefaultAction()
        {
            // A designer that does not implement IDefaultAction, or has an empty
            // DefaultActionDisplayName, disables the button.
            var designer = GetDesigner() as IDefaultAction;

            this.uriStringInput1.EnableDefaultAction = designer != null && !String.IsNullOrEmpty(designer.DefaultActionDisplayName);

            // With the flag off, the button keeps the "..." text assigned in InitializeComponent
            // whatever the designer reports.
            if (this.UpdateDefaultActionVisuals)
            {
                this.uriStringInput1.DefaultActionText = designer?.DefaultActionDisplayName;
                this.uriStringInput1.DefaultActionDescription = designer?.DefaultActionDescription;
            }
        }

        /// <summary />
        private void UriStringInput1OnContextMenuOpening(
            [JetBrains.Annotations.NotNull] object sender,
            [JetBrains.Annotations.NotNull] ValueEventArgs<KryptonContextMenuItemCollection> e)
        {
            // Designer verbs are added before the event is forwarded, so ContextMenuOpening
            // subscribers see them and can still change the collection.
            var designer = GetDesigner();
            if (designer != null)
            {
                var kryptonContextMenuItemCollection = e.Value;
                var designerVerbCollection = designer.Verbs;
                if (designerVerbCollection != null)
                {
                    kryptonContextMenuItemCollection.AddRange(designerVerbCollection.ToKryptonContextMenuItems().ToArray());
                }
            }
            OnContextMenuOpening(e);
        }

        /// <summary />
        private void UriStringInput1OnDefaultActionInvoked(
            [JetBrains.Annotations.NotNull] object sender, 
            [JetBrains.Annotations.NotNull] HandledEventArgs e)
        {
            // Subscribers run first; if one sets Handled, the designer is not asked, and with no
            // designer Handled stays false.
            OnDefaultActionInvoked(e);
            if (e.Handled)
                return;
            var designer = GetDesigner();
            if (designer != null)
            {
                designer.DoDefaultAction();
                e.Handled = true;
            }
        }

        /// <summary />
        private void uriStringInput1_TextChanged([JetBrains.Annotations.NotNull] object sender, [JetBrains.Annotations.NotNull] EventArgs e)
        {
            // Every text change, including each keystroke, is reported as a Value change, though
            // _value itself is only updated when Value is read.
            OnValueChanged();
        }

        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns the extender, tooltip, menu and provider created with it;
            // uriStringInput1 is a child control and is released through the base class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// memberPathExtender1 links uriStringInput1 to the UrlString member of the type named in
        /// TargetTypeName; the context menu, tooltip and reset/set item provider all resolve
        /// members through that extender.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.uriStringInput1 = new BriviNex.BaseLib.Forms.Common.UriStringInput();
            this.memberPathBasedContextMenuStrip1 = new BriviNex.BaseLib.Forms.Common.MemberPathBasedContextMenuStrip(this.components);
            this.memberPathExtender1 = new BriviNex.BaseLib.Forms.Common.MemberPathExtender(this.components);
            this.memberAttributeBasedToolTip1 = new BriviNex.BaseLib.Forms.Common.MemberAttributeBasedToolTip(this.components);
            this.resetSetToolStripItemProvider1 = new BriviNex.BaseLib.Forms.Common.ResetSetToolStripItemProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.memberAttributeBasedToolTip1)).BeginInit();
            this.SuspendLayout();
            // 
            // uriStringInput1
            // 
            this.uriStringInput1.ContextMenuStrip = this.memberPathBasedContextMenuStrip1;
            this.uriStringInput1.DefaultActionDescription = "";
            this.uriStringInput1.DefaultActionText = "...";
            this.uriStringInput1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uriStringInput1.EnableDefaultAction = true;
            this.uriStringInput1.Location = new System.Drawing.Point(0, 0);
            this.memberPathExtender1.SetMemberPath(this.uriStringInput1, "UrlString");
            this.uriStringInput1.Name = "uriStringInput1";
            this.uriStringInput1.ReadOnly = false;
            this.uriStringInput1.Size = new System.Drawing.Size(84, 20);
            this.uriStringInput1.TabIndex = 0;
            this.uriStringInput1.DefaultActionInvoked += new System.ComponentModel.HandledEventHandler(this.UriStringInput1OnDefaultActionInvoked);
            this.uriStringInput1.TextChanged += new System.EventHandler(this.uriStringInput1_TextChanged);
            // 
            // memberPathBasedContextMenuStrip1
            // 
            this.memberPathBasedContextMenuStrip1.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.memberPathBasedContextMenuStrip1.MemberPathExtender = this.memberPathExtender1;
            this.memberPathBasedContextMenuStrip1.Name = "memberPathBasedContextMenuStrip1";
            this.memberPathBasedContextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            this.memberPathBasedContextMenuStrip1.ValueControl = this;
            // 
            // memberPathExtender1
            // 
            this.memberPathExtender1.TargetTypeName = "BriviNex.BaseLib.ResourceDescriptor, BriviNex.BaseLib";
            // 
            // memberAttributeBasedToolTip1
            // 
            this.memberAttributeBasedToolTip1.MemberPathExtender = this.memberPathExtender1;
            this.memberAttributeBasedToolTip1.ToolTipOption = BriviNex.BaseLib.Forms.Common.ToolTipOption.IconToolTip;
            // 
            // resetSetToolStripItemProvider1
            // 
            this.resetSetToolStripItemProvider1.ToolStripItemContainer = this.memberPathBasedContextMenuStrip1;
            // 
            // ResourceDescriptorControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.uriStringInput1);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "ResourceDescriptorControl";
            this.Padding = new System.Windows.Forms.Padding(0, 0, 16, 0);
            this.Size = new System.Drawing.Size(100, 20);
            ((System.ComponentModel.ISupportInitialize)(this.memberAttributeBasedToolTip1)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
