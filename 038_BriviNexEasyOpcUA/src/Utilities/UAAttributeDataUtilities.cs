using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using OpcUa = Opc.Ua;

namespace BriviNex.EasyOpc.UA.Utilities
{
    /// <summary>
    /// Contains utilities related to <see cref="UAAttributeData"/>
    /// </summary>
    [ComVisible(false)]
    public static class UAAttributeDataUtilities
    {
        /// <summary>
        /// Checks whether the UA attribute data has a valid content.
        /// </summary>
        /// <param name="attributeData">UA attribute data to be checked.</param>
        /// <returns>True if attribute data is valid, false otherwise.</returns>
        [Pure, System.Diagnostics.Contracts.Pure]
        [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static bool IsValid<T>([NotNull] UAAttributeData attributeData)
        {
            // Null attribute data is a contract failure, not a false result.
            ContractUtils.RequiresNotNull(attributeData, nameof(attributeData));

            // Each attribute kind must carry its matching OPC UA type; only the Value attribute is
            // checked against T. Any other attribute data subclass, or a null TypedValue, yields
            // false.
            bool isValid =
                (attributeData is UABrowseNameAttributeData && attributeData.TypedValue is OpcUa.QualifiedName) ||
                (attributeData is UADescriptionAttributeData && attributeData.TypedValue is OpcUa.LocalizedText) ||
                (attributeData is UADisplayNameAttributeData && attributeData.TypedValue is OpcUa.LocalizedText) ||
                (attributeData is UAEventNotifierAttributeData && attributeData.TypedValue is byte) ||
                (attributeData is UAValueAttributeData && attributeData.TypedValue is T);

            return isValid;
        }
    }
}
