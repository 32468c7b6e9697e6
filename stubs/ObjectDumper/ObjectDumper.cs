// Stand-in for ObjectDumper.NET: writes an object's public properties (and public fields) as indented text,
// recursing into nested objects and the items of sequences up to a level limit, and marking objects already
// being written as circular references.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

/// <summary>Options of <see cref="ObjectDumper.Dump(object, DumpOptions)"/>.</summary>
public class DumpOptions
{
	/// <summary>Deepest level whose members are written; objects below it are written by their text only.</summary>
	public int MaxLevel { get; set; } = 10;

	/// <summary>Whether only properties with a public setter are written.</summary>
	public bool SetPropertiesOnly { get; set; }
}

/// <summary>Dumps objects as text.</summary>
public static class ObjectDumper
{
	private const string Indent = "  ";

	/// <summary>Returns the dump of <paramref name="element"/>.</summary>
	public static string Dump(object element, DumpOptions dumpOptions)
	{
		var writer = new StringWriter(CultureInfo.CurrentCulture);
		new Dumper(writer, dumpOptions ?? new DumpOptions()).Write(element, 0);
		return writer.ToString().TrimEnd('\r', '\n');
	}

	/// <summary>Writes the dump of <paramref name="element"/>, with members down to <paramref name="depth"/> levels, to <paramref name="log"/>.</summary>
	public static void Write(object element, int depth, TextWriter log)
	{
		if (log == null)
			throw new ArgumentNullException(nameof(log));
		new Dumper(log, new DumpOptions { MaxLevel = depth }).Write(element, 0);
	}

	private sealed class Dumper
	{
		private readonly TextWriter _writer;
		private readonly DumpOptions _options;
		private readonly HashSet<object> _inProgress = new(ReferenceEqualityComparer.Instance);

		public Dumper(TextWriter writer, DumpOptions options)
		{
			_writer = writer;
			_options = options;
		}

		// Writes the value on the current line (the caller has written any prefix), then its members below it.
		public void Write(object value, int level)
		{
			if (IsAtomic(value))
			{
				_writer.WriteLine(FormatAtomic(value));
				return;
			}
			var type = value.GetType();
			if (level >= _options.MaxLevel)
			{
				// An object whose text is only its type name is written as the type, like an expanded one.
				string text = Convert.ToString(value, CultureInfo.CurrentCulture);
				_writer.WriteLine(text == type.ToString() ? "{" + TypeName(type) + "}" : text);
				return;
			}
			if (!type.IsValueType && !_inProgress.Add(value))
			{
				_writer.WriteLine($"<circular reference to {TypeName(type)}>");
				return;
			}
			try
			{
				string indent = string.Concat(Enumerable.Repeat(Indent, level + 1));
				if (value is IEnumerable sequence)
				{
					var items = sequence.Cast<object>().ToList();
					_writer.WriteLine($"{TypeName(type)} ({items.Count} item{(items.Count == 1 ? "" : "s")})");
					foreach (var item in items)
					{
						_writer.Write(indent + "- ");
						Write(item, level + 1);
					}
					return;
				}
				_writer.WriteLine("{" + TypeName(type) + "}");
				foreach (var member in GetMembers(type))
				{
					_writer.Write(indent + member.Name + ": ");
					object memberValue;
					try
					{
						memberValue = member is PropertyInfo property ? property.GetValue(value, null) : ((FieldInfo)member).GetValue(value);
					}
					catch (Exception exception)
					{
						var cause = exception is TargetInvocationException { InnerException: { } inner } ? inner : exception;
						_writer.WriteLine($"<{cause.GetType().Name}: {cause.Message}>");
						continue;
					}
					Write(memberValue, level + 1);
				}
			}
			finally
			{
				_inProgress.Remove(value);
			}
		}

		private IEnumerable<MemberInfo> GetMembers(Type type)
		{
			var properties = type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
				.Where(p => p.CanRead && p.GetIndexParameters().Length == 0 && p.GetGetMethod() != null)
				.Where(p => !_options.SetPropertiesOnly || p.GetSetMethod() != null);
			IEnumerable<MemberInfo> fields = _options.SetPropertiesOnly
				? Enumerable.Empty<MemberInfo>()
				: type.GetFields(BindingFlags.Public | BindingFlags.Instance);
			return properties.Cast<MemberInfo>().Concat(fields).OrderBy(m => m.Name, StringComparer.Ordinal);
		}

		private static bool IsAtomic(object value) =>
			value == null || value is string || value is char || value is Enum || value is Type ||
			value.GetType().IsPrimitive || value is decimal || value is DateTime || value is DateTimeOffset ||
			value is TimeSpan || value is Guid || value is Uri;

		private static string FormatAtomic(object value) => value switch
		{
			null => "null",
			Type t => TypeName(t),
			_ => Convert.ToString(value, CultureInfo.CurrentCulture),
		};

		private static string TypeName(Type type)
		{
			if (!type.IsGenericType)
				return type.Name;
			string name = type.Name;
			int tick = name.IndexOf('`');
			return (tick < 0 ? name : name.Substring(0, tick)) + "<" + string.Join(", ", type.GetGenericArguments().Select(TypeName)) + ">";
		}
	}

	private sealed class ReferenceEqualityComparer : IEqualityComparer<object>
	{
		public static readonly ReferenceEqualityComparer Instance = new();
		public new bool Equals(object x, object y) => ReferenceEquals(x, y);
		public int GetHashCode(object obj) => RuntimeHelpers.GetHashCode(obj);
	}
}
