using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;

namespace BriviNex.BaseLib.Forms.Testing
{
    /// <summary>
    /// Provides the <see cref="IPropertyDisplayName"/> implementation for returned value of a method.
    /// </summary>
    internal class MethodReturnedValueDisplayName : IPropertyDisplayName
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MethodReturnedValueDisplayName" /> class.
        /// </summary>
        /// <param name="returnedType"><para>
        /// A <see cref="Type"/>, the returned type of the method.
        /// </para></param>
        /// <param name="typeNameFormatInfo"><para>
        /// A <see cref="TypeNameFormatInfo"/> value, optionally containing additional formatting information
        /// for type names. Can be null.
        /// </para></param>
        public MethodReturnedValueDisplayName([NotNull] Type returnedType, [CanBeNull] TypeNameFormatInfo typeNameFormatInfo)
        {
            ContractUtils.RequiresNotNull(returnedType, nameof(returnedType));
        }

        #region IPropertyDisplayName members

        /// <summary>
        /// Gets the name that can be displayed in a user interface.
        /// </summary>
        /// <value><para>
        /// A <see cref="string"/> value; the name of the property that can be displayed in a user interface.
        /// </para></value>
        public string DisplayName
        {
            get
            {
                // The returned type name fills the single placeholder of the resource format.
                return string.Format(CultureInfo.CurrentCulture, TestingResource.ObjectTestbedForm_Method_Return_Type_TextFormat,
                    _returnedType.TypeToString("", true, _typeNameFormatInfo));
            }
        }

        #endregion

        /// <summary>
        /// Checks the object invariant (as defined by the Code Contracts).
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private void ObjectInvariant()
        {
            // DisplayName dereferences this field, so it must never be null.
            Contract.Invariant(_returnedType != null);
        }

        [NotNull]
        private readonly Type _returnedType;

        [CanBeNull]
        private readonly TypeNameFormatInfo _typeNameFormatInfo;
    }
}
