using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Diagnostics.Utilities;

/// <summary>Provides helpers for working with EventLog.</summary>
[ComVisible(false)]
[SupportedOSPlatform("windows")]
public static class EventLogUtilities
{
    /// <summary>
    /// Safely writes a new entry to the event log.
    /// </summary>
    /// <remarks>
    /// Traditionaly, an event log that is giving error messages would play stupid and throw exceptions from the
    /// <see cref="EventLog.WriteEntry(string,string)"/> call, preventing any <see cref="Trace"/> singalling.
    /// </remarks>
    [CanBeNull]
    public static Exception TryWriteEntry([NotNull] string source, [CanBeNull] string message)
    {
        // An empty source is rejected as well as null, because the event log needs a named source.
        Always.RequiresNotNull(source, nameof(source));
        Always.Requires(!String.IsNullOrEmpty(source), nameof(source));

        // The four caught types are returned instead of thrown, so a broken event log cannot stop
        // the caller's tracing. Null means the write succeeded. Any other exception type still
        // propagates.
        try
        {
            EventLog.WriteEntry(source, message);
        }
        catch (InvalidOperationException ex)
        {
            return ex;
        }
        catch (Win32Exception ex)
        {
            return ex;
        }
        catch (PlatformNotSupportedException ex)
        {
            return ex;
        }
        catch (SecurityException ex)
        {
            return ex;
        }
        return null;
    }

    /// <summary>
    /// Safely writes a new entry to the event log.
    /// </summary>
    /// <remarks>
    /// Traditionaly, an event log that is giving error messages would play stupid and throw exceptions from the
    /// <see cref="EventLog.WriteEntry(string,string,EventLogEntryType)"/> call, preventing any <see cref="Trace"/> singalling.
    /// </remarks>
    [CanBeNull]
    public static Exception TryWriteEntry(
        [NotNull] string source, [CanBeNull] string message, EventLogEntryType type)
    {
        // Same contract as the two-argument overload, with the entry type added.
        Always.RequiresNotNull(source, nameof(source));
        Always.Requires(!String.IsNullOrEmpty(source), nameof(source));

        // Failure returns the exception and success returns null, so callers must test the result
        // rather than rely on catching.
        try
        {
            EventLog.WriteEntry(source, message, type);
        }
        catch (InvalidOperationException ex)
        {
            return ex;
        }
        catch (Win32Exception ex)
        {
            return ex;
        }
        catch (PlatformNotSupportedException ex)
        {
            return ex;
        }
        catch (SecurityException ex)
        {
            return ex;
        }
        return null;
    }

    /// <summary>
    /// Safely writes a new entry to the event log.
    /// </summary>
    /// <remarks>
    /// Traditionaly, an event log that is giving error messages would play stupid and throw exceptions from the
    /// <see cref="EventLog.WriteEntry(string,string,EventLogEntryType,int)"/> call, preventing any <see cref="Trace"/> singalling.
    /// </remarks>
    [CanBeNull]
    public static Exception TryWriteEntry(
        [NotNull] string source, [CanBeNull] string message, EventLogEntryType type, int eventID)
    {
        // Same non-empty source rule as the other overloads.
        Always.RequiresNotNull(source, nameof(source));
        Always.Requires(!String.IsNullOrEmpty(source), nameof(source));

        // Only the four listed exception types become return values. An event id the event log
        // rejects surfaces as whatever exception it throws, unless it is one of these four.
        try
        {
            EventLog.WriteEntry(source, message, type, eventID);
        }
        catch (InvalidOperationException ex)
        {
            return ex;
        }
        catch (Win32Exception ex)
        {
            return ex;
        }
        catch (PlatformNotSupportedException ex)
        {
            return ex;
        }
        catch (SecurityException ex)
        {
            return ex;
        }
        return null;
    }

    /// <summary>
    /// Safely writes a new entry to the event log.
    /// </summary>
    /// <remarks>
    /// Traditionaly, an event log that is giving error messages would play stupid and throw exceptions from the
    /// <see cref="EventLog.WriteEntry(string,string,EventLogEntryType,int,short)"/> call, preventing any <see cref="Trace"/> singalling.
    /// </remarks>
    [CanBeNull]
    public static Exception TryWriteEntry(
        [NotNull] string source, [CanBeNull] string message, EventLogEntryType type, int eventID, short category)
    {
        // Same non-empty source rule as the other overloads.
        Always.RequiresNotNull(source, nameof(source));
        Always.Requires(!String.IsNullOrEmpty(source), nameof(source));

        try
        {
            EventLog.WriteEntry(source, message, type, eventID, category);
        }
        catch (InvalidOperationException ex)
        {
            return ex;
        }
        catch (Win32Exception ex)
        {
            return ex;
        }
        catch (PlatformNotSupportedException ex)
        {
            return ex;
        }
        catch (SecurityException ex)
        {
            return ex;
        }
        return null;
    }

    /// <summary>
    /// Safely writes a new entry to the event log.
    /// </summary>
    /// <remarks>
    /// Traditionaly, an event log that is giving error messages would play stupid and throw exceptions from the
    /// <see cref="EventLog.WriteEntry(string,string,EventLogEntryType,int,short,byte[])"/> call, preventing any <see cref="Trace"/> singalling.
    /// </remarks>
    [CanBeNull]
    public static Exception TryWriteEntry(
        [NotNull] string source, [CanBeNull] string message, EventLogEntryType type, int eventID, short category,
        [CanBeNull] byte[]? rawData)
    {
        // Same non-empty source rule. RawData may be null.
        Always.RequiresNotNull(source, nameof(source));
        Always.Requires(!String.IsNullOrEmpty(source), nameof(source));

        try
        {
            EventLog.WriteEntry(source, message, type, eventID, category, rawData);
        }
        catch (InvalidOperationException ex)
        {
            return ex;
        }
        catch (Win32Exception ex)
        {
            return ex;
        }
        catch (PlatformNotSupportedException ex)
        {
            return ex;
        }
        catch (SecurityException ex)
        {
            return ex;
        }
        return null;
    }
}
