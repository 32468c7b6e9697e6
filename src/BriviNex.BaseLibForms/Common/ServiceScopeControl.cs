/*
 * A WinForms user control that wraps a single inner control and carries an IServiceProvider, so it
 * can be handed out as an IServiceScope. The constructor copies the inner control's size limits,
 * then assigns InnerControl. That assignment calls OnInnerControlChanged, which removes the old
 * child and docks, sizes and adds the new one. The ServiceProvider setter checks each new value
 * with Always.RequiresNotNull before storing it. Disposal goes through the UserControl Dispose
 * override, which releases the designer component container.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{
    // ==============================================================================
    // CODE DEVIATIONS FROM MICROSOFT GUIDELINES
    // Type ServiceScopeControl
    // ==============================================================================
    // DerivedTypesShouldNotRepeatBaseTypeInTheirName
    // ------------------------------------------------------------------------------
    // - The name aims to resemble the control's intent as close as possible;
    //   it is a service scope control, and not just a service scope.
    // ------------------------------------------------------------------------------

    [ToolboxItem(false), ComVisible(false)]
    [Designable(false)]
    [DisplayName("Service Scope Control")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class ServiceScopeControl : UserControl, IServiceScope
    {
        /// <summary>
        /// Backing field for ServiceProvider, written by the constructor and the public setter.
        /// </summary>
        [NotNull]
        private IServiceProvider _serviceProvider;


        /// <summary>
        /// Backing field for InnerControl; it is null when no control is hosted.
        /// </summary>
        [CanBeNull]
        private Control _innerControl;



        // === LIFETIME ==============================================================

        public ServiceScopeControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chains to the two-argument constructor, passing NullServiceProvider.Instance as the
        /// provider.
        /// </summary>
        public ServiceScopeControl([CanBeNull] Control innerControl)
            : this(innerControl, NullServiceProvider.Instance)
        {
        }

        public ServiceScopeControl([CanBeNull] Control innerControl, [NotNull] IServiceProvider serviceProvider)
        {
            // Checked first, so a null provider is caught before any size limit or child control
            // is touched.
            Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));

            // Make sure size is equal.
            if (innerControl != null)
            {
                // The limits are copied before InnerControl is assigned, so the Size assignment in
                // OnInnerControlChanged is clamped by the same bounds as the inner control.
                MaximumSize = innerControl.MaximumSize;
                MinimumSize = innerControl.MinimumSize;
            }

            InnerControl = innerControl;
            ServiceProvider = serviceProvider;
        }


        // === PROPERTIES ============================================================

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [CanBeNull]
        public Control InnerControl
        {
            get { return _innerControl; }
            private set
            {
                // Assigning the instance that is already hosted returns early, so the control is
                // not removed and added again.
                if (value == _innerControl)
                    return;

                // The previous control is kept so that OnInnerControlChanged can take it out of
                // Controls after the field points at the new one.
                var oldValue = _innerControl;
                _innerControl = value;
                OnInnerControlChanged(oldValue);
            }
        }


        // === IServiceScope =========================================================

        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public IServiceProvider ServiceProvider
        {
            get { return _serviceProvider; }
            set
            {
                // Checked before the field is written, so a rejected value leaves the previous
                // provider in place.
                Always.RequiresNotNull(value, nameof(value));

                _serviceProvider = value;
            }
        }


        // === PRIVATE METHODS =======================================================

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        private void OnInnerControlChanged([CanBeNull] Control oldValue)
        {
            // Removal comes first, so at most one hosted child sits in Controls at a time.
            if (oldValue != null)
            {
                Controls.Remove(oldValue);
            }

            if (_innerControl != null)
            {
                // With Fill docking, the child keeps matching the host's client area after any
                // later resize.
                _innerControl.Dock = DockStyle.Fill;
                // Sizing the host to the child keeps its starting size. For example, a 200x100
                // child gives a 200x100 host, unless the copied minimum or maximum limits clamp
                // it.
                Size = _innerControl.Size;
                Controls.Add(_innerControl);
            }
        }


        #region “Component Designer generated code”

        /// <summary>
        ///     <para>
        ///         Clean up any resources being used.
        ///     </para>
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container is released only on an explicit dispose, not when called
            // from a finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // Required designer variable.
        private IContainer components;

        /// <summary>
        ///     <para>
        ///         Required method for Designer support - do not modify
        ///         the contents of this method with the code editor.
        ///     </para>
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "ServiceScopeControl";
            ResumeLayout(false);
        }

        #endregion
    }
}
