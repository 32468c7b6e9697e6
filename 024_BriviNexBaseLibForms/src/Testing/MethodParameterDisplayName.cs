/*
 * Supplies the display name of a method parameter for a property descriptor. The name is built
 * from the stored ParameterInfo by the GetParameterString extension, using a resource text format
 * and an optional type-name format. The name is recomputed on every read of DisplayName, and each
 * read also overwrites the stored in and out flags.
 */
using System.Diagnostics.Contracts;
using System.Reflection;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions;

namespace BriviNex.BaseLib.Forms.Testing
{
    #region Class MethodParameterDisplayName

    internal class MethodParameterDisplayName : IPropertyDisplayName
    {
        /// <summary>
        /// Creates a new instance of MethodParameterDisplayName.
        /// </summary>
        /// <param name="parameterInfo">Method's parameter info.</param>
        /// <param name="typeNameFormatInfo">TypeNameFormatInfo to be used when constructing the display name.</param>
        public MethodParameterDisplayName(
            [NotNull] ParameterInfo parameterInfo,
            [CanBeNull] TypeNameFormatInfo typeNameFormatInfo
        )
        {
            Contract.Requires(parameterInfo != null);
            _parameterInfo = parameterInfo;
            _typeNameFormatInfo = typeNameFormatInfo;

        }

        #region Private Fields

        [NotNull]
        private readonly ParameterInfo _parameterInfo;
        [CanBeNull]
        private readonly TypeNameFormatInfo _typeNameFormatInfo;
        /// <summary>
        /// Filled in through the out arguments of GetParameterString on each DisplayName read, so
        /// both flags stay false until the name is first read.
        /// </summary>
        private bool _isIn;
        private bool _isOut;
        #endregion

        #region IPropertyDisplayName interface implementation

        public string DisplayName
        {
            get
            {
                Contract.Ensures(Contract.Result<string>() != null);

                // Passes true and the resource format straight to the extension and returns its
                // text unchanged; the Ensures above requires that text to be non-null, even when
                // no type-name format was given.
                string displayName = _parameterInfo.GetParameterString(
                    true, TestingResource.ObjectTestbedForm_Method_ParameterDisplayName_TextFormat,
                    out _isIn, out _isOut, _typeNameFormatInfo);
                return displayName;
            }
        }

        #endregion

        /// <summary>
        /// Asserts the object invariant.
        /// </summary>
        [ContractInvariantMethod]
        protected virtual void ObjectInvariant()
        {
            Contract.Invariant(_parameterInfo != null);
        }
    }

    #endregion
}
