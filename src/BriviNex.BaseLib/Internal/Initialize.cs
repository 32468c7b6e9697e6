using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Internal
{
    /// <summary>
    /// Provides a way to "lazily" initialize a value, with various settings for initialization mode and thread safety.
    /// </summary>
    /// <typeparam name="T">
    /// Specifies the type of object that is being initialized.
    /// </typeparam>
    [Serializable]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [DebuggerTypeProxy(typeof(InitializeDebuggerTypeProxy<>))]
    [DebuggerDisplay("InitializationMode={InitializationMode}, ThreadSafetyMode={ThreadSafetyMode}, IsValueCreated={IsValueCreated}, Value={ValueForDebugDisplay}")]
    [HostProtection(SecurityAction.LinkDemand, Synchronization = true, ExternalThreading = true)]
    public sealed class Initialize<T> : Initialize, IInitialize<T>
    {
        /// <summary>
        /// The default constructor builds the value with Activator.CreateInstance, so T needs an
        /// accessible parameterless constructor. The mode comes from
        /// Configuration.InitializationMode, so a failure may surface here or at the first Value
        /// read.
        /// </summary>
        public Initialize()
            : this(() => (T) Activator.CreateInstance(typeof(T)), LazyThreadSafetyMode.ExecutionAndPublication) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Initialize{T}"/> class.
        /// When lazy initialization occurs, the specified initialization function is used.
        /// </summary>
        /// <param name="valueFactory">
        /// The delegate that is invoked to produce the lazily initialized value when it is needed. May not be a <c>null</c> reference.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="valueFactory"/> is a null reference (Nothing in Visual Basic).
        /// </exception>
        public Initialize([NotNull] Func<T> valueFactory)
            : this(Always.PassThroughNonNull(valueFactory, nameof(valueFactory)),
                LazyThreadSafetyMode.ExecutionAndPublication) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Initialize{T}"/> class.
        /// When lazy initialization occurs, the specified initialization function is used.
        /// </summary>
        /// <param name="valueFactory">
        /// The delegate that is invoked to produce the lazily initialized value when it is needed. May not be a <c>null</c> reference.
        /// </param>
        /// <param name="threadSafetyMode">
        /// One of the enumeration values that specifies the thread safety mode.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="valueFactory"/> is a null reference (Nothing in Visual Basic).
        /// </exception>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <paramref name="threadSafetyMode"/> contains an invalid value.
        /// </exception>
        public Initialize([NotNull] Func<T> valueFactory, LazyThreadSafetyMode threadSafetyMode)
            : this(Always.PassThroughNonNull(valueFactory, nameof(valueFactory)), threadSafetyMode,
                Configuration.InitializationMode) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Initialize{T}"/> class.
        /// When lazy initialization occurs, the specified initialization function is used.
        /// </summary>
        /// <param name="valueFactory">
        /// The delegate that is invoked to produce the lazily initialized value when it is needed. May not be a <c>null</c> reference.
        /// </param>
        /// <param name="threadSafetyMode">
        /// One of the enumeration values that specifies the thread safety mode.
        /// </param>
        /// <param name="initializationMode">The initialization mode.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="valueFactory"/> is a null reference (Nothing in Visual Basic).
        /// </exception>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <paramref name="threadSafetyMode"/> contains an invalid value.
        /// </exception>
        public Initialize([NotNull] Func<T> valueFactory, LazyThreadSafetyMode threadSafetyMode,
            InitializationMode initializationMode)
            : this(Always.PassThroughNonNull(valueFactory, nameof(valueFactory)), threadSafetyMode,
                initializationMode, Configuration.BackgroundThreadPriority) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Initialize{T}"/> class.
        /// When lazy initialization occurs, the specified initialization function is used.
        /// </summary>
        /// <param name="valueFactory">
        /// The delegate that is invoked to produce the lazily initialized value when it is needed. May not be a <c>null</c> reference.
        /// </param>
        /// <param name="threadSafetyMode">
        /// One of the enumeration values that specifies the thread safety mode.
        /// </param>
        /// <param name="initializationMode">The initialization mode.</param>
        /// <param name="backgroundThreadPriority">The priority of the background thread.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="valueFactory"/> is a null reference (Nothing in Visual Basic).
        /// </exception>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <paramref name="threadSafetyMode"/> contains an invalid value.
        /// </exception>
        public Initialize([NotNull] Func<T> valueFactory, LazyThreadSafetyMode threadSafetyMode,
            InitializationMode initializationMode, ThreadPriority? backgroundThreadPriority)
        {
            // This constructor is public and callers can reach it directly, so it checks the
            // factory itself and does not rely only on the chained overloads.
            Always.RequiresNotNull(valueFactory, nameof(valueFactory));

            // Both modes are stored before the switch. IsValueCreated and Value dispatch on
            // InitializationMode, so it must match the one field the switch fills.
            ThreadSafetyMode = threadSafetyMode;
            InitializationMode = initializationMode;
            switch (InitializationMode)
            {
                // An unrecognised mode fills no field: the value is then never created,
                // IsValueCreated stays false and Value returns default.
                default:
                    break;
                // Eager mode runs the factory on the constructing thread, and an exception from it
                // propagates out of the constructor. The thread-safety mode has no effect on this
                // creation.
                case InitializationMode.Eager:
                    _value = valueFactory();
                    break;
                // Background creation is handed to Background.Create together with the
                // thread-safety mode and the priority, which may be null.
                case InitializationMode.Background:
                    _background = Background.Create(valueFactory, threadSafetyMode, backgroundThreadPriority);
                    break;
                // Lazy<T> rejects an undefined thread-safety mode with
                // ArgumentOutOfRangeException, which is where that documented exception comes from
                // in this mode.
                case InitializationMode.Lazy:
                    _lazy = new Lazy<T>(valueFactory, threadSafetyMode);
                    break;

            }
        }

        /// <summary>
        /// Exactly one of _value, _background and _lazy is used per instance, chosen by
        /// InitializationMode; the other two stay at their default.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly T _value;

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IInitialize<T> _background;

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Lazy<T> _lazy;

        /// <summary>
        /// Gets if the value of the current <see cref="IInitialize{T}"/> object has been created.
        /// </summary>
        /// <value>
        /// true if the value of the current <see cref="IInitialize{T}"/> instance has been created; false if the value has not yet been created.
        /// </value>
        /// <remarks>
        /// If initialization is lazy, this property returns false until the <see cref="Value"/> property is accessed for the first time.
        /// If initialization is eager, this property returns true from the moment the <see cref="IInitialize{T}"/> object has been constructed.
        /// If initialization is in background, which to say, a background thread was kicked but is still running, this property returns
        /// false until the background thread has finished running.
        /// </remarks>
        public bool IsValueCreated
        {
            get
            {
                switch (InitializationMode)
                {
                    case InitializationMode.Eager:
                        return true;
                    // Reads _background without a null check, because this branch is reached only
                    // when the constructor assigned it.
                    case InitializationMode.Background:
                        return _background.IsValueCreated;
                    // For Lazy<T> this stays false after the factory has thrown.
                    case InitializationMode.Lazy:
                        return _lazy.IsValueCreated;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Gets the lazily initialized value of the current <see cref="IInitialize{T}"/> object.
        /// </summary>
        /// <returns>
        /// The lazily initialized value of the current <see cref="IInitialize{T}"/> object.
        /// </returns>
        /// <exception cref="MissingMemberException">
        /// The object that is being lazily initialized does not have a public, parameterless constructor.
        /// </exception>
        /// <exception cref="MemberAccessException">
        /// Permissions to access the constructor of the object that is being lazily initialized are missing.
        /// </exception>
        /// <exception cref="InvalidOperationException">
        /// <para>
        /// The initialization function tries to access <see cref="Value"/> on this instance.
        /// </para>
        /// <para>
        /// When trying to access <see cref="Value"/> property in background-initialized instance,
        /// and the background thread failed to compute it.
        /// </para>
        /// </exception>
        /// <exception cref="Exception">
        /// An exception thrown by the initialization function is passed through.
        /// </exception>
        public T Value
        {
            get
            {

                switch (InitializationMode)
                {
                    // Returns the stored result without synchronisation; it was fixed in the
                    // constructor and the field is readonly.
                    case InitializationMode.Eager:
                        return _value;
                    case InitializationMode.Background:
                        return _background.Value;
                    case InitializationMode.Lazy:
                        // A factory that threw rethrows on each read, except in PublicationOnly
                        // mode, where the factory runs again.
                        return _lazy.Value;
                    default:
                        return default;
                }

            }
        }

        /// <summary>
        /// Gets the effective initialization mode of the <see cref="Initialize{T}"/>.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal InitializationMode InitializationMode { get; private set; }

        /// <summary>
        /// Gets the effective thread-safety mode.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal LazyThreadSafetyMode ThreadSafetyMode { get; private set; }

        /// <summary>
        /// Gets the value that is safe for passing to debugger directly.
        /// </summary>
        /// <remarks>
        /// Debugger is also prone to produce an exception for an exception.
        /// If there is an error initializing the value, this property do not produce the exception by itself.
        /// </remarks>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal T ValueForDebugDisplay
        {
            // Reads Value only once IsValueCreated is true, so inspecting an instance does not run
            // a lazy factory or rethrow its cached exception.
            get { return !IsValueCreated ? default : Value; }
        }

        /// <summary>
        /// Creates and returns a string representation of the <see cref="Value"/> property
        /// for this instance. If the value has been created, this method returns the result of calling
        /// <see cref="Object.ToString"/> on the value, or an empty string if the value is null;
        /// otherwise, it returns a text saying that the value has not yet been created.
        /// </summary>
        public override string ToString()
        {
            // A created value of null gives an empty string. A value not yet created, or a lazy
            // factory that failed, gives the fixed text.
            return IsValueCreated ? Value?.ToString() ?? "" : "Value has not yet been created.";
        }
    }

    /// <summary>
    /// Debugger view of Initialize. Value goes through ValueForDebugDisplay, so expanding it in the
    /// debugger never forces a lazy value.
    /// </summary>
    internal sealed class InitializeDebuggerTypeProxy<T>
    {
        [NotNull]
        private readonly Initialize<T> _initialize;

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
    }
}
