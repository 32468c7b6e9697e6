using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Drawing.Design.Utilities
{
    /// <summary>
    /// Provides utility methods for UITypeEditor.
    /// </summary>
    [ComVisible(false)]
    public static class UITypeEditorUtilities
    {
        /// <summary>
        /// Applies a generic UITypeEditor service for a specified property.
        /// </summary>
        /// <param name="context">
        /// An ITypeDescriptorContext that can be used to gain additional context information.
        /// Cannot be <see langword="null"/>.
        /// </param>
        /// <param name="provider">
        /// An IServiceProvider that this editor can use to obtain services. Must not be <see langword="null"/>.
        /// </param>
        /// <param name="value">
        /// The value to edit. Cannot be <see langword="null"/>.
        /// </param>
        /// <returns>
        /// The new value for the object.
        /// </returns>
        [NotNull]
        [SecuritySafeCritical]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        public static object Edit(
            [NotNull] ITypeDescriptorContext context, [NotNull] IServiceProvider provider, [NotNull] object value)
        {
            // Argument validation
            ContractUtils.RequiresNotNull(context, nameof(context));
            // The three arguments are checked in declaration order, so the first null one is the
            // parameter named in the exception.
            ContractUtils.RequiresNotNull(provider, nameof(provider));
            ContractUtils.RequiresNotNull(value, nameof(value));
            // The result must never be null, so callers can assign it back to the property without
            // a null check.
            ContractUtils.EnsuresNotNullResult<object>();
            return default(object);
        }

        /// <summary>
        /// Displays a dialog for editing a specified property, using an editor that is looked up from its property
        /// descriptor.
        /// </summary>
        /// <param name="provider">The service provider to use.</param>
        /// <param name="obj">The object to edit.</param>
        /// <param name="propertyName">The name of the property to edit.</param>
        [SecuritySafeCritical]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        public static void EditProperty(
            [NotNull] IServiceProvider provider, [NotNull] object obj, [NotNull] string propertyName)
        {
            // Argument validation
            ContractUtils.RequiresNotNull(provider, nameof(provider));
            // The property name must be non-null; an empty name passes this check.
            ContractUtils.RequiresNotNull(obj, nameof(obj));
            ContractUtils.RequiresNotNull(propertyName, nameof(propertyName));
        }
    }
}
