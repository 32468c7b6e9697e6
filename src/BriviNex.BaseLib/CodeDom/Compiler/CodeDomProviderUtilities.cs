using System;
using System.CodeDom.Compiler;
using System.Configuration;
using System.Runtime.InteropServices;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.CodeDom.Compiler
{
    /// <summary>
    /// Provides utilities to work with <see cref="CodeDomProvider"/> objects.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    public static class CodeDomProviderUtilities
    {
        /// <summary>
        /// Tries to create a provider for the language specified by providing its filename extension, and returns
        /// an exception if it cannot be done.
        /// </summary>
        /// <param name="language">The language filename extension without the leading period.</param>
        /// <param name="codeDomProvider">
        /// Result: Gets the <see cref="CodeDomProvider"/> object, or <c>null</c> if failed.
        /// </param>
        /// <returns>
        /// The exception, if the creation fails; otherwise, <c>null</c>.
        /// </returns>
        [CanBeNull]
        public static Exception TryCreateProvider([NotNull] string language,
            [CanBeNull] out CodeDomProvider codeDomProvider)
        {
            Always.RequiresNotNull(language, nameof(language));

            // Output is null until creation succeeds, so a returned exception always comes with a
            // null provider.
            codeDomProvider = null;
            try
            {
                // Configuration and security failures come back as a returned error; other
                // exceptions from CreateProvider are not caught and still propagate.
                codeDomProvider = CodeDomProvider.CreateProvider(language);
            }
            catch (ConfigurationErrorsException exception)
            {
                return (exception);
            }
            catch (SecurityException exception)
            {
                return (exception);
            }
            return (null);
        }
    }
}
