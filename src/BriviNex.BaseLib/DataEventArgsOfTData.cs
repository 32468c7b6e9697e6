namespace BriviNex.BaseLib;

/// <summary>
/// Contains event data of <typeparamref name="TData" /> (type parameter) type.
/// </summary>
/// <typeparam name="TData">Specifies the type of event data.</typeparam>
[ComVisible(false)]
[DisplayName("Data Event Arguments")]
[Description("Contains event data of TData (type parameter) type.")]
public class DataEventArgs<TData> : DataEventArgs
{
	/// <summary>
	/// Initializes a new instance of the <see cref="DataEventArgs{TData}" /> class.
	/// </summary>
	/// <param name="data">The data associated with the event.</param>
	public DataEventArgs([CanBeNull] TData data)
		: base(data)
	{
	}

	/// <summary>
	/// The data of the event.
	/// </summary>
	[CanBeNull]
	public new TData Data
	{
		get
		{
			// A null base value reads as default(TData), e.g. zero for a value type.
			object? data = base.Data;
			return data == null ? default! : (TData)data;
		}
	}
}
