using System.ComponentModel;
using System.Runtime.CompilerServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Utilities;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.EasyOpc.UA.PubSub.OperationModel;

namespace BriviNex.EasyOpc.UA.PubSub.Implementation;

/// <summary>
/// A Delegatorer to <see cref="IEasyUASubscriber"/> that
/// adds diagnostic data to exception that occur in the inner object.
/// </summary>
[DisplayName("Error Enhancing AlleRo Subscriber")]
internal class ErrorEnhancingEasyUASubscriber : ErrorTransformingEasyUASubscriber
{
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="innerSubscriber">Inner subscriber.</param>
    public ErrorEnhancingEasyUASubscriber([NotNull] IEasyUASubscriber innerSubscriber)
        : base(innerSubscriber.PassThroughNonNull(nameof(innerSubscriber)))
    {
    }

    /// <summary>
    /// Transforms an exception: enhances the exception diagnostics by adding details
    /// and (re)calculating Error ID, if this was not done on a lower level already.
    /// </summary>
    /// <param name="reverseExceptionPath">Path of exceptions.</param>
    /// <param name="getDataItemFunction">Function that returns the specified data item.</param>
    /// <param name="operandCount">Operand count.</param>
    /// <param name="methodOrEventName">Method name or event name.</param>
    /// <returns>Head exception of the path.</returns>
    /// <remarks>
    /// <para>
    /// Note that this method may not throw exceptions. An exception in this method would likely result
    /// in an infinite recursion (and stack overflow).
    /// </para>
    /// <para>
    /// Note that this method, as implemented, modifies the exception received, and returns
    /// this exception.
    /// </para>
    /// </remarks>
    public override Exception TransformException(FunctionalList<Exception> reverseExceptionPath,
        Func<object, object> getDataItemFunction, int operandCount,
        [CallerMemberName] string methodOrEventName = "")
    {
        // Calculate result first (to return later)
        Exception result = reverseExceptionPath.Head;

        // Internal processing - error descriptions, Error ID
        bool result2 = InternalProcessError(reverseExceptionPath, getDataItemFunction,
            methodOrEventName, null, 0);

        // Bail out if we were already here (and processed the error) - do not add details.
        if (!result2)
            return result;

        // An operandCount of -1 means "no operand count"; any other value is appended in brackets,
        // e.g. "Subscribe" with 3 becomes "Subscribe[3]".
        string methodWithOperandCount = methodOrEventName;
        if (operandCount != -1)
            methodWithOperandCount += $"[{operandCount}]";

        // The method name defaults to an empty string via CallerMemberName, so the detail is
        // skipped when no name is known.
        if (!String.IsNullOrEmpty(methodWithOperandCount))
            result.AddDetail($"The subscriber method called (or event/callback invoked) was '{methodWithOperandCount}'.");

        // The totals are added only when at least one is non-zero, keeping the diagnostics short
        // in the normal case.
        if (DiagnosticsUtilities.TotalInternalErrorCount != 0 || DiagnosticsUtilities.TotalInternalWarningCount != 0)
        {
            result.AddDetail($"Total internal error(s): {DiagnosticsUtilities.TotalInternalErrorCount}, " +
                             $"total internal warning(s): {DiagnosticsUtilities.TotalInternalWarningCount}");
        }

        // The same head exception is returned, now carrying the added details, not a new
        // exception.
        return result;
    }

    /// <summary>
    /// Internal processing of an error.
    /// </summary>
    /// <param name="reverseExceptionPath">Path of exceptions.</param>
    /// <param name="getDataItemFunction">Function that returns the specified data item.</param>
    /// <param name="methodOrEventName">Method or event name.</param>
    /// <param name="engineActivityEventList">Data from captured engine activity events.</param>
    /// <param name="depth">Depth of chained processing.</param>
    /// <returns>True if the method did process the error.</returns>
    private bool InternalProcessError([NotNull] [ItemNotNull] FunctionalList<Exception> reverseExceptionPath,
        [NotNull] Func<object, object> getDataItemFunction,
        [NotNull] string methodOrEventName,
        [CanBeNull] List<((int, int), object)> engineActivityEventList,
        int depth)
    {
        // The processed marker is attached to the head, so a repeated pass over the same path is
        // detected.
        Exception head = reverseExceptionPath.Head;

        // The tag includes the static type name, so each transformer type keeps its own marker on
        // the exception.
        string ownerTag = GetStaticType<ErrorEnhancingEasyUASubscriber>(this) + ".Processed";
        // Returns false when the tag was already present, which makes processing happen at most
        // once per exception.
        bool firstEntry = head.WeakDataAdd(ownerTag, true);

        // Bail out if we were already here (and processed the error - described it already).
        if (!firstEntry)
            return false;

        // The security-key detail goes on the innermost exception of the path, not on the head.
        Exception lastLayerException = reverseExceptionPath.Last();

        // This Error ID is handled specially; the extra detail is added only when the descriptor
        // shows neither a template nor any services.
        if (head.GetErrorId() == "{22B83D92}")
        {
            // No security key service configured in the dataset subscription descriptor.
            if (getDataItemFunction("DataSetSubscriptionDescriptor") is UADataSetSubscriptionDescriptor
                uaDataSetSubscriptionDescriptor)
            {
                // Both conditions must hold; a template alone or one configured service suppresses
                // the detail.
                if (uaDataSetSubscriptionDescriptor.CommunicationParameters.SecurityKeyServiceTemplate.IsNull &&
                    uaDataSetSubscriptionDescriptor.CommunicationParameters.SecurityKeyServices.Count == 0)
                {
                    lastLayerException.AddDetail("There is no security key service template, and no security key services " +
                                                 "are configured in the communication parameters for the dataset " +
                                                 "subscription.");
                }
            }
        }

        // True tells the caller that this was the first pass, so it may add further details.
        return true;
    }
}
