#pragma warning disable 1591

// ReSharper disable InvalidXmlDocComment
// ReSharper disable PartialMethodWithSinglePart
// ReSharper disable PartialTypeWithSinglePart
// ReSharper disable UnusedParameter.Global

namespace BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing
{
    #region using directives

    using System;
    using System.Diagnostics.Contracts;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;

    #endregion

    /// <summary>
    /// Allows selection of an Alarms &amp; Events area or source, or of multiple areas or sources.
    /// </summary>
    [ContractClassFor(typeof(_AEAreaOrSourceDialog))]
    abstract class AEAreaOrSourceDialogContract : _AEAreaOrSourceDialog
    {
        #region AreaOrSource specification

        /// <summary>
        /// Gets the last display string resulting from the dialog selections.
        /// </summary>
        public abstract string DisplayString { get; }

        /// <summary>
        /// Gets or sets user-defined data associated with the dialog.
        /// </summary>
        public abstract object Tag { get; set; }

        /// <summary>
        /// Lets the user pick several areas or sources at once. DisplayString still reports the
        /// last selection result.
        /// </summary>
        public abstract bool MultiSelect { get; set; }


        /// <summary>
        /// Gets or sets the server descriptor.
        /// </summary>
        public BriviNex.EasyOpc.ServerDescriptor ServerDescriptor
        {
            // Code Contracts applies these checks to every _AEAreaOrSourceDialog implementation.
            // The default return is never used as a real value.
            get
            {
                // Callers can rely on a non-null descriptor and browse the server without
                // checking.
                ContractUtils.EnsuresNotNullResult<BriviNex.EasyOpc.ServerDescriptor>();
                return default(BriviNex.EasyOpc.ServerDescriptor);
            }
            // Null is rejected, so a server must be assigned before the dialog is used.
            set { ContractUtils.RequiresNotNull(value, nameof(value)); }
        }

        /// <summary>
        /// Gets or sets the node descriptor.
        /// </summary>
        public AENodeDescriptor NodeDescriptor
        {
            // The node descriptor is never null, even when no area or source has been picked yet.
            get
            {
                // Implementations must supply an initial descriptor instead of returning null
                // before a selection.
                ContractUtils.EnsuresNotNullResult<AENodeDescriptor>();
                return default(AENodeDescriptor);
            }
            // A selection cannot be cleared by assigning null. A non-null descriptor is required.
            set { ContractUtils.RequiresNotNull(value, nameof(value)); }
        }

        #endregion AreaOrSource specification
        #region User interface conforming to the BriviNex standard lifecycle pattern
        #region Configuration

        /// <summary>
        /// Resets the dialog state to the defaults.
        /// </summary>
        /// <remarks>
        /// This method restores the dialog settings to its initial state,
        /// in the same way it had been right after it was constructed.
        /// </remarks>
        /// <threadsafety instance="false" />
        public abstract void Reset();

        #endregion Configuration
        #region Usage

        #region ShowDialog

        /// <overloads>
        /// <summary>
        /// Launches the element selection dialog.
        /// </summary>
        /// </overloads>
        /// <summary>
        /// Launches the dialog in a modal fashion.
        /// </summary>
        /// <param name="owner">The top-level window that will own the selection dialog.
        /// If <B>null</B>, the selection dialog will have no owner window.</param>
        /// <threadsafety instance="false" />
        public abstract DialogResult ShowDialog(IWin32Window owner = null);

        #endregion ShowDialog
        #endregion Usage
        #region Appearance

        /// <summary>
        /// Specifies whether the dialog retains its appearance between repeated calls
        /// to the <see cref="ShowDialog(IWin32Window)" /> method.
        /// </summary>
        /// <remarks>
        /// When this property is false, the appearance of the dialog is reset to the defaults,
        /// including screen placement and size, with each call to the
        /// <see cref="ShowDialog(IWin32Window)" /> method.
        /// </remarks>
        /// <threadsafety instance="false" />
        /// <seealso cref="RevertAppearance"/>
        public abstract bool RetainAppearance { get;  set; }

        /// <summary>
        /// A name of the size factor, indicating the size of the dialog that should be applied to it before showing it.
        /// </summary>
        public abstract string SizeFactorName { get;  set; }

        /// <summary>
        /// Gets or sets the size factor of the dialog, which can be used to stretch or shrink the size of the dialog.
        /// </summary>
        public abstract SizeF SizeFactor { get; set; }

        /// <summary>
        /// Reverts the size of the form to the last saved value.
        /// </summary>
        /// <remarks>
        /// If the form is not visible when this method is called
        /// (meaning, it is resetting for a new use of the <see cref="ShowDialog(IWin32Window)" /> method),
        /// the next call to the <see cref="ShowDialog(IWin32Window)" /> method
        /// will use the reverted form size.
        /// <para>
        /// This method should be used when the <see cref="RetainAppearance" />
        /// property has been set to True, and after a change of size of the form has been made.
        /// </para>
        /// </remarks>
        /// <threadsafety instance="false" />
        /// <seealso cref="RetainAppearance"/>
        public abstract void RevertAppearance();

        #endregion Appearance
        #endregion User interface conforming to the BriviNex standard lifecycle pattern


        /// <summary>
        /// Explicit interface member that forwards to object.GetType, completing the abstract
        /// implementation of _AEAreaOrSourceDialog.
        /// </summary>
        System.Type _AEAreaOrSourceDialog.GetType()
        {
            return GetType();
        }
    }
}
