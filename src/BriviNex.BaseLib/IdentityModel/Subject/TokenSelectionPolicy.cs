using BriviNex.BaseLib.IdentityModel.Subject.ComTypes;

namespace BriviNex.BaseLib.IdentityModel.Subject;

/// <summary>
/// Determines how the client chooses the user token for communication with the server: among the token info
/// policies the server offers, the one for which the user identity info has a configured, applicable token info
/// of the highest priority is chosen. The priorities, from the highest, are: X.509 certificate, username,
/// Kerberos, anonymous.
/// </summary>
[Serializable]
[ComVisible(true)]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_TokenSelectionPolicy))]
[Guid("9C271FD6-B02C-4DCC-B7BC-32A5FBDFE447")]
[Description("Determines how the client chooses the user identity for communication with the server.")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[Designable]
public class TokenSelectionPolicy : Parameters, _TokenSelectionPolicy
{
	#region Construction

	/// <summary>
	/// Creates a token selection policy.
	/// </summary>
	public TokenSelectionPolicy()
	{
	}

	/// <summary>
	/// Creates a token selection policy by copying another one.
	/// </summary>
	public TokenSelectionPolicy([NotNull] TokenSelectionPolicy tokenSelectionPolicy)
		: base(Always.PassThroughNonNull(tokenSelectionPolicy, nameof(tokenSelectionPolicy)))
	{
	}

	/// <summary>
	/// Creates a token selection policy from serialized data.
	/// </summary>
	protected TokenSelectionPolicy([NotNull] SerializationInfo info, StreamingContext context)
		: base(Always.PassThroughNonNull(info, nameof(info)), context)
	{
	}

	#endregion

	/// <summary>
	/// The default token selection policy. A new instance is returned on every access.
	/// </summary>
	[NotNull]
	public static TokenSelectionPolicy Default => new();

	/// <summary>
	/// Determines whether two token selection policies are equal.
	/// </summary>
	public static bool operator ==([CanBeNull] TokenSelectionPolicy left, [CanBeNull] TokenSelectionPolicy right) => Equals(left, right);

	/// <summary>
	/// Determines whether two token selection policies are not equal.
	/// </summary>
	public static bool operator !=([CanBeNull] TokenSelectionPolicy left, [CanBeNull] TokenSelectionPolicy right) => !Equals(left, right);

	/// <summary>
	/// Selects the token info policy to use with a user identity info.
	/// </summary>
	/// <param name="tokenInfoPolicies">The token info policies to choose from.</param>
	/// <param name="userIdentityInfo">The user identity info.</param>
	/// <param name="candidateReport">A text that reports how each of the token info policies was evaluated.</param>
	/// <param name="selectedTokenInfoPolicy">The selected token info policy, or <c>null</c> if none was selected.</param>
	/// <returns><c>true</c> if a token info policy was selected; otherwise, <c>false</c>.</returns>
	public bool SelectTokenInfoPolicy([NotNull, ItemNotNull] IEnumerable<TokenInfoPolicy> tokenInfoPolicies,
		[NotNull] UserIdentityInfo userIdentityInfo,
		[NotNull] out string candidateReport, [CanBeNull] out TokenInfoPolicy selectedTokenInfoPolicy)
	{
		Always.RequiresNotNull(tokenInfoPolicies, nameof(tokenInfoPolicies));
		Always.RequiresNotNull(userIdentityInfo, nameof(userIdentityInfo));

		TokenInfoCollection tokenInfos = userIdentityInfo.TokenInfos;
		var reportLines = new List<string>();
		int selectedPreference = 0;
		selectedTokenInfoPolicy = null;
		foreach (TokenInfoPolicy tokenInfoPolicy in tokenInfoPolicies)
		{
			Always.RequiresNotNull(tokenInfoPolicy, nameof(tokenInfoPolicies));

			int preference = TokenInfoPolicyPreference(tokenInfoPolicy, tokenInfos, out string detail);
			reportLines.Add($"{tokenInfoPolicy}: {preference} ({detail})");
			// On equal preferences, the policy offered first is kept.
			if (preference > selectedPreference)
			{
				selectedPreference = preference;
				selectedTokenInfoPolicy = tokenInfoPolicy;
			}
		}

		candidateReport = (reportLines.Count == 0) ? "(no candidates)" : string.Join("; ", reportLines);
		return selectedTokenInfoPolicy != null;
	}

	#region Overrides

	/// <summary>
	/// Determines whether the specified object is equal to the current object.
	/// </summary>
	public override bool Equals(object obj)
	{
		if (obj == null)
			return false;
		if (ReferenceEquals(this, obj))
			return true;
		if (obj.GetType() != GetType())
			return false;
		return base.Equals((Parameters)obj);
	}

	/// <summary>
	/// Serves as a hash function for a particular type.
	/// </summary>
	public override int GetHashCode() => base.GetHashCode();

	/// <summary>
	/// Creates a new object that is a copy of the current instance.
	/// </summary>
	public override object Clone() => new TokenSelectionPolicy(this);

	#endregion

	#region _TokenSelectionPolicy implementation

	string _TokenSelectionPolicy.DisplayString => ToString();

	string _TokenSelectionPolicy.StandardName
	{
		get => ((BaseLib.ComTypes._Parameters)this).StandardName;
		set => ((BaseLib.ComTypes._Parameters)this).StandardName = value;
	}

	#endregion

	#region Private

	/// <summary>
	/// The priorities of the token profiles; a higher number is preferred.
	/// </summary>
	[NotNull]
	private static readonly Dictionary<string, int> TokenProfilePriorityDictionary = new()
	{
		{ TokenProfiles.X509Certificate, 4 },
		{ TokenProfiles.UserName, 3 },
		{ TokenProfiles.Kerberos, 2 },
		{ TokenProfiles.Anonymous, 1 },
	};

	/// <summary>
	/// Returns the preference of a token info policy: zero if it cannot be used, otherwise the priority of its token
	/// profile.
	/// </summary>
	private static int TokenInfoPolicyPreference([NotNull] TokenInfoPolicy tokenInfoPolicy,
		[NotNull] TokenInfoCollection configuredTokenInfos, [NotNull] out string detail)
	{
		if (!configuredTokenInfos.TryGetValue(tokenInfoPolicy.TokenProfileUriString, out TokenInfo tokenInfo))
		{
			detail = "no configured token info for the token profile";
			return 0;
		}
		if (!tokenInfo.IsApplicable(tokenInfoPolicy))
		{
			detail = tokenInfo + " is not applicable";
			return 0;
		}
		if (!TokenProfilePriorityDictionary.TryGetValue(tokenInfoPolicy.TokenProfileUriString, out int priority))
		{
			detail = "unknown token profile";
			return 0;
		}
		detail = tokenInfo.ToString();
		return priority;
	}

	#endregion
}
