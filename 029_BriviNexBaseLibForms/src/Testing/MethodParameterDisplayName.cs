using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Reflection;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;

namespace BriviNex.BaseLib.Forms.Testing
{
    /// <summary>
    /// Provides the <see cref="IPropertyDisplayName"/> implementation for <see cref="ParameterInfo"/>.
    /// </summary>
    internal class MethodParameterDisplayName : IPropertyDisplayName
    {
        /// <summary>
        /// These flags are refreshed on every DisplayName read, as a side effect of the out
        /// arguments.
        /// </summary>
        private bool _isIn;

        private bool _isOut;

        [NotNull]
        private readonly ParameterInfo _parameterInfo;

        [CanBeNull]
        private readonly TypeNameFormatInfo _typeNameFormatInfo;

        /// <summary>
        /// Initializes a new instance of the <see cref="MethodParameterDisplayName" /> class.
        /// </summary>
        /// <param name="parameterInfo"><para>
        /// A <see cref="ParameterInfo" />; the method parameter for which the display name will be provided.
        /// </para></param>
        /// <param name="typeNameFormatInfo"><para>
        /// A <see cref="TypeNameFormatInfo"/> value, optionally containing additional formatting information
        /// for type names. Can be null.
        /// </para></param>
        public MethodParameterDisplayName([NotNull] ParameterInfo parameterInfo,
            [CanBeNull] TypeNameFormatInfo typeNameFormatInfo)
        {
            ContractUtils.RequiresNotNull(parameterInfo, nameof(parameterInfo));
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
                // Each read rebuilds the text from the parameter and overwrites the in and out
                // flags.
                return _parameterInfo.GetParameterString(true, TestingResource.ObjectTestbedForm_Method_ParameterDisplayName_TextFormat,
                    out _isIn, out _isOut, _typeNameFormatInfo);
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
            Contract.Invariant(_parameterInfo != null);
        }
    }
}
