using System.Diagnostics.Contracts;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.UA.Navigation.Parsing
{
	/// <summary>
	/// <b>UA relative browse path</b> parser interface.
	/// </summary>
	/// <remarks>
	/// Only standard implementations of this interface will be
	/// recognized and supported by the rest of the BriviNex.EasyOpc framework.
	/// </remarks>
	[ContractClass(typeof(IUARelativeBrowsePathParserContract))]
	public interface IUARelativeBrowsePathParser
	{
		/// <summary>
		/// Parses a <see cref="System.String"/> form of <b>UA relative browse path</b>.
		/// </summary>
		/// <param name="value">String containing the browse path.</param>
		/// <param name="defaultNamespaceUriString">Default namespace URI in string form.</param>
		/// <param name="browsePathElementCollection">
		/// <b>UA browse path element collection</b> that is filled with the elements of the browse path when the parsing
		/// operation was successful.
		/// </param>
		/// <returns>
		/// String parsing error information or <b>null</b> (<b>Nothing</b> in Visual Basic).
		/// </returns>
		/// <exception cref="System.ArgumentNullException">
		/// <para><paramref name="value"/> is <b>null</b> (<b>Nothing</b> in Visual Basic).</para>
		/// <para>- or -</para>
		/// <para><paramref name="browsePathElementCollection"/> is <b>null</b> (<b>Nothing</b> in Visual Basic).</para>
		/// </exception>
		IStringParsingError TryParse(string value, string defaultNamespaceUriString,
			UABrowsePathElementCollection browsePathElementCollection);
	}

	/// <summary>
	/// Contract class for the <see cref="IUARelativeBrowsePathParser"/> interface.
	/// </summary>
	[ContractClassFor(typeof(IUARelativeBrowsePathParser))]
	internal abstract class IUARelativeBrowsePathParserContract : IUARelativeBrowsePathParser
	{
		/// <summary>
		/// Contract-only body: Code Contracts lifts these requirements into every implementation,
		/// and the return value here is never used.
		/// </summary>
		public IStringParsingError TryParse(string value, string defaultNamespaceUriString,
			UABrowsePathElementCollection browsePathElementCollection)
		{
			// Contract
			ContractUtils.RequiresNotNull(value, "value");
			// The collection must be supplied because a successful parse fills it; the default
			// namespace URI may be null and is deliberately not checked.
			ContractUtils.RequiresNotNull(browsePathElementCollection, "browsePathElementCollection");
			// A null result means success; callers treat any non-null value as the parse error.
			return default(IStringParsingError);
		}
	}
}
