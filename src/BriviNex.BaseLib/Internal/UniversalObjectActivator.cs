using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.Internal;

/// <summary>
/// Implements object activator for universal purpose, that is, through the use of type names as strings as opposed to passing types.
/// </summary>
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class UniversalObjectActivator : IObjectActivator
{
	/// <summary>
	/// Singleton instance.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	public static readonly UniversalObjectActivator Instance = new();

	/// <summary>
	/// No public constructor.
	/// </summary>
	private UniversalObjectActivator()
	{
	}

	/// <summary>
	/// Assumes that the typed instance is of <typeparamref name="TInstance"/> type.
	/// </summary>
	public Exception TryCreateTypedInstance<TInstance>(string typeName, object[] args, out TInstance typedInstance)
	{
		Always.RequiresNotNull(typeName, nameof(typeName));

		// Failures are returned as an Exception rather than thrown. A non-null result means the
		// type name could not be resolved.
		var returnValue = TypeUtilities.EnrichedTryGetType(typeName, true, out Type type);
		if (returnValue != null)
		{
			// The out parameter must be assigned on every path, so it gets default when lookup
			// fails.
			typedInstance = default;
			return returnValue;
		}

		return ActivatorUtilities.TryCreateTypedInstance(type, args, out typedInstance);
	}
}
