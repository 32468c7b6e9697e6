/*
 * Exposes the non-public static Root property of EncodeableFactory through reflection. The
 * PropertyInfo is looked up once in a static initializer, and GetRoot reads it with a null target,
 * returning null when the property value is null.
 */
using System.Diagnostics;
using System.Reflection;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.Utilities
{
    internal class EncodeableFactoryUtilities
    {
        [CanBeNull]
        public static EncodeableFactory GetRoot()
        {
            return (EncodeableFactory?)RootPropertyInfo.GetValue(null);
        }

        // ReSharper disable InconsistentNaming
        #region Private Static Data Members

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        // ReSharper disable once IdentifierTypo
        private static readonly PropertyInfo RootPropertyInfo = typeof(EncodeableFactory).GetRequiredProperty(
            "Root", BindingFlags.NonPublic | BindingFlags.Static);
        #endregion
        // ReSharper restore InconsistentNaming
    }
}
