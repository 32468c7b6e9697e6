/*
 * Supplies the display name shown for a method's returned value: the returned type rendered as
 * text and placed into a resource format string using the current culture. The type and the
 * optional type-name format are fixed at construction, and the name is recomputed on every
 * DisplayName read.
 */
using System;
using System.Diagnostics.Contracts;
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions;

namespace BriviNex.BaseLib.Forms.Testing
{
    #region Class MethodReturnedValueDisplayName

    internal class MethodReturnedValueDisplayName : IPropertyDisplayName
    {
        /// <summary>
        /// Creates a new instance of MethodReturnedValueDisplayName.
        /// </summary>
        /// <param name="returnedType">Method's returned type.</param>
        /// <param name="typeNameFormatInfo">TypeNameFormatInfo to be used when constructing the display name.</param>
        public MethodReturnedValueDisplayName(
            [NotNull] Type returnedType,
            [CanBeNull] TypeNameFormatInfo typeNameFormatInfo
        )
        {
            Contract.Requires(returnedType != null);
            _returnedType = returnedType;
            _typeNameFormatInfo = typeNameFormatInfo;
        }

        #region Private Fields
        [NotNull]
        private readonly Type _returnedType;
        [CanBeNull]
        private readonly TypeNameFormatInfo _typeNameFormatInfo;
        #endregion

        #region IPropertyDisplayName interface implementation

        public string DisplayName
        {
            get
            {
                Contract.Ensures(Contract.Result<string>() != null);

                // TypeToString receives an empty string, true and the possibly null type-name
                // format; its text becomes the first format argument, so the culture and the
                // resource text decide the final wording.
                return string.Format(CultureInfo.CurrentCulture,
                    TestingResource.ObjectTestbedForm_Method_Return_Type_TextFormat,
                    _returnedType.TypeToString("", true, _typeNameFormatInfo)
                    );
            }
        }

        #endregion

        /// <summary>
        /// Asserts the object invariant.
        /// </summary>
        [ContractInvariantMethod]
        protected virtual void ObjectInvariant()
        {
            // Mirrors the constructor's Requires, so the type read in DisplayName is never null.
            Contract.Invariant(_returnedType != null);
        }

    }

    #endregion
}
