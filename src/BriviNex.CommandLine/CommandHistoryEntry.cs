/*
 * Holds one immutable history entry and serializes it in the line format that CommandHistory.Load
 * parses. The Display attributes hide the raw Timestamp from generated views and show
 * TimestampLocal, Command and Description in that order.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.IO;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.CommandLine
{

public class CommandHistoryEntry
{
    public CommandHistoryEntry(DateTime timestamp, string command, string description)
    {
        Always.RequiresNotNull(command, nameof(command));
        Always.RequiresNotNull(description, nameof(description));

        this.Command = command;
        this.Description = description;
        this.Timestamp = timestamp;
    }

    [Display(AutoGenerateField = true, Order = 3, ShortName = "Command")]
    public string Command { get; }

    [Display(AutoGenerateField = true, Order = 4, ShortName = "Description")]
    public string Description { get; }
        
    [Display(AutoGenerateField = false, Order = 1, ShortName = "Timestamp")]
    [DisplayFormat(DataFormatString = "{0:yyyy'-'MM'-'dd' 'HH':'mm':'ss}", NullDisplayText = "")]
    public DateTime Timestamp { get; }

    [Display(AutoGenerateField = true, Order = 2, ShortName = "Timestamp\n(Local)")]
    [DisplayFormat(DataFormatString = "{0:yyyy'-'MM'-'dd' 'HH':'mm':'ss}", NullDisplayText = "")]
    public DateTime TimestampLocal => Timestamp.ToLocalTimePreservingLimits();

    /// <summary>
    /// Writes each description line prefixed with "##", then "#" plus the Unix seconds when a
    /// timestamp is set, then the command, which is the order Load expects. DateTime.MinValue means
    /// no timestamp, so no timestamp line is written.
    /// </summary>
    public void WriteTo(StreamWriter streamWriter)
    {
        Always.RequiresNotNull(streamWriter, nameof(streamWriter));

        // Description
        if (!string.IsNullOrEmpty(this.Description))
        {
            this.Description.SplitToLines(false).ForAll(s => streamWriter.WriteLine("##" + s));
        }

        // Timestamp
        if (Timestamp != DateTime.MinValue)
        {
            // A Utc-kind timestamp, as Load produces, converts with a zero offset, so the written
            // seconds match the ones that were read.
            var dateTimeOffset = new DateTimeOffset(Timestamp);
            streamWriter.WriteLine(FormattableString.Invariant($"#{dateTimeOffset.ToUnixTimeSeconds()}"));
        }

        // Command
        streamWriter.WriteLine(this.Command);
    }
}

}
