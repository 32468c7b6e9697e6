/*
 * Builds the grid label for a method's returned value. MethodBaseWithParameters.MakeReturnedValue
 * creates one for a non-void return type or, for a constructor, for the declaring type. The label
 * is that type's name placed into a resource format string.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Utilities;

namespace BriviNex.BaseLib.Forms.Common
{
    // For displaying method returned value name
    internal class MethodReturnedValueDisplayName : IPropertyDisplayName
    {
        /// <summary>
        /// A null type is rejected; the format info may be null and goes unchanged to
        /// TypeUtilitiesR.TypeToString.
        /// </summary>
        public MethodReturnedValueDisplayName([NotNull] Type returnedType, [CanBeNull] TypeNameFormatInfo typeNameFormatInfo)
        {
            ContractUtils.RequiresNotNull(returnedType, nameof(returnedType));
            _returnedType = returnedType;
            _typeNameFormatInfo = typeNameFormatInfo;
        }

        #region IDisplayName Members

        /// <summary>
        /// Formatted at every read with the current culture, so culture changes made after
        /// construction show up; the type name is the format's only argument.
        /// </summary>
        public string DisplayName => string.Format(CultureInfo.CurrentCulture, Resource1.MethodReturnedValueDisplayName_MethodReturnType_TextFormat, TypeUtilitiesR.TypeToString(_returnedType, "", true, _typeNameFormatInfo));

        #endregion

        #region ObjectInvariant

        [global::System.Diagnostics.Contracts.ContractInvariantMethod, UsedImplicitlyAttribute]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private void ObjectInvariant()
        {
            global::System.Diagnostics.Contracts.Contract.Invariant(this._returnedType != null);
        }

        #endregion

        #region Private instance members

        #region Instance variables

        [NotNull]
        private readonly Type _returnedType;

        [CanBeNull]
        private readonly TypeNameFormatInfo _typeNameFormatInfo;

        #endregion

        #endregion
    }
}
