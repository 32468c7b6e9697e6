using static System.FormattableString;

namespace BriviNex.BaseLib.Text.Implementation;

/// <summary>
/// Utilities for file format compatible with INI files.
/// </summary>
/// <remarks>
/// There are many different versions of the INI file format.
/// This class implements a subset of basic features that hopefully works in all variants.
///
/// Comment line starts with the ";" character or it is an empty line that contains just white space.
///
/// Standard key-value line has the following format:
///  key1=value
/// where key1 is the key name and "value" is its value.
/// Note that there is a special syntax that allows quoting the key or value strings to enable including
/// white space characters, "=" characters or any other characters that cannot normally occur inside key or value
/// strings; see documentation below.
/// Duplicate key names are allowed within one section.
/// For a particular key name, its return value is determined by the last occurrence:
/// if the same key name occurs multiple times, the last occurrence will hide all remaining ones. 
///
/// Ordinary section line has the following format:
///  [section1]
/// where section1 is its section name.
/// Duplicate section names are allowed.
/// For a particular section name, all sections with this name are combined.
/// However, lookups of key-value pairs are not made across section. 
///
/// The initial section, the section without a name,
/// can be accessed using null section name or using the special section name string "root",
/// not case sensitive, as an alias for null section name.
///
/// If the first non-white space character of a key or section name is a quote ('"') character,
/// quoting is being used; quoted text runs to another matching quote character.
/// Quoting also allows entering the quote character itself inside a quoted string by writing it twice.
/// For example, "my ""key""" is a valid name for the key name: my "key".
///
/// Key-value lines can have a comment after a semicolon, but only if the semicolon is not inside quotes.
/// For example, key1=value1;comment.
/// However, when the value was quoted and therefore the value starts with a quote character,
/// after the closing quote there can be again a semicolon followed by comment text.
/// For example, key1="value1";comment.
/// It is possible that there are implementations of this format that do not handle this situation correctly.
///
/// Processing of white space:
/// Leading and trailing white space is always removed for the key and section names.
/// Leading white space is always removed for the values; trailing white space is removed for values that are
/// not quoted.
/// Leading white space is always removed for the comment strings, but trailing white space is retained.
/// </remarks>
internal class IniFileUtilities
{
    [NotNull]
    public static string FormatKeyValueLine([NotNull] string keyName, [NotNull] string value)
    {
        // The key is quoted if it contains '=', starts with '"' or has whitespace at either end. An
        // empty keyName throws IndexOutOfRangeException on keyName[0].
        if (keyName.Contains('=') || keyName[0] == '"' || char.IsWhiteSpace(keyName[0]) || char.IsWhiteSpace(keyName[^1]))
        {
            // Embedded quotes are doubled, so the key a"b becomes "a""b", which ParseKeyValueLine
            // reads back as a"b.
            keyName = '"' + keyName.Replace("\"", "\"\"") + '"';
        }

        // The value is quoted if it contains ';', which would otherwise start a comment, if it
        // starts with '"', which parsing would read as quoted text, or if it has whitespace at
        // either end, which parsing would trim. An empty value stays unquoted.
        if (value.Contains(';') || value.Length > 0 && (value[0] == '"' || char.IsWhiteSpace(value[0]) || char.IsWhiteSpace(value[^1])))
        {
            value = '"' + value.Replace("\"", "\"\"") + '"';
        }

        return Invariant($"{keyName}={value}");
    }

    [NotNull]
    public static string FormatCommentLine([NotNull] string comment)
    {
        return Invariant($"; {comment}");
    }

    [NotNull]
    public static string FormatSectionLine([NotNull] string sectionName)
    {
        return Invariant($"[{sectionName}]");
    }

    public static bool IsCommentLine([NotNull] string line)
    {
        line = line.TrimStart();
        // Empty and whitespace-only lines count as comments.
        return string.IsNullOrEmpty(line) || line[0] == ';';
    }

    public static bool IsKeyValueLine([NotNull] string line)
    {
        // A line counts only if it is neither a comment nor a section; "[a=b]" is a section line,
        // not a key-value line.
        return !IsCommentLine(line) && !IsSectionLine(line) && line.Contains("=");
    }

    public static bool IsSectionLine([NotNull] string line)
    {
        line = line.TrimStart();
        // The line needs a ']' somewhere after the opening '['; any text after the ']' is ignored.
        return !string.IsNullOrEmpty(line) && line[0] == '[' && line.Mid(1).Contains(']');
    }

    public static (string keyName, string value) ParseKeyValueLine([NotNull] string line)
    {
        line = line.TrimStart();

        if (string.IsNullOrEmpty(line))
        {
            throw new FormatException().SetErrorId("{2C1F0B25}");
        }
        if (line[0] == ';')
        {
            throw new FormatException().SetErrorId("{B14EE51E}");
        }
        if (line[0] == '[')
        {
            throw new FormatException().SetErrorId("{06CCDA6C}");
        }

        string keyName;

        if (line[0] == '"')
        {
            keyName = "";
            // Reads quoted text. A quote that comes straight after a closing quote is an escaped
            // quote, so "a""b" gives the key a"b.
            do
            {
                line = line.Mid(1);
                var index = line.IndexOf('"');
                if (index == -1)
                {
                    throw new FormatException().SetErrorId("{6589A23F}");
                }

                keyName += line.Left(index);
                line = line.Mid(index + 1);
                // Only a quote immediately after the closing one continues the name. Anything else
                // ends it, and '=' must then follow, possibly after whitespace.
                if (line.StartsWith('"'))
                {
                    keyName += '"';
                }
            } while (line.StartsWith('"'));

            line = line.TrimStart();

            if (!line.StartsWith('='))
            {
                throw new FormatException().SetErrorId("{81F89139}");
            }

            line = line.Mid(1);
        }
        else
        {
            var index = line.IndexOf('=');
            if (index == -1)
            {
                throw new FormatException().SetErrorId("{0833A510}");
            }

            // Without quotes the key runs up to the first '=' and is trimmed, so a key can never
            // contain '='.
            keyName = line.Left(index).Trim();
            line = line.Mid(index + 1);
        }

        // Catches both "=value" and an empty quoted key "".
        if (string.IsNullOrEmpty(keyName))
        {
            throw new FormatException().SetErrorId("{F916ED2E}");
        }

        line = line.TrimStart();

        string value;

        if (line.StartsWith('"'))
        {
            value = "";
            do
            {
                line = line.Mid(1);
                var index = line.IndexOf('"');
                if (index == -1)
                {
                    throw new FormatException().SetErrorId("{F0623853}");
                }

                // Text after the closing quote of a value is dropped, including ";comment" and any
                // other characters.
                value += line.Left(index);
                line = line.Mid(index + 1);
                if (line.StartsWith('"'))
                {
                    value += '"';
                }
            } while (line.StartsWith('"'));
        }
        else
        {
            var index = line.IndexOf(';');
            // Without quotes the value ends at the first ';'. Trailing whitespace is removed, but
            // inner whitespace is kept.
            value = index == -1 ? line : line.Left(index);
            value = value.TrimEnd();
        }

        return (keyName, value);
    }

    [NotNull]
    public static string ParseSectionLine([NotNull] string line)
    {
        line = line.TrimStart();

        if (string.IsNullOrEmpty(line))
        {
            throw new FormatException().SetErrorId("{9BDA2F31}");
        }
        if (line[0] != '[')
        {
            throw new FormatException().SetErrorId("{EB69440F}");
        }

        line = line.Mid(1);
        var index = line.IndexOf(']');
        if (index == -1)
        {
            throw new FormatException().SetErrorId("{C2391F66}");
        }

        // The section name is returned untrimmed, so "[ a ]" gives " a ".
        return line.Left(index);
    }
}
