namespace BriviNex.BaseLib.Interaction.Utilities;

/// <summary>
/// Utilities for implementing generic interactions.
/// </summary>
[ComVisible(false)]
public static class GenericInteractionUtilities
{
	/// <summary>
	/// Gets the elements in which a fault (or warning) is presented to the user: a summary (the title), and an
	/// elaboration made from the fault object.
	/// </summary>
	/// <param name="title">The title of the fault.</param>
	/// <param name="faultObject">
	/// The fault object: typically an exception (whose messages, from the outer to the inner-most, form the
	/// elaboration) or a string; <see langword="null"/> if there are no details.
	/// </param>
	/// <returns>The summary, and the elaboration (empty when there are no details).</returns>
	public static (string Summary, string Elaboration) GetFaultElements([NotNull] string title, [CanBeNull] object? faultObject)
	{
		Always.RequiresNotNull(title, nameof(title));

		string elaboration = faultObject switch
		{
			null => "",
			Exception exception => exception.GetDescendMessages(),
			_ => faultObject.ToString() ?? "",
		};
		return (title, elaboration);
	}
}
