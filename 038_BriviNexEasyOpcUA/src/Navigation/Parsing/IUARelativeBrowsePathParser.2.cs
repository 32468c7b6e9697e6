using System;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using BriviNex.EasyOpc.UA.Navigation.ComTypes;

namespace BriviNex.EasyOpc.UA.Navigation.Parsing
{
	/// <summary>
	/// Defines the interface of a parser of OPC-UA relative browse paths.
	/// </summary>
	[ContractClass(typeof(IUARelativeBrowsePathParserContract))]
	internal interface IUARelativeBrowsePathParser
	{
		/// <summary>
		/// Attempts to parse a string containing a relative browse path.
		/// </summary>
		/// <param name="value">
		/// String that should be parsed.
		/// </param>
		/// <param name="defaultNamespaceUriString">
		/// Namespace URI to be used for elements that do not explicitly specify one.
		/// </param>
		/// <param name="browsePathElementCollection">
		/// Browse path element collection that receives the result of the operation.
		/// </param>
		/// <returns>
		/// Parsing error information.
		/// </returns>
		[CanBeNull]
		IStringParsingError TryParse(
			[NotNull] string value,
			[CanBeNull] string defaultNamespaceUriString,
			[NotNull] UABrowsePathElementCollection browsePathElementCollection);
	}
}
