using BriviNex.BaseLib.Security.ComTypes;

namespace BriviNex.BaseLib.Security;

/// <summary>
/// Contains rankings for various communication security objectives: authentication,
/// confidentiality and integrity. Each is negative (never ensured), none (sometimes) or positive
/// (always ensured).
/// </summary>
[ComVisible(true)]
[CLSCompliant(true)]
[Serializable]
[Guid("11A2B946-2B77-48BE-80E4-4D5CA02FB06C")]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_CommunicationSecurityRanking))]
[Description("Contains rankings for various communication security objectives.")]
public sealed class CommunicationSecurityRanking : Info, _CommunicationSecurityRanking
{
	/// <summary>
	/// Initializes a new instance with all rankings at <see cref="Sign.None"/>.
	/// </summary>
	public CommunicationSecurityRanking()
	{
	}

	/// <summary>
	/// Initializes a new instance as a copy of another instance.
	/// </summary>
	public CommunicationSecurityRanking([NotNull] CommunicationSecurityRanking communicationSecurityRanking)
		: base(communicationSecurityRanking ?? throw new ArgumentNullException(nameof(communicationSecurityRanking)))
	{
		Authentication = communicationSecurityRanking.Authentication;
		Confidentiality = communicationSecurityRanking.Confidentiality;
		Integrity = communicationSecurityRanking.Integrity;
	}

	private CommunicationSecurityRanking([NotNull] SerializationInfo info, StreamingContext context)
		: base(info, context)
	{
		Authentication = (Sign)info.GetInt32(nameof(Authentication));
		Confidentiality = (Sign)info.GetInt32(nameof(Confidentiality));
		Integrity = (Sign)info.GetInt32(nameof(Integrity));
	}

	/// <summary>
	/// A ranking that tells nothing about the communication security (all rankings are
	/// <see cref="Sign.None"/>). A new instance on each read, so that changing it affects no one else.
	/// </summary>
	[NotNull]
	public static CommunicationSecurityRanking Null => new CommunicationSecurityRanking();

	/// <summary>
	/// The authentication ranking of the communication.
	/// </summary>
	public Sign Authentication { get; set; }

	/// <summary>
	/// The confidentiality ranking of the communication.
	/// </summary>
	public Sign Confidentiality { get; set; }

	/// <summary>
	/// The integrity ranking of the communication.
	/// </summary>
	public Sign Integrity { get; set; }

	/// <summary>
	/// Combines two rankings, taking the higher ranking of each objective.
	/// </summary>
	[NotNull]
	public static CommunicationSecurityRanking Max([NotNull] CommunicationSecurityRanking first, [NotNull] CommunicationSecurityRanking second)
	{
		if (first is null)
			throw new ArgumentNullException(nameof(first));
		if (second is null)
			throw new ArgumentNullException(nameof(second));

		return new CommunicationSecurityRanking
		{
			Authentication = (Sign)Math.Max((int)first.Authentication, (int)second.Authentication),
			Confidentiality = (Sign)Math.Max((int)first.Confidentiality, (int)second.Confidentiality),
			Integrity = (Sign)Math.Max((int)first.Integrity, (int)second.Integrity),
		};
	}

	public override object Clone() => new CommunicationSecurityRanking(this);

	public override bool Equals([CanBeNull] object obj)
	{
		return obj is CommunicationSecurityRanking other && other.GetType() == GetType() &&
			Authentication == other.Authentication && Confidentiality == other.Confidentiality && Integrity == other.Integrity;
	}

	public override int GetHashCode()
	{
		return ((int)Authentication + 1) * 9 + ((int)Confidentiality + 1) * 3 + ((int)Integrity + 1);
	}

	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		base.GetObjectData(info, context);
		info.AddValue(nameof(Authentication), (int)Authentication);
		info.AddValue(nameof(Confidentiality), (int)Confidentiality);
		info.AddValue(nameof(Integrity), (int)Integrity);
	}

	public override string ToString()
	{
		return FormattableString.Invariant(
			$"Authentication: {Internal.SecurityRankingUtilities.SecurityRankingToString(Authentication)}, confidentiality: {Internal.SecurityRankingUtilities.SecurityRankingToString(Confidentiality)}, integrity: {Internal.SecurityRankingUtilities.SecurityRankingToString(Integrity)}");
	}

	string _CommunicationSecurityRanking.DisplayString => ToString();

	Type _CommunicationSecurityRanking.GetType() => GetType();
}
