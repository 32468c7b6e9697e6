#pragma warning disable 1591

// ReSharper disable InvalidXmlDocComment
// ReSharper disable PartialMethodWithSinglePart
// ReSharper disable PartialTypeWithSinglePart

namespace BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing
{
    #region using directives

    using System;
    using System.Diagnostics.Contracts;
    using System.Drawing;
    using System.Windows.Forms;

    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;

    #endregion

    /// <summary>
    /// Allows selection of an Alarms &amp; Events category or of multiple categories.
    /// </summary>
    [ContractClassFor(typeof(_AECategoryDialog))]
    abstract class AECategoryDialogContract : _AECategoryDialog
    {
        /// <summary>
        /// Gets the last display string resulting from the dialog selections.
        /// </summary>
        public abstract string DisplayString { get; }

        /// <summary>
        /// Gets or sets user-defined data associated with the dialog.
        /// </summary>
        public abstract object Tag { get; set; }


        /// <summary>
        /// Enables choosing several categories at once. The plural members like CategoryIds and
        /// CategoryElements carry the full selection, while CategoryId and CategoryElement hold
        /// only the last one.
        /// </summary>
        public abstract bool MultiSelect { get; set; }


        /// <summary>
        /// Gets or sets the server descriptor.
        /// </summary>
        public BriviNex.EasyOpc.ServerDescriptor ServerDescriptor
        {
            // Code Contracts attaches this body's checks to every implementation of
            // _AECategoryDialog. The body itself is not run as real code, so the default return
            // only satisfies the compiler.
            get
            {
                // Every implementation must return a non-null descriptor, so callers may use it
                // without a null check.
                ContractUtils.EnsuresNotNullResult<BriviNex.EasyOpc.ServerDescriptor>();
                return default(BriviNex.EasyOpc.ServerDescriptor);
            }
            // Assigning null breaks the precondition. There is no "no server" state for the
            // dialog.
            set { ContractUtils.RequiresNotNull(value, nameof(value)); }
        }

        /// <summary>
        /// Gets or sets the event types to be monitored.
        /// </summary>
        public AEEventType EventTypes
        {
            // The dialog always has event types to monitor. Implementations must never report null
            // here.
            get
            {
                // The guarantee is for callers. An implementation that lazily builds its event
                // types must do so before returning.
                ContractUtils.EnsuresNotNullResult<AEEventType>();
                return default(AEEventType);
            }
            // Null is rejected, so clearing the event types has to be done with an empty value of
            // the type, not with null.
            set { ContractUtils.RequiresNotNull(value, nameof(value)); }
        }

        /// <summary>
        /// Gets or sets the (last) category identifier resulting from the dialog selections.
        /// </summary>
        /// <remarks>
        /// Setting this member specifies the category to be selected.
        /// </remarks>
        public abstract int CategoryId { get; set; }

        /// <summary>
        /// Gets or sets a collection of category identifiers resulting from the dialog selections.
        /// </summary>
        /// <remarks>
        /// Setting this property specifies the categories to be selected.
        /// </remarks>
        public BriviNex.BaseLib.Collections.Specialized.Int32Collection CategoryIds
        {
            // An empty selection is reported as an empty collection, never as null.
            get
            {
                // The returned collection must exist even before the dialog has been shown.
                ContractUtils.EnsuresNotNullResult<BriviNex.BaseLib.Collections.Specialized.Int32Collection>();
                return default(BriviNex.BaseLib.Collections.Specialized.Int32Collection);
            }
            // Preselecting nothing takes an empty collection. Null is a contract violation.
            set { ContractUtils.RequiresNotNull(value, nameof(value)); }
        }

        /// <summary>
        /// Gets a collection of categories selected in the dialog.
        /// </summary>
        public AECategoryElementCollection CategoryElements
        {
            // Read-only and non-null. If nothing is selected, the result is an empty collection.
            get
            {
                // This postcondition applies to every implementation of the read-only element
                // collection.
                ContractUtils.EnsuresNotNullResult<BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace.AECategoryElementCollection>();
                return default(BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace.AECategoryElementCollection);
            }
        }

        /// <summary>
        /// Gets the (last) category selected in the dialog.
        /// </summary>
        public abstract AECategoryElement CategoryElement { get; }

        #region User interface conforming to the BriviNex standard lifecycle pattern
        #region Configuration

        /// <summary>Resets the dialog state to the defaults.</summary>
        /// <threadsafety instance="false"/>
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
        /// <threadsafety instance="false"/>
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
        /// <threadsafety instance="false"/>
        /// <seealso cref="RetainAppearance"/>
        public abstract void RevertAppearance();

        /// <summary>
        /// Gets or sets the size factor of the dialog, which can be used to stretch or shrink the size of the dialog.
        /// </summary>
        public abstract SizeF SizeFactor { get; set; }

        /// <summary>
        /// A name of the size factor, indicating the size of the dialog that should be applied to it before showing it.
        /// </summary>
        public abstract string SizeFactorName { get; set; }

        #endregion Appearance
        #endregion User interface conforming to the BriviNex standard lifecycle pattern


        /// <summary>
        /// Explicit implementation that routes the interface's GetType to object.GetType. Without
        /// it, the abstract contract class would leave that interface member unimplemented.
        /// </summary>
        System.Type _AECategoryDialog.GetType()
        {
            return GetType();
        }
    }
}
