using System.Threading.Tasks;
using JetBrains.Annotations;
using BriviNex.BaseLib.Interaction;

namespace BriviNex.EasyOpc.UA.Toolkit;

/// <summary>
/// An interaction provider for when no interaction is possible: nothing is shown, and every question gets its default
/// answer at once.
/// </summary>
internal sealed class NullInteractionProvider : IInteractionProvider
{
	private sealed class NullGenericInteraction : IGenericInteraction
	{
		public Task<bool> AskYesNo(IServiceProvider serviceProvider, string title, string question, string promptId,
			bool defaultAnswer, int millisecondsTimeout) => Task.FromResult(defaultAnswer);

		public Task<int> ChooseSingle(IServiceProvider serviceProvider, string title, string question, string[] choiceArray,
			string promptId, bool verbose, int defaultChoice, int millisecondsTimeout) => Task.FromResult(defaultChoice);

		public void ClearScreen(IServiceProvider serviceProvider)
		{
		}

		public object Clone() => this;

		public IGenericInteraction CreateChildInteraction(IServiceProvider serviceProvider, string title) => this;

		public void Dispose()
		{
		}

		public void Fault(IServiceProvider serviceProvider, string title, object faultObject)
		{
		}

		public void Information(IServiceProvider serviceProvider, params (InteractionTextStyles Styles, string Text)[] stylesAndTextArray)
		{
		}

		public string InputString(IServiceProvider serviceProvider, string prompt) => null;

		public void Message(IServiceProvider serviceProvider, string title, string text)
		{
		}

		public void Progress(IServiceProvider serviceProvider, bool incremental, params string[] textArray)
		{
		}

		public void Warning(IServiceProvider serviceProvider, string title, object faultObject)
		{
		}
	}

	private NullInteractionProvider()
	{
	}

	/// <summary>
	/// The single instance.
	/// </summary>
	[NotNull]
	public static NullInteractionProvider Instance { get; } = new();

	/// <inheritdoc/>
	public IGenericInteraction GenericInteraction { get; } = new NullGenericInteraction();

	/// <inheritdoc/>
	public bool SilenceOtherConsole => false;

	/// <inheritdoc/>
	public bool SilenceOtherWindows => false;

	/// <inheritdoc/>
	public bool CanInteract() => false;

	/// <inheritdoc/>
	public object GetService(Type serviceType) => null;
}
