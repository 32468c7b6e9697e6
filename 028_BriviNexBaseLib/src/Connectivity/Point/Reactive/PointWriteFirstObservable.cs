using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Reactive;

namespace BriviNex.BaseLib.Connectivity.Point.Reactive
{
	/// <summary>
	/// An observable that writes values to the point that it was created from - when subscribed to.
	/// </summary>
	/// <typeparam name="T">Type of value read.</typeparam>
	[ComVisible(false)]
	public class PointWriteFirstObservable<T> : ForwardingObservable<T>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private readonly object _arguments;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private readonly object _parameters;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private readonly object _point;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private readonly IWritePointService _writePointService;

		/// <summary>
		/// Constructor.
		/// </summary>
		public PointWriteFirstObservable(
			[NotNull] IObservable<T> baseObservable,
			[NotNull] IWritePointService writePointService,
			[NotNull] object point, [NotNull] object parameters, [NotNull] object arguments)
			: base(baseObservable)
		{
			// Code Contracts
			ContractUtils.RequiresNotNull(baseObservable, "baseObservable");
			ContractUtils.RequiresNotNull(writePointService, "writePointService");
			ContractUtils.RequiresNotNull(point, "point");
			ContractUtils.RequiresNotNull(parameters, "parameters");
			ContractUtils.RequiresNotNull(arguments, "arguments");

			_writePointService = writePointService;
			_point = point;
			_parameters = parameters;
			_arguments = arguments;
		}

		#region Invariant
#if CONTRACTS_FULL // Contracts Full

		/// <summary>
		/// Object invariant method required by Code Contracts.
		/// </summary>
		[ContractInvariantMethod, UsedImplicitly]
		private void ObjectInvariant()
		{
			Contract.Invariant(_arguments != null);
			Contract.Invariant(_parameters != null);
			Contract.Invariant(_point != null);
			Contract.Invariant(_writePointService != null);
		}

#endif
		#endregion

		/// <summary>
		/// A value to use as the actual "arguments" for writing the point.
		/// </summary>
		[NotNull]
		public object Arguments
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<object>();
				return _arguments;
			}
		}

		/// <summary>
		/// A value to use as the actual "parameters" method arguments to identify the point.
		/// </summary>
		[NotNull]
		public object Parameters
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<object>();
				return _parameters;
			}
		}

		/// <summary>
		/// The original point object.
		/// </summary>
		[NotNull]
		public object Point
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<object>();
				return _point;
			}
		}

		/// <summary>
		/// The point writer service used.
		/// </summary>
		[NotNull]
		public IWritePointService WritePointService
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<IWritePointService>();
				return _writePointService;
			}
		}

		/// <summary>
		/// Notifies the provider that an observer is to receive notifications.
		/// </summary>
		/// <returns>
		/// A reference to an interface that allows observers to stop receiving
		/// notifications before the provider has finished sending them.
		/// </returns>
		/// <param name="observer">
		/// The object that is to receive notifications.
		/// </param>
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
		public override IDisposable Subscribe(IObserver<T> observer)
		{
			// Contracts
			NoContract.RequiresNotNull(observer, "observer");

			Write();
			return base.Subscribe(observer);
		}

		/// <summary>
		/// Writes the initial value to the point
		/// </summary>
		// ReSharper disable TooWideLocalVariableScope
		[Throws(typeof(LicensingException))]
		// ReSharper restore TooWideLocalVariableScope
		protected virtual void Write()
		{
			IPointWriter pointWriter = _writePointService.CreateWriter();
			pointWriter.Write(_point, _parameters, _arguments);
		}
	}
}
