/*
 * Supplies the grid label for a method parameter. MethodParameter passes one of these to its
 * DynamicPropertyDescriptor, and each read of DisplayName formats the stored ParameterInfo again
 * through GetParameterString, with the same resource format and type-name format info that
 * MethodParameter's constructor uses.
 */
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;

namespace BriviNex.BaseLib.Forms.Common
{
    // For displaying method parameter name
    internal class MethodParameterDisplayName : IPropertyDisplayName
    {
        /// <summary>
        /// A null parameterInfo is rejected; a null typeNameFormatInfo is kept and passed on at
        /// every read.
        /// </summary>
        public MethodParameterDisplayName([NotNull] ParameterInfo parameterInfo, [CanBeNull] TypeNameFormatInfo typeNameFormatInfo)
        {
            ContractUtils.RequiresNotNull(parameterInfo, nameof(parameterInfo));
            this._parameterInfo = parameterInfo;
            this._typeNameFormatInfo = typeNameFormatInfo;
        }

        #region IDisplayName Members

        /// <summary>
        /// Nothing is cached, so each read rebuilds the string and overwrites the two flag fields.
        /// </summary>
        public string DisplayName => this._parameterInfo.GetParameterString(true, Resource1.MethodParameter_MethodParameterDisplayName_TextFormat,
             out this._isIn, out this._isOut, this._typeNameFormatInfo);

        #endregion

        #region ObjectInvariant

        [global::System.Diagnostics.Contracts.ContractInvariantMethod, UsedImplicitlyAttribute]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private void ObjectInvariant()
        {
            global::System.Diagnostics.Contracts.Contract.Invariant(this._parameterInfo != null);
        }

        #endregion

        #region Private instance members

        #region Instance variables

        [NotNull]
        private readonly ParameterInfo _parameterInfo;

        [CanBeNull]
        private readonly TypeNameFormatInfo _typeNameFormatInfo;

        /// <summary>
        /// Left writable because it is an out target of the DisplayName getter, which a readonly
        /// field cannot be outside a constructor.
        /// </summary>
        private bool _isIn;

        private bool _isOut;

        #endregion

        #endregion
    }
}
