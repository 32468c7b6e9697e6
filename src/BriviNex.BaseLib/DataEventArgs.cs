namespace BriviNex.BaseLib;

/// <summary>
/// Contains Object-typed event data.
/// </summary>
[ComVisible(false)]
[DisplayName("Data Event Arguments")]
[Description("Contains Object-typed event data.")]
public class DataEventArgs : EventArgs
{
	/// <summary>
	/// Initializes a new instance of the <see cref="DataEventArgs" /> class.
	/// </summary>
	/// <param name="data">The data associated with the event.</param>
	public DataEventArgs([CanBeNull] object? data)
	{
		Data = data;
	}

	/// <summary>
	/// The data of the event.
	/// </summary>
	[CanBeNull]
	[DisplayName("Data")]
	[Description("The data of the event.")]
	public object? Data { get; }

	/// <inheritdoc />
	public override string ToString() => Data?.ToString() ?? "";
}
