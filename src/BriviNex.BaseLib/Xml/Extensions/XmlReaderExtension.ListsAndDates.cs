using System.Xml;

namespace BriviNex.BaseLib.Xml.Extensions;

// The polymorphic, list, date/time and time span members of the XmlReaderExtension class. They read what the
// corresponding XmlWriterExtension methods write.
public static partial class XmlReaderExtension
{
	/// <summary>
	/// Deserializes a list of items from the current element: reads the element, each of its child elements by the
	/// given function, and its end.
	/// </summary>
	/// <param name="xmlReader">The reader, positioned at the containing element.</param>
	/// <param name="readElementFunction">Reads one item, from the reader positioned at its element.</param>
	/// <returns>The items, in document order.</returns>
	[NotNull]
	public static List<T> DeserializeList<T>([NotNull] this XmlReader xmlReader, [NotNull] Func<XmlReader, T> readElementFunction)
	{
		Always.RequiresNotNull(xmlReader, nameof(xmlReader));
		Always.RequiresNotNull(readElementFunction, nameof(readElementFunction));

		xmlReader.MoveToContent();
		bool isEmptyElement = xmlReader.IsEmptyElement;
		xmlReader.ReadStartElement();
		return ReadListContent(xmlReader, isEmptyElement, readElementFunction);
	}

	/// <summary>
	/// Deserializes a list of items from an element with the given name, or gives an empty list if the reader is not
	/// positioned at such element (as written by <see cref="XmlWriterExtension.SerializeSequenceIfNotEmpty{T}"/>).
	/// </summary>
	/// <param name="xmlReader">The reader.</param>
	/// <param name="elementName">The name of the containing element.</param>
	/// <param name="defaultNamespace">The namespace of the containing element.</param>
	/// <param name="readElementFunction">Reads one item, from the reader positioned at its element.</param>
	/// <returns>The items, in document order.</returns>
	[NotNull]
	public static List<T> DeserializeListOrEmpty<T>([NotNull] this XmlReader xmlReader, [NotNull] string elementName,
		[NotNull] string defaultNamespace, [NotNull] Func<XmlReader, T> readElementFunction)
	{
		Always.RequiresNotNull(xmlReader, nameof(xmlReader));
		Always.RequiresNotNull(elementName, nameof(elementName));
		Always.RequiresNotNull(defaultNamespace, nameof(defaultNamespace));
		Always.RequiresNotNull(readElementFunction, nameof(readElementFunction));

		if (!xmlReader.IsStartElement(elementName, defaultNamespace))
			return new List<T>();

		bool isEmptyElement = xmlReader.IsEmptyElement;
		xmlReader.ReadStartElement(elementName, defaultNamespace);
		return ReadListContent(xmlReader, isEmptyElement, readElementFunction);
	}

	/// <summary>
	/// Deserializes an object written by <see cref="XmlWriterExtension.PolymorphicSerialize"/>, i.e. together with
	/// the identification of its .NET type.
	/// </summary>
	/// <returns>The deserialized object, or <see langword="null"/> if the element is empty.</returns>
	[CanBeNull]
	public static TObject? PolymorphicDeserialize<TObject>([NotNull] this XmlReader xmlReader,
		[NotNull] string elementName, [NotNull] string defaultNamespace)
		where TObject : class =>
		xmlReader.DynamicDeserialize<TObject>(elementName, defaultNamespace);

	/// <summary>
	/// Deserializes a non-<see langword="null"/> object written by <see cref="XmlWriterExtension.PolymorphicSerializeNotNull"/>.
	/// </summary>
	/// <returns>The deserialized object; never <see langword="null"/>.</returns>
	[NotNull]
	public static TObject PolymorphicDeserializeNotNull<TObject>([NotNull] this XmlReader xmlReader,
		[NotNull] string elementName, [NotNull] string defaultNamespace)
		where TObject : class =>
		xmlReader.DynamicDeserializeNotNull<TObject>(elementName, defaultNamespace);

	/// <summary>
	/// Reads an element with a <see cref="DateTimeOffset"/> value (an <c>xsd:dateTime</c> with its offset).
	/// </summary>
	public static DateTimeOffset ReadElementContentAsDateTimeOffset([NotNull] this XmlReader xmlReader,
		[NotNull] string localName, [NotNull] string namespaceUri)
	{
		Always.RequiresNotNull(xmlReader, nameof(xmlReader));
		Always.RequiresNotNull(localName, nameof(localName));
		Always.RequiresNotNull(namespaceUri, nameof(namespaceUri));

		return XmlConvert.ToDateTimeOffset(xmlReader.ReadElementContentAsString(localName, namespaceUri));
	}

	/// <summary>
	/// Reads an element with a <see cref="DateTime"/> value in the round-trip format (<c>"O"</c>), or gives the
	/// default value if the reader is not positioned at such element.
	/// </summary>
	public static DateTime ReadElementContentAsDateTimeRoundtripWithDefault([NotNull] this XmlReader xmlReader,
		[NotNull] string localName, [NotNull] string namespaceUri, DateTime defaultValue)
	{
		Always.RequiresNotNull(xmlReader, nameof(xmlReader));
		Always.RequiresNotNull(localName, nameof(localName));
		Always.RequiresNotNull(namespaceUri, nameof(namespaceUri));

		if (!xmlReader.IsStartElement(localName, namespaceUri))
			return defaultValue;
		// RoundtripKind restores the DateTimeKind that the "O" format keeps in its suffix.
		return DateTime.ParseExact(xmlReader.ReadElementContentAsString(localName, namespaceUri), "O",
			CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
	}

	/// <summary>
	/// Reads an element with a <see cref="TimeSpan"/> value, stored as its count of ticks.
	/// </summary>
	public static TimeSpan ReadElementContentAsTimeSpan([NotNull] this XmlReader xmlReader,
		[NotNull] string localName, [NotNull] string namespaceUri)
	{
		Always.RequiresNotNull(xmlReader, nameof(xmlReader));
		Always.RequiresNotNull(localName, nameof(localName));
		Always.RequiresNotNull(namespaceUri, nameof(namespaceUri));

		return TimeSpan.FromTicks(xmlReader.ReadElementContentAsLong(localName, namespaceUri));
	}

	/// <summary>
	/// Reads the child elements of the element whose start has just been read, and the end of that element.
	/// </summary>
	[NotNull]
	private static List<T> ReadListContent<T>([NotNull] XmlReader xmlReader, bool isEmptyElement,
		[NotNull] Func<XmlReader, T> readElementFunction)
	{
		var list = new List<T>();
		if (isEmptyElement)
			return list;

		while (xmlReader.MoveToContent() == XmlNodeType.Element)
			list.Add(readElementFunction(xmlReader));
		xmlReader.ReadEndElement();
		return list;
	}
}
