/*
 * Keeps an in-memory list of command lines, optionally backed by a history file. Load and
 * LoadIfExists parse the file into entries. ExpandAndRememberCommand turns "^" references into
 * earlier commands and appends the result to both the list and the file. ClearCommandList and
 * DeduplicateCommandList change the list and then rewrite the whole file. With a null file info,
 * everything stays in memory.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Microsoft.Extensions.FileProviders;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.FileProviders;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.IO.Extensions;

namespace BriviNex.CommandLine
{

internal class CommandHistory
{
    private readonly IWritableFileInfo? _writableFileInfo;
    private readonly List<CommandHistoryEntry> _entryList = new List<CommandHistoryEntry>();

    public CommandHistory(IWritableFileInfo? writableFileInfo)
    {
        this._writableFileInfo = writableFileInfo;
    }

    public IReadOnlyList<CommandHistoryEntry> EntryList => this._entryList;

    /// <summary>
    /// Returns how many entries were removed. An already empty list returns 0 without touching the
    /// file.
    /// </summary>
    public int ClearCommandList()
    {
        if (_entryList.Count == 0)
            return 0;

        var result = this._entryList.Count;
        this._entryList.Clear();
        Rewrite();
        return result;
    }

    /// <summary>
    /// Keeps the first, oldest occurrence of each command text under the default case-sensitive
    /// comparison and returns the number dropped. For example, [a, b, a, c, b] becomes [a, b, c]
    /// and returns 2. The file is rewritten only when something was removed.
    /// </summary>
    public int DeduplicateCommandList()
    {
        var commandSet = new HashSet<string>();
        var deduplicatedList = new List<CommandHistoryEntry>();
        foreach (var entry in _entryList)
        {
            var command = entry.Command;
            if (commandSet.Add(command))
                deduplicatedList.Add(entry);
        }

        var result = this._entryList.Count - deduplicatedList.Count;

        if (result == 0)
            return 0;
        
        this._entryList.SetRange(deduplicatedList);
        Rewrite();

        return result;
    }

    /// <summary>
    /// On an expansion error nothing is remembered, and the error is returned rather than thrown.
    /// Otherwise the expanded text, not the "^" form, is what gets stored.
    /// </summary>
    public Exception? ExpandAndRememberCommand(DateTime timestamp, string command, bool ignoreCase, out string? expandedCommand)
    {
        // Expand the command
        var error = ExpandCommand(command, ignoreCase, out expandedCommand);
        if (error is not null)
            return error;

        // A null expansion means the input was not a history reference, so the command is kept as
        // typed.
        command = expandedCommand ?? command;

        // Compute if shall be remembered
        if (ShouldRememberCommand(command))
            RememberCommand(timestamp, command);

        return null;
    }

    /// <summary>
    /// Only input that starts with "^" and is at least two characters long counts as a reference.
    /// Anything else, including a lone "^", leaves expandedCommand null. Only the part before the
    /// first ':' selects the entry.
    /// </summary>
    public Exception? ExpandCommand(string command, bool ignoreCase, out string? expandedCommand)
    {
        expandedCommand = null;

        if (command.StartsWith("^") && command.Length >= 2)
        {
            var splittedCommand = command.Mid(1).Split(new[] { ':' }, 2);
            var specifier = splittedCommand[0];
            var parameter = splittedCommand.ElementAtOrDefault(1);

            // An empty specifier, as in "^:", expands to an empty command.
            if (string.IsNullOrEmpty(specifier))
            {
                expandedCommand = "";
            }
            else if (specifier.StartsWith("^", StringComparison.Ordinal) || char.IsDigit(specifier[0]) || (specifier[0] == '-'))
            {
                // Select a command by its line number

                int commandNumber;

                // '^^', '^^^', ... is equivalent of '^-1', '^-2', ...
                if (specifier.StartsWith("^", StringComparison.Ordinal) && specifier.All(c => c == '^'))
                    commandNumber = -specifier.Length;
                else if (!int.TryParse(specifier, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out commandNumber))
                    return new FormatException($"The history command line number designator \"{specifier}\" is invalid. Expected a signed integer in decimal base.").SetErrorId("BriviNex.{A3DE22A6}");

                // '^-' is relative position to the end, as opposed to the positive ordinal
                if (commandNumber < 0)
                    commandNumber = commandNumber + _entryList.Count;

                // Numbers are zero-based from the oldest entry, and negative numbers count back
                // from the end. With 5 entries, "^^" gives -1 then 4 (the newest), "^^^" gives 3,
                // and "^-6" gives -1, which fails this check.
                if ((commandNumber < 0) || (commandNumber >= this._entryList.Count))
                    return new ArgumentOutOfRangeException($"The history command with line number {commandNumber} was not found. The history currently contains {_entryList.Count} commands.").SetErrorId("BriviNex.{C733AE9F}");

                expandedCommand = this._entryList[commandNumber].Command;
            }
            else if (specifier.StartsWith("?"))
            {
                // Search specified

                var searchString = specifier.Mid(1);
                if (string.IsNullOrEmpty(searchString))
                    return new FormatException("The history command search string (after \"^?\") must be specified.").SetErrorId("BriviNex.{5E0384FC}");

                // Scans backwards from the newest entry, so the most recent match wins. The loop
                // decrements before reading, so an empty history fails on the first pass.
                var index = _entryList.Count;
                do
                {
                    index--;
                    if (index < 0)
                        return new FormatException("No command found in the history list containing: \"" + searchString + "\".").SetErrorId("BriviNex.{288C3D47}");
                }
                while (!(this._entryList[index].Command.Contains(searchString, ignoreCase ? StringComparison.InvariantCultureIgnoreCase : StringComparison.InvariantCulture)));

                expandedCommand = this._entryList[index].Command;
            }
            else
            {
                // Select a command by its prefix

                var commandPrefix = specifier;

                // Uses the same newest-first scan as the search case, but matches the start of the
                // command with the invariant culture, ignoring case when ignoreCase is set.
                var index = _entryList.Count;
                do
                {
                    index--;
                    if (index < 0)
                        return new FormatException("No command found in the history list starting with: \"" + commandPrefix + "\".").SetErrorId("BriviNex.{0B8DD494}");
                }
                while (!(this._entryList[index].Command.StartsWith(commandPrefix, ignoreCase, CultureInfo.InvariantCulture)));

                expandedCommand = this._entryList[index].Command;
            }
        }

        return null;
    }

    /// <summary>
    /// Parses the format written by CommandHistoryEntry.WriteTo. Lines starting with "##" build a
    /// description joined by newlines. A "#" followed by digits sets a UTC timestamp from Unix
    /// seconds, and other "#" lines are ignored. Any other line is a command that takes the pending
    /// description and timestamp.
    /// </summary>
    [Throws(typeof(IOException))]
    [Throws(typeof(NotSupportedException))]
    [Throws(typeof(System.Security.SecurityException))]
    [Throws(typeof(UnauthorizedAccessException))]
    public void Load()
    {
        if (this._writableFileInfo is not null)
        {
            List<string> linesList;

            using (var streamReader = this._writableFileInfo.CreateStreamReader())
                linesList = streamReader.ReadAllToList();

            var commandList = new List<CommandHistoryEntry>();

            var timestamp = DateTime.MinValue;
            var description = "";
            foreach (var lineInvariant in linesList)
            {
                if (lineInvariant.StartsWith("#"))
                {
                    // line starts with '#'

                    var wholeComment = lineInvariant.Mid(1);
                    if (wholeComment.Length == 0)
                        continue;

                    var lineChar = wholeComment[0];
                    if (lineChar == '#')
                    {
                        // line starts with '##'
                        if (!string.IsNullOrEmpty(description))
                            description += "\n";
                        description += wholeComment.Mid(1);
                    }
                    else
                    {
                        // Epochs that fail to parse or fall outside the checked bounds are
                        // ignored, and the previous timestamp stays in place.
                        if (char.IsDigit(lineChar) && long.TryParse(wholeComment, out var epoch) && (epoch >= -62135596800L) && (epoch <= 253402300799L))
                            timestamp = DateTimeOffset.FromUnixTimeSeconds(epoch).UtcDateTime;
                    }
                }
                else
                {
                    // command line

                    commandList.Add(new CommandHistoryEntry(timestamp, lineInvariant, description));

                    // Resetting after each command stops a description or timestamp from carrying
                    // over to the next entry. A command with no preceding metadata gets
                    // DateTime.MinValue and an empty description.
                    timestamp = DateTime.MinValue;
                    description = "";
                }
            }

            // The entries reach SetRange only after the whole file has been read, so a read
            // failure leaves the in-memory list as it was.
            this._entryList.SetRange(commandList);
        }
    }

    [Throws(typeof(IOException))]
    [Throws(typeof(NotSupportedException))]
    [Throws(typeof(System.Security.SecurityException))]
    [Throws(typeof(UnauthorizedAccessException))]
    public void LoadIfExists()
    {
        // Skips loading when there is no backing file or it does not exist yet.
        if (this._writableFileInfo is not null && this._writableFileInfo.Exists)
            Load();
    }

    [Throws(typeof(IOException))]
    [Throws(typeof(NotSupportedException))]
    [Throws(typeof(System.Security.SecurityException))]
    [Throws(typeof(UnauthorizedAccessException))]
    public void Save()
    {
    }

    /// <summary>
    /// Adds one entry with an empty description and appends just that entry to the file, so
    /// remembering a command never rewrites earlier history.
    /// </summary>
    private void RememberCommand(DateTime timestamp, string command)
    {
        var entry = new CommandHistoryEntry(timestamp, command, "");

        this._entryList.Add(entry);

        if (this._writableFileInfo is not null)
        {
            using var streamWriter = this._writableFileInfo.CreateAppendStreamWriter();
            entry.WriteTo(streamWriter);
        }
    }

    /// <summary>
    /// Writes every entry through the writer from CreateStreamWriter. It runs after changes that
    /// remove entries, where appending would not be enough.
    /// </summary>
    private void Rewrite()
    {
        if (this._writableFileInfo is not null)
        {
            using var streamWriter = this._writableFileInfo.CreateStreamWriter();
            this._entryList.ForAll(entry => entry.WriteTo(streamWriter));
        }
    }

    /// <summary>
    /// Commands entered with a leading space are still expanded but are kept out of the history.
    /// </summary>
    private bool ShouldRememberCommand(string command)
    {
        return !command.StartsWith(" ");
    }
}

}
