namespace BriviNex.BaseLib.Browsing;

// The construction of the LeavesToBranchesBrowseable class.
public partial class LeavesToBranchesBrowseable
{
	/// <summary>
	/// Initializes a new instance that presents the leaves of the base browseable whose types are (or derive from, or
	/// implement) any of the given types as branches.
	/// </summary>
	/// <param name="baseBrowseable">The base browseable.</param>
	/// <param name="types">The types of leaves to present as branches.</param>
	/// <param name="keepOriginalLeaves">Whether the transformed leaves are also kept as leaves.</param>
	public LeavesToBranchesBrowseable([NotNull] IBrowseable baseBrowseable, [NotNull, ItemNotNull] IEnumerable<Type> types,
		bool keepOriginalLeaves)
		: base(baseBrowseable)
	{
		Always.RequiresAllNotNull(types, nameof(types));

		_types = new HashSet<Type>(types);
		KeepOriginalLeaves = keepOriginalLeaves;
	}

	/// <summary>
	/// Initializes a new instance that presents the leaves of the base browseable of the given types as branches; with
	/// <paramref name="transformDerivedTypes"/> false, only leaves of exactly those types.
	/// </summary>
	public LeavesToBranchesBrowseable([NotNull] IBrowseable baseBrowseable, [NotNull, ItemNotNull] IEnumerable<Type> types,
		bool keepOriginalLeaves, bool transformDerivedTypes)
		: this(baseBrowseable, types, keepOriginalLeaves)
	{
		_exactTypesOnly = !transformDerivedTypes;
	}

	private readonly bool _exactTypesOnly;
}
