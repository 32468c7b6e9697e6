/*
 * Exposes the NodeId wrapped inside an ExpandedNodeId by reading the SDK's non-public InnerNodeId
 * property through a cached PropertyInfo. GetInnerOrNullNodeId builds on GetInnerNodeId and swaps
 * a null result for NodeId.Null.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
 using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Reflection;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.EasyOpc.UA.Engine;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.Extensions
{
    // ReSharper disable once InconsistentNaming
#pragma warning disable 1591
    [CLSCompliant(false)]
    [ComVisible(false)]
    public static class ExpandedNodeIdExtension
    {
        #region Public extension methods

        [CanBeNull]
        public static NodeId GetInnerNodeId([NotNull] this ExpandedNodeId expandedNodeId)
        {
            try
            {
                // Reflection wraps any exception thrown by the property getter in a
                // TargetInvocationException. The catch rethrows the inner exception, so callers
                // see the getter's own error type.
                return (NodeId) InnerNodeIdPropertyInfo.GetValue(Always.PassThroughNonNull(expandedNodeId, nameof(expandedNodeId)));
            }
            catch (TargetInvocationException targetInvocationException)
            {
                // ReSharper disable once PossibleNullReferenceException
                throw targetInvocationException.InnerException;
            }
        }

        [NotNull]
        public static NodeId GetInnerOrNullNodeId([NotNull] this ExpandedNodeId expandedNodeId)
        {
            return GetInnerNodeId(Always.PassThroughNonNull(expandedNodeId, nameof(expandedNodeId))) ?? NodeId.Null;
        }
        #endregion

        #region Private constant fields

        /// <summary>
        /// Resolved once when the class is initialized, from the instance properties that are not
        /// public.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        private static readonly PropertyInfo InnerNodeIdPropertyInfo = typeof(ExpandedNodeId).GetRequiredProperty("InnerNodeId", BindingFlags.Instance | BindingFlags.NonPublic);
        #endregion
    }
#pragma warning restore 1591
}
