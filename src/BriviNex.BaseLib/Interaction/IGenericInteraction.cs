using System;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Interaction
{
    /// <summary>
    ///   A generic interface for interacting with the user.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    public interface IGenericInteraction : IDisposable, IInteraction, ICloneable
    {
        /// <summary>
        ///   Asks a yes-no question asynchronously.
        /// </summary>
        /// <param name="serviceProvider">A service provider.</param>
        /// <param name="title">A title of the interaction message window.</param>
        /// <param name="question">A question to ask. May consist of multiple lines and may be empty.</param>
        /// <param name="promptId">
        ///   An identifier of the prompt, to be used for repeated prompts. Specify an empty string to prevent this feature.
        /// </param>
        /// <param name="defaultAnswer">
        ///   Specifies the default answer. Used typically when an interactive operation is consecutively repeated
        ///   (distinguished using the <paramref name="promptId"/>, which must be non-empty).
        /// </param>
        /// <param name="millisecondsTimeout">
        ///   A number of milliseconds to wait for task completion, or <strong>Timeout.Infinite</strong> (-1) to wait indefinitely.
        /// </param>
        /// <returns>
        ///   A task object that will give a <strong>true</strong> or <strong>false</strong> value
        ///   as a result upon completion.
        /// </returns>
        [NotNull]
        Task<Boolean> AskYesNo([NotNull] IServiceProvider serviceProvider, [NotNull] string title,
            [NotNull] string question, [NotNull] string promptId, Boolean defaultAnswer, int millisecondsTimeout);

        /// <summary>
        ///   Asks a single choice question asynchronously.
        /// </summary>
        /// <param name="serviceProvider">A service provider.</param>
        /// <param name="title">A title of the interaction message window.</param>
        /// <param name="question">A question to ask. May consist of multiple lines and may be empty.</param>
        /// <param name="choiceArray">
        ///   An array of choice texts. It must contain at least one choice. Each single choice can consist of multiple lines.
        /// </param>
        /// <param name="promptId">
        ///   An identifier of the prompt, to be used for repeated prompts. Specify an empty string to prevent this feature.
        /// </param>
        /// <param name="verbose">
        ///   Specifies a desire to output a text describing how the user selected the choice.
        /// </param>
        /// <param name="defaultChoice">
        ///   Specifies the one-based index of the default choice. Used typically when an interactive operation is consecutively repeated
        ///   (distinguished using the <paramref name="promptId"/>, which must be non-empty).
        /// </param>
        /// <param name="millisecondsTimeout">
        ///   A number of milliseconds to wait for task completion, or <strong>Timeout.Infinite</strong> (-1) to wait indefinitely.
        /// </param>
        /// <returns>
        ///   Task object that will have a one-based index of the single choice made upon completion.
        /// </returns>
        [NotNull]
        Task<System.Int32> ChooseSingle([NotNull] IServiceProvider serviceProvider, [NotNull] string title,
            [NotNull] string question, [NotNull] [ItemNotNull] string[] choiceArray, [NotNull] string promptId, bool verbose,
            int defaultChoice, int millisecondsTimeout);

        /// <summary>
        ///   Clears all text in the interaction message window, if such a window exists.
        /// </summary>
        /// <param name="serviceProvider">A service provider.</param>
        void ClearScreen([NotNull] IServiceProvider serviceProvider);

        /// <summary>
        /// Creates a child interaction with a given title.
        /// </summary>
        /// <param name="serviceProvider">A service provider.</param>
        /// <param name="title">A title of the child interaction.</param>
        [NotNull]
        IGenericInteraction CreateChildInteraction([NotNull] IServiceProvider serviceProvider, [NotNull] string title);

        /// <summary>
        /// Asynchronously reports a fatal situation.
        /// </summary>
        /// <param name="serviceProvider">A service provider.</param>
        /// <param name="title">A title of the interaction message window.</param>
        /// <param name="faultObject">An object, usually an exception, indicating the fault.
        /// Pass <strong>null</strong> if not available.
        /// </param>
        /// <remarks>
        /// <para>
        /// The situation is described by a <paramref name="faultObject"/>. Typically it is an exception.
        /// </para>
        /// <para>
        /// The implementation of this method should <strong>not</strong> block.
        /// </para>
        /// </remarks>
        void Fault([NotNull] IServiceProvider serviceProvider, [NotNull] string title, [CanBeNull] Object faultObject);

        /// <summary>
        ///   Reports information consisting of styled text parts.
        /// </summary>
        /// <param name="serviceProvider">A service provider.</param>
        /// <param name="stylesAndTextArray">An array of tuples with text styles and text.</param>
        void Information([NotNull] IServiceProvider serviceProvider,
            [NotNull] params (InteractionTextStyles Styles, string Text)[] stylesAndTextArray);

        /// <summary>
        /// Asks the user for a string and returns it.
        /// </summary>
        /// <param name="serviceProvider">A service provider.</param>
        /// <param name="prompt">A prompt to display.</param>
        /// <returns>A string value that the user entered, or <strong>null</strong> if the request could not be performed.</returns>
        [CanBeNull]
        string InputString([NotNull] IServiceProvider serviceProvider, [NotNull] string prompt);

        /// <summary>
        ///   Asynchronously reports a message.
        /// </summary>
        /// <param name="serviceProvider">A service provider.</param>
        /// <param name="title">A title of the interaction message window.</param>
        /// <param name="text">A text for the interaction message window. May consist of multiple lines and may be empty.</param>
        void Message([NotNull] IServiceProvider serviceProvider, [NotNull] string title, [NotNull] string text);

        /// <summary>
        ///   Reports progress, using the given text lines.
        /// </summary>
        /// <param name="serviceProvider">A service provider.</param>
        /// <param name="incremental">
        ///   A Boolean value specifying whether the method shall write the text incrementally, rather than overwriting lines.
        /// </param>
        /// <param name="textArray">The text lines to report.</param>
        void Progress([NotNull] IServiceProvider serviceProvider, bool incremental,
            [NotNull] [ItemNotNull] params string[] textArray);

        /// <summary>
        /// Asynchronously reports a warning.
        /// </summary>
        /// <param name="serviceProvider">A service provider.</param>
        /// <param name="title">A title of the interaction message window.</param>
        /// <param name="faultObject">An object, usually an exception, indicating the warning.
        /// Pass <strong>null</strong> if not available.
        /// </param>
        /// <remarks>
        /// <para>
        /// The situation is described by a <paramref name="faultObject"/>. Typically it is an exception.
        /// </para>
        /// <para>
        /// The implementation of this method should <strong>not</strong> block.
        /// </para>
        /// </remarks>
        void Warning([NotNull] IServiceProvider serviceProvider, [NotNull] string title, [CanBeNull] Object faultObject);
    }
}
