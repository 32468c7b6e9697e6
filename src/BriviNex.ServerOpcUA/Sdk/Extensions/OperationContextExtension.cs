/*
 * Replaces the channel context of an existing OperationContext by writing, through reflection, the
 * private field behind its ChannelContext property.
 */
using System.Diagnostics;
using System.Reflection;
using JetBrains.Annotations;
using Opc.Ua;
using Opc.Ua.Server;
using BriviNex.BaseLib.Extensions.Internal;


namespace BriviNex.EasyOpc.UA.Sdk.Extensions
{
    internal static class OperationContextExtension
    {
        /// <summary>
        /// Resolved once, when the class is initialized, by the field's exact non-public instance
        /// name; each SetChannelContext call reuses it.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static readonly FieldInfo ChannelContextFieldInfo =
            typeof(OperationContext).GetRequiredField("<ChannelContext>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance);

        public static void SetChannelContext([NotNull] this OperationContext operationContext, [CanBeNull] SecureChannelContext secureChannelContext)
        {
            ChannelContextFieldInfo.SetValue(operationContext, secureChannelContext);
        }
    }
}
