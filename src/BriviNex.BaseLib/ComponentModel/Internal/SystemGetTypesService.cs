using System.Collections;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.ComponentModel.Internal;

/// <summary>
/// An implementation of the <see cref="IGetTypesService" /> based on calls to .NET classes.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class SystemGetTypesService : IGetTypesService
{
	#region Construction and Destruction

	/// <summary>
	/// Singleton instantiation.
	/// </summary>
	private SystemGetTypesService()
	{
	}

	#endregion

	#region IGetTypesService Implementation

	/// <summary>
	/// Tries to gets the types derived from the specified type.
	/// </summary>
	/// <param name="baseType">A type of object which will be examined for derived types. For example, given a Type of ISpareParts the method will scan all types in all loaded assemblies for any implementations of ISpareParts.</param>
	/// <param name="types">When the method returns, contains a collection of all derived types found. This parameter is passed uninitialized.</param>
	/// <returns><b>null</b> value if the operation succeeded; otherwise, an exception instance.</returns>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
	public Exception? TryGetTypes(Type baseType, out ICollection? types)
	{
		Always.RequiresNotNull(baseType);
		// types is set to null first so it has a defined value even when the lookup throws.
		types = null;
		try
		{
			types = baseType.GetExportedDerivedTypes().ToList();
		}
		catch (Exception exc)
		{
			// Every failure is returned rather than thrown; types is null then, and a null result
			// means success.
			return exc;
		}
		return null;
	}

	#endregion

	#region Internal Fields

	/// <summary>
	/// Singleton instance.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	public static readonly SystemGetTypesService Instance = new SystemGetTypesService();

	#endregion
}
