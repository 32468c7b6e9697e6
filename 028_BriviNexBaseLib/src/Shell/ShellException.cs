using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

#region Code Analysis Suppressions
#endregion
namespace BriviNex.BaseLib.Shell
{
	#region Classes

	/// <summary>
	/// Exception that can be thrown by several methods in the <see cref="BriviNex.BaseLib.Shell"/> namespace.
	/// </summary>
	#region CodeContracts
	#endregion
	[Serializable, CLSCompliant(true)]
	#region Code Analysis Attributes
	#endregion
	[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	#region Component Designer Attributes
	#endregion
	#region ComVisible Attributes
	#endregion
	[ComVisible(false)]
	public class ShellException: Exception
	{
		#region Public Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ShellException"/> class.
		/// </summary>
		public ShellException()
			: this(Resource1.ShellException_DefaultMessage)
		{
		}

		/// <summary>
		/// Initiates a new instance of the <see cref="ShellException"/> class
		/// with a specified error message.
		/// </summary>
		/// <param name="message">
		/// The error message that explains the reason for the exception.
		/// </param>
		#region CodeContracts
		#endregion
		public ShellException([NotNull, LocalizationRequired(true)] string message)
			: base(message)
		{
			// Base constructors run before this body, so the null check comes after Exception has
			// already stored the message. The parameterless constructor also passes its resource
			// message through here.
			ContractUtils.RequiresNotNull(message, "message");
		}

		/// <summary>
		/// Initiates a new instance of the <see cref="ShellException"/> class
		/// with a message and inner exception.
		/// </summary>
		/// <param name="message">
		/// The error message that explains the reason for the exception.
		/// </param>
		/// <param name="innerException">
		/// The reference to the inner exception.
		/// </param>
		#region CodeContracts
		#endregion
		public ShellException([NotNull, LocalizationRequired(true)] string message, [CanBeNull] Exception innerException)
			: base(message, innerException)
		{
			// Same rule as the single-argument constructor: message must not be null, while
			// innerException may be null.
			ContractUtils.RequiresNotNull(message, "message");
		}
		#endregion

		#region Protected Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ShellException"/> class using serialized data.
		/// </summary>
		/// <param name="info">
		/// The <see cref="System.Runtime.Serialization.SerializationInfo"/> that holds the serialized
		/// object data about the exception being thrown.
		/// </param>
		/// <param name="context">
		/// The <see cref="System.Runtime.Serialization.StreamingContext"/> that contains contextual information
		/// about the source or destination.
		/// </param>
		#region CodeContracts
		#endregion
		protected ShellException([NotNull] SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// Used when a serialized ShellException is read back. The base constructor restores
			// the message and inner exception from info before this check runs.
			ContractUtils.RequiresNotNull(info, "info");
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Sets the <see cref="System.Runtime.Serialization.SerializationInfo"/> with information about the exception.
		/// </summary>
		/// <param name="info">
		/// Serialization stream info.
		/// </param>
		/// <param name="context">
		/// Serialization context.
		/// </param>
		#region Code Analysis Attributes
		#endregion
		#region Force FxCop
		#endregion
		#region CodeContracts
		#endregion
		[System.Security.SecurityCritical]
		#region Code Analysis Attributes
		#endregion
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
		{
			// Only the info argument is checked; this override adds no values of its own to info.
			ContractUtils.RequiresNotNull(info, "info");
			base.GetObjectData(info, context);
		}
		#endregion
	}

	#endregion
}
