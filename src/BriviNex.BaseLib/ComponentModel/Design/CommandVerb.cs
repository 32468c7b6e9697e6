using System;
using System.ComponentModel.Design;
using System.Drawing;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.ComponentModel.Design
{
    /// <summary>
    /// A designer verb that runs an action, with the category and image under which user interfaces show it.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    public class CommandVerb : CommonDesignerVerb
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CommandVerb"/> class.
        /// </summary>
        /// <param name="text">The text of the verb (as shown in menus).</param>
        /// <param name="action">The action run when the verb is invoked.</param>
        public CommandVerb([CanBeNull] string text, [NotNull] Action action)
            : this(text, action, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CommandVerb"/> class, with a handler of the errors of the action.
        /// </summary>
        /// <param name="text">The text of the verb (as shown in menus).</param>
        /// <param name="action">The action run when the verb is invoked.</param>
        /// <param name="unexpectedErrorAction">Called with the exception, the name of the method where it occurred, and
        /// the verb, when the action (or another method of the verb) fails. Can be <c>null</c>.</param>
        public CommandVerb([CanBeNull] string text, [NotNull] Action action,
            [CanBeNull] Action<Exception, string, CommandVerb> unexpectedErrorAction)
            : base(text, null)
        {
            Always.RequiresNotNull(action, nameof(action));

            _action = action;
            _unexpectedErrorAction = unexpectedErrorAction;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CommandVerb"/> class, with a handler of the errors of the action, and
        /// a command identifier.
        /// </summary>
        /// <param name="text">The text of the verb (as shown in menus).</param>
        /// <param name="action">The action run when the verb is invoked.</param>
        /// <param name="unexpectedErrorAction">Called with the exception, the name of the method where it occurred, and
        /// the verb, when the action (or another method of the verb) fails. Can be <c>null</c>.</param>
        /// <param name="commandID">The command identifier of the verb.</param>
        public CommandVerb([CanBeNull] string text, [NotNull] Action action,
            [CanBeNull] Action<Exception, string, CommandVerb> unexpectedErrorAction, [CanBeNull] CommandID commandID)
            : base(text, null, commandID)
        {
            Always.RequiresNotNull(action, nameof(action));

            _action = action;
            _unexpectedErrorAction = unexpectedErrorAction;
        }

        /// <summary>
        /// Gets or sets the category of the verb; user interfaces group the verbs of the same category.
        /// </summary>
        [CanBeNull]
        public string Category { get; set; }

        /// <summary>
        /// Gets or sets the image shown with the verb.
        /// </summary>
        [CanBeNull]
        public Image Image { get; set; }

        /// <inheritdoc />
        protected override void OnUnexpectedError(Exception exception, string methodName = null)
        {
            base.OnUnexpectedError(exception, methodName);
            _unexpectedErrorAction?.Invoke(exception, methodName, this);
        }

        /// <inheritdoc />
        protected override void UnsafeInvoke()
        {
            _action();
        }

        /// <inheritdoc />
        protected override void UnsafeInvoke(object arg)
        {
            _action();
        }

        [NotNull]
        private readonly Action _action;

        [CanBeNull]
        private readonly Action<Exception, string, CommandVerb> _unexpectedErrorAction;
    }
}
