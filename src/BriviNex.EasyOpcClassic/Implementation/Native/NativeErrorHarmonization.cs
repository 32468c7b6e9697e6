using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.EasyOpc.Implementation.Native
{
    /// <summary>
    /// Error harmonization shared by the native (COM) DA and AE clients.
    /// </summary>
    internal static class NativeErrorHarmonization
    {
        /// <summary>
        /// Trims trailing whitespace (COM messages end with a line break) from the messages of external
        /// exceptions along the inner-exception chain, and returns the same exception.
        /// </summary>
        [NotNull]
        public static Exception TransformException([NotNull] Exception exception)
        {
            for (Exception current = exception; current != null; current = current.InnerException)
                if (current is ExternalException externalException)
                    ExceptionExtension.SetInternalMessage(externalException, externalException.Message?.TrimEnd());
            return exception;
        }
    }
}
