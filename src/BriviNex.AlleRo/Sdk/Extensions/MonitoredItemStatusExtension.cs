/*
 * Lets callers record create, modify and delete results on a MonitoredItemStatus by calling its
 * non-public instance methods through reflection. Each public method reads a lazily cached
 * MethodInfo from its matching property, then passes the status object and its own arguments to
 * FoldedInvoke.
 */
using System.Reflection;
using JetBrains.Annotations;
using Opc.Ua;
using Opc.Ua.Client;
using BriviNex.BaseLib.Reflection.Extensions;

namespace BriviNex.EasyOpc.UA.Sdk.Extensions;

/// <summary>
/// A class providing extension methods for the <see cref="MonitoredItemStatus"/> type.
/// </summary>
internal static class MonitoredItemStatusExtension
{
    #region Definitions of Internal or Reflecting SDK

    /// <summary>
    /// Each cache starts null and is filled on the first read of its matching property below; all
    /// callers share it afterwards.
    /// </summary>
    [CanBeNull] private static MethodInfo? _setCreateResultMethodInfo;
    [CanBeNull] private static MethodInfo? _setDeleteResultMethodInfo;
    [CanBeNull] private static MethodInfo? _setModifyResultMethodInfo;

    /// <summary>
    /// The ??= runs the GetMethod lookup only while the cache is null, so later calls reuse the
    /// stored MethodInfo; NonPublic with Instance is needed because the target is a non-public
    /// instance method.
    /// </summary>
    [NotNull]
    private static MethodInfo SetCreateResultMethodInfo =>
        _setCreateResultMethodInfo ??=
            typeof(MonitoredItemStatus).GetMethod("SetCreateResult",
                BindingFlags.NonPublic | BindingFlags.Instance)!;

    [NotNull]
    private static MethodInfo SetDeleteResultMethodInfo =>
        _setDeleteResultMethodInfo ??=
            typeof(MonitoredItemStatus).GetMethod("SetDeleteResult",
                BindingFlags.NonPublic | BindingFlags.Instance)!;

    [NotNull]
    private static MethodInfo SetModifyResultMethodInfo =>
        _setModifyResultMethodInfo ??=
            typeof(MonitoredItemStatus).GetMethod("SetModifyResult",
                BindingFlags.NonPublic | BindingFlags.Instance)!;

    #endregion

    #region Public Extension Methods

    public static void InternalSetCreateResult(
        [NotNull] this MonitoredItemStatus monitoredItemStatus,
        [NotNull] MonitoredItemCreateRequest request,
        [NotNull] MonitoredItemCreateResult result,
        [CanBeNull] ServiceResult error)
    {
        // Arguments go in the order request, result, error, which has to match the parameter order
        // of SetCreateResult.
        SetCreateResultMethodInfo.FoldedInvoke(monitoredItemStatus, request, result, error);
    }

    public static void InternalSetDeleteResult(
        [NotNull] this MonitoredItemStatus monitoredItemStatus,
        [CanBeNull] ServiceResult error)
    {
        // Only the error is forwarded here, as delete carries no request or result.
        SetDeleteResultMethodInfo.FoldedInvoke(monitoredItemStatus, error);
    }

    public static void InternalSetModifyResult(
        [NotNull] this MonitoredItemStatus monitoredItemStatus,
        [NotNull] MonitoredItemModifyRequest request,
        [NotNull] MonitoredItemModifyResult result,
        [CanBeNull] ServiceResult error)
    {
        SetModifyResultMethodInfo.FoldedInvoke(monitoredItemStatus, request, result, error);
    }

    #endregion
}
