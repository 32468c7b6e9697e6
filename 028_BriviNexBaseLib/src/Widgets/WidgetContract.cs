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
    /// Represents an abstract widget.
    /// </summary>
    [ContractClassFor(typeof(_Widget))]
    internal abstract class WidgetContract : _Widget
    {
        #region _Widget Members

        /// <summary>
        /// Returns a string that represents the item/property binding address.
        /// </summary>
        /// <value>A string that represents the item/property binding address.</value>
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
        public string CustomReference { get { ContractUtils.EnsuresNotNullResult<string>(); return default(string); } set { } }

        /// <summary>
        /// Forwards the interface GetType to Object.GetType.
        /// </summary>
        Type _Widget.GetType()
        {
            // Returns the runtime type of the implementing object.
            return this.GetType();
        }

        #endregion
    }
}
