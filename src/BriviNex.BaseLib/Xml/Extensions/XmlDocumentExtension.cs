/*
 * Adds an XmlDocument extension that loads XML text and hands back a parse failure as a return
 * value instead of throwing it.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

#pragma warning disable 1591 // Missing XML comment for publicly visible type or member

namespace BriviNex.BaseLib.Xml.Extensions;

/// <summary>
/// Contains extension methods for <see cref="XmlDocument"/>.
/// </summary>
[ComVisible(false)]
public static class XmlDocumentExtension
{
	[CanBeNull]
	public static Exception TryLoadXml([NotNull] this XmlDocument xmlDocument, [NotNull] string xml)
	{
		// Validate arguments
		Always.RequiresNotNull(xmlDocument, nameof(xmlDocument));
		Always.RequiresNotNull(xml, nameof(xml));

		try
		{
			xmlDocument.LoadXml(xml);
		}
		catch (XmlException xmlException)
		{
			// Only XmlException is caught. Any other exception from LoadXml reaches the caller.
			return xmlException;
		}
		// Null means the document loaded successfully.
		return null;
	}
}
