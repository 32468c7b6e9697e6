using System;
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Caching;
using BriviNex.EasyOpc.UA.Application.Implementation;

namespace BriviNex.EasyOpc.UA.Application.Internal
{
    /// <summary>
    /// Extension methods for <see cref="IEasyUAClientServerApplication"/> interface.
    /// </summary>
    [BriviNex.BaseLib.Annotations.ExceptionContractVerificationAttribute(true)]
    [BriviNex.BaseLib.Annotations.ExceptionContractAnnotationAttribute(true)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class IEasyUAClientServerApplicationExtension0
    {
        #region Cache

        /// <summary>
        /// Returns an <see cref="IEasyUAClientServerApplication"/> object that implements caching.
        /// If the original object already implements it, it is directly returned.
        /// </summary>
        /// <param name="application">The application on which to operate.</param>
        /// <returns>An object implementing the requirement.</returns>
        /// <remarks>
        /// See <see cref="ICacheControl"/> documentation on what "caching" means in this context.
        /// </remarks>
        /// <seealso cref="CachingEasyUAClientServerApplication"/>
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ArgumentNullException))]
        [NotNull]
        public static BriviNex.EasyOpc.UA.Application.IEasyUAClientServerApplication
            AssureCache([NotNull] this BriviNex.EasyOpc.UA.Application.IEasyUAClientServerApplication application)
        {
            Always.RequiresNotNull(application, "application");
            // An application that already exposes ICacheControl is returned as it is, so calling
            // this more than once does not stack caching layers.
            if (((IServiceProvider)application).GetService<ICacheControl>() != null)
                return application;
            // Only reached when no cache control was found, so exactly one caching layer gets
            // added.
            return Cache(application);
        }

        /// <summary>
        /// Returns an <see cref="IEasyUAClientServerApplication"/> object that implements caching.
        /// </summary>
        /// <remarks>
        /// See <see cref="ICacheControl"/> documentation on what "caching" means in this context.
        /// </remarks>
        /// <seealso cref="CachingEasyUAClientServerApplication"/>
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ArgumentNullException))]
        [NotNull]
        public static BriviNex.EasyOpc.UA.Application.IEasyUAClientServerApplication
            Cache([NotNull] this BriviNex.EasyOpc.UA.Application.IEasyUAClientServerApplication application)
        {
            // Always wraps, even an application that already caches; use AssureCache to avoid
            // adding a second layer.
            return new CachingEasyUAClientServerApplication(Always.PassThroughNonNull(application, "application"));
        }

        #endregion
    }
}
