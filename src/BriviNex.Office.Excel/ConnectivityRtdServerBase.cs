namespace BriviNex.Office.Excel
{
	using System;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.IO;
	using System.Linq;
	using System.Reactive;
	using System.Reactive.Linq;
	using System.Runtime.InteropServices;

	using Microsoft.Extensions.DependencyInjection;

	using BriviNex.BaseLib.ComponentModel.Referencing;
	using BriviNex.BaseLib.Composition.Utilities;
	using BriviNex.BaseLib.Configuration.Abstract;
	using BriviNex.BaseLib.Configuration.Abstract.Internal;
	using BriviNex.BaseLib.Connectivity;
	using BriviNex.BaseLib.Connectivity.Point.Internal;
	using BriviNex.BaseLib.Connectivity.Point.Internal.Reactive;
	using BriviNex.BaseLib.Diagnostics;
	using BriviNex.BaseLib.Extensions.Internal;
	using BriviNex.BaseLib.Licensing;
	using BriviNex.BaseLib.Licensing.Extensions;
	using BriviNex.BaseLib.Portable;
	using BriviNex.BaseLib.Transfer;
	using BriviNex.BaseLib.Transfer.Internal;
	using BriviNex.BaseLib.Utilities.Internal;
	using BriviNex.BaseLib.Xml;
	using BriviNex.BaseLib.Annotations;
	using BriviNex.BaseLib.ComponentModel.Linking;
	using BriviNex.BaseLib.ComponentModel.Linking.Internal;

	/// <summary>
	/// A base class for connectivity RTD servers.
	/// </summary>
	[CLSCompliant(true)]
	[ComVisible(false)]
	public abstract class ConnectivityRtdServerBase : ReactiveRtdServer<object>
	{
		// Construction

		/// <summary>
		/// Constructor.
		/// </summary>
		protected ConnectivityRtdServerBase(IConnectivity connectivity)
		{
			// The connectivity is required, but each service read from it below may be null, and
			// later code checks each one before use.
			Always.RequiresNotNull(connectivity, "connectivity");

			// Retrieval failures show as the exception message by default, not as null.
			ObserveRetrievalFailures = DefaultObserveRetrievalFailures;
			_connectivity = connectivity;
			_configurationService = _connectivity.GetService<IConfigurationService>();
			_createParametersService = _connectivity.GetService<ICreateParametersService>();
			_createPointService = _connectivity.GetService<ICreatePointService>();
			_inspectPointService = _connectivity.GetService<IInspectPointService>();
			// May be null here. Start then returns false, so subscriptions are never set up.
			this.SubscribePointService = _connectivity.GetService<ISubscribePointService>();
			// When null, write-first topics get an error observable instead of throwing.
			this.WritePointService = this.Connectivity.GetService<IWritePointService>();

			// License Context
			ILicensingContextHolder licensingContextHolder = this._connectivity.GetService<ILicensingContextHolder>();
			// The licensing context is set only when the connectivity provides a holder for it.
			if (licensingContextHolder != null)
			{
				licensingContextHolder.Context = LicensingContext.Empty.AddContextType(this.GetStaticType());
			}
		}

		/// <summary>
		/// Are errors observed and returned as points' value?
		/// </summary>
		public const bool DefaultObserveRetrievalFailures = true;

		/// <summary>
		/// Are errors observed and returned as points' value?
		/// </summary>
		[DefaultValue(DefaultObserveRetrievalFailures)]
		public bool ObserveRetrievalFailures { get; set; }

		/// <summary>
		/// Implements a handling of a condition when connectivity configuration fails.
		/// </summary>
		/// <param name="title">Title of the place where the error happened.</param>
		/// <param name="exception">Error information.</param>
		protected abstract void LogError(string title, Exception exception);

		/// <summary>
		/// Are arguments paths case sensitive?
		/// </summary>
		private static bool CaseSensitive => true;

		/// <summary>
		/// Gets the connectivity object.
		/// </summary>
		protected IConnectivity Connectivity => _connectivity;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly IConnectivity _connectivity;

		/// <summary>
		/// Gets the subscribe point service.
		/// </summary>
		protected ISubscribePointService SubscribePointService { get; }

		/// <summary>
		/// Gets the subscribe point reactive.
		/// </summary>
		protected SubscribePointReactive SubscribePointReactive { get; private set; }

		/// <summary>
		/// Gets the write point service.
		/// </summary>
		protected IWritePointService WritePointService { get; }

		/// <summary>
		/// Creates an observable (that does not produce any values, just throws an exception).
		/// </summary>
		protected virtual IObservable<object> CreateErrorObservable(Exception exception)
		{
			Always.RequiresNotNull(exception, "exception");

			// ---

			// The exception reaches the observer only when someone subscribes. This lets callers
			// return a failing topic instead of throwing while the topic is created.
			return Observable.Throw<object>(exception);
		}

		/// <summary>
		/// Create parameters using the <see cref="ICreateParametersService"/> service.
		/// </summary>
		protected object CreateParameters(Type parametersType)
		{
			Always.RequiresNotNull(parametersType, "parametersType");

			// ---

			return ObjectFactoryServiceUtilities.Instantiate(parametersType, _createParametersService);
		}

		/// <summary>
		/// Create a point using the <see cref="ICreatePointService"/> service.
		/// </summary>
		protected object CreatePoint(Type pointType)
		{
			Always.RequiresNotNull(pointType, "pointType");

			// ---

			object point = ((_createPointService != null) && (_createPointService.Types.Contains(pointType)))
				? _createPointService.CreateObject(pointType)
				: pointType.Instantiate();
			return point;
		}

		/// <summary>
		/// Creates an subscribe observable.
		/// </summary>
		protected IObservable<object> CreateSubscribeObservable(PointSourceDescriptor pointSourceDescriptor, string resultValueSelector)
		{
			Always.RequiresNotNull(pointSourceDescriptor, "pointSourceDescriptor");
			Always.RequiresNotNull(resultValueSelector, "resultValueSelector");
			// Set only after Start succeeds and cleared again by Terminate, so this fails outside
			// that window.
			Always.RequiresStateNotNull(this.SubscribePointReactive, "SubscribePointReactive");
			Always.RequiresStateNotNull(this.SubscribePointService, "SubscribePointService");

			ResultValueSelector.Parse(resultValueSelector, out string selectorPath, out string arrayElementPath);

			Func<object, object> selector;
			Func<object, object> arraySelector;
			// An empty selector passes the result through unchanged, for both the value and the
			// array element.
			if (resultValueSelector.IsEmpty())
			{
				// No selector
				selector = (object obj) => obj;
				arraySelector = (object obj) => obj;
			}
			else
			{
				// The arguments type depends on the runtime type of the point, not on a declared
				// type.
				Type argumentsType = this.SubscribePointService.GetArgumentsType(pointSourceDescriptor.Point.GetType());
				try
				{
					// The main selector may read output or state members. The array element
					// selector may read output members only.
					selector = MakeSelector(argumentsType, ArgumentDirections.Output | ArgumentDirections.State, selectorPath);
					arraySelector = MakeSelector(argumentsType, ArgumentDirections.Output, arrayElementPath);
				}
				catch (MemberLinkingException exception)
				{
					// A bad path becomes an error on the topic rather than an exception out of
					// topic creation.
					return CreateErrorObservable(exception);
				}
			}

			var observable = this.SubscribePointReactive.CreatePointChangedObservable(pointSourceDescriptor.Point,
				pointSourceDescriptor.SubscribeParameters, selector, arraySelector);
			return observable;
		}

		/// <summary>
		/// Creates a write-first observable.
		/// </summary>
		protected IObservable<object> CreateWriteFirstObservable(IObservable<object> innerObservable, PointSourceDescriptor writePointSourceDescriptor,
			string inputElementPath, object value)
		{
			Always.RequiresNotNull(innerObservable, "innerObservable");
			Always.RequiresNotNull(writePointSourceDescriptor, "writePointSourceDescriptor");
			Always.RequiresNotNull(inputElementPath, "inputElementPath");

			// ---

			if (this.WritePointService == null)
				return CreateErrorObservable(new NotSupportedException(
					"The connectivity does not support a write point service.").SetErrorId("BriviNex.{751B7BA9}"));

			// The input path is checked against the arguments type of the write service, not the
			// subscribe service.
			Type argumentsType = this.WritePointService.GetArgumentsType(writePointSourceDescriptor.Point.GetType());

			ElementPathSegment[] elementPathSegmentArray;
			try
			{
				elementPathSegmentArray = ObtainTargetPathSegmentArray(argumentsType, ArgumentDirections.Input, inputElementPath);
			}
			catch (MemberLinkingException exception)
			{
				return CreateErrorObservable(exception);
			}

			// The arguments object is built and filled once, when the observable is created, so
			// every write uses that same value.
			var arguments = argumentsType.Instantiate();
			// A dispatch failure goes to DispatchValueError and does not stop the observable from
			// being created.
			DispatchValue(arguments, elementPathSegmentArray, value);

			var observable = new PointWriteFirstObservable<object>(innerObservable, this.WritePointService,
				writePointSourceDescriptor.Point, writePointSourceDescriptor.SubscribeParameters, arguments);
			return observable;
		}

		/// <summary>
		/// Implements a handling of a condition when a value cannot be dispatched.
		/// </summary>
		/// <param name="exception">Error information.</param>
		protected virtual void DispatchValueError(Exception exception)
		{
			// By default a dispatch error is ignored.
			Always.RequiresNotNull(exception, "exception");
		}

		/// <summary>
		/// Is a point a regulated one?
		/// </summary>
		/// <param name="point">The point to observe.</param>
		protected virtual bool IsRegulatedPoint(object point)
		{
			Always.RequiresNotNull(point, "point");

			// ---

			return ((_inspectPointService == null) || (!_inspectPointService.IsDemo(point)));
		}

		/// <summary>
		/// Implements a handling of a condition when value retrieval fails.
		/// </summary>
		/// <param name="exception">Error information.</param>
		protected virtual object RetrieveValueForException(Exception exception)
		{
			Always.RequiresNotNull(exception, "exception");

			// When turned off, a failed retrieval yields null as the value, with no message.
			if (!ObserveRetrievalFailures)
				return null;

			return exception.Message;
		}

		/// <summary>
		/// Start the RTD server object.
		/// </summary>
		protected override bool Start()
		{
			// The base must start first. If it fails, no configuration is loaded and no
			// subscriptions are set up.
			if (!base.Start())
				return false;

			// The configuration is applied before the subscription wrapper is created.
			if (_configurationService != null)
				LoadConnectivityConfiguration();

			if (this.SubscribePointService == null)
				return false;
			this.SubscribePointReactive = new SubscribePointReactive(this.SubscribePointService);

			return true;
		}

		/// <summary>
		/// Terminate the RTD server object.
		/// </summary>
		protected override void Terminate()
		{
			base.Terminate();

			// Cleared after the base terminates, so CreateSubscribeObservable fails its state
			// check from now on.
			this.SubscribePointReactive = null;
		}

		/// <summary>
		/// Gets the connectivity configuration path.
		/// </summary>
		/// <returns>The connectivity configuration path.</returns>
		protected abstract string GetConnectivityConfigurationPath();

		/// <summary>
		/// Dispatches the <paramref name="value"/> to an <paramref name="arguments"/> object
		/// that should be treated as the input or the input/output.
		/// </summary>
		private void DispatchValue(object arguments, ElementPathSegment[] targetPathSegmentArray, object value)
		{
			LinkingTarget target;
			try
			{
				target = LinkingTarget.Create(arguments, targetPathSegmentArray);
			}
			catch (MemberLinkingException exception)
			{
				DispatchValueError(exception);
				return;
			}
			try
			{
				target.SetValue(typeof(object), value);
			}
			catch (TargetAccessException exception)
			{
				DispatchValueError(exception);
				return;
			}
		}

		/// <summary>
		/// Loads the connectivity configuration.
		/// </summary>
		private void LoadConnectivityConfiguration()
		{
			string path = GetConnectivityConfigurationPath();
			// A missing configuration file is not an error. The connectivity keeps its current
			// configuration.
			if (!File.Exists(path))
				return;

			// Deserialize the file
			ConfigurationPartCollection configurationParts;
			try
			{
				// Only CustomException is caught here. Any other exception propagates out of
				// Start.
				configurationParts = XmlUtilities.ReadData<ConfigurationPartCollection>(path);
			}
			catch (CustomException exception)
			{
				LogError("Loading Connectivity Configuration", exception);
				return;
			}

			// Apply the configuration
			try
			{
				// The whole collection is replaced at once. Rejected content is logged and the
				// previous parts stay.
				_configurationService.ConfigurationParts = configurationParts;
			}
			catch (ArgumentException exception)
			{
				LogError("Applying Connectivity Configuration", exception);
			}
		}

		/// <summary>
		/// Make value selector.
		/// </summary>
		[Throws(typeof(MemberLinkingException))]
		private Func<object, object> MakeSelector(Type argumentsType, ArgumentDirections argumentDirections, string argumentsPath)
		{
			// A leading double quote marks a string literal. The selector then returns that
			// constant whatever the arguments are.
			if (argumentsPath.StartsWith("\"", StringComparison.Ordinal))
			{
				// A string literal
				string stringLiteral = ArgumentLinkingUtilities.ParseStringLiteral(argumentsPath);
				return arg => stringLiteral;
			}

			// An arguments path
			ElementPathSegment[] targetPathSegmentArray = ObtainTargetPathSegmentArray(argumentsType, argumentDirections, argumentsPath);
			// The path is resolved once, here. Each call only walks the segments already resolved.
			return arg => RetrieveValue(arg, targetPathSegmentArray);
		}

		/// <summary>
		/// Obtains the target path segment array.
		/// </summary>
		[Throws(typeof(MemberLinkingException))]
		private static ElementPathSegment[] ObtainTargetPathSegmentArray(Type argumentsType, ArgumentDirections argumentDirections, string argumentsPath)
		{
			string[] elementArray = argumentsPath.ElementsFromPath().ToArray();

			ElementPathSegment[] elementPathSegmentArray = ArgumentLinkingUtilities.MakeTargetPathSegmentArray(argumentsType,
				elementArray, !CaseSensitive);

			ArgumentDirections directions = ArgumentLinkingUtilities.GetArgumentDirections(elementPathSegmentArray);
			ArgumentDirections relevantDirections = directions & argumentDirections;
			// The path is accepted if it shares at least one direction with the request. For
			// example, Input|Output against Output leaves Output, so it passes. Input against
			// Output leaves 0, so it throws.
			if (relevantDirections == 0)
				throw new MemberLinkingException($"Arguments path \"{argumentsPath}\" in type '{argumentsType}' has " +
					$"direction(s) '{directions}' and therefore cannot be used for retrieval or dispatch of '{argumentDirections}'.")
					.SetErrorId("BriviNex.{031A77D7}");
			return elementPathSegmentArray;
		}

		/// <summary>
		/// Retrieves the value from an <paramref name="arguments"/> object that should be treated as the output or the input/output.
		/// </summary>
		private object RetrieveValue(object arguments, ElementPathSegment[] targetPathSegmentArray)
		{
			LinkingTarget target;
			try
			{
				target = LinkingTarget.Create(arguments, targetPathSegmentArray);
			}
			catch (MemberLinkingException exception)
			{
				// A retrieval failure becomes a value, not an observable error, so the
				// subscription keeps running.
				return RetrieveValueForException(exception);
			}

			object value;
			try
			{
				value = target.GetValue(typeof(object));
			}
			catch (TargetAccessException exception)
			{
				return RetrieveValueForException(exception);
			}
			return value;
		}

		private void ObjectInvariant()
		{
		}

		readonly IConfigurationService _configurationService;
		readonly ICreateParametersService _createParametersService;
		readonly ICreatePointService _createPointService;
		readonly IInspectPointService _inspectPointService;

	}
}
