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
    /// Allows selection of an Alarms &amp; Events category attribute or of multiple attributes.
    /// </summary>
    [ContractClassFor(typeof(_AEAttributeDialog))]
    abstract class AEAttributeDialogContract : _AEAttributeDialog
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
        /// Controls whether AttributeIds and AttributeElements can hold several entries.
        /// AttributeId and AttributeElement keep only the last one.
        /// </summary>
        public abstract bool MultiSelect { get; set; }


        /// <summary>
        /// Gets or sets the server descriptor.
        /// </summary>
        public BriviNex.EasyOpc.ServerDescriptor ServerDescriptor
        {
            // Code Contracts takes the checks in this body and applies them to all implementations
            // of _AEAttributeDialog. The default return is only there to make the body compile.
            get
            {
                // Implementations must never hand back null, so callers need no null check before
                // browsing.
                ContractUtils.EnsuresNotNullResult<BriviNex.EasyOpc.ServerDescriptor>();
                return default(BriviNex.EasyOpc.ServerDescriptor);
            }
            // A dialog without a server descriptor is not allowed, and setting null violates the
            // precondition.
            set { ContractUtils.RequiresNotNull(value, nameof(value)); }
        }

        /// <summary>
        /// Gets or sets the (last) category identifier resulting from the dialog selections.
        /// </summary>
        public abstract int CategoryId { get; set; }

        /// <summary>
        /// Gets or sets the (last) attribute identifier resulting from the dialog selections.
        /// </summary>
        public abstract int AttributeId { get; set; }

        /// <summary>
        /// Gets or sets a collection of attribute identifiers resulting from the dialog selections.
        /// </summary>
        public BriviNex.BaseLib.Collections.Specialized.Int32Collection AttributeIds
        {
            // The result is never null. With no attributes selected, it is an empty collection.
            get
            {
                // This must hold even before the first ShowDialog call, so implementations need an
                // initial collection.
                ContractUtils.EnsuresNotNullResult<BriviNex.BaseLib.Collections.Specialized.Int32Collection>();
                return default(BriviNex.BaseLib.Collections.Specialized.Int32Collection);
            }
            // To preselect nothing, assign an empty collection. Null fails the precondition.
            set { ContractUtils.RequiresNotNull(value, nameof(value)); }
        }


        /// <summary>
        /// Gets the last selected element.
        /// </summary>
        public abstract AEAttributeElement AttributeElement { get; }

        /// <summary>
        /// Gets a collection of elements that the dialog constructed from the last user selection.
        /// </summary>
        public AEAttributeElementCollection AttributeElements
        {
            // Read-only and non-null. An empty selection yields an empty collection.
            get
            {
                // Postcondition inherited by every implementation of the attribute dialog.
                ContractUtils.EnsuresNotNullResult<BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace.AEAttributeElementCollection>();
                return default(BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace.AEAttributeElementCollection);
            }
        }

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
        public abstract SizeF SizeFactor { get;  set; }

        /// <summary>
        /// A name of the size factor, indicating the size of the dialog that should be applied to it before showing it.
        /// </summary>
        public abstract string SizeFactorName { get; set; }

        #endregion Appearance
        #endregion User interface conforming to the BriviNex standard lifecycle pattern


        /// <summary>
        /// Maps the interface's GetType onto object.GetType so that this abstract class fully
        /// implements _AEAttributeDialog.
        /// </summary>
        System.Type _AEAttributeDialog.GetType()
        {
            return GetType();
        }
    }
}
