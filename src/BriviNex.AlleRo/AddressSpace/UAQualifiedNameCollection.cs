using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Text;
using BriviNex.EasyOpc.UA.AddressSpace.ComTypes;
using BriviNex.EasyOpc.UA.AddressSpace.Extensions;
using BriviNex.EasyOpc.UA.Navigation;
using BriviNex.EasyOpc.UA.ValueDomains;

namespace BriviNex.EasyOpc.UA.AddressSpace
{
	/// <summary>
	/// A collection of qualified names.
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(_UAQualifiedNameCollection))]
	[ComVisible(true)]
	[Description("A collection of qualified names.")]
	[Designable]
	[DisplayName("OPC-UA Qualified Name Collection")]
	[Guid("3744F21C-7A5E-44D5-96FD-DA62E20CC2B9")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public sealed class UAQualifiedNameCollection : Collection<UAQualifiedName>, _UAQualifiedNameCollection
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public UAQualifiedNameCollection()
		{
		}

		/// <summary>
		/// Overloaded constructor.
		/// </summary>
		/// <param name="items">The sequence of items for initializing the collection.</param>
		public UAQualifiedNameCollection([NotNull] IEnumerable<UAQualifiedName> items)
			: base(Always.PassThroughNonNull(items, nameof(items)).ToList())
		{
		}

		/// <summary>
		/// An empty collection.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		[ItemNotNull]
		public static UAQualifiedNameCollection Empty => new UAQualifiedNameCollection();

		/// <summary>
		/// Formats an element of the collection as a string, usable in a browse path.
		/// </summary>
		/// <param name="qualifiedName">Qualified name to format.</param>
		/// <param name="defaultNamespaceUriString">The default namespace URI string.</param>
		/// <returns>The qualified name.</returns>
		[NotNull]
		internal static string FormatElement([NotNull] UAQualifiedName qualifiedName,
			[CanBeNull] [ValueDomain(typeof(UANamespaceUriStringValueDomain))] string defaultNamespaceUriString)
		{
			// We know the default so nothing else matters.
			if (qualifiedName.NamespaceUriString == defaultNamespaceUriString)
				return UABrowsePathElement.EscapeNumberOrReservedCharacters(qualifiedName.Name);

			// If no URI is present, the namespace index is written as a prefix, as in "2:Name".
			// Only reserved characters are escaped here, because the prefix already shows the name
			// is not a bare number.
			if (!qualifiedName.HasNamespaceUriString) // use index there
				return string.Format(CultureInfo.InvariantCulture, "{0}:{1}",
					qualifiedName.NamespaceIndex,
					UABrowsePathElement.EscapeReservedCharacters(qualifiedName.Name));

			// We'll use the URI.
			return string.Format(CultureInfo.InvariantCulture,
				"[{0}]", CharacterEscaped.Ampersand.ReplaceByEscapeSequence(']',
					qualifiedName.Format(defaultNamespaceUriString ?? "")));
		}

		/// <summary>
		/// Returns a <see cref="System.String">String</see> that represents the current
		/// <see cref="System.Object">Object</see>.
		/// </summary>
		/// <returns>A <see cref="System.String">String</see> that represents the current
		/// <see cref="System.Object">Object</see>.</returns>
		[MustUseReturnValue]
		public override string ToString()
		{
			// The label is followed by the count and the first element only.
			return "OPC UA qualified names: " +
				this.ToStringWithCount(CultureInfo.CurrentCulture, ArrayFormattingParameters.FirstElement);
		}

		#region Explicitly implemented interface members

		/// <summary>
		/// Null is rejected by name; a value of another type fails at the cast.
		/// </summary>
		void _UAQualifiedNameCollection.Add(object item)
		{
			Always.RequiresNotNull(item, nameof(item));

			Add((UAQualifiedName) item);
		}

		bool _UAQualifiedNameCollection.Contains(object item)
		{
			Always.RequiresNotNull(item, nameof(item));

			return Contains((UAQualifiedName) item);
		}

		/// <summary>
		/// Non-generic enumerator for COM enumeration.
		/// </summary>
		IEnumerator _UAQualifiedNameCollection.GetEnumerator()
		{
			return GetEnumerator();
		}

		int _UAQualifiedNameCollection.IndexOf(object item)
		{
			Always.RequiresNotNull(item, nameof(item));

			return IndexOf((UAQualifiedName) item);
		}

		void _UAQualifiedNameCollection.Insert(int index, object item)
		{
			Always.RequiresNotNull(item, nameof(item));

			Insert(index, (UAQualifiedName) item);
		}

		bool _UAQualifiedNameCollection.Remove(object item)
		{
			Always.RequiresNotNull(item, nameof(item));

			return Remove((UAQualifiedName) item);
		}

		/// <summary>
		/// Forwarded because the COM interface declares its own GetType.
		/// </summary>
		Type _UAQualifiedNameCollection.GetType()
		{
			return GetType();
		}

		#endregion
	}
}
