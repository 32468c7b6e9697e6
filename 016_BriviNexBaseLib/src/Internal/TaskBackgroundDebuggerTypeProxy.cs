/*
 * Presents a TaskBackground<T> to the debugger as three read-only properties that forward to it.
 * Value goes through ValueForDebugDisplay, which gives default until the value exists, so
 * inspecting never runs the factory or cancels the background task.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
// ReSharper disable InconsistentNaming
using System.Threading;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Internal
{
    [SuppressMessage("ReSharper", "ClassNeverInstantiated.Local")]
    internal sealed class TaskBackgroundDebuggerTypeProxy<T>
    {
        public TaskBackgroundDebuggerTypeProxy([NotNull] TaskBackground<T> taskBackground)
        {
            this._taskBackground = Check.PassThroughNonNull(taskBackground, nameof(taskBackground));
        }


        public bool IsValueCreated => this._taskBackground.IsValueCreated;
        // ReSharper disable once AssignNullToNotNullAttribute
        [CanBeNull]
        public T Value => this._taskBackground.ValueForDebugDisplay;
        /// <summary>
        /// Shows the mode passed to the constructor, which can differ from the inner Lazy's mode:
        /// None becomes ExecutionAndPublication while a background task can run.
        /// </summary>
        public LazyThreadSafetyMode ThreadSafetyMode => this._taskBackground.ThreadSafetyMode;


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly TaskBackground<T> _taskBackground;
    }
}
