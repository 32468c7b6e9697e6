using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.DotProlog.InputOutput;
using BriviNex.DotProlog.Processing;
using System;
using System.Diagnostics;
using System.IO;
using Console = System.Console;

namespace BriviNex.DotProlog.Execution
{
    /// <summary>
    /// Environment for application execution.
    /// </summary>
    /// <remarks>
    /// <para>
    /// I/O streamm StandardInput is by default of type <see cref="TextStream"/>.
    /// You can specify a different implementation by passing it to constructor when creating a custom environment.
    /// </para>
    /// </remarks>
    public class Environment : IEnvironment
    {
        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="flags">Flags.</param>
        public Environment([NotNull] IFlags flags)
        {
            // Contract
            Always.RequiresNotNull(flags, nameof(flags));
			
            // Main
            Flags = flags;

            // Both streams are built through virtual methods called from the constructor, so an
            // override runs before any derived constructor body has run and must not rely on
            // fields that body sets. Input is created before output.
            StandardInputStream = CreateStandardInputStream();
            StandardOutputStream = CreateStandardOutputStream();

            // The current streams start as the standard ones, so the non-null current-stream
            // fields hold a value before any caller can read them.
            _currentInputStream = StandardInputStream;
            _currentOutputStream = StandardOutputStream;
        }

        /// <summary>
        /// Finalizer
        /// </summary>
        ~Environment()
        {
            // Passing false leaves the streams alone and only marks the object disposed. Other
            // managed objects may already have been finalized at this point.
            Dispose(false);
        }

        #endregion
        #region Public Static Properties

        /// <summary>
        /// Gets a new instance of <see cref="Flags"/> that are set to default values.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static IFlags DefaultFlags
        {
            // Each read returns a new instance, so changing the result never alters the defaults
            // seen by other callers.
            get { return new Flags(); }
        }

        /// <summary>
        /// Default options for the standard input stream.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static StreamOptions StandardInputStreamOptions
        {
            get
            {
                // A fresh object on every read lets a caller adjust the options without affecting
                // later environments. Input resets on end of file and cannot be repositioned.
                return new StreamOptions
                {
                    Alias = "user_input",
                    EofAction = EofAction.Reset,
                    Reposition = false,
                    Type = StreamType.Text,
                };
            }
        }

        /// <summary>
        /// Default options for the standard output stream.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static StreamOptions StandardOutputStreamOptions
        {
            get
            {
                // Built anew on every read, like the input options.
                return new StreamOptions
                {
                    Alias = "user_output",
                    EofAction = EofAction.Reset,
                    Reposition = false,
                    Type = StreamType.Text,
                };
            }
        }

        #endregion
        #region Private Constants and Fields

        private const InputOutputMode StandardInputStreamMode = InputOutputMode.Read;
        /// <summary>
        /// Output is opened for appending and input for reading only; the created text streams take
        /// these modes from here.
        /// </summary>
        private const InputOutputMode StandardOutputStreamMode = InputOutputMode.Append;

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IStream _currentInputStream;

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IStream _currentOutputStream;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _disposed;

        #endregion
        #region Public Properties

        /// <summary>
        /// The currently used input stream.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        public IStream CurrentInputStream
        {
            get { return _currentInputStream; }
            set
            {
                // Null is rejected with ArgumentNullException. The replaced stream is not disposed
                // here, so whoever installed it keeps ownership of it.
                _currentInputStream = Always.PassThroughNonNull(value, nameof(value));
            }
        }

        /// <summary>
        /// The currently used output stream.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        public IStream CurrentOutputStream
        {
            get { return _currentOutputStream; }
            set
            {
                _currentOutputStream = Always.PassThroughNonNull(value, nameof(value));
            }
        }

        /// <summary>
        /// Flags.
        /// </summary>
        public IFlags Flags { get; }

        /// <summary>
        /// <see cref="IStream"/> for the standard input.
        /// </summary>
        public IStream StandardInputStream { get; }

        /// <summary>
        /// <see cref="IStream"/> for the standard output.
        /// </summary>
        public IStream StandardOutputStream { get; }

        #endregion
        #region Private and Protected Methods
		
        /// <summary>
        /// Creates the standard output stream
        /// </summary>
        [NotNull]
        protected virtual TextStream CreateStandardOutputStream()
        {
            // Wraps whatever OpenStandardOutput returns, so overriding that method is enough to
            // redirect output.
            return TextStream.Create(StandardOutputStreamMode, StandardOutputStreamOptions, OpenStandardOutput());
        }

        /// <summary>
        /// Creates the standard input stream.
        /// </summary>
        [NotNull]
        protected virtual TextStream CreateStandardInputStream()
        {
            return TextStream.Create(StandardInputStreamMode, StandardInputStreamOptions, OpenStandardInput());
        }

        /// <summary>
        /// Gets the stream that represents the standard output.
        /// </summary>
        [NotNull]
        protected virtual Stream OpenStandardOutput()
        {
            // Protected and virtual, so a derived environment can supply another stream, for
            // example in tests.
            return Console.OpenStandardOutput();
        }

        /// <summary>
        /// Gets the stream that represents the standard input.
        /// </summary>
        [NotNull]
        protected virtual Stream OpenStandardInput()
        {
            return Console.OpenStandardInput();
        }

        /// <summary>
        /// Safe to call more than once; only the first call does any work.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    // Dispose or close the streams
                    if (!ReferenceEquals(CurrentInputStream, StandardInputStream))
                    {
                        // Disposed only when it differs from the standard stream, so the standard
                        // stream is not disposed twice. A stream that was replaced earlier through
                        // the setter is not disposed here.
                        CurrentInputStream.Dispose();
                    }

                    if (!ReferenceEquals(CurrentOutputStream, StandardOutputStream))
                    {
                        CurrentOutputStream.Dispose();
                    }

                    StandardInputStream.Dispose();
                    StandardOutputStream.Dispose();
                }

                // Set on both paths, so a later call does nothing, whether it comes from the
                // finalizer or from Dispose.
                _disposed = true;
            }
        }

        #endregion

        #region Interface IDisposable

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Cleanup is already done, so the finalizer would only repeat a call that does
            // nothing.
            GC.SuppressFinalize(this);
        }

        #endregion
        #region Private Methods

        /// <summary>
        /// Checks the object invariant. Do not put any code into this function, just the attributes.
        /// Attributes are checked by a tool. Code would be (probably) ignored.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion
    }
}
