namespace BriviNex.EasyOpc.AlarmsAndEvents.Internal
{

using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Abstract;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;


/// <summary>
/// Provides instances of <see cref="EasyAEClientCore"/> component.
/// </summary>

[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ComVisible(false)]
[CLSCompliant(true)]
public sealed class EasyAEClientCoreProvider : ParameterizedObjectProvider<EasyAEClientCore, (EasyAEClientSelector ClientSelector, BaseLib.Licensing.LicensingContext Context, BriviNex.BaseLib.Aliasing.IAliasProvider AliasProvider)>
{

	#region "Constructor"

	/// <summary>
	/// A private constructor, so Instance is the only way to get an instance.
	/// </summary>
	private EasyAEClientCoreProvider()
	{
	}
	#endregion


	#region "Public Methods and Properties"

	/// <summary>
	/// The unique instance of the singleton class.
	/// </summary>

	[NotNull]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public static EasyAEClientCoreProvider Instance
	{
		// Takes the lock on every read, not only the first; the lock keeps two threads from each
		// creating their own instance.
		get
		{
			lock (Synchronize)
			{
				// Created lazily on first access and cached for the life of the process.
				return _instance ??= new EasyAEClientCoreProvider();
			}
		}
	}
	#endregion


	#region "Private parts"

	#region Fields, Properties

	/// <summary>
	/// A private lock object, so code outside this class cannot take the same lock.
	/// </summary>
	[NotNull]
	private static readonly object Synchronize = new object();

	/// <summary>
	/// Null until Instance is first read.
	/// </summary>
	[CanBeNull]
	private static EasyAEClientCoreProvider _instance;
	#endregion


	#region "Methods called from the invariant method produced by the Class Designer"

	#region Method: ClassInvariant()

	/// <summary>
	/// Defines invariant conditions for this type.
	/// </summary>

	[UsedImplicitly]
	private static void ClassInvariant()
	{
	}
	#endregion
	#endregion
	#endregion
	#region "Overridable methods"

	#region Method: CreateObject(selector)

	/// <summary>
	/// Creates a component-like object.
	/// </summary>
	/// <param name="parameters">
	/// Parameters of object creation. (In most cases, it is just the selector argument.)
	/// </param>
	/// <returns>
	/// An instance of component.
	/// </returns>

	protected override EasyAEClientCore CreateObject((EasyAEClientSelector ClientSelector, BaseLib.Licensing.LicensingContext Context, BriviNex.BaseLib.Aliasing.IAliasProvider AliasProvider) parameters)
	{
		// Declared outside the try so the catch block can dispose a partly set up client.
		EasyAEClientCore client = null;
		try
		{
			// Copies the instance, isolation and isolated-parameter settings from the selector, so
			// the core matches what the selector asks for.
			client = new EasyAEClientCore()
			{
				InstanceParameters = parameters.ClientSelector.InstanceParameters,
				Isolated = parameters.ClientSelector.Isolated,
				IsolatedParameters = parameters.ClientSelector.IsolatedParameters
			};
			((BaseLib.Licensing.ILicensingContextHolder)client).Context = parameters.Context;
			// The licensing context is set before the alias provider; if either assignment throws,
			// the new client is disposed before the exception propagates.
			client.AliasProvider = parameters.AliasProvider;
			// On success, ownership of the client passes to the caller.
			return client;
		}
		catch (Exception)
		{
			// Null when the constructor itself threw, in which case there is nothing to dispose.
			client?.Dispose();
			// Rethrows with the original stack trace once the client is disposed.
			throw;
		}
	}
	#endregion
	#endregion
}

}
