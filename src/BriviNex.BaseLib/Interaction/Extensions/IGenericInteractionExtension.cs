namespace BriviNex.BaseLib.Interaction.Extensions;

/// <summary>
/// Extension methods for <see cref="IGenericInteraction"/>.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
public static class IGenericInteractionExtension
{
	/// <summary>
	/// Shows information, made of texts in alternating styles: the texts at even positions in the platform default
	/// style, and those at odd positions in the instructional style.
	/// </summary>
	/// <param name="genericInteraction">The generic interaction.</param>
	/// <param name="serviceProvider">A service provider.</param>
	/// <param name="textArray">The texts to show.</param>
	public static void Information([NotNull] this IGenericInteraction genericInteraction,
		[NotNull] IServiceProvider serviceProvider, [NotNull, ItemNotNull] params string[] textArray)
	{
		Always.RequiresNotNull(genericInteraction, nameof(genericInteraction));
		Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
		Always.RequiresAllNotNull(textArray, nameof(textArray));

		genericInteraction.Information(serviceProvider, InteractionUtilities.MakeAlternatingStylesAndTextArray(textArray));
	}
}
