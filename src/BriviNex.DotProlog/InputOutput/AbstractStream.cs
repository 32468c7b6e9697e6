using System;
using System.Diagnostics;
using System.IO;
using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.IO.Internal;
using BriviNex.BaseLib.Testing;

// ReSharper disable ValueParameterNotUsed

namespace BriviNex.DotProlog.InputOutput
{
	/// <summary>
	/// Serves as a common ancestor of input and output streams.
	/// </summary>
	[Designable(false)]
	public abstract class AbstractStream: DisposableObject
	{
		/// <summary>
		/// Specifies whether the stream behaves as input, output, or input/output,
		/// and as what kind of element.
		/// </summary>
		/// <param name="mode">Specifies whether the stream behaves as input, output, or input/output,
		/// and as what kind of element.</param>
#pragma warning disable CA1502 // Avoid excessive complexity
		protected AbstractStream(InputOutputMode mode) : this(mode, DefaultStreamOptions)
#pragma warning restore CA1502 // Avoid excessive complexity
		{
		}

		/// <summary>
		/// Specifies whether the stream behaves as input, output, or input/output,
		/// and as what kind of element; and options.
		/// </summary>
		/// <param name="mode">Specifies whether the stream behaves as input, output, or input/output,
		/// and as what kind of element.</param>
		/// <param name="options">Options.</param>
		protected AbstractStream(InputOutputMode mode, [NotNull] IStreamOptions options)
			: this(mode, Always.PassThroughNonNull(options, nameof(options)), null)
		{
		}

		/// <summary>
		/// Specifies whether the stream behaves as input, output, or input/output,
		/// and as what kind of element; options; and file name.
		/// </summary>
		/// <param name="mode">Specifies whether the stream behaves as input, output, or input/output,
		/// and as what kind of element.</param>
		/// <param name="options">Options.</param>
		/// <param name="fileName">File name in case it denotes a file stream. Null otherwise.</param>
		protected AbstractStream(InputOutputMode mode, [NotNull] IStreamOptions options, [CanBeNull] string fileName)
			: this(mode, Always.PassThroughNonNull(options, nameof(options)), fileName, null)
		{
		}

		/// <summary>
		/// Specifies whether the stream behaves as input, output, or input/output,
		/// and as what kind of element; options; file name; and positioner.
		/// </summary>
		/// <param name="mode">Specifies whether the stream behaves as input, output, or input/output,
		/// and as what kind of element.</param>
		/// <param name="options">Options.</param>
		/// <param name="fileName">File name in case it denotes a file stream. Null otherwise.</param>
		/// <param name="positioner">Stream positioner, giving the stream instance abilities to change
		/// stream position; null to disable stream position change.</param>
		protected AbstractStream(InputOutputMode mode, [NotNull] IStreamOptions options, [CanBeNull] string fileName,
			[CanBeNull] IPositioner positioner)
		{
			// Derived classes can call this constructor directly, so the null check cannot rely on
			// the chained constructors.
			Always.RequiresNotNull(options, nameof(options));
			Construct(mode, options, fileName, positioner);
		}

		/// <summary>
		/// Default options for standard streams.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		public static StreamOptions DefaultStreamOptions => StreamOptions.Default;

		/// <summary>
		/// Options.
		/// </summary>
		[NotNull]
		[InvalidValue(null, typeof(ArgumentNullException))]
		public IStreamOptions Options
		{
			[Pure]
			get => _options;
			// Null is rejected with ArgumentNullException, so Options keeps its non-null contract
			// after construction.
			set => _options = Always.PassThroughNonNull(value, nameof(value));
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private IStreamOptions _options;

		/// <summary>
		/// Stream positioner, giving the stream instance abilities to change
		/// stream position; null to disable stream position change.
		/// </summary>
		[CanBeNull]
		public IPositioner Positioner
		{
			[Pure]
			get => _positioner;
			// This is assigned only in Construct. A null positioner means the stream does not
			// support changing its position.
			private set => _positioner = value;
		}

		private IPositioner _positioner;

		/// <summary>
		/// Current stream properties.
		/// </summary>
		[NotNull]
		public IStreamProperties Properties
		{
			// This returns the same object as StreamProperties, typed as the interface.
			[Pure]
			get => StreamProperties;
		}

		/// <summary>
		/// Current stream properties.
		/// </summary>
		[NotNull]
		public StreamProperties StreamProperties
		{
			[Pure]
			get => _streamProperties;
			private set => _streamProperties = Check.PassThroughNonNull(value, nameof(value));
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private StreamProperties _streamProperties;

		/// <summary>
		/// Must be implemented in a derived class to return true if the current position
		/// is at the end of the stream.
		/// </summary>
		public abstract bool AtEof
		{
			[Pure]
			get;
		}

		/// <summary>
		/// Must be implemented in a derived class to return true if the current position
		/// is past the end of the stream.
		/// </summary>
		public abstract bool PastEof
		{
			[Pure]
			get;
		}

		/// <summary>
		/// Sets specified position in the stream.
		/// </summary>
		/// <param name="position">Position, in bytes, counting from the beginning of the stream.</param>
		[Throws(typeof(IOException))]
		[Throws(typeof(ObjectDisposedException))]
		public void SetPosition(long position)
		{
			// Zero, the start of the stream, is accepted. A negative value is rejected before the
			// positioner is touched.
			Always.Requires<ArgumentOutOfRangeException>(position >= 0, "Prolog stream position must not be negative.");
			// The positioner call goes through DisposeGuard, matching the ObjectDisposedException
			// declared above.
			DisposeGuard(()=> Positioner.SetPosition(position));
		}

		/// <summary>
		/// Must be implemented in a derived class to return a new instance of stream properties,
		/// specific to that class.
		/// </summary>
		[NotNull]
		protected virtual StreamProperties NewStreamProperties() => new StreamProperties(this);

		/// <summary>
		/// Constructs this instance.
		/// </summary>
		/// <param name="mode">Specifies whether the stream behaves as input, output, or input/output,
		/// and as what kind of element.</param>
		/// <param name="options">Options.</param>
		/// <param name="fileName">File name in case it denotes a file stream. Null otherwise.</param>
		/// <param name="positioner">Stream positioner, giving the stream instance abilities to change
		/// stream position; null to disable stream position change.</param>
		protected void Construct(InputOutputMode mode, [NotNull] IStreamOptions options, [CanBeNull] string fileName,
			[CanBeNull] IPositioner positioner)
		{
			// Construct is protected and may be called again from a derived class, so options is
			// checked here and not only in the constructor. A repeat call replaces the properties
			// object and the positioner.
			Always.RequiresNotNull(options, nameof(options));

			Options = options;
			// NewStreamProperties is virtual and runs during base construction, before any derived
			// constructor body. Overrides must not rely on fields a derived constructor sets.
			// Options is assigned first so an override can already read it.
			StreamProperties = NewStreamProperties();
			// Mode and FileName are set after creation, so the values passed in replace whatever
			// the new properties object starts with.
			StreamProperties.Mode = mode;
			StreamProperties.FileName = fileName;
			Positioner = positioner;
		}

		// ReSharper disable once InconsistentNaming, UnusedMember.Local
		[UsedImplicitly]
		private void ObjectInvariant()
		{
		}
	}
}
