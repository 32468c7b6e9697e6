using System;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Xml.Schema;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Widgets.ComTypes;

namespace BriviNex.BaseLib.Widgets
{
    /// <summary>
    /// Represents an abstract notifying widget.
    /// </summary>
    [ContractClassFor(typeof(_NotifyingWidget))]
    internal abstract class NotifyingWidgetContract : _NotifyingWidget
    {
        #region _Widget Members

        /// <summary>
        /// Returns a string that represents the item/property binding address.
        /// </summary>
        /// <value>
        /// A string that represents the item/property binding address.
        /// </value>
        public abstract string DisplayString { get; }

        /// <summary>
        /// Gets or sets a reference of a client-specific purpose.
        /// </summary>
        /// <value>Any string value assigned by users; may be a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</value>
        /// <remarks>
        /// <para>
        /// While technically the property is defined at the level of <see cref="IUserIdentityWidget"/> interface,
        /// the actual implementation is placed within individual <b>Widget</b> classes and generally cannot be moved
        /// to the interface level (read the comment for <see cref="IUserIdentityWidget"/> interface).
        /// </para>
        /// </remarks>
        public abstract string CustomReference { get; set; }

        #endregion

        #region _NotifyingWidget Members

        /// <summary>
        /// An explicit implementation so the interface can expose GetType, forwarding to
        /// Object.GetType for the runtime type.
        /// </summary>
        Type _NotifyingWidget.GetType()
        {
            // Returns the runtime type of the implementing object, not NotifyingWidgetContract.
            return this.GetType();
        }

        #endregion

    }


}
