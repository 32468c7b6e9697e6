using System;
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;


namespace BriviNex.BaseLib.Forms.Common
{
	/// <summary>
	///  Enumerated persistence.
	/// </summary>
	internal class EnumeratedPersistence<TPersistencePropertyEnum>
		where TPersistencePropertyEnum : struct, IComparable, IFormattable, IConvertible
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public EnumeratedPersistence()
		{
			// The root name is the enum type name with "PersistenceProperty" removed; for example
			// an enum named "GridPersistenceProperty" gives "Grid".
			_persistence = new Persistence(typeof(TPersistencePropertyEnum).Name.Replace("PersistenceProperty", ""));
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public EnumeratedPersistence([NotNull] string xml)
		{
			// Settings loaded this way keep whatever name the XML carries, not one derived from
			// the enum.
			_persistence = Persistence.CreateFromXml(xml);
		}

		/// <summary>
		/// Sets a value.
		/// </summary>
		/// <param name="key">The key.</param>
		/// <param name="value">The value.</param>
		public void SetValue(TPersistencePropertyEnum key, [CanBeNull] object value)
		{
			// Invariant formatting gives the enum member name, so a key written here matches the
			// same string key passed to the string overload.
			_persistence.SetValue(key.ToString(CultureInfo.InvariantCulture), value);
		}

		/// <summary>
		/// Sets a value.
		/// </summary>
		/// <param name="key">The key.</param>
		/// <param name="value">The value.</param>
		public void SetValue([NotNull] string key, [CanBeNull] object value)
		{
			_persistence.SetValue(key, value);
		}

		/// <summary>
		/// Gets a value.
		/// </summary>
		/// <param name="key">The key.</param>
		/// <param name="value">The value.</param>
		/// <returns><B>True</B> if the value was loaded successfully from the specified key.</returns>
		public bool GetValue<T>(TPersistencePropertyEnum key, [CanBeNull] out T value)
		{
			// Returns false rather than throwing when the key is absent or unreadable, leaving
			// value to the caller's default handling.
			return _persistence.GetValue(key.ToString(CultureInfo.InvariantCulture), out value);
		}

		/// <summary>
		/// Gets a value.
		/// </summary>
		/// <param name="key">The key.</param>
		/// <param name="value">The value.</param>
		/// <returns><B>True</B> if the value was loaded successfully from the specified key.</returns>
		public bool GetValue<T>([NotNull] string key, [CanBeNull] out T value)
		{
			return _persistence.GetValue(key, out value);
		}

		/// <summary>
		/// To XML.
		/// </summary>
		/// <returns></returns>
		[MustUseReturnValue, NotNull]
		public string ToXml()
		{
			return _persistence.ToXml();
		}

		[NotNull] private readonly Persistence _persistence;
	}
}
