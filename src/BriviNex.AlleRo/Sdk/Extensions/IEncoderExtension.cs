using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using Opc.Ua;
using Opc.Ua2;

namespace BriviNex.EasyOpc.UA.Sdk.Extensions
{
    // ReSharper disable once InconsistentNaming
#pragma warning disable 1591
    [CLSCompliant(false)]
    [ComVisible(false)]
    public static class IEncoderExtension
    {
        #region Public extension methods

        /// <summary>
        /// Returns false only for a zero float under a JsonEncoder2 that uses reversible,
        /// non-verbose encoding, so the field can be left out. A value of -0.0 also compares equal
        /// to zero.
        /// </summary>
        public static bool ShouldWriteFloatField([NotNull] this IEncoder encoder, float value)
        {
            Always.RequiresNotNull(encoder);
            if (!(encoder is JsonEncoder2))
                return true; // We don't want to interfere with other encodings here
            if (!encoder.UseReversibleEncoding)
                return true; // We don't want to interfere with non-reversible encodings
            if ((encoder as IJsonEncoder)?.EncodingToUse == JsonEncodingType.Verbose)
                return true; // We don't want to interfere with verbose encodings
            return value != 0.0;
        }
        #endregion
    }
#pragma warning restore 1591
}
