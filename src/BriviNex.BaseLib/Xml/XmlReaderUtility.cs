namespace BriviNex.BaseLib.Xml;

/// <summary>
/// Creates <see cref="XmlReader"/> objects with safe settings for reading untrusted input: document type definitions
/// are prohibited, and no external resources are resolved.
/// </summary>
[ComVisible(false)]
public static class XmlReaderUtility
{
	/// <summary>
	/// Creates an <see cref="XmlReader"/> that reads from the given text reader.
	/// </summary>
	/// <param name="textReader">The text reader to read the XML from.</param>
	[NotNull]
	public static XmlReader Create([NotNull] TextReader textReader)
	{
		Always.RequiresNotNull(textReader, nameof(textReader));

		var settings = new XmlReaderSettings
		{
			DtdProcessing = DtdProcessing.Prohibit,
			XmlResolver = null,
		};
		return XmlReader.Create(textReader, settings);
	}
}
