using static System.FormattableString;

using BriviNex.BaseLib.Collections.Generic.Utilities;

namespace BriviNex.BaseLib.UX;

/// <summary>
/// Provides online help links for topics of a document published on the "doc-that" web site. The link of a topic is
/// the document base URL followed by the (escaped) topic name.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
public class DocThatTopicHelpLinkProvider : ITopicHelpLinkProvider
{
	/// <summary>
	/// The URL of the "doc-that" web site.
	/// </summary>
	[NotNull]
	public const string SiteUrlString = "https://doc-that.com";

	/// <summary>
	/// Initializes a new instance for the document with the given base URL.
	/// </summary>
	/// <param name="documentUrlString">The base URL of the document; topic names are appended to it.</param>
	/// <param name="description">A description of the document, e.g. the product name and the document title.</param>
	public DocThatTopicHelpLinkProvider([NotNull] string documentUrlString, [NotNull] string description)
	{
		Always.RequiresNotNull(documentUrlString, nameof(documentUrlString));
		Always.RequiresNotNull(description, nameof(description));

		DocumentUrlString = documentUrlString.TrimEnd('/');
		Description = description;
	}

	/// <summary>
	/// Creates a provider for a standard document of a product, located by the vendor and product identifiers and the
	/// product version branch: <c>https://doc-that.com/{vendor}/{product}/{branch}</c>.
	/// </summary>
	/// <param name="vendorIdentifier">The identifier of the vendor on the web site.</param>
	/// <param name="productIdentifier">The identifier of the product on the web site.</param>
	/// <param name="productVersionBranch">The version branch of the product, e.g. "Latest".</param>
	/// <param name="productName">The name of the product.</param>
	/// <param name="documentTitle">The title of the document, e.g. "User's Guide and Reference".</param>
	[NotNull]
	public static DocThatTopicHelpLinkProvider CreateStandard([NotNull] string vendorIdentifier, [NotNull] string productIdentifier,
		[NotNull] string productVersionBranch, [NotNull] string productName, [NotNull] string documentTitle)
	{
		Always.RequiresNotNull(vendorIdentifier, nameof(vendorIdentifier));
		Always.RequiresNotNull(productIdentifier, nameof(productIdentifier));
		Always.RequiresNotNull(productVersionBranch, nameof(productVersionBranch));
		Always.RequiresNotNull(productName, nameof(productName));
		Always.RequiresNotNull(documentTitle, nameof(documentTitle));

		string documentUrlString = Invariant(
			$"{SiteUrlString}/{Uri.EscapeDataString(vendorIdentifier)}/{Uri.EscapeDataString(productIdentifier)}/{Uri.EscapeDataString(productVersionBranch)}");
		return new DocThatTopicHelpLinkProvider(documentUrlString, Invariant($"{productName} {productVersionBranch} {documentTitle}"));
	}

	/// <summary>
	/// The base URL of the document.
	/// </summary>
	[NotNull]
	public string DocumentUrlString { get; }

	/// <summary>
	/// A description of the document.
	/// </summary>
	[NotNull]
	public string Description { get; }

	/// <summary>
	/// Returns the link of the topic in the document. The document is the same for all cultures.
	/// </summary>
	public IEnumerable<string> FindHelpLinks(string topicName, string cultureName)
	{
		Always.RequiresNotNull(topicName, nameof(topicName));
		Always.RequiresNotNull(cultureName, nameof(cultureName));

		return EnumerableUtilities.One(Invariant($"{DocumentUrlString}/{Uri.EscapeDataString(topicName)}"));
	}

	/// <inheritdoc />
	public override string ToString() => Description;
}
