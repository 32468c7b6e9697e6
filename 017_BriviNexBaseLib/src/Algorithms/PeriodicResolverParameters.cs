using BriviNex.BaseLib.Algorithms.ComTypes;

namespace BriviNex.BaseLib.Algorithms;

/// <summary>
/// Contains parameters for the periodic resolver object.
/// </summary>
[Serializable]
[CLSCompliant(true)]
[ComVisible(true)]
[Guid("A4C7E2F9-1B3D-4E6A-8F05-3D9B7C1E2A64")]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_PeriodicResolverParameters))]
[Description("Contains parameters for the periodic resolver object.")]
public class PeriodicResolverParameters : Info, _PeriodicResolverParameters
{
	/// <summary>
	/// Initializes a new instance with the given delays.
	/// </summary>
	/// <param name="successRetrialDelay">Delay before a new resolution attempt after a successful resolution. In milliseconds.</param>
	/// <param name="failureRetrialDelay">Delay before a new resolution attempt after a failed resolution. In milliseconds.</param>
	/// <param name="maximumWaitDelay">Maximum allowed wait time before a resolution attempt. In milliseconds.</param>
	public PeriodicResolverParameters(int successRetrialDelay, int failureRetrialDelay, int maximumWaitDelay)
	{
		SuccessRetrialDelay = successRetrialDelay;
		FailureRetrialDelay = failureRetrialDelay;
		MaximumWaitDelay = maximumWaitDelay;
	}

	/// <summary>
	/// Delay before a new resolution attempt after a failed resolution. In milliseconds.
	/// </summary>
	public int FailureRetrialDelay { get; set; }

	/// <summary>
	/// Maximum allowed wait time before a resolution attempt. In milliseconds.
	/// </summary>
	public int MaximumWaitDelay { get; set; }

	/// <summary>
	/// Delay before a new resolution attempt after a successful resolution. In milliseconds.
	/// </summary>
	public int SuccessRetrialDelay { get; set; }

	/// <summary>
	/// A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.
	/// </summary>
	/// <remarks>No parameter combination has a standard name, so the name is always empty, and only an empty name
	/// (or <b>null</b>) can be assigned.</remarks>
	[NotNull]
	public string StandardName
	{
		get => "";
		set
		{
			if (!string.IsNullOrEmpty(value))
				throw new ArgumentException($"\"{value}\" is not a standard name of periodic resolver parameters.", nameof(value));
		}
	}

	/// <inheritdoc />
	public override bool Equals(object obj) =>
		obj is PeriodicResolverParameters other && (other.GetType() == GetType()) &&
		(other.FailureRetrialDelay == FailureRetrialDelay) &&
		(other.MaximumWaitDelay == MaximumWaitDelay) &&
		(other.SuccessRetrialDelay == SuccessRetrialDelay);

	/// <inheritdoc />
	public override int GetHashCode()
	{
		unchecked
		{
			return (((FailureRetrialDelay * 397) ^ MaximumWaitDelay) * 397) ^ SuccessRetrialDelay;
		}
	}

	/// <inheritdoc />
	public override string ToString() =>
		string.Format(CultureInfo.InvariantCulture, "SuccessRetrialDelay={0}, FailureRetrialDelay={1}, MaximumWaitDelay={2}",
			SuccessRetrialDelay, FailureRetrialDelay, MaximumWaitDelay);

	string _PeriodicResolverParameters.DisplayString => ToString();

	Type _PeriodicResolverParameters.GetType() => GetType();
}
