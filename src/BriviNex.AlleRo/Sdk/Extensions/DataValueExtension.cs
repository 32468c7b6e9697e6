/*
 * Adds a typed copy helper for DataValue.
 */
using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.Engine;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.Extensions
{
    // ReSharper disable once InconsistentNaming
#pragma warning disable 1591
    [CLSCompliant(false)]
    [ComVisible(false)]
    public static class DataValueExtension
    {
        #region Public extension methods

        [NotNull]
        public static DataValue TypedMemberwiseClone([NotNull] this DataValue dataValue)
        {
            Always.RequiresNotNull(dataValue);
            // Checks the argument first, then calls DataValue's MemberwiseClone and casts the
            // returned object back to DataValue, so callers need no cast of their own.
            return (DataValue) dataValue.MemberwiseClone();
        }
        #endregion
    }
#pragma warning restore 1591
}
