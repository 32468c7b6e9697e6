/*
 * Wraps a value factory and produces its value in one of three ways picked at construction: eager,
 * where the factory runs inside the constructor; background, handed to a holder built by
 * Background.Create; or lazy, through a standard Lazy<T>. The chosen mode is stored, and every
 * read of IsValueCreated and Value switches on it to reach whichever field that mode filled.
 * Shorter constructors chain down to the full one, taking missing settings from
 * Initialize.Configuration. InitializeDebuggerTypeProxy gives debuggers a view that reads the
 * value through ValueForDebugDisplay.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Internal
{
    [Serializable]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [DebuggerTypeProxy(typeof(InitializeDebuggerTypeProxy<>))]
    [DebuggerDisplay("InitializationMode={InitializationMode}, ThreadSafetyMode={ThreadSafetyMode}, IsValueCreated={IsValueCreated}, Value={ValueForDebugDisplay}")]
    [HostProtection(SecurityAction.LinkDemand, Synchronization = true, ExternalThreading = true)]
    public sealed class Initialize<T> : Initialize, IInitialize<T>
    {
        #region Construction

        /// <summary>
        /// Builds T through Activator.CreateInstance, so T needs a public parameterless
        /// constructor; if it lacks one, the failure surfaces when the factory runs, which in eager
        /// mode is during construction.
        /// </summary>
        public Initialize()
            : this(() => (T)Activator.CreateInstance(typeof(T)), LazyThreadSafetyMode.ExecutionAndPublication)
        {
        }

        public Initialize([NotNull] Func<T> valueFactory)
            : this(Always.PassThroughNonNull(valueFactory, nameof(valueFactory)), LazyThreadSafetyMode.ExecutionAndPublication)
        {
        }

        /// <summary>
        /// The initialization mode, and in the next overload the background thread priority, are
        /// read from Initialize.Configuration at construction time, so later configuration changes
        /// do not affect this instance.
        /// </summary>
        public Initialize([NotNull] Func<T> valueFactory, LazyThreadSafetyMode threadSafetyMode)
            : this(Always.PassThroughNonNull(valueFactory, nameof(valueFactory)), threadSafetyMode,
                Initialize.Configuration.InitializationMode)
        {
        }

        public Initialize([NotNull] Func<T> valueFactory, LazyThreadSafetyMode threadSafetyMode, InitializationMode initializationMode)
            : this(Always.PassThroughNonNull(valueFactory, nameof(valueFactory)), threadSafetyMode, initializationMode,
                Initialize.Configuration.BackgroundThreadPriority)
        {
        }

        public Initialize([NotNull] Func<T> valueFactory, LazyThreadSafetyMode threadSafetyMode, InitializationMode initializationMode,
            ThreadPriority? backgroundThreadPriority)
        {
            Always.RequiresNotNull(valueFactory, nameof(valueFactory));

            InitializationMode = initializationMode;
            ThreadSafetyMode = threadSafetyMode;
            switch (InitializationMode)
            {
                case InitializationMode.Eager:
                    // Eager mode runs the factory synchronously on the constructing thread; any
                    // exception it throws escapes from the constructor, and the stored
                    // thread-safety mode has no effect.
                    _value = valueFactory();
                    return;
                case InitializationMode.Background:
                    // A null priority is passed through unchanged to Background.Create.
                    _background = Background.Create(valueFactory, threadSafetyMode, backgroundThreadPriority);
                    return;
                case InitializationMode.Lazy:
                    _lazy = new Lazy<T>(valueFactory, threadSafetyMode);
                    return;
                // An undefined mode leaves all three fields unset, so IsValueCreated reports false
                // and Value returns default(T).
                default:
                    return;
            }
        }

        #endregion

        #region Overrides of Object

        public override string ToString()
        {
            // Checking IsValueCreated first keeps ToString from forcing the factory to run; a
            // created value that is null yields an empty string.
            if (!IsValueCreated)
                return "Value has not yet been created.";

            return Value?.ToString() ?? "";
        }

        #endregion

        #region IInitialize<T> Members

        public bool IsValueCreated
        {
            get
            {
                switch (InitializationMode)
                {
                    case InitializationMode.Eager:
                        return true;
                    case InitializationMode.Background:
                        return _background.IsValueCreated;
                    case InitializationMode.Lazy:
                        return _lazy.IsValueCreated;
                    default:
                        return false;
                }
            }
        }

        public T Value
        {
            get
            {
                switch (InitializationMode)
                {
                    case InitializationMode.Eager:
                        return _value;
                    case InitializationMode.Background:
                        return _background.Value;
                    case InitializationMode.Lazy:
                        return _lazy.Value;
                    default:
                        return default(T);
                }
            }
        }

        #endregion

        #region Internal

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal InitializationMode InitializationMode { get; private set; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal LazyThreadSafetyMode ThreadSafetyMode { get; private set; }

        /// <summary>
        /// Used by the debugger display; it returns default(T) until the value exists instead of
        /// reading Value, which in lazy mode would run the factory.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal T ValueForDebugDisplay
        {
            get
            {
                if (!IsValueCreated)
                    return default(T);
                return Value;
            }
        }

        /// <summary>
        /// At most one of _background, _lazy and _value is assigned, matching InitializationMode;
        /// the others keep their defaults.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IInitialize<T> _background;

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Lazy<T> _lazy;

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly T _value;

        #endregion
    }

    internal sealed class InitializeDebuggerTypeProxy<T>
    {
        public InitializeDebuggerTypeProxy([NotNull] Initialize<T> initialize)
        {
            _initialize = Check.PassThroughNonNull(initialize, nameof(initialize));
        }

        public bool IsValueCreated
        {
            get { return _initialize.IsValueCreated; }
        }

        [CanBeNull]
        public T Value
        {
            get { return _initialize.ValueForDebugDisplay; }
        }

        public LazyThreadSafetyMode ThreadSafetyMode
        {
            get { return _initialize.ThreadSafetyMode; }
        }

        [NotNull]
        private readonly Initialize<T> _initialize;
    }
}
