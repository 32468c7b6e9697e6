using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Threading.Tasks;

using JetBrains.Annotations;

using Microsoft.Extensions.DependencyInjection;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Interaction;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Forms.Common.Extensions;
using BriviNex.BaseLib.Forms.Common.Utilities;
using BriviNex.BaseLib.Forms.Globalization;
using BriviNex.BaseLib.Internal;

namespace BriviNex.BaseLib.Forms.Interaction
{
    /// <summary>
    /// The standard Windows Forms implementation of a generic interaction.
    /// </summary>
    [PublicAPI]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class WindowsFormsGenericInteraction : WindowsFormsInteractionBase, IGenericInteraction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WindowsFormsGenericInteraction"/> class.
        /// </summary>
        /// <param name="windowsFormsInteractionProvider">The <see cref="WindowsFormsInteractionProvider"/> instance.</param>
        public WindowsFormsGenericInteraction([NotNull] WindowsFormsInteractionProvider windowsFormsInteractionProvider)
            : base(Always.PassThroughNonNull(windowsFormsInteractionProvider, nameof(windowsFormsInteractionProvider)))
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="WindowsFormsGenericInteraction"/> class,
        /// by passing another instance.
        /// </summary>
        /// <param name="windowsFormsGenericInteraction">The <see cref="WindowsFormsGenericInteraction"/> instance.</param>
        public WindowsFormsGenericInteraction([NotNull] WindowsFormsGenericInteraction windowsFormsGenericInteraction)
            : base(Always.PassThroughNonNull(windowsFormsGenericInteraction, nameof(windowsFormsGenericInteraction)))
        {
        }


        #region ICloneable Members

        /// <summary>
        /// This class supports cloning.
        /// </summary>
        /// <returns>
        /// A copy of this class.
        /// </returns>
        public virtual object Clone()
        {
            // The copy is made through the copy constructor, so a subclass that overrides Clone
            // without calling this gets a plain WindowsFormsGenericInteraction, not its own type.
            return this.DeepClone();
        }

        #endregion


        #region IGenericInteraction Members

        /// <summary>
        /// Asks a yes/no question.
        /// </summary>
        /// <param name="serviceProvider"></param>
        /// <param name="title"></param>
        /// <param name="question">The question.</param>
        /// <param name="promptId">The prompt id.</param>
        /// <param name="defaultAnswer"><see langword="true"/> if the default answer is "yes", <see langword="false"/> if it is "no".</param>
        /// <param name="millisecondsTimeout">The interaction timeout, in milliseconds. Value &lt;see cref="Timeout.Infinite"/&gt; is used for an infinite timeout.</param>
        /// <returns>
        /// <see langword="true"/> if answered "yes", <see langword="false"/> if answered "no".
        /// </returns>
        public Task<bool> AskYesNo(IServiceProvider serviceProvider,
            string title, string question, string promptId, bool defaultAnswer, int millisecondsTimeout)
        {
            // The prompt id must be non-null but may be empty. Empty means no prompt line is
            // appended.
            Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
            Always.RequiresNotNull(title, nameof(title));
            Always.RequiresNotNull(question, nameof(question));
            Always.RequiresNotNull(promptId, nameof(promptId));

            string questionWithPrompt = question;
            // On Windows, question "Save?" with id "P1" becomes "Save?\r\n\r\nPrompt Id: P1", so
            // the id sits below a blank line.
            if (!String.IsNullOrEmpty(promptId))
            {
                questionWithPrompt += Environment.NewLine + Environment.NewLine + @"Prompt Id: " + promptId;
            }

            // Null was rejected above, so only an empty title falls back to the fixed caption.
            string messageTitle = String.IsNullOrEmpty(title) ? @"Yes/No Question" : title;

            // In a YesNo layout Button1 is Yes, so defaultAnswer true preselects Yes. Every result
            // other than DialogResult.Yes maps to false. The call blocks until the box closes, so
            // the returned task is already completed.
            return Task.FromResult(WindowsFormsInteractionProvider.Notifier
                .ShowMessageAndWait(questionWithPrompt, messageTitle,
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                                    defaultAnswer ? MessageBoxDefaultButton.Button1 : MessageBoxDefaultButton.Button2,
                                    millisecondsTimeout) == DialogResult.Yes);
        }


        /// <summary>
        /// Offers a choice of one of items.
        /// </summary>
        /// <param name="serviceProvider"></param>
        /// <param name="title"></param>
        /// <param name="question">The question.</param>
        /// <param name="choiceArray">The array of choice literals.</param>
        /// <param name="promptId">The prompt id.</param>
        /// <param name="verbose">List longer descriptions of all items as well, if available.</param>
        /// <param name="defaultChoice">The default choice.</param> 
        /// <param name="millisecondsTimeout">The interaction timeout, in milliseconds. Value &lt;see cref="Timeout.Infinite"/&gt; is used for an infinite timeout.</param>
        /// <returns>
        /// The index of chosen item.
        /// </returns>
        public Task<int> ChooseSingle(IServiceProvider serviceProvider,
            string title, string question, string[] choiceArray, string promptId,
            bool verbose, int defaultChoice, int millisecondsTimeout)
        {
            Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
            Always.RequiresNotNull(title, nameof(title));
            Always.RequiresNotNull(question, nameof(question));
            Always.RequiresAllNotNull(choiceArray, nameof(choiceArray));
            Always.RequiresNotNull(promptId, nameof(promptId));

            throw new NotImplementedException().SetErrorId("BriviNex.{AFE445A5}");
        }


        /// <summary>
        /// Clears screen.
        /// </summary>
        /// <param name="serviceProvider"></param>
        public void ClearScreen(IServiceProvider serviceProvider)
        {
            Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
        }


        /// <summary>
        /// Creates a child interaction class, on which several interactions can be grouped.
        /// </summary>
        /// <param name="serviceProvider"></param>
        /// <param name="title"></param>
        public virtual IGenericInteraction CreateChildInteraction(IServiceProvider serviceProvider, string title)
        {
            Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
            Always.RequiresNotNull(title, nameof(title));

            // The child is a new instance bound to this same provider, so it shares its notifier
            // and parameters.
            return new WindowsFormsGenericInteraction(this.WindowsFormsInteractionProvider);
        }


        /// <summary>
        /// Visualizes a fault, based on the designated object or exception.
        /// </summary>
        /// <param name="serviceProvider"></param>
        /// <param name="title">The title string.</param>
        /// <param name="faultObject">The fault object or exception.</param>
        public void Fault(IServiceProvider serviceProvider, string title, object faultObject)
        {
            Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
            Always.RequiresNotNull(title, nameof(title));

            // Owner is null when the service provider has no IWin32Window registered. Faults
            // always go to ErrorBox, whatever ParallelInteraction says.
            var owner = serviceProvider.GetService<IWin32Window>();

            // An exception gets the exception view with the title as caption, and nothing else
            // runs.
            if (faultObject is Exception exception)
            {
                ErrorBox.ShowException(owner, title, exception);
                return;
            }

            // With no fault object, the title becomes the body and "Error" the caption. This
            // mirrors Warning.
            if (faultObject == null)
            {
                ErrorBox.ShowText(owner, @"Error", title);
            }
            else
            {
                // Any other object is shown through its ToString text.
                string ds = faultObject.ToString();
                ErrorBox.ShowText(owner, title, ds);
            }
        }


        /// <summary>
        /// Visualizes informative part of a message which will be partly added later.
        /// </summary>
        /// <param name="serviceProvider"></param>
        /// <param name="stylesAndTextArray">Array of styles and text, by parts of information.</param>
        public void Information(IServiceProvider serviceProvider, params (InteractionTextStyles Styles, string Text)[] stylesAndTextArray)
        {
            Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
            Always.RequiresNotNull(stylesAndTextArray, nameof(stylesAndTextArray));

            // Styles are dropped and the texts are joined with no separator. For example, ("Saved
            // ", "3 files") shows "Saved 3 files". A null Text counts as empty.
            Message(serviceProvider, @"Message", String.Concat(stylesAndTextArray.Select(tuple => tuple.Text)));
        }


        /// <summary>
        /// Asks for an input string.
        /// </summary>
        /// <param name="serviceProvider"></param>
        /// <param name="prompt"></param>
        public string InputString(IServiceProvider serviceProvider, string prompt)
        {
            Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
            Always.RequiresNotNull(prompt, nameof(prompt));

            throw new NotImplementedException().SetErrorId("BriviNex.{C472384C}");
        }


        /// <summary>
        /// Visualizes a message.
        /// </summary>
        /// <param name="serviceProvider"></param>
        /// <param name="title">The title string.</param>
        /// <param name="text">The text.</param>
        public void Message(IServiceProvider serviceProvider, string title, string text)
        {
            Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
            Always.RequiresNotNull(title, nameof(title));
            Always.RequiresNotNull(text, nameof(text));

            // Same path as Warning, differing only in the icon.
            ShowMessage(serviceProvider, title, text, MessageBoxIcon.Information);
        }


        /// <summary>
        /// Sends progress emphemeral signal.
        /// </summary>
        /// <param name="serviceProvider"></param>
        /// <param name="incremental">
        /// The mode of progress.
        /// If <see langword="true"/>, the individual pieces of work progress to a cumulative display in the same area.
        /// If <see langword="false"/>, each piece of work has a separate screen display area.
        /// </param>
        /// <param name="textArray">The array of texts to send. Individual array element text can be an &lt;see langword="empty"/&gt; string.</param>
        public void Progress(IServiceProvider serviceProvider, bool incremental, params string[] textArray)
        {
            Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
            Always.RequiresAllNotNull(textArray, nameof(textArray));

            throw new NotImplementedException().SetErrorId("BriviNex.{C77A49BC}");
        }


        /// <summary>
        /// Visualizes a warning, based on the designated object (including exception) or a string.
        /// </summary>
        /// <param name="serviceProvider"></param>
        /// <param name="title">The title string.</param>
        /// <param name="faultObject">The fault object or exception or a string.</param>
        public void Warning(IServiceProvider serviceProvider, string title, object faultObject)
        {
            Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
            Always.RequiresNotNull(title, nameof(title));

            string message;
            if (faultObject is Exception exception)
            {
                // Only the message is shown, not the stack trace. The ?? covers a Message override
                // that returns null.
                message = exception.Message ?? "";
            }
            else if (faultObject == null)
            {
                // With no object, the title moves into the body and the caption becomes "Warning".
                // For example, Warning(sp, "Disk low", null) shows "Disk low" under "Warning".
                message = title;
                title = "Warning";
            }
            else
            {
                // Strings and other objects are shown as their ToString text.
                message = faultObject.ToString();
            }
            ShowMessage(serviceProvider, title, message, MessageBoxIcon.Warning);
        }


        #endregion // IGenericInteraction Members


        /// <summary>
        /// Performs deep cloning of the instance.
        /// </summary>
        [NotNull]
        private WindowsFormsGenericInteraction DeepClone()
        {
            // Goes through the copy constructor, so the clone is built from this instance rather
            // than from the provider.
            return new WindowsFormsGenericInteraction(this);
        }


        /// <summary>
        /// Displays message (used for both Message() and Warning()), using
        /// whatever mechanism is decided by provider inner settings ("parallel interaction").
        /// </summary>
        /// <param name="serviceProvider"></param>
        /// <param name="title">The title.</param>
        /// <param name="text">The text.</param>
        /// <param name="messageBoxIcon">The icon to use. One of MessageBoxIcon.None, .Information and .Warning.</param>
        private void ShowMessage([JetBrains.Annotations.NotNull] IServiceProvider serviceProvider,
            [JetBrains.Annotations.NotNull] string title, [JetBrains.Annotations.NotNull] string text,
            MessageBoxIcon messageBoxIcon)
        {
            // With parallel interaction the notifier shows the message and waits with no timeout,
            // so this call returns only when the user closes it.
            if (WindowsFormsInteractionProvider.Parameters.ParallelInteraction)
            {
                // Because of the layout, it is safer to use the notifier to display the messages
                WindowsFormsInteractionProvider.Notifier.ShowMessageAndWait(text, title,
                    MessageBoxButtons.OK, messageBoxIcon, MessageBoxDefaultButton.Button1, Timeout.Infinite);
            }
            else
            {
                // Otherwise a modal box is used, owned by the service provider's window, or with
                // no owner when none is registered.
                var owner = serviceProvider.GetService<IWin32Window>();
                RtlAwareMessageBox.Show(owner, text, title, MessageBoxButtons.OK, messageBoxIcon);
            }
        }
    }
}
