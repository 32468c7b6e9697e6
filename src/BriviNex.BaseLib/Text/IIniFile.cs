using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Text;

/// <summary>
/// An INI file: sections holding keys with string values. Enumerating it gives the lines of the file.
/// </summary>
[ComVisible(false)]
[ExceptionContractAnnotation(true)]
public interface IIniFile : IEnumerable<string>, IDisposable
{
	#region Properties

	/// <summary>
	/// Whether the file can be changed; when not, the methods that change it throw <see cref="NotSupportedException"/>.
	/// </summary>
	bool CanWrite { get; }

	#endregion

	#region Methods

	/// <summary>
	/// Retrieves the string associated with a key in a section.
	/// </summary>
	/// <param name="sectionName">The name of the section.</param>
	/// <param name="keyName">The name of the key.</param>
	/// <returns>The string value, or <c>null</c> if the key is not present.</returns>
	[CanBeNull]
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(ObjectDisposedException))]
	string? FindString([NotNull] string sectionName, [NotNull] string keyName);

	/// <summary>
	/// Retrieves the names of the keys in a section.
	/// </summary>
	/// <param name="sectionName">The name of the section.</param>
	[NotNull, ItemNotNull]
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(ObjectDisposedException))]
	IEnumerable<string> GetKeyNames([NotNull] string sectionName);

	/// <summary>
	/// Retrieves the names of the sections.
	/// </summary>
	[NotNull, ItemNotNull]
	[Throws(typeof(ObjectDisposedException))]
	IEnumerable<string> GetSectionNames();

	/// <summary>
	/// Removes a key from a section.
	/// </summary>
	/// <param name="sectionName">The name of the section.</param>
	/// <param name="keyName">The name of the key.</param>
	/// <returns><c>true</c> if the key was removed; <c>false</c> if it was not present.</returns>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(NotSupportedException))]
	[Throws(typeof(ObjectDisposedException))]
	bool RemoveKey([NotNull] string sectionName, [NotNull] string keyName);

	/// <summary>
	/// Removes a section with all its keys.
	/// </summary>
	/// <param name="sectionName">The name of the section.</param>
	/// <returns><c>true</c> if the section was removed; <c>false</c> if it was not present.</returns>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(NotSupportedException))]
	[Throws(typeof(ObjectDisposedException))]
	bool RemoveSection([NotNull] string sectionName);

	/// <summary>
	/// Sets the string associated with a key in a section, creating the section and the key as needed.
	/// </summary>
	/// <param name="sectionName">The name of the section.</param>
	/// <param name="keyName">The name of the key.</param>
	/// <param name="value">The string value.</param>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(NotSupportedException))]
	[Throws(typeof(ObjectDisposedException))]
	void SetString([NotNull] string sectionName, [NotNull] string keyName, [NotNull] string value);

	#endregion

	#region Events

	/// <summary>
	/// Occurs when a section is created.
	/// </summary>
	event DataEventHandler<string>? SectionCreated;

	/// <summary>
	/// Occurs when a section or a key is changed.
	/// </summary>
	event DataEventHandler<(string Section, string Key)>? SectionOrKeyModified;

	/// <summary>
	/// Occurs when a section is removed.
	/// </summary>
	event DataEventHandler<string>? SectionRemoved;

	#endregion
}
