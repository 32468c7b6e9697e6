using System.Xml.Serialization;

using BriviNex.BaseLib.Extensions.FileProviders;

namespace BriviNex.BaseLib.Xml.Serialization.Extensions;

// The file-based members of the XmlSerializerExtension class.
public static partial class XmlSerializerExtension
{
	/// <summary>
	/// Deserializes an object from a file, returning the exception instead of throwing it.
	/// </summary>
	/// <param name="xmlSerializer">The XML serializer.</param>
	/// <param name="fileInfo">The file to read.</param>
	/// <param name="result">The deserialized object, or <see langword="null"/> on failure.</param>
	/// <returns>The exception, or <see langword="null"/> if no exception occurred.</returns>
	[CanBeNull]
	public static Exception? TryDeserialize([NotNull] this XmlSerializer xmlSerializer, [NotNull] IFileInfo fileInfo,
		[CanBeNull] out object? result)
	{
		Always.RequiresNotNull(xmlSerializer, nameof(xmlSerializer));
		Always.RequiresNotNull(fileInfo, nameof(fileInfo));

		result = null;
		try
		{
			using Stream stream = fileInfo.CreateReadStream();
			result = xmlSerializer.Deserialize(stream);
			return null;
		}
		catch (Exception exception) when (IsFileSerializationException(exception))
		{
			return exception;
		}
	}

	/// <summary>
	/// Deserializes an object of a known type from a file, returning the exception instead of throwing it.
	/// </summary>
	/// <typeparam name="T">The type of the deserialized object (the type the serializer was made for).</typeparam>
	/// <param name="xmlSerializer">The XML serializer.</param>
	/// <param name="fileInfo">The file to read.</param>
	/// <param name="result">The deserialized object, or the default value on failure.</param>
	/// <returns>The exception, or <see langword="null"/> if no exception occurred.</returns>
	[CanBeNull]
	public static Exception? TryDeserialize<T>([NotNull] this XmlSerializer xmlSerializer, [NotNull] IFileInfo fileInfo,
		[CanBeNull] out T result)
	{
		Exception? exception = xmlSerializer.TryDeserialize(fileInfo, out object? o);
		result = o is T typed ? typed : default;
		return exception;
	}

	/// <summary>
	/// Serializes an object into a file (replacing its content), returning the exception instead of throwing it.
	/// </summary>
	/// <param name="xmlSerializer">The XML serializer.</param>
	/// <param name="writableFileInfo">The file to write.</param>
	/// <param name="o">The object to serialize.</param>
	/// <returns>The exception, or <see langword="null"/> if no exception occurred.</returns>
	[CanBeNull]
	public static Exception? TrySerialize([NotNull] this XmlSerializer xmlSerializer, [NotNull] IWritableFileInfo writableFileInfo,
		[CanBeNull] object? o)
	{
		Always.RequiresNotNull(xmlSerializer, nameof(xmlSerializer));
		Always.RequiresNotNull(writableFileInfo, nameof(writableFileInfo));

		try
		{
			using Stream stream = writableFileInfo.CreateWriteStream(FileMode.Create, FileAccess.Write);
			xmlSerializer.Serialize(stream, o);
			return null;
		}
		catch (Exception exception) when (IsFileSerializationException(exception))
		{
			return exception;
		}
	}

	/// <summary>
	/// Serializes an object into a stream; returns the exception if that fails (as in writing a file), or <c>null</c>
	/// on success.
	/// </summary>
	[CanBeNull]
	public static Exception? TrySerialize([NotNull] this XmlSerializer xmlSerializer, [NotNull] Stream stream,
		[CanBeNull] object? o)
	{
		Always.RequiresNotNull(xmlSerializer, nameof(xmlSerializer));
		Always.RequiresNotNull(stream, nameof(stream));

		try
		{
			xmlSerializer.Serialize(stream, o);
			return null;
		}
		catch (Exception exception) when (IsFileSerializationException(exception))
		{
			return exception;
		}
	}

	/// <summary>
	/// Determines whether the exception comes from accessing the file or from the (de)serialization itself (which the
	/// <see cref="XmlSerializer"/> reports as <see cref="InvalidOperationException"/>).
	/// </summary>
	private static bool IsFileSerializationException([NotNull] Exception exception) =>
		exception is IOException || exception is UnauthorizedAccessException || exception is SecurityException ||
		exception is NotSupportedException || exception is ArgumentException || exception is InvalidOperationException;
}
