using System.Xml.Serialization;
using BriviNex.BaseLib.Portable;

namespace BriviNex.BaseLib.Xml;

/// <summary>
/// Reads and writes objects as XML files, using the <see cref="XmlSerializer"/>.
/// </summary>
[ComVisible(false)]
public static class XmlUtilities
{
	/// <summary>
	/// Reads an object of type <typeparamref name="T"/> from an XML file.
	/// </summary>
	/// <param name="path">Path of the file.</param>
	/// <returns>The object read.</returns>
	/// <exception cref="CustomException">The file cannot be read, or its contents are not a valid object.</exception>
	[CanBeNull]
	[Throws(typeof(CustomException))]
	public static T ReadData<T>([NotNull] string path)
	{
		Always.RequiresNotNull(path, nameof(path));

		try
		{
			using var stream = File.OpenRead(path);
			return (T) new XmlSerializer(typeof(T)).Deserialize(stream);
		}
		catch (Exception exception) when (exception is IOException or UnauthorizedAccessException or InvalidOperationException or NotSupportedException or ArgumentException)
		{
			throw new CustomException($"The XML file \"{path}\" cannot be read as {typeof(T).Name}.", exception);
		}
	}

	/// <summary>
	/// Writes an object into an XML file, replacing the file if it exists.
	/// </summary>
	/// <param name="data">The object to write.</param>
	/// <param name="path">Path of the file.</param>
	/// <exception cref="CustomException">The file cannot be written, or the object cannot be serialized.</exception>
	[Throws(typeof(CustomException))]
	public static void WriteData<T>([CanBeNull] T data, [NotNull] string path)
	{
		Always.RequiresNotNull(path, nameof(path));

		try
		{
			using var stream = File.Create(path);
			new XmlSerializer(typeof(T)).Serialize(stream, data);
		}
		catch (Exception exception) when (exception is IOException or UnauthorizedAccessException or InvalidOperationException or NotSupportedException or ArgumentException)
		{
			throw new CustomException($"The XML file \"{path}\" cannot be written from {typeof(T).Name}.", exception);
		}
	}
}
