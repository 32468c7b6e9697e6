using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;

using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Specialized.ComTypes;
using BriviNex.BaseLib.Collections.Specialized.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Collections.Specialized
{
	/// <summary>
	/// A collection of <see cref="String"/> elements.
	/// </summary>
	[CLSCompliant(true)]
	[ComVisible(true)]
	[Serializable]
	[Description("A collection of string elements.")]
	[DisplayName("String Collection")]
	[TypeConverter(typeof(StringCollectionConverter))]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(_StringCollection))]
	[Guid("99713723-403A-49B5-A23B-C9F5C31F239B")]
	[Designable]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
	[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib")]
	public sealed class StringCollection : System.Collections.ObjectModel.Collection<string>, _StringCollection,
		ICloneable, IFormattable
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="StringCollection"/> class.
		/// </summary>
		public StringCollection()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="StringCollection"/> class from a specified collection
		/// of <see cref="String"/> elements.
		/// </summary>
		/// <param name="items">
		/// Initial contents of the instance.
		/// </param>
		public StringCollection([NotNull] IEnumerable<string> items)
		: base(Always.PassThroughNonNull(items).ToList())
		{
		}

		/// <summary>
		/// Returns a <see cref="String"/> representation of the current object.
		/// </summary>
		/// <returns>
		/// <see cref="String"/> representation of the current object.
		/// </returns>
		[MustUseReturnValue]
		public override string ToString()
		{
			// With no format this takes the default branch: the "Strings: " prefix and a summary
			// that includes the count.
			return ToString(null, null);
		}

		/// <summary>
		/// Returns a <see cref="String"/> representation of the current object, using the specified coma-delimited format.
		/// </summary>
		/// <param name="format">Should be set to "V". Any other value will result in the default <see cref="String"/> representation.</param>
		/// <returns>
		/// <see cref="String"/> representation of the current object.
		/// </returns>
		[NotNull]
		public string ToString([CanBeNull] string format)
		{
			return ToString(format, null);
		}

		/// <summary>
		/// Creates a new list holding the same string references. Strings are immutable, so sharing
		/// them never exposes changes between the copies.
		/// </summary>
		public object Clone()
		{
			return DeepClone();
		}

		/// <summary>
		/// Returns a <see cref="String"/> representation of the current object.
		/// </summary>
		/// <param name="format">Format to be used.</param>
		/// <param name="formatProvider">Format provider to be used.</param>
		/// <returns>
		/// <see cref="String"/> representation of the current object.
		/// </returns>
		public string ToString([CanBeNull] string format, [CanBeNull] IFormatProvider formatProvider)
		{
			// Only the exact, case-sensitive "V" gives the bare comma-joined values. For example,
			// "a" and "b" give "a,b". Values that contain commas are not escaped. Any other
			// format, including null, gives the summary form, and formatProvider is ignored.
			if (format == "V")
				return string.Join(",", this);
			else
				return "Strings: " + this.ToStringWithCount(CultureInfo.CurrentCulture, ArrayFormattingParameters.FirstElement);
		}

		// ----------------------------------------------------------------------------------------------------------------------
		// Dedicated explicit member implementations
		// ----------------------------------------------------------------------------------------------------------------------

		//
		// _StringCollection
		//

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		string _StringCollection.this[int index]
		{
			// base is used so the indexer reaches the inherited list indexer, not this interface
			// member.
			get { return base[index]; }
			// A null assigned through COM is stored as an empty string. Callers using the typed
			// indexer can still store null.
			set { base[index] = value ?? ""; }
		}

		/// <summary>
		/// A null is rejected before the cast. Any non-string value makes the cast throw.
		/// </summary>
		void _StringCollection.Add(object item)
		{
			Always.RequiresNotNull(item, nameof(item));
			Add((string)item);
		}

		bool _StringCollection.Contains(object item)
		{
			Always.RequiresNotNull(item, nameof(item));
			return Contains((string)item);
		}

		IEnumerator _StringCollection.GetEnumerator()
		{
			return GetEnumerator();
		}

		int _StringCollection.IndexOf(object item)
		{
			Always.RequiresNotNull(item, nameof(item));
			return IndexOf((string)item);
		}

		void _StringCollection.Insert(int index, object item)
		{
			Always.RequiresNotNull(item, nameof(item));
			Insert(index, (string)item);
		}

		bool _StringCollection.Remove(object item)
		{
			Always.RequiresNotNull(item, nameof(item));
			return Remove((string)item);
		}

		[ItemCanBeNull, NotNull]
		private StringCollection DeepClone()
		{
			// The copy constructor copies the elements into a new list, so the clone and the
			// original change independently.
			return new StringCollection(this);
		}

		Type _StringCollection.GetType() => GetType();
	}
}
