using System.Diagnostics.Contracts;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.ComponentModel;
using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.ComponentModel.Utilities
{
    /// <summary>
    /// Contains utility methods for type converters.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class TypeConverterUtilities
    {
        /// <summary>
        /// Performs automatic expansion on a component.
        /// </summary>
        /// <param name="context">Context</param>
        /// <param name="value">Object for which to perform the operation</param>
        /// <param name="autoExpandedObjects">Object instances that were already auto-expanded</param>
        [ContractVerification(false)]
        [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static void AutoExpand(
            [CanBeNull] ITypeDescriptorContext context, [NotNull] object value,
            [NotNull] HashSet<object> autoExpandedObjects)
        {
            // The context may be null, while the value and the set of expanded objects are
            // required.
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(value, "value");
            // The set holds the instances already expanded, so an object reached a second time is
            // not expanded again and cycles do not recurse.
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(autoExpandedObjects, "autoExpandedObjects");
        }

    }
}
