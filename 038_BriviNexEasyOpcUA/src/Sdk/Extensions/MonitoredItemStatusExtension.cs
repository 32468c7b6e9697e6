/*
 * Lets callers push create, modify and delete results into an OPC UA client MonitoredItemStatus by
 * invoking non-public members of that type through reflection. Each extension method checks its
 * required arguments with NoContract and takes a MethodInfo from one of three static properties.
 * It then invokes that MethodInfo on the status object, packing the arguments into an object array
 * in the order they were received. The properties declare a non-null result postcondition before
 * returning. No call order among the three methods is imposed here.
 */
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Reflection;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using Opc.Ua;
using Opc.Ua.Client;

namespace BriviNex.EasyOpc.UA.Sdk.Extensions
{
    /// <summary>
    /// Extensions to <see cref="MonitoredItemStatus"/>.
    /// </summary>
    [SecurityCritical]
    internal static class MonitoredItemStatusExtension
    {
        [CanBeNull]
        private static MethodInfo _setCreateResultMethodInfo;
        [CanBeNull]
        private static MethodInfo _setDeleteResultMethodInfo;
        [CanBeNull]
        private static MethodInfo _setModifyResultMethodInfo;

        /// <summary>
        /// Reflection handle used by InternalSetCreateResult; the getter states the non-null
        /// postcondition before it returns.
        /// </summary>
        [NotNull]
        private static MethodInfo SetCreateResultMethodInfo
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<MethodInfo>();
                return default(MethodInfo);
            }
        }

        /// <summary>
        /// Reflection handle used by InternalSetDeleteResult, with the same non-null postcondition
        /// as the create handle.
        /// </summary>
        [NotNull]
        private static MethodInfo SetDeleteResultMethodInfo
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<MethodInfo>();
                return default(MethodInfo);
            }
        }

        /// <summary>
        /// Reflection handle used by InternalSetModifyResult, with the same non-null postcondition
        /// as the create handle.
        /// </summary>
        [NotNull]
        private static MethodInfo SetModifyResultMethodInfo
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<MethodInfo>();
                return default(MethodInfo);
            }
        }

        #region Extension Methods

        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "2#")]
        public static void InternalSetCreateResult([NotNull] this MonitoredItemStatus monitoredItemStatus,
            [NotNull] MonitoredItemCreateRequest request, [NotNull] MonitoredItemCreateResult result,
            [CanBeNull] ServiceResult error)
        {
            // Only error may be null; a null error goes into the argument array as a null element.
            NoContract.RequiresNotNull(monitoredItemStatus, nameof(monitoredItemStatus));
            NoContract.RequiresNotNull(request, nameof(request));
            NoContract.RequiresNotNull(result, nameof(result));

            // The array order request, result, error must match the target method's parameters, or
            // Invoke throws for a count or type mismatch; exceptions raised inside the target
            // arrive wrapped in TargetInvocationException.
            SetCreateResultMethodInfo.Invoke(monitoredItemStatus, new object[] { request, result, error });
        }

        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        public static void InternalSetDeleteResult([NotNull] this MonitoredItemStatus monitoredItemStatus,
            [CanBeNull] ServiceResult error)
        {
            NoContract.RequiresNotNull(monitoredItemStatus, nameof(monitoredItemStatus));

            // Delete takes only the error, which may be null, packed as a one-element array.
            SetDeleteResultMethodInfo.Invoke(monitoredItemStatus, new object[] { error });
        }

        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "2#")]
        public static void InternalSetModifyResult([NotNull] this MonitoredItemStatus monitoredItemStatus,
            [NotNull] MonitoredItemModifyRequest request, [NotNull] MonitoredItemModifyResult result,
            [CanBeNull] ServiceResult error)
        {
            NoContract.RequiresNotNull(monitoredItemStatus, nameof(monitoredItemStatus));
            NoContract.RequiresNotNull(request, nameof(request));
            NoContract.RequiresNotNull(result, nameof(result));

            // Same argument order as the create case: request, result, error.
            SetModifyResultMethodInfo.Invoke(monitoredItemStatus, new object[] { request, result, error });
        }

        #endregion
    }
}
