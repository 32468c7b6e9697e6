// Stand-in for the OPC Classic .NET API (not the real library): what the in-process DA and A&E servers share - the
// per-client session base (locales, error texts, shutdown notice), OPC wildcard matching and value conversion.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Opc.StandIn;

/// <summary>One client's connection to an in-process server.</summary>
internal abstract class ServerSession : IServer
{
    private static readonly string[] Locales = { "en-US", "" };

    private string _locale = Locales[0];
    private volatile bool _disposed;

    /// <summary>Raised when the server shuts down while this session is connected.</summary>
    public event ServerShutdownEventHandler Shutdown;

    protected bool Disposed => _disposed;

    public string GetLocale()
    {
        CheckUsable();
        return _locale;
    }

    public string SetLocale(string locale)
    {
        CheckUsable();
        _locale = RevisedLocale(locale);
        return _locale;
    }

    public string[] GetSupportedLocales()
    {
        CheckUsable();
        return (string[])Locales.Clone();
    }

    public string GetErrorText(string locale, ResultID resultID)
    {
        CheckUsable();
        return ErrorTexts.Get(resultID);
    }

    /// <summary>The supported locale the server uses when a client asks for the given one.</summary>
    public static string RevisedLocale(string locale)
    {
        return Opc.Server.FindBestLocale(locale, Locales);
    }

    internal void NotifyShutdown(string reason)
    {
        Shutdown?.Invoke(reason);
    }

    /// <summary>Throws while the session is disposed or its server is not running.</summary>
    protected abstract void CheckUsable();

    public void Dispose()
    {
        if (_disposed)
            return;
        _disposed = true;
        OnDisposed();
    }

    protected abstract void OnDisposed();
}

internal static class ErrorTexts
{
    private static readonly Dictionary<string, string> Texts = new Dictionary<string, string>
    {
        ["S_OK"] = "The operation succeeded.",
        ["S_FALSE"] = "The operation succeeded but returned a special result.",
        ["E_FAIL"] = "Unspecified error.",
        ["E_NOTSUPPORTED"] = "The operation is not supported.",
        ["E_INVALIDARG"] = "An argument is not valid.",
        ["E_ACCESS_DENIED"] = "Access is denied.",
        ["E_NETWORK_ERROR"] = "A network error occurred.",
        ["E_INVALIDHANDLE"] = "The handle is not valid.",
        ["E_BADTYPE"] = "The value cannot be converted to the requested or the item's data type.",
        ["E_BADRIGHTS"] = "The item's access rights do not allow the operation.",
        ["E_UNKNOWNITEMNAME"] = "The item is no longer available in the server address space.",
        ["E_INVALIDITEMNAME"] = "The item name does not conform to the server's syntax.",
        ["E_INVALIDFILTER"] = "The filter string is not valid.",
        ["E_UNKNOWNITEMPATH"] = "The item path is not known to the server.",
        ["E_RANGE"] = "The value is out of range.",
        ["S_UNSUPPORTEDRATE"] = "The server does not support the requested rate; it uses the closest rate it supports.",
        ["S_CLAMP"] = "The value written was accepted but clamped.",
        ["E_INVALIDPID"] = "The property ID is not valid for the item.",
        ["E_INVALIDCONTINUATIONPOINT"] = "The continuation point is not valid.",
        ["E_READONLY"] = "The item is read-only.",
        ["E_WRITEONLY"] = "The item is write-only.",
        ["S_ALREADYACKED"] = "The condition has already been acknowledged.",
        ["E_INVALIDBRANCHNAME"] = "The string was not recognized as an area name.",
        ["E_INVALIDTIME"] = "The time does not match the latest active time.",
        ["E_BUSY"] = "A refresh is currently in progress.",
        ["E_NOINFO"] = "No information is available for the condition.",
    };

    public static string Get(ResultID resultID)
    {
        string name = resultID.Name?.Name;
        if (name != null && Texts.TryGetValue(name, out string text))
            return text;
        return name ?? string.Format(CultureInfo.InvariantCulture, "Error 0x{0:X8}.", resultID.Code);
    }
}

/// <summary>
/// The OPC browse filter syntax: '*' any characters, '?' one character, '#' one digit, [abc] / [a-z] one of the
/// characters, [!abc] none of them.
/// </summary>
internal static class Wildcard
{
    public static bool Matches(string text, string pattern)
    {
        if (string.IsNullOrEmpty(pattern))
            return true;
        return Match(text ?? "", 0, pattern, 0);
    }

    private static bool Match(string text, int t, string pattern, int p)
    {
        while (p < pattern.Length)
        {
            char c = pattern[p];
            if (c == '*')
            {
                for (int k = t; k <= text.Length; k++)
                    if (Match(text, k, pattern, p + 1))
                        return true;
                return false;
            }
            if (t >= text.Length)
                return false;
            if (c == '?')
            {
            }
            else if (c == '#')
            {
                if (!char.IsDigit(text[t]))
                    return false;
            }
            else if (c == '[')
            {
                int close = pattern.IndexOf(']', p + 1);
                if (close < 0)
                {
                    if (text[t] != c)
                        return false;
                }
                else
                {
                    if (!InSet(text[t], pattern.Substring(p + 1, close - p - 1)))
                        return false;
                    p = close;
                }
            }
            else if (char.ToUpperInvariant(c) != char.ToUpperInvariant(text[t]))
            {
                return false;
            }
            t++;
            p++;
        }
        return t == text.Length;
    }

    private static bool InSet(char c, string set)
    {
        bool negate = set.StartsWith("!", StringComparison.Ordinal);
        if (negate)
            set = set.Substring(1);
        bool found = false;
        for (int i = 0; i < set.Length && !found; i++)
        {
            if (i + 2 < set.Length && set[i + 1] == '-')
            {
                found = c >= set[i] && c <= set[i + 2];
                i += 2;
            }
            else
            {
                found = set[i] == c;
            }
        }
        return found != negate;
    }
}

internal static class ValueConverter
{
    /// <summary>Converts a value to the type; arrays element by element. Throws <see cref="ResultIDException"/> on failure.</summary>
    public static object Convert(object value, Type type)
    {
        if (type == null || type == typeof(object) || value == null || type.IsInstanceOfType(value))
            return value;
        try
        {
            if (type.IsArray)
            {
                if (!(value is Array source))
                    throw new InvalidCastException();
                Type elementType = type.GetElementType();
                Array target = Array.CreateInstance(elementType, source.Length);
                for (int i = 0; i < source.Length; i++)
                    target.SetValue(Convert(source.GetValue(i), elementType), i);
                return target;
            }
            if (value is Array)
                throw new InvalidCastException();
            if (type == typeof(string))
                return System.Convert.ToString(value, CultureInfo.InvariantCulture);
            if (type.IsEnum)
                return Enum.ToObject(type, System.Convert.ChangeType(value, Enum.GetUnderlyingType(type), CultureInfo.InvariantCulture));
            if (value is string text && type == typeof(bool) && double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double number))
                return number != 0;
            return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
        catch (OverflowException)
        {
            throw new ResultIDException(ResultID.Da.E_RANGE);
        }
        catch (Exception e) when (e is InvalidCastException || e is FormatException || e is ArgumentException)
        {
            throw new ResultIDException(ResultID.Da.E_BADTYPE);
        }
    }

    public static bool TryToDouble(object value, out double number)
    {
        switch (value)
        {
            case null:
            case string _:
            case Array _:
            case DateTime _:
                number = 0;
                return false;
            case IConvertible convertible:
                try
                {
                    number = convertible.ToDouble(CultureInfo.InvariantCulture);
                    return true;
                }
                catch
                {
                    number = 0;
                    return false;
                }
            default:
                number = 0;
                return false;
        }
    }

    public static bool ValuesEqual(object a, object b)
    {
        if (a is Array arrayA && b is Array arrayB)
        {
            if (arrayA.Length != arrayB.Length || arrayA.GetType() != arrayB.GetType())
                return false;
            for (int i = 0; i < arrayA.Length; i++)
                if (!Equals(arrayA.GetValue(i), arrayB.GetValue(i)))
                    return false;
            return true;
        }
        return Equals(a, b);
    }
}

/// <summary>A thread-safe list that enumerates over a snapshot.</summary>
internal class SyncList<T> : IEnumerable<T>
{
    private readonly List<T> _items = new List<T>();

    public int Count
    {
        get
        {
            lock (_items)
                return _items.Count;
        }
    }

    internal void Add(T item)
    {
        lock (_items)
            _items.Add(item);
    }

    internal bool Remove(T item)
    {
        lock (_items)
            return _items.Remove(item);
    }

    internal T[] ToArray()
    {
        lock (_items)
            return _items.ToArray();
    }

    public IEnumerator<T> GetEnumerator() => ((IEnumerable<T>)ToArray()).GetEnumerator();

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
}
