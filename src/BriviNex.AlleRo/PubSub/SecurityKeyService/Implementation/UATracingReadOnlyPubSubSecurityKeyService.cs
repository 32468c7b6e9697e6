/*
 * Wraps another read-only security key service and forwards each of its four queries to it,
 * writing trace events around each call. Every call first takes a grouping id from a per-instance
 * counter, then writes a verbose line with the inputs, calls the inner service, and writes an
 * information line with the result. If the inner call throws UAException, an error line carrying
 * the inner exception is written and the same exception is rethrown; other exception types pass
 * through with no trace. The trace source is static, so all instances write to one source, whose
 * default switch level is Error.
 */
using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics.Managed;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.Instrumentation.Internal;
using BriviNex.BaseLib.Security.KeyManagement.Configuration;
using BriviNex.BaseLib.Security.KeyManagement;
using BriviNex.BaseLib;

using BriviNex.EasyOpc.UA.OperationModel;



namespace BriviNex.EasyOpc.UA.PubSub.SecurityKeyService.Implementation
{
/// <summary>
/// Provides access to the OPC UA PubSub Security Key Service (SKS) via tracing-enabled backend.
/// </summary>
[SurfacesPublicly(typeof(IUAReadOnlyPubSubSecurityKeyService))]
internal class UATracingReadOnlyPubSubSecurityKeyService
   : IFormattable, ITraceable, IUAReadOnlyPubSubSecurityKeyService

{

    public UATracingReadOnlyPubSubSecurityKeyService([NotNull] IUAReadOnlyPubSubSecurityKeyService innerReadOnlyPubSubSecurityKeyService)
    {
        _innerReadOnlyPubSubSecurityKeyService = innerReadOnlyPubSubSecurityKeyService;
        
        // Takes the inner service's lineage when it is ITraceable, so wrapper and wrapped object
        // trace under one lineage; otherwise a new Luid starts a separate one.
        TracingLineage = (innerReadOnlyPubSubSecurityKeyService as ITraceable)?.TracingLineage ?? Luid.NewLuid();
        // Seeded with the lineage; each operation takes one value from it with Next() as the id
        // shared by all of that call's trace lines.
        GroupingCounter = new LongObjectCounter<Luid>(TracingLineage);
    }


    /// <inheritdoc/>
    [MustUseReturnValue]
    public override string ToString()
    {
        // With a null inner object the ?. yields null, and string concatenation turns it into an
        // empty string, giving just "Tracing -> ".
        return "Tracing -> " + _innerReadOnlyPubSubSecurityKeyService?.ToString();
    }


    /// <inheritdoc/>
    public string ToString([CanBeNull] string? format, [CanBeNull] IFormatProvider? formatProvider)
    {
        // Only "S" is passed on to the inner service; any other format, null included, ignores the
        // format and returns the plain ToString() text, so "G" gives "Tracing -> ..." as well.
        return format switch
        {
            "S" => _innerReadOnlyPubSubSecurityKeyService.FormatToString("S", formatProvider),
            _ => ToString() ?? ""
        };
    }


    /// <summary>
    /// Formats the value of the current instance using the specified format.
    /// </summary>
    [NotNull]
    public string ToString([CanBeNull] string? format)
    {
        // Passes a null format provider, so only the format string affects the result.
        return ToString(format, null);
    }


    /// <inheritdoc/>
    public SecurityGroupElement FindSecurityGroupElement(string securityGroupId, IReadOnlyList<string>? securityGroupFolderPath)
    {
        Always.RequiresNotNull(securityGroupId);
        Always.RequiresNullOrAllNotNull(securityGroupFolderPath);

        // Taken before the first trace line so that the verbose, error and information lines of
        // this one call can be matched by the same id.
        var groupingId = GroupingCounter.Next();

        TraceSource.TraceEvent(TraceEventType.Verbose,
            0, "{0} {1}: Security group Id {2}, security group folder path {3}",
            groupingId, nameof(FindSecurityGroupElement), securityGroupId, securityGroupFolderPath);

        SecurityGroupElement result;

        try
        {
            result = _innerReadOnlyPubSubSecurityKeyService.FindSecurityGroupElement(securityGroupId, securityGroupFolderPath);
        }
        catch (UAException exception)
        {
            // The path may be null here, as its type allows; ?.Count then prints an empty value
            // inside the brackets instead of throwing.
            TraceSource.TraceEvent(TraceEventType.Error,
                0, "{0} {1}: Security group Id {2}, security group folder path [{3}] -> *** {4}",
                groupingId, nameof(FindSecurityGroupElement), securityGroupId, securityGroupFolderPath?.Count, exception.InnerException);

            // A bare throw keeps the original stack trace, so callers see the inner service's
            // exception unchanged.
            throw;
        }

        // On success only the path's element count is written, while the verbose line above wrote
        // the path object itself.
        TraceSource.TraceInformation("{0} {1}: Security group Id {2}, security group folder path [{3}] -> {4}",
            groupingId, nameof(FindSecurityGroupElement), securityGroupId, securityGroupFolderPath?.Count, result);

        return result;
    }


    /// <inheritdoc/>
    public SecurityKeysInfo GetSecurityKeys(UAGetSecurityKeysArguments securityKeysArguments)
    {
        Always.RequiresNotNull(securityKeysArguments);

        var groupingId = GroupingCounter.Next();

        TraceSource.TraceEvent(TraceEventType.Verbose,
            0, "{0} {1}: Security keys arguments {2}",
            groupingId, nameof(GetSecurityKeys), securityKeysArguments);

        SecurityKeysInfo result;

        try
        {
            result = _innerReadOnlyPubSubSecurityKeyService.GetSecurityKeys(securityKeysArguments);
        }
        catch (UAException exception)
        {
            TraceSource.TraceEvent(TraceEventType.Error,
                0, "{0} {1}: Security keys arguments {2} -> *** {3}",
                groupingId, nameof(GetSecurityKeys), securityKeysArguments, exception.InnerException);

            throw;
        }

        TraceSource.TraceInformation("{0} {1}: Security keys arguments {2} -> {3}",
            groupingId, nameof(GetSecurityKeys), securityKeysArguments, result);

        // Writes one verbose line per returned key, naming only its token id and masking the key
        // value; for example FirstTokenId 5 with 3 keys traces token ids 5, 6 and 7.
        for (var i = 0; i < result.Keys.Length; i++)
            TraceSource.TraceEvent(TraceEventType.Verbose,
                0, "{0} {1}: token Id {2} -> key ***",
                groupingId, nameof(GetSecurityKeys), result.FirstTokenId + i);

        return result;
    }


    /// <inheritdoc/>
    public StringCollection ListSecurityGroupFolderNames(IReadOnlyList<string> securityGroupFolderPath)
    {
        // Unlike FindSecurityGroupElement, this path parameter is not nullable, so the trace lines
        // below read Count without ?.
        Always.RequiresAllNotNull(securityGroupFolderPath);

        var groupingId = GroupingCounter.Next();

        TraceSource.TraceEvent(TraceEventType.Verbose,
            0, "{0} {1}: Security group folder path {2}",
            groupingId, nameof(ListSecurityGroupFolderNames), securityGroupFolderPath);

        StringCollection result;

        try
        {
            result = _innerReadOnlyPubSubSecurityKeyService.ListSecurityGroupFolderNames(securityGroupFolderPath);
        }
        catch (UAException exception)
        {
            TraceSource.TraceEvent(TraceEventType.Error,
                0, "{0} {1}: Security group folder path [{2}] -> *** {3}",
                groupingId, nameof(ListSecurityGroupFolderNames), securityGroupFolderPath.Count, exception.InnerException);

            throw;
        }

        // The information level gets only the path's element count and the number of folder names
        // returned.
        TraceSource.TraceInformation("{0} {1}: Security group folder path [{2}] -> [{3}]",
            groupingId, nameof(ListSecurityGroupFolderNames), securityGroupFolderPath.Count, result.Count);

        // The full returned collection is written only at verbose level, after the count-only
        // information line.
        TraceSource.TraceEvent(TraceEventType.Verbose,
            0, "{0} {1}: Security group folder path [{2}] -> {3}",
            groupingId, nameof(ListSecurityGroupFolderNames), securityGroupFolderPath.Count, result);

        return result;
    }


    /// <inheritdoc/>
    public StringCollection ListSecurityGroupIds(IReadOnlyList<string> securityGroupFolderPath, bool recursive)
    {
        Always.RequiresAllNotNull(securityGroupFolderPath);

        var groupingId = GroupingCounter.Next();

        TraceSource.TraceEvent(TraceEventType.Verbose,
            0, "{0} {1}: Security group folder path {2}, recursive {3}",
            groupingId, nameof(ListSecurityGroupIds), securityGroupFolderPath, recursive);

        StringCollection result;

        try
        {
            // The recursive flag is passed through unchanged; this wrapper does not walk folders
            // itself.
            result = _innerReadOnlyPubSubSecurityKeyService.ListSecurityGroupIds(securityGroupFolderPath, recursive);
        }
        catch (UAException exception)
        {
            TraceSource.TraceEvent(TraceEventType.Error,
                0, "{0} {1}: Security group folder path [{2}], recursive {3} -> *** {4}",
                groupingId, nameof(ListSecurityGroupIds), securityGroupFolderPath.Count, recursive, exception.InnerException);

            throw;
        }

        // As with folder names, information gets counts only and the verbose line after it gets
        // the full list of ids.
        TraceSource.TraceInformation("{0} {1}: Security group folder path [{2}], recursive {3} -> [{4}]",
            groupingId, nameof(ListSecurityGroupIds), securityGroupFolderPath.Count, recursive, result.Count);

        TraceSource.TraceEvent(TraceEventType.Verbose,
            0, "{0} {1}: Security group folder path [{2}], recursive {3} -> {4}",
            groupingId, nameof(ListSecurityGroupIds), securityGroupFolderPath.Count, recursive, result);

        return result;
    }



    /// <summary>
    /// Tracing lineage.
    /// </summary>
    public Luid TracingLineage { get; }


    /// <summary>
    /// Grouping counter.
    /// </summary>
    [NotNull]
    protected LongObjectCounter<Luid> GroupingCounter { get; }


    /// <summary>
    /// The trace source.
    /// </summary>
    [Switch(TraceSourceName, typeof(SourceSwitch),
        SwitchDescription = "Read-only access to OPC UA PubSub Security Key Service model (SKS).")]
    [SwitchDefault(TraceSourceName, nameof(SourceLevels.Error))]
    [NotNull]
    [TraceSource(TraceSourceName)]
    private static TraceSource TraceSource { get; } = TraceSourceManager.Instance.ProtectedGetTraceSource(TraceSourceName);



    /// <summary>
    /// Used by the lookup of the static trace source and by its switch attributes; changing it
    /// changes the name under which this source is obtained and switched.
    /// </summary>
    private const string TraceSourceName = "BriviNex.EasyOpc.UA.IUAReadOnlyPubSubSecurityKeyService";

    /// <summary>
    /// Decorated object.
    /// </summary>
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly IUAReadOnlyPubSubSecurityKeyService _innerReadOnlyPubSubSecurityKeyService;
}

}
