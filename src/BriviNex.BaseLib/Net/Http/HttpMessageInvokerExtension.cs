/*
 * Exposes the message handler wrapped by an HttpMessageInvoker by reading its private "handler"
 * field through reflection. GetHandler reads the field through HandlerFieldInfo, which finds it
 * the first time and keeps it in a static field for later calls.
 */
using System.Net.Http;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.Net.Http
{
    /// <summary>
    /// <see cref="HttpMessageInvoker"/> extension.
    /// </summary>
    [ComVisible(false)]
    public static class HttpMessageInvokerExtension
    {
        #region Fields

        /// <summary>
        /// Holds the reflected field; null until HandlerFieldInfo is first read.
        /// </summary>
        [CanBeNull]
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static FieldInfo _handlerFieldInfo;

        #endregion

        #region Private methods

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        [NotNull]
        private static FieldInfo HandlerFieldInfo
        {
            get
            {
                // The lookup runs only on the first access, and later reads return the stored
                // FieldInfo.
                if (_handlerFieldInfo == null)
                {
                    _handlerFieldInfo =
                        TypeExtensionR.GetField67(typeof(HttpMessageInvoker), "handler");
                }

                return _handlerFieldInfo;
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Gets the associated <see cref="HttpMessageHandler"/>.
        /// </summary>
        /// <param name="httpMessageInvoker">The <see cref="HttpMessageInvoker"/> instance.</param>
        [CanBeNull]
        public static HttpMessageHandler GetHandler([NotNull] this HttpMessageInvoker httpMessageInvoker)
        {
            Always.RequiresNotNull(httpMessageInvoker, nameof(httpMessageInvoker));

            // GetValue returns object, so the cast restores the handler type; a null field value
            // passes through as null.
            return (HttpMessageHandler)HandlerFieldInfo.GetValue(httpMessageInvoker);
        }

        #endregion
    }
}
