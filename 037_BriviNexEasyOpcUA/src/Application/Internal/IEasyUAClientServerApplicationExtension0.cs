using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Caching;
using BriviNex.EasyOpc.UA.Application.Implementation;

namespace BriviNex.EasyOpc.UA.Application.Internal
{
    /// <summary>
    /// Extension method to the <see cref="IEasyUAClientServerApplication"/>.
    /// </summary>
    /// <seealso cref="IEasyUAClientServerApplication"/>
    [ComVisible(false)]
    [ExceptionContractAnnotation(true)]
    [ExceptionContractVerification(true)]
    public static class IEasyUAClientServerApplicationExtension0
    {
        /// <summary>
        /// Assures necessary caching if it does not exist. Returns the specified <see cref="IEasyUAClientServerApplication"/> object.
        /// </summary>
        /// <param name="application">The <see cref="IEasyUAClientServerApplication"/> object.</param>
        /// <returns>
        /// Returns the original application object if caching exists already.
        /// Otherwise returns a decorator with the caching applied.
        /// </returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="application"/> is <b>null</b> (<b>Nothing</b> in Visual Basic).</exception>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public static IEasyUAClientServerApplication AssureCache(
            [NotNull] this IEasyUAClientServerApplication application)
        {
            // The null check comes first because the GetService call below would otherwise run on
            // a null application.
            Always.RequiresNotNull(application, nameof(application));

            // A non-null ICacheControl service is taken to mean caching is already present, so the
            // application is returned as is rather than wrapped a second time.
            if (application.GetService<ICacheControl>() != null)
            {
                return application;
            }
            // No cache control was found, so a new caching decorator is built around the
            // application.
            return application.Cache();
        }

        /// <summary>
        /// Decorates the specified <see cref="IEasyUAClientServerApplication"/> with caching.
        /// </summary>
        /// <param name="application">The <see cref="IEasyUAClientServerApplication"/> object.</param>
        /// <returns>New instance that supports caching.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="application"/> is <b>null</b> (<b>Nothing</b> in Visual Basic).</exception>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public static IEasyUAClientServerApplication Cache([NotNull] this IEasyUAClientServerApplication application)
        {
            // The argument is null-checked before the decorator is built. This call adds a new
            // caching layer each time, even when caching already exists; AssureCache avoids that.
            return new CachingEasyUAClientServerApplication(Always.PassThroughNonNull(application, nameof(application)));
        }

    }
}
