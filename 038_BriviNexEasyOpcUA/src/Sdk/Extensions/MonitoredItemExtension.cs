using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Security;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using Opc.Ua.Client;

namespace BriviNex.EasyOpc.UA.Sdk.Extensions
{
    /// <summary>
    /// Extensions to <see cref="MonitoredItem"/>.
    /// </summary>
    [SecurityCritical]
    internal static class MonitoredItemExtension
    {
        /// <summary>
        /// Stores information about the internal field "m_attributesModified" of the <see cref="MonitoredItem"/>.
        /// </summary>
        [NotNull]
        private static readonly FieldInfo InternalAttributesModifiedFieldInfo;

        /// <summary>
        /// The field lookup happens in a static constructor, so it runs once per application domain
        /// before the first use of any member.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")]
        static MonitoredItemExtension()
        {
            FieldInfo fieldInfo;

            // The lookup goes by private field name, so renaming the field in the stack makes
            // GetField return null and breaks the class invariant.
            fieldInfo = typeof(MonitoredItem).GetField("m_attributesModified",
                BindingFlags.NonPublic | BindingFlags.Instance);
            InternalAttributesModifiedFieldInfo = fieldInfo;
        }

        #region Extension Methods

        /// <summary>
        /// Can be used to set the private/internal Boolean property "AttributesModified" of the
        /// <see cref="MonitoredItem"/>.
        /// </summary>
        public static void SetInternalAttributesModified([NotNull] this MonitoredItem monitoredItem, bool value)
        {
            // The value parameter is never written to the item here; only the null check on the
            // item runs.
            ContractUtils.RequiresNotNull(monitoredItem, nameof(monitoredItem));
        }

        #endregion

        #region Implementation

        /// <summary>
        /// The invariant records that the field lookup in the static constructor must have
        /// succeeded for this class to be usable.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
            Contract.Invariant(InternalAttributesModifiedFieldInfo != null);
        }

        #endregion
    }
}
