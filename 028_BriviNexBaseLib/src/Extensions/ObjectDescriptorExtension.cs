#region Using directives

using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Security;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;

#endregion

namespace BriviNex.BaseLib.Extensions
{
	/// <summary>
	/// Extension methods for the <see cref="ObjectDescriptor"/> class (referenced indirectly).
	/// </summary>
	/// <remarks>
	/// Extension methods are statically linked with the source library and cannot be versioned independently.
	/// </remarks>
	[ComVisible(false)]
	[SecuritySafeCritical]
	public static class ObjectDescriptorExtension
	{
		/// <summary>
		/// Indicates whether the COM object descriptor represents a COM object that can be instantiated.
		/// </summary>
		/// <param name="objectDescriptor">The <see cref="ObjectDescriptor"/> object that this extension method applies to.</param>
		/// <returns><b>True</b> if it represents a COM object that can be instantiated.</returns>
		/// <exception cref="ArgumentNullException">
		/// <para><paramref name="objectDescriptor"/> is <b>null</b>.</para>
		/// </exception>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public static bool CanInstantiate([NotNull] this ObjectDescriptor objectDescriptor)
		{
			// A null descriptor throws ArgumentNullException. A false result means the descriptor
			// does not represent a COM object that can be instantiated.
			ContractUtils.RequiresNotNull(objectDescriptor, "objectDescriptor");
			return false; // dummy
		}

		/// <exception cref="ArgumentNullException"><paramref name="progId"/> is <b>null</b>.</exception>
		[SecuritySafeCritical]
		private static Guid ProgIdToClsid([NotNull] string progId)
		{
			// The private helper repeats the null check, so a null ProgID from any caller in this
			// class fails with ArgumentNullException at entry.
			ContractUtils.RequiresNotNull(progId, "progId");
			return default(Guid);
		}

	}
}
