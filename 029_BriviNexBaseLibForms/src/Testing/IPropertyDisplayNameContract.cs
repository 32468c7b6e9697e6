/*
 * Declares the Code Contracts rules for IPropertyDisplayName, in which the DisplayName getter
 * promises every implementation returns a non-null string.
 */
using System.Diagnostics.Contracts;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.Testing
{
    /// <summary>
    /// Code contract for the <see cref="IPropertyDisplayName"/> interface.
    /// </summary>
    [ContractClassFor(typeof(IPropertyDisplayName))]
    internal abstract class IPropertyDisplayNameContract : IPropertyDisplayName
    {
        #region IPropertyDisplayName members

        public string DisplayName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();

#pragma warning disable 162

                return null;

#pragma warning restore 162
            }
            // The private setter only states that any value passed must be non-null; it stores
            // nothing.
            private set { ContractUtils.RequiresNotNull(value, nameof(value)); }
        }

        #endregion
    }
}
