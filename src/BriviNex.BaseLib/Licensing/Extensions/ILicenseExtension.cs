using System;
using System.IO;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.ArchiveSerialization;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Licensing.Extensions
{

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Extension methods for <see cref="ILicense"/>.
/// </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////

[System.Runtime.InteropServices.ComVisible(false)]
public static class ILicenseExtension
{
	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Queries whether the license contains given definition.
	/// </summary>
	/// 
	/// <param name="license">
	/// The license.
	/// </param>
	/// <param name="fieldName">
	/// Name of the field or definition.
	/// </param>
	/// 
	/// <returns>
	/// True if a definition with this name exists, false otherwise.
	/// </returns>
	////////////////////////////////////////////////////////////////////////////////////////////////////

	[JetBrains.Annotations.MustUseReturnValue]
	[JetBrains.Annotations.Pure]
	public static bool ContainsDefinition([JetBrains.Annotations.NotNull] this ILicense license, [JetBrains.Annotations.NotNull] string fieldName)
	{
		Always.RequiresNotNull(license, nameof(license));
		Always.RequiresNotNull(fieldName, nameof(fieldName));

		// Only presence matters here, so the found definition is discarded.
		return license.FindDefinition(fieldName, out _);
	} // ContainsDefinition

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Gets number of days to degrade a product, taken from the license.
	/// </summary>
	/// 
	/// <param name="license">
	/// The license.
	/// </param>
	/// <param name="now">
	/// Current date and time.
	/// </param>
	/// 
	/// <returns>
	/// Number of days to degrade the product.
	/// </returns>
	////////////////////////////////////////////////////////////////////////////////////////////////////

	[JetBrains.Annotations.MustUseReturnValue]
	[JetBrains.Annotations.Pure]
	public static int DaysToDegrade([JetBrains.Annotations.NotNull] this ILicense license, DateTimeOffset now)
	{
		Always.RequiresNotNull(license, nameof(license));

		// A license without a degrade date never degrades, so the largest int is returned as "no
		// limit".
		if (!license.HasField("DegradeDate"))
			return System.Int32.MaxValue;

		// The field holds a Windows FILETIME, which FromFileTime converts to local time.
		DateTimeOffset degradeDate = DateTimeOffset.FromFileTime(license.GetFileTimeField("DegradeDate"));
		// Days counts whole days and truncates toward zero. For example, 1 day 23 hours gives 1,
		// and a date 10 hours in the past gives 0, not -1. Negative values appear only after a
		// full day has passed.
		return degradeDate.Subtract(now).Days;
	} // DaysToDegrade

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Gets a Boolean value, taken from the license.
	/// </summary>
	/// 
	/// <param name="license">
	/// The license.
	/// </param>
	/// <param name="fieldName">
	/// Name of the field to get the value from.
	/// </param>
	/// <param name="defaultValue">
	/// The value to use when the configuration does not specify an explicit value.
	/// </param>
	/// 
	/// <returns>
	/// The Boolean value.
	/// </returns>
	////////////////////////////////////////////////////////////////////////////////////////////////////

	public static bool GetBoolean([JetBrains.Annotations.NotNull] this ILicense license, [JetBrains.Annotations.NotNull] string fieldName, bool defaultValue)
	{
		Always.RequiresNotNull(license, nameof(license));
		Always.Requires(!String.IsNullOrEmpty(fieldName), "Field name must be neither null nor empty.");

		if (!license.HasField(fieldName))
			return defaultValue;
		// Any non-zero DWORD counts as true. For example, 2 reads as true.
		return license.GetDWordField(fieldName) != 0;
	} // GetBoolean

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Gets serial number of the license.
	/// </summary>
	/// 
	/// <param name="license">
	/// The license.
	/// </param>
	////////////////////////////////////////////////////////////////////////////////////////////////////

	public static uint GetSerialNumber([JetBrains.Annotations.NotNull] this ILicense license)
	{
		Always.RequiresNotNull(license, nameof(license));

		// A missing serial number is reported as 0.
		if (!license.HasField("SerialNumber"))
			return 0;
		return license.GetDWordField("SerialNumber");
	} // GetSerialNumber

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Determines whether the license is evaluation license.
	/// </summary>
	/// 
	/// <param name="license">
	/// The license.
	/// </param>
	/// 
	/// <returns>
	/// true if this object is evaluation, false if not.
	/// </returns>
	////////////////////////////////////////////////////////////////////////////////////////////////////

	public static bool IsEvaluation([JetBrains.Annotations.NotNull] this ILicense license)
	{
		Always.RequiresNotNull(license, nameof(license));

		return license.GetBoolean("IsEvaluation", false);
	} // IsEvaluation

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Determines whether the license is trial license.
	/// </summary>
	/// 
	/// <param name="license">
	/// The license.
	/// </param>
	/// 
	/// <returns>
	/// true if this object is trial, false if not.
	/// </returns>
	////////////////////////////////////////////////////////////////////////////////////////////////////

	public static bool IsTrial([JetBrains.Annotations.NotNull] this ILicense license)
	{
		Always.RequiresNotNull(license, nameof(license));

		// Trial status is an exact, case-sensitive match on the Type text. A missing Type means
		// the license is not a trial.
		return license.HasField("Type") && (license.GetStringField("Type") == "Trial License");
	} // IsTrial

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Determines whether the license is for server-side use.
	/// </summary>
	/// 
	/// <param name="license">
	/// The license.
	/// </param>
	/// 
	/// <returns>
	/// true if this license is for server-side use (as in RunOnServer is True), false if not.
	/// </returns>
	////////////////////////////////////////////////////////////////////////////////////////////////////

	public static bool RunOnServer([JetBrains.Annotations.NotNull] this ILicense license)
	{
		Always.RequiresNotNull(license, nameof(license));

		// When the field is missing, the result defaults to true.
		return license.GetBoolean("RunOnServer", true);
	} // RunOnServer

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Writes the content of the license into an OPC.BIN file format, initializing the passed stream.
	/// </summary>
	/// 
	/// <param name="license">
	/// The instance of license.
	/// </param>
	/// <param name="stream">
	/// The target stream. It can initially be positioned either at its end, or at its beginning
	/// (such as in the MemoryStream constructor that takes no index).
	/// </param>
	/// <param name="cppBinaryCompatible">
	/// If true, non-ASCII characters in the strings are written using Win32 UTF-16 as widechar,
	/// which gives binary compatibility with our C++ API.
	/// </param>
	////////////////////////////////////////////////////////////////////////////////////////////////////

	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(InvalidCastException))]
	[Throws(typeof(IOException))]
	public static void WriteToBinFile([JetBrains.Annotations.NotNull] this ILicense license, [JetBrains.Annotations.NotNull] Stream stream,
		bool cppBinaryCompatible)
	{
		Always.RequiresNotNull(license, nameof(license));
		Always.RequiresNotNull(stream, nameof(stream));

		// The license must implement IMfcArchiveSerialization, otherwise the cast throws
		// InvalidCastException. The archive writes at the stream's current position.
		var archive = new MfcArchive(stream, ArchiveOp.Store) { ForceUnicodeStore = cppBinaryCompatible };
		((IMfcArchiveSerialization)license).Serialize(archive);
	} // WriteToBinFile
} // ILicenseExtension

} // namespace BriviNex.BaseLib.Licensing.Extensions
