using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.EasyOpc.UA;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.QualifiedNaming;

namespace BriviNex.EasyOpc.UA.Extensions
{
    /// <summary>
    /// Defines extension methods for <see cref='UAAttributeId'/>.
    /// </summary>
    [ComVisible(false)]
    public static class UAAttributeIdExtension
    {
        #region Public extension methods

        /// <summary>
        /// Gets the .NET type associated with a particular attribute id.
        /// </summary>
        [NotNull]
        public static Type GetAttributeType(this UAAttributeId attributeId)
        {
            ContractUtils.EnsuresNotNullResult<Type>();

            // The lookup starts from the enum's own type, so the result depends on how that enum
            // type describes each member.
            return attributeId.GetType().GetAttributeType(attributeId);
        }

        #endregion
    }
}
