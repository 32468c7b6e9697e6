using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Microsoft.Extensions.Logging;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Extensions.Logging {
	/* ReSharper disable once RedundantNameQualifier */
	/* ReSharper disable once BadNamespaceBraces */
	/// <summary>
	/// Logger provider implemented by a function defined in this class.
	/// </summary>
	[ComVisible(false)]
	public sealed class FunctionDefinedLoggerProvider : ILoggerProvider {

		/// <summary>
		/// Called once per CreateLogger call; the provider neither caches nor disposes the loggers
		/// it returns.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private readonly Func<string, ILogger> _createLoggerFunction;

		/// <summary>
		/// Creates a provider of logging.
		/// </summary>
		/// <param name="createLoggerFunction">The function to create a logger from category name.</param>
		/// <exception cref="ArgumentNullException"><paramref name="createLoggerFunction"/> is <b>null</b></exception>
		public FunctionDefinedLoggerProvider([NotNull] Func<string, ILogger> createLoggerFunction)
		{
			// Check parameters
			Diagnostics.Always.RequiresNotNull(createLoggerFunction, nameof(createLoggerFunction));

			// Prepare Current
			this._createLoggerFunction = createLoggerFunction;
		}

		/// <summary>
		/// Does nothing, so calls after Dispose still reach the function and no
		/// ObjectDisposedException is raised here.
		/// </summary>
		public void Dispose()
		{
		}

		/// <summary>
		/// Creates a new ILogger instance.
		/// </summary>
		/// <param name="categoryName">The category name for messages produced by the logger.</param>
		/// <returns>The instance of ILogger that was created.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="categoryName"/> is <b>null</b>.</exception>
		/// <exception cref="ObjectDisposedException">The instance has been disposed.</exception>
		[NotNull]
		[Throws(typeof(ObjectDisposedException))]
		public ILogger CreateLogger([NotNull] string categoryName)
		{
			// Check parameters
			Diagnostics.Always.RequiresNotNull(categoryName, nameof(categoryName));

			// Do it
			return this._createLoggerFunction(categoryName);
		}

	}
}
