using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.Linking.Internal;
using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.Forms.Common
{
    /////////////////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Implements a user control for editing an element.
    /// </summary>
    /////////////////////////////////////////////////////////////////////////////////////////////////////////////////

    [ComVisible(false)]
    [Designable(false)]
    [DisplayName("Element Value Control")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib")]
    [ToolboxItem(false)]
    // ReSharper disable once InconsistentNaming
    public class ElementValueControl : UserValueControl
    {
        // The object's path within the value given to the value control.
        [NotNull]
        private string _elementPath = "";

        /// <summary>
        /// This is the gap between this control and panel1, used by RefreshPanel to size this
        /// control around the inner control. With the designed sizes of 240x23 and 240x0 it would
        /// be 0 and 23.
        /// </summary>
        private readonly int _panelSizeDeltaX;
        private readonly int _panelSizeDeltaY;

        // The actual value. If ElementPath is not set, it holds the value of the element
        // (which might be not-an-object, i.e. Integer32 or String). If ElementPath is set,
        // it holds the value that contains the element to which ElementPath points.
        [CanBeNull]
        private object _value;

        // Although we could store the Type itself to pass it to the factory,
        // we need to store name as a string in order to be able to serialize it.
        [NotNull]
        private string _valueControlTypeName;

        /// <summary>
        /// This is expected to implement IValueControl. The explicit casts below throw
        /// InvalidCastException for any other non-null control.
        /// </summary>
        [CanBeNull]
        private Control _innerControl;

        [CanBeNull]
        private IContainer components = null;

        [NotNull]
        private Panel panel1;

        /////////////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Initializes a new instance of the <see cref="ElementValueControl"/> class.
        /// </summary>
        /////////////////////////////////////////////////////////////////////////////////////////////////////////////
        public ElementValueControl()
        {
            InitializeComponent();
            this._panelSizeDeltaX = Size.Width - this.panel1.Size.Width;
            this._panelSizeDeltaY = Size.Height - this.panel1.Size.Height;
        }

        //////////////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Gets or sets whether the control will automatically adjust its size.
        /// </summary>
        /// <value>If <c>true</c>, the control will automatically adjust its size.</value>
        //////////////////////////////////////////////////////////////////////////////////////////////////////////////
        [DefaultValue(true)]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public new bool AutoSize {
            get => base.AutoSize;
            set => base.AutoSize = value;
        }

        /////////////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Gets or sets the element path.
        /// </summary>
        /// <value>
        /// A <see cref="String"/>.
        /// </value>
        /////////////////////////////////////////////////////////////////////////////////////////////////////////////
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string ElementPath {
            get => this._elementPath;
            set {
                // Null is rejected. An empty path means the whole value is edited directly.
                Always.RequiresNotNull(value, nameof(value));

                var oldValue = this._elementPath;
                if(value == oldValue)
                    return;

                this._elementPath = value;
                // Changing the path does not re-read the inner value. It takes effect at the next
                // SetControlValue or GetControlValue.
                OnElementPathChanged(oldValue);
            }
        }

        //////////////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Gets or sets the inner control being hosted.
        /// </summary>
        /// <value>The value of the inner control.</value>
        //////////////////////////////////////////////////////////////////////////////////////////////////////////////
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [CanBeNull]
        public Control InnerControl {
            get => this._innerControl;
            set {
                if(value == this._innerControl)
                    return;

                var oldValue = this._innerControl;
                this._innerControl = value;
                OnInnerControlChanged(oldValue);
            }
        }

        /// <summary>
        /// This is returned unchanged as PageId.
        /// </summary>
        public int RequestedPageId { get; set; }

        /// <summary>
        /// Type of the value control used. Can be null.
        /// </summary>
        [CanBeNull]
        public Type ValueControlType {
            get {
                // IsNullOrEmpty also covers the field before any name has been assigned, since it
                // has no initializer.
                if(!string.IsNullOrEmpty(this._valueControlTypeName))
                {
                    // A name that does not resolve gives null here, which leaves no inner control
                    // when the name is applied.
                    return Type.GetType(this._valueControlTypeName);
                }
                return null;
            }
            // A null type is stored as an empty string, so the name is never set to null through
            // this property.
            set => ValueControlTypeName = value?.AssemblyQualifiedName ?? "";
        }

        /////////////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Gets or sets the type of the value control to use.
        /// </summary>
        /// <value>
        /// A <see cref="String"/>.
        /// </value>
        /////////////////////////////////////////////////////////////////////////////////////////////////////////////
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string ValueControlTypeName {
            get => this._valueControlTypeName;
            set {
                Always.RequiresNotNull(value, nameof(value));

                var oldValue = this._valueControlTypeName;
                if(value == oldValue)
                    return;

                this._valueControlTypeName = value;
                // Every real change of name builds a new inner control instance.
                OnValueControlTypeNameChanged(oldValue);
            }
        }

        /////////////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        ///  Returns a <see cref="String"/> that represents this instance.
        /// </summary>
        /// <returns>
        ///  A <see cref="String"/> that represents this instance.
        /// </returns>
        /////////////////////////////////////////////////////////////////////////////////////////////////////////////
        [MustUseReturnValue]
        public override string ToString()
        {
            // With no inner control this gives "ElementValueControl()".
            return string.Format("{0}({1})", nameof(ElementValueControl), InnerControl);
        }

        [DefaultValue(true)]
        public override bool IsNullable => ((IValueControl)this.InnerControl)?.IsNullable ?? false;

        /// <summary>
        /// These forward to the inner control and report false when there is none.
        /// </summary>
        public override bool IsPolymorphic => ((IValueControl)this.InnerControl)?.IsPolymorphic ?? false;

        public override int PageId => RequestedPageId;

        [DisplayName("Is Read-Write")]
        public override bool IsReadWrite => ((IValueControl)this.InnerControl)?.IsReadWrite ?? false;

        public override object GetControlValue()
        {
            var innerControlValue = InnerControlValue;

            // With no path, the inner value replaces the stored value. With a path, the element is
            // written into the stored container. With a path but no container, null is returned
            // and the inner value is dropped.
            if(string.IsNullOrEmpty(this._elementPath))
            {
                this._value = innerControlValue;
            }
            else if(this._value != null)
            {
                // _value is not reassigned here, so the container object given to SetControlValue
                // is what gets returned. Any change to the element has to happen inside that
                // object.
                ArgumentLinkingUtilities.TrySetElement(this._elementPath, false, false, this._value, innerControlValue);
            }

            return this._value;
        }

        public override void SetControlValue(object value)
        {
            // The whole value is kept so GetControlValue can write the element back into it.
            this._value = value;

            if(string.IsNullOrEmpty(this._elementPath))
            {
                InnerControlValue = this._value;
            }
            else
            {
                // This starts as null, so the inner control receives null when there is no
                // container.
                object elementValue = null;
                if(this._value != null)
                {
                    ArgumentLinkingUtilities.TryGetElement(this._elementPath, false, false, this._value, out elementValue);
                }

                InnerControlValue = elementValue;
            }
        }

        [CanBeNull]
        private object InnerControlValue {
            // With no inner control, get yields null and set is ignored.
            get => ((IValueControl)this._innerControl)?.GetControlValue();
            set => ((IValueControl)this._innerControl)?.SetControlValue(value);
        }

        ///////////////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Called at the end of any constructor to check that the invariant holds.
        /// </summary>
        ///////////////////////////////////////////////////////////////////////////////////////////////////////////////
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }


        ///////////////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Called when the <see cref="InnerControl"/> property changed.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        ///////////////////////////////////////////////////////////////////////////////////////////////////////////////
        private void OnInnerControlChanged([CanBeNull] Control oldValue)
        {
            // Transfer the value of the control before the change - otherwise it can be lost.
            InnerControlValue = ((IValueControl)oldValue)?.GetControlValue();
            // The value is moved before RefreshPanel swaps the controls in the panel.
            RefreshPanel();
        }

        ///////////////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Called when the <see cref="ElementPath"/> property changed.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        ///////////////////////////////////////////////////////////////////////////////////////////////////////////////
        private void OnElementPathChanged([NotNull] string oldValue)
        {
        }

        ///////////////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Called when the <see cref="ValueControlTypeName"/> property has changed.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        ///////////////////////////////////////////////////////////////////////////////////////////////////////////////
        private void OnValueControlTypeNameChanged([NotNull] string oldValue)
        {
            var type = ValueControlType;
            // This needs a public parameterless constructor, and the created object must be a
            // Control or the cast below throws.
            var value = type == null ? null : Activator.CreateInstance(type);
            InnerControl = (Control)value;
        }

        private void RefreshPanel()
        {
            // The previous inner control is removed here in every case.
            this.panel1.Controls.Clear();

            // With AutoSize on, this control is also resized around the inner control. With
            // AutoSize off the inner control is only placed in the panel.
            if(AutoSize && this._innerControl != null)
            {
                // Resize our control to accommodate the child.

                var originalAnchor = this.panel1.Anchor;
                var originalPosition = this.panel1.Location;
                try
                {
                    // With no anchor, resizing this control does not stretch panel1. The finally
                    // block restores its location and anchor even if the resize throws.
                    this.panel1.Anchor = AnchorStyles.None;
                    this.panel1.Controls.Add(this._innerControl);
                    // Example: a 300x120 inner control with deltas of 0 and 23 gives 300x143.
                    Size = new Size(this._innerControl.Size.Width + this._panelSizeDeltaX, this._innerControl.Size.Height + this._panelSizeDeltaY);
                }
                finally
                {
                    // An unanchored control moves to keep its relative position when its parent
                    // resizes, so the saved location undoes that.
                    this.panel1.Location = originalPosition;
                    this.panel1.Anchor = originalAnchor;
                }
            }
            else if(this._innerControl != null)
            {
                this.panel1.Controls.Add(this._innerControl);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if(disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.AutoSize = true;
            this.panel1.CausesValidation = false;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(240, 0);
            this.panel1.TabIndex = 1;
            // 
            // ElementValueControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.panel1);
            this.Name = "PropertyValueControl";
            this.Size = new System.Drawing.Size(240, 23);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
