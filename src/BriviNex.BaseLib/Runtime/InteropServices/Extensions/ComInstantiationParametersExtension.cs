using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.Runtime.InteropServices.Extensions
{
    /// <summary>
    /// Various support/utility methods for the <see cref="ComInstantiationParameters"/> class.
    /// </summary>
    [ComVisible(false)]
    public static class ComInstantiationParametersExtension
    {
        /// <summary>
        /// Overrides the settings of this instance by the ones provided.
        /// </summary>
        /// <param name="comInstantiationParameters">
        /// This instance.
        /// </param>
        /// <param name="other">
        /// Parameters that provide setting that override the setting of this instance.
        /// </param>
        /// <returns>
        /// A new <see cref="ComInstantiationParameters"/> instance, with the settings
        /// overridden.
        /// </returns>
        /// <remarks>
        /// Note that default values (for example, a context value of
        /// <see cref="ComTypes.CLSCTX.Unspecified"/> have defaulting meaning; that is,
        /// overriding by a value of <see cref="ComTypes.CLSCTX.Unspecified"/> results in
        /// the property not to override (keep the value of this instance).
        /// </remarks>
        [MustUseReturnValue]
        [NotNull]
        public static ComInstantiationParameters OverrideBy([NotNull] this ComInstantiationParameters comInstantiationParameters,
            [NotNull] ComInstantiationParameters other)
        {
            // Both arguments are checked before the copy is made, so a null never reaches the copy
            // constructor.
            comInstantiationParameters.RequiresNotNull(nameof(comInstantiationParameters));
            other.RequiresNotNull(nameof(other));

            // A fresh copy is returned so neither input is modified; callers must use the return
            // value.
            var result = new ComInstantiationParameters(comInstantiationParameters);

            // Each setting of other replaces this instance's value, unless it is Unspecified or
            // default, in which case this instance's value is left in place.
            result.ExecutionContext = other.ExecutionContext.Coalesce(default, result.ExecutionContext);
            result.OverrideDefaultSecurity = other.OverrideDefaultSecurity.Coalesce(default, result.OverrideDefaultSecurity);
            result.TurnOffActivationSecurity = other.TurnOffActivationSecurity.Coalesce(default, result.TurnOffActivationSecurity);

            return result;
        }
    }
}
