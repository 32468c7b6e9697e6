/*
 * Holds INI text as a linked list of its raw lines, so comments, blank lines and ordering are
 * kept. A dictionary indexes the list by (section, key) and points at the line nodes for each key.
 * Section header lines are indexed under the section name paired with an empty key, and SetString
 * and the insert methods use that entry to find where a section sits. Reads use only the first
 * node of an entry, while writes edit the list in place and keep the index pointing at nodes that
 * are still linked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Extensions.Internal;


namespace BriviNex.BaseLib.Text.Implementation;

/// <summary>
/// Represents a plain-text .INI file, content stored in a memory.
/// </summary>
internal class LinkedListIniFile : IIniFile2
{

    public LinkedListIniFile

    (
        [ItemNotNull] [NotNull] IEnumerable<string> lines,
        bool canWrite
    )
    {
        // Every mutating method checks this first and throws NotSupportedException when it is
        // false.
        CanWrite = canWrite;

        // Keys that appear before the first section header are indexed under the empty section
        // name.
        string currentSectionName = "";

        foreach (string line in lines)
        {
            // Every line is kept whatever its kind, so enumerating the object gives back the input
            // in order.
            LinkedListNode<string> lineNode = this._lineLinkedList.AddLast(line);

            if (IniFileUtilities.IsKeyValueLine(line))
            {
                string keyName = IniFileUtilities.ParseKeyValueLine(line).Item1;

                // A repeated key collects all its lines in file order; two "Path=" lines under
                // [Main] give ("Main", "Path") a list of two nodes, and reads use only the first.
                if (!this._sectionOrKeyListDictionary.TryGetValue((currentSectionName, keyName), out var nodeList))
                {
                    nodeList = new List<LinkedListNode<string>>();
                    this._sectionOrKeyListDictionary.Add((currentSectionName, keyName), nodeList);
                }

                nodeList.Add(lineNode);
            }
            else if (IniFileUtilities.IsSectionLine(line))
            {
                currentSectionName = IniFileUtilities.ParseSectionLine(line);

                // A header that appears more than once, such as two [Main] blocks, adds each
                // header node to the same ("Main", "") list, so GetKeyNames can walk every block.
                if (!this._sectionOrKeyListDictionary.TryGetValue((currentSectionName, ""), out var nodeList))
                {
                    nodeList = new List<LinkedListNode<string>>();
                    this._sectionOrKeyListDictionary.Add((currentSectionName, ""), nodeList);
                }

                nodeList.Add(lineNode);
            }
        }
    }

    public void Dispose()
    {
    }

    /// <summary>
    /// Yields the current lines, comments and blanks included, in file order.
    /// </summary>
    public IEnumerator<string> GetEnumerator()
    {
        return this._lineLinkedList.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return this._lineLinkedList.GetEnumerator();
    }

    public bool CanWrite { get; }

    /// <summary>
    /// Retrieves a string associated with a key.
    /// </summary>
    public string? FindString(string sectionName, string keyName)
    {
        // The lookup ignores case through the dictionary comparer, and when a key occurs several
        // times the value on its first line wins.
        if (!this._sectionOrKeyListDictionary.TryGetValue((sectionName, keyName), out var nodeList))
            return null;

        string? value = IniFileUtilities.ParseKeyValueLine(nodeList[0].Value).Item2;
        return value;
    }

    /// <summary>
    /// Retrieves all key names in the given section.
    /// </summary>
    /// <param name="sectionName">Case-insensitive section name.</param>
    public IEnumerable<string> GetKeyNames(string sectionName)
    {
        // As an iterator, this lookup runs on the first MoveNext, not when GetKeyNames is called.
        if (!this._sectionOrKeyListDictionary.TryGetValue((sectionName, ""), out var nodeList))
            yield break;

        foreach (LinkedListNode<string> sectionNode in nodeList)
        {
            // Names come from scanning forward from each header to the next section line, not from
            // the index, so a duplicated key is yielded once per occurrence and keeps the file's
            // casing.
            for (LinkedListNode<string>? listNode = sectionNode.Next; listNode != null; listNode = listNode.Next)
            {
                string item = listNode.Value;

                // See if this is a new section.
                if (IniFileUtilities.IsSectionLine(item))
                    break;

                // See if this contains a key
                if (IniFileUtilities.IsKeyValueLine(item))
                {
                    // Extract the key
                    string key = IniFileUtilities.ParseKeyValueLine(item).Item1;
                    yield return key;
                }
            }
        }
    }

    /// <summary>
    /// Retrieves section names.
    /// </summary>
    public IEnumerable<string> GetSectionNames()
    {
        throw new NotImplementedException().SetErrorId("BriviNex.{30DC7185}");
    }

    public bool RemoveKey(string sectionName, string keyName)
    {
        if (!this.CanWrite)
            throw new NotSupportedException().SetErrorId("BriviNex.{8066512F}");

        // Returns false and raises no event when the key is absent.
        if (!this._sectionOrKeyListDictionary.TryGetValue((sectionName, keyName), out var nodeList))
            return false;

        // Every duplicate line of the key is unlinked, not only the first line that FindString
        // reads.
        foreach (LinkedListNode<string> node in nodeList)
            this._lineLinkedList.Remove(node);

        this._sectionOrKeyListDictionary.Remove((sectionName, keyName));

        OnSectionOrKeyModified(new DataEventArgs<(string, string)>((sectionName, keyName)));
        return true;
    }

    public bool RemoveSection(string sectionName)
    {
        if (!this.CanWrite)
            throw new NotSupportedException().SetErrorId("BriviNex.{968F8F3B}");

        throw new NotImplementedException().SetErrorId("BriviNex.{7AD5A732}");
    }

    public void SetString(string sectionName, string keyName, string value)
    {
        if (!this.CanWrite)
            throw new NotSupportedException().SetErrorId("BriviNex.{049734F3}");

        // There are three cases: the key exists, only its section exists, or neither exists.
        if (this._sectionOrKeyListDictionary.TryGetValue((sectionName, keyName), out var list))
        {
            // A value already exists.
            int index = 0;
            foreach (LinkedListNode<string> lineNode in list)
            {
                // Only the first line is rewritten and later duplicates are unlinked. If the first
                // line already holds the value, the method returns before any duplicates are
                // reached, so they stay and no event is raised.
                if (index == 0)
                {
                    // Replace the value with the given one.
                    if (IniFileUtilities.ParseKeyValueLine(lineNode.Value).Item2 == value)
                    {
                        // We do not modify if we don't have to - if the value "has not changed".
                        return;
                    }
                    // The line is rebuilt from keyName as passed, so the key's casing in the file
                    // can change, for example "path=" replacing "Path=".
                    lineNode.Value = IniFileUtilities.FormatKeyValueLine(keyName, value);
                }
                else
                {
                    this._lineLinkedList.Remove(lineNode);
                }

                index++;
            }
            // The loop only unlinks nodes from the linked list and never changes the list it
            // iterates. The entry is then replaced with a one-node list.
            this._sectionOrKeyListDictionary[(sectionName, keyName)] = new List<LinkedListNode<string>> { list[0] };

            OnSectionOrKeyModified(new DataEventArgs<(string, string)>((sectionName, keyName)));
            return;
        }

        if (this._sectionOrKeyListDictionary.TryGetValue((sectionName, ""), out var sectionHeaderNodes))
        {
            // When the header appears more than once, the new key goes under the first one.
            LinkedListNode<string> sectionLineNode = sectionHeaderNodes[0];

            // The section already exists, add a value right after its header.
            LinkedListNode<string> lineNode = this._lineLinkedList.AddAfter(sectionLineNode,
                IniFileUtilities.FormatKeyValueLine(keyName, value));
            // Because it is placed right after the header, the new key comes before the section's
            // existing keys.
            this._sectionOrKeyListDictionary[(sectionName, keyName)] = new List<LinkedListNode<string>> { lineNode };

            OnSectionOrKeyModified(new DataEventArgs<(string, string)>((sectionName, keyName)));
            return;
        }

        {
            // This is an entirely new section.
            LinkedListNode<string> sectionLineNode = this._lineLinkedList.AddLast(IniFileUtilities.FormatSectionLine(sectionName));
            // A new section header and its key are appended after the last line.
            this._sectionOrKeyListDictionary[(sectionName, "")] = new List<LinkedListNode<string>> { sectionLineNode };

            LinkedListNode<string> lineNode = this._lineLinkedList.AddLast(IniFileUtilities.FormatKeyValueLine(keyName, value));
            this._sectionOrKeyListDictionary[(sectionName, keyName)] = new List<LinkedListNode<string>> { lineNode };

            // Only this path raises SectionCreated, and it does so before SectionOrKeyModified.
            OnSectionCreated(new DataEventArgs<string>(sectionName));
            OnSectionOrKeyModified(new DataEventArgs<(string, string)>((sectionName, keyName)));
            return;
        }
    }

    [field: NonSerialized]
    public event DataEventHandler<string>? SectionCreated;

    [field: NonSerialized]
    public event DataEventHandler<(string Section, string Key)>? SectionOrKeyModified;

    [field: NonSerialized]
    public event DataEventHandler<string>? SectionRemoved;

    public void InsertCommentsAfter(string sectionName, string keyName, IEnumerable<string> comments)
    {
        if (!this.CanWrite)
            throw new NotSupportedException().SetErrorId("BriviNex.{FA3A1752}");

        if (!this._sectionOrKeyListDictionary.TryGetValue((sectionName, keyName), out var list))
            throw new KeyNotFoundException();

        // An empty comments sequence changes nothing and raises no event.
        bool anyComment = false;
        // lastLineNode moves to each inserted comment, so the comments follow the key's first line
        // in the given order. With keyName "" the anchor is the section's first header line.
        LinkedListNode<string> lastLineNode = list[0];
        foreach (string line in comments)
        {
            lastLineNode = this._lineLinkedList.AddAfter(lastLineNode,
                IniFileUtilities.FormatCommentLine(line));
            anyComment = true;
        }

        if (anyComment)
            OnTriviaModified(new DataEventArgs<(string, string)>((sectionName, keyName)));
    }

    public void InsertCommentsBefore(string sectionName, string keyName, IEnumerable<string> comments)
    {
        if (!this.CanWrite)
            throw new NotSupportedException().SetErrorId("BriviNex.{3F8AAEB3}");

        if (!this._sectionOrKeyListDictionary.TryGetValue((sectionName, keyName), out var list))
            throw new KeyNotFoundException();

        bool anyComment = false;
        LinkedListNode<string> lastLineNode = list[0];
        foreach (string line in comments)
        {
            // The anchor stays on the key line, so each comment lands after the ones inserted
            // before it; inserting A and then B gives A, B, key.
            this._lineLinkedList.AddBefore(lastLineNode,
                IniFileUtilities.FormatCommentLine(line));
            anyComment = true;
        }

        if (anyComment)
            OnTriviaModified(new DataEventArgs<(string, string)>((sectionName, keyName)));
    }

    public void InsertEmptyLineAfter(string sectionName, string keyName)
    {
        if (!this.CanWrite)
            throw new NotSupportedException().SetErrorId("BriviNex.{17F8D5BA}");

        if (!this._sectionOrKeyListDictionary.TryGetValue((sectionName, keyName), out var list))
            throw new KeyNotFoundException();

        // Unlike the comment inserts, this inserts exactly one line and always raises
        // TriviaModified.
        this._lineLinkedList.AddAfter(list[0], "");

        OnTriviaModified(new DataEventArgs<(string, string)>((sectionName, keyName)));
    }

    public void InsertEmptyLineBefore(string sectionName, string keyName)
    {
        if (!this.CanWrite)
            throw new NotSupportedException().SetErrorId("BriviNex.{B0F8D409}");

        if (!this._sectionOrKeyListDictionary.TryGetValue((sectionName, keyName), out var list))
            throw new KeyNotFoundException();

        this._lineLinkedList.AddBefore(list[0], "");

        OnTriviaModified(new DataEventArgs<(string, string)>((sectionName, keyName)));
    }

    [field: NonSerialized]
    public event DataEventHandler<(string Section, string Key)>? TriviaModified;

    protected virtual void OnSectionCreated([NotNull] DataEventArgs<string> e)
    {
        this.SectionCreated?.Invoke(this, e);
    }

    protected virtual void OnSectionOrKeyModified([NotNull] DataEventArgs<(string Section, string Key)> e)
    {
        this.SectionOrKeyModified?.Invoke(this, e);
    }

    protected virtual void OnTriviaModified([NotNull] DataEventArgs<(string Section, string Key)> e)
    {
        this.TriviaModified?.Invoke(this, e);
    }

    /// <summary>
    /// Owns every line node, and the index holds references into this list. A removed line must
    /// therefore also leave the index, as RemoveKey and SetString do.
    /// </summary>
    [ItemNotNull]
    [NotNull]
    private readonly LinkedList<string> _lineLinkedList = new();

    /// <summary>
    /// Both parts compare ordinally ignoring case, and the hash uses upper-invariant hashes so that
    /// equal-ignoring-case keys share a bucket. For example, ("Main","Path") and ("MAIN","path")
    /// are one entry.
    /// </summary>
    [ElementsNotNull]
    [NotNull]
    private readonly Dictionary<(string Section, string Key), IList<LinkedListNode<string>>> _sectionOrKeyListDictionary =
        new(new FunctionDefinedEqualityComparer<(string Section, string Key)>(
            (tuple1, tuple2) => string.Equals(tuple1.Section, tuple2.Section, StringComparison.OrdinalIgnoreCase)
                                && string.Equals(tuple1.Key, tuple2.Key, StringComparison.OrdinalIgnoreCase),
            tuple => tuple.Section.ToUpperInvariant().GetHashCode() ^ tuple.Key.ToUpperInvariant().GetHashCode()
        ));
}
