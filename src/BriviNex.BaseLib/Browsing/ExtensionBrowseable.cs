using BriviNex.BaseLib.Collections.Generic.Internal;

namespace BriviNex.BaseLib.Browsing;

/// <summary>
/// A browseable that extends any other browseable by any-node(!) to ANY OTHER browseable.
/// </summary>
/// <remarks>
/// This browseable cannot be properly programmed over XML!
/// Since any node can potentially be a parent to any other browseable (that means, even without ability to locate it!),
/// this is technically possible; so this browseable might be used e.g. for testing (and then you need to add
/// meaningful XML nodes too).
/// </remarks>
[ComVisible(false)]
[BriviNex.BaseLib.Testing.InheritTesters(false)]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class ExtensionBrowseable : MultiBrowseable
{
	/// <summary>
	/// Constructor.
	/// </summary>
	public ExtensionBrowseable()
		: this(new EmptyBrowseable())
	{
	}

	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="innerBrowseable">The inner browseable to be extended.</param>
	public ExtensionBrowseable([NotNull] IBrowseable innerBrowseable)
	{
		// The parameterless constructor passes an EmptyBrowseable here, so the inner browseable is
		// never null.
		Always.RequiresNotNull(innerBrowseable, nameof(innerBrowseable));

		InnerBrowseable = innerBrowseable;
	}

	/// <summary>
	/// Gets the inner browseable to be extended.
	/// </summary>
	[NotNull]
	public IBrowseable InnerBrowseable { get; }

	/// <summary>
	/// Holds all extensions.
	/// Parent nodes are keys; as they are arbitrary objects, a reference comparer must be used.
	/// Without it, children would not appear in the node list if custom Equals() operator would return true while comparing multiple parent nodes.
	/// (that is, highly unexpected situations could occur!)
	/// </summary>
	[ElementsNotNull]
	[NotNull]
	private readonly Dictionary<object, ISet<IBrowseable>> _extensions =
		new(ReferenceEqualityComparer<object>.Default);

	/// <summary>
	/// Gets the extensions.
	/// </summary>
	[ElementsNotNull]
	[NotNull]
	public Dictionary<object, ISet<IBrowseable>> Extensions
	{
		// The live dictionary is exposed, so callers can add or remove extensions directly and
		// skip the set creation done by AddExtension.
		get { return _extensions; }
	}

	/// <summary>
	/// Adds an extension for the specified parent node.
	/// </summary>
	/// <param name="parentNode">The parent node for which the extension is to be added.</param>
	/// <param name="browseable">The extensions browseable to be added.</param>
	public void AddExtension([NotNull] object parentNode, [NotNull] IBrowseable browseable)
	{
		Always.RequiresNotNull(parentNode, nameof(parentNode));
		Always.RequiresNotNull(browseable, nameof(browseable));

		// The set for a parent is created only once; later calls add to the same set.
		if (!FindExtension(parentNode, out var browseables))
		{
			// The set also compares by reference, so two distinct browseables that are equal by
			// Equals can both be attached, and adding the same instance twice has no effect.
			browseables = new HashSet<IBrowseable>(ReferenceEqualityComparer<IBrowseable>.Default);
			this.Extensions.Add(parentNode, browseables);
		}

		browseables.Add(browseable);
	}

	/// <summary>
	/// Formats all values of this object as a string.
	/// </summary>
	[ThrowsNothing]
	public override string ToString(string? format, IFormatProvider? formatProvider)
	{
		// The base part is always formatted with "S", whatever format was requested.
		string result = FormattableString.Invariant($"{base.ToString("S", formatProvider)}; {this.Extensions.Count} extended node(s)");
		if (format == "V")
		{
			var sb = new StringBuilder(result);
			sb.AppendLine();

			// Objects that are not IFormattable get a newline appended so that each entry ends its
			// own line, like the "V" output of formattable ones.
			string innerBrowseableString = InnerBrowseable is IFormattable innInnerBrowseable
				? innInnerBrowseable.ToString("V", formatProvider)
				: InnerBrowseable + "\n";

			sb.AppendFormat(formatProvider, "  {0}", innerBrowseableString.IndentLines(indentCount: 2));

			// Each browseable attached to a parent produces its own line, so a parent with three
			// extensions is listed three times.
			foreach (var item in _extensions)
			{
				var parentNode = item.Key;

				foreach (var browseable in item.Value)
				{
					string browseableString = browseable is IFormattable b
						? b.ToString("V", formatProvider)
						: browseable + "\n";

					sb.AppendFormat(formatProvider, "  {0} -> {1}", parentNode, browseableString.IndentLines(indentCount: 2));
				}
			}

			return sb.ToString();
		}
		else
		{
			return result;
		}
	}

	/// <summary>
	/// Gets a IEnumerable&lt;IBrowseable&gt; object which contains all browseables for a given parent node, including the original browseable and any extensions.
	/// </summary>
	/// <param name="parentNode">The node for which the browseables are to be obtained.</param>
	/// <param name="forNodeCreation">Specifies whether this action is done in the context of entering new nodes.</param>
	protected override IEnumerable<IBrowseable> GetBrowseablesForParentNode(object parentNode, bool forNodeCreation)
	{
		Always.RequiresNotNull(parentNode, nameof(parentNode));

		// The inner browseable always comes first, followed by the extensions of this exact parent
		// instance, whatever the value of forNodeCreation.
		return InnerBrowseable.One().Concat(GetExtensionBrowseables(parentNode));
	}

	/// <summary>
	/// Gets all extension browseables for a given parent node.
	/// </summary>
	/// <param name="parentNode">The node for which the extensions are to be obtained.</param>
	[NotNull]
	protected virtual IEnumerable<IBrowseable> GetExtensionBrowseables([NotNull] object parentNode)
	{
		Always.RequiresNotNull(parentNode, nameof(parentNode));

		// A parent that has no extensions yields an empty sequence instead of null, so the
		// concatenation above always works.
		return this.Extensions.TryGetValue(parentNode, out var value) ? value : Array.Empty<IBrowseable>();
	}

	#region Private Methods

	/// <summary>
	/// Finds the extension.
	/// </summary>
	private bool FindExtension([NotNull] object parentNode, [CanBeNull, ItemNotNull] out ISet<IBrowseable>? browseables)
	{
		return this.Extensions.TryGetValueWithCheck(parentNode, out browseables);
	}

	#endregion
}
