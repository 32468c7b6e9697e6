/*
 * Attribute that pairs a test value with the name of an exception type; it can be placed several
 * times on a property, field or parameter. The value goes to the ValueBaseAttribute base
 * constructor, and only the exception type name is kept here, in ExceptionTypeName. Each value
 * kind has two constructors. The kinds are an explicit Type plus string, and char, byte, short,
 * int, long, float, double, bool, string and object. One constructor takes the exception name as a
 * string and assigns it. The other takes a Type, passes it through GetFullName and chains to the
 * first. The invariant then requires ExceptionTypeName to be non-null.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Testing
{
	// ReSharper disable once CheckNamespace

	/// <exclude/>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter,
		AllowMultiple = true)]
	[SuppressMessage("Microsoft.Design", "CA1019:DefineAccessorsForAttributeArguments")]
	[SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
	[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
	[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
	[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
	[ComVisible(false)]
	public sealed class InvalidValueAttribute : ValueBaseAttribute
	{
		#region Declaration of constructors

		// --- Types ---

		/// <exclude/>
		public InvalidValueAttribute([NotNull] Type type, [NotNull] string value,
			[NotNull] string exceptionTypeName)
			: base(type, value)
		{
			// The value string and its Type go to the base together; this constructor keeps
			// neither itself.
			ContractUtils.RequiresNotNull(type, nameof(type));
			ContractUtils.RequiresNotNull(value, nameof(value));
			ContractUtils.RequiresNotNull(exceptionTypeName, nameof(exceptionTypeName));
			// Each string-name constructor ends with this assignment. The Type-taking constructors
			// reach it only by chaining, so ExceptionTypeName is written in one kind of place.
			ExceptionTypeName = exceptionTypeName;
		}

		/// <exclude/>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public InvalidValueAttribute([NotNull] Type type, [NotNull] string value,
			[NotNull] Type exceptionType)
			: this(type, value, GetFullName(exceptionType))
		{
			// Initializers run first, so GetFullName(exceptionType) and the chained constructor
			// have both completed before these checks.
			ContractUtils.RequiresNotNull(type, nameof(type));
			ContractUtils.RequiresNotNull(value, nameof(value));
			ContractUtils.RequiresNotNull(exceptionType, nameof(exceptionType));

			// Type.AssemblyQualifiedName is null for generic type parameters. This precondition
			// rules out such a Type as the exception type.
			Contract.Requires(exceptionType.AssemblyQualifiedName != null);
		}

		// --- char ---

		/// <exclude/>
		public InvalidValueAttribute(char value, [NotNull] string exceptionTypeName)
			: base(value)
		{
			// A char literal such as 'x' selects this overload. An integer literal such as 5 is
			// typed int and binds to the int overload instead.
			ContractUtils.RequiresNotNull(exceptionTypeName, nameof(exceptionTypeName));
			ExceptionTypeName = exceptionTypeName;
		}

		/// <exclude/>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public InvalidValueAttribute(char value, [NotNull] Type exceptionType)
			: this(value, GetFullName(exceptionType))
		{
			ContractUtils.RequiresNotNull(exceptionType, nameof(exceptionType));

			Contract.Requires(exceptionType.AssemblyQualifiedName != null);
		}

		// --- byte ---

		/// <exclude/>
		public InvalidValueAttribute(byte value, [NotNull] string exceptionTypeName)
			: base(value)
		{
			// A plain literal like 5 is int, so this overload needs an explicit (byte) cast.
			// (byte)300 is rejected at compile time because constant conversions are checked.
			ContractUtils.RequiresNotNull(exceptionTypeName, nameof(exceptionTypeName));
			ExceptionTypeName = exceptionTypeName;
		}

		/// <exclude/>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public InvalidValueAttribute(byte value, [NotNull] Type exceptionType)
			: this(value, GetFullName(exceptionType))
		{
			ContractUtils.RequiresNotNull(exceptionType, nameof(exceptionType));

			Contract.Requires(exceptionType.AssemblyQualifiedName != null);
		}

		// --- short ---

		/// <exclude/>
		public InvalidValueAttribute(short value, [NotNull] string exceptionTypeName)
			: base(value)
		{
			// Reached with a cast such as (short)5. The constant must lie in -32768 to 32767, or
			// the cast does not compile.
			ContractUtils.RequiresNotNull(exceptionTypeName, nameof(exceptionTypeName));
			ExceptionTypeName = exceptionTypeName;
		}

		/// <exclude/>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public InvalidValueAttribute(short value, [NotNull] Type exceptionType)
			: this(value, GetFullName(exceptionType))
		{
			ContractUtils.RequiresNotNull(exceptionType, nameof(exceptionType));

			Contract.Requires(exceptionType.AssemblyQualifiedName != null);
		}

		// --- int ---

		/// <exclude/>
		public InvalidValueAttribute(int value, [NotNull] string exceptionTypeName)
			: base(value)
		{
			// Integer literals that fit in int, such as 42, bind here without a suffix or cast.
			ContractUtils.RequiresNotNull(exceptionTypeName, nameof(exceptionTypeName));
			ExceptionTypeName = exceptionTypeName;
		}

		/// <exclude/>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public InvalidValueAttribute(int value, [NotNull] Type exceptionType)
			: this(value, GetFullName(exceptionType))
		{
			ContractUtils.RequiresNotNull(exceptionType, nameof(exceptionType));

			Contract.Requires(exceptionType.AssemblyQualifiedName != null);
		}

		// --- long ---

		/// <exclude/>
		public InvalidValueAttribute(long value, [NotNull] string exceptionTypeName)
			: base(value)
		{
			// Reached by an L suffix, as in 42L, or by a literal too large for int and uint, such
			// as 5000000000, which C# types as long.
			ContractUtils.RequiresNotNull(exceptionTypeName, nameof(exceptionTypeName));
			ExceptionTypeName = exceptionTypeName;
		}

		/// <exclude/>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public InvalidValueAttribute(long value, [NotNull] Type exceptionType)
			: this(value, GetFullName(exceptionType))
		{
			ContractUtils.RequiresNotNull(exceptionType, nameof(exceptionType));

			Contract.Requires(exceptionType.AssemblyQualifiedName != null);
		}

		// --- float ---

		/// <exclude/>
		public InvalidValueAttribute(float value, [NotNull] string exceptionTypeName)
			: base(value)
		{
			// A float value needs the f suffix, as in 1.5f. A bare 1.5 is typed double and goes to
			// the double overload.
			ContractUtils.RequiresNotNull(exceptionTypeName, nameof(exceptionTypeName));
			ExceptionTypeName = exceptionTypeName;
		}

		/// <exclude/>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public InvalidValueAttribute(float value, [NotNull] Type exceptionType)
			: this(value, GetFullName(exceptionType))
		{
			ContractUtils.RequiresNotNull(exceptionType, nameof(exceptionType));

			Contract.Requires(exceptionType.AssemblyQualifiedName != null);
		}

		// --- double ---

		/// <exclude/>
		public InvalidValueAttribute(double value, [NotNull] string exceptionTypeName)
			: base(value)
		{
			// Unsuffixed real literals such as 1.5 or 1e10 bind here.
			ContractUtils.RequiresNotNull(exceptionTypeName, nameof(exceptionTypeName));
			ExceptionTypeName = exceptionTypeName;
		}

		/// <exclude/>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public InvalidValueAttribute(double value, [NotNull] Type exceptionType)
			: this(value, GetFullName(exceptionType))
		{
			ContractUtils.RequiresNotNull(exceptionType, nameof(exceptionType));

			Contract.Requires(exceptionType.AssemblyQualifiedName != null);
		}

		// --- bool ---

		/// <exclude/>
		public InvalidValueAttribute(bool value, [NotNull] string exceptionTypeName)
			: base(value)
		{
			// Only true, false or another bool expression reach this pair, since C# has no
			// implicit conversion between bool and the numeric overloads' types.
			ContractUtils.RequiresNotNull(exceptionTypeName, nameof(exceptionTypeName));
			ExceptionTypeName = exceptionTypeName;
		}

		/// <exclude/>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public InvalidValueAttribute(bool value, [NotNull] Type exceptionType)
			: this(value, GetFullName(exceptionType))
		{
			ContractUtils.RequiresNotNull(exceptionType, nameof(exceptionType));

			Contract.Requires(exceptionType.AssemblyQualifiedName != null);
		}

		// --- string ---

		/// <exclude/>
		public InvalidValueAttribute([CanBeNull] string value, [NotNull] string exceptionTypeName)
			: base(value)
		{
			// A string literal picks this overload over the object one as the more specific match.
			// A bare null literal also binds here, for the same reason.
			ContractUtils.RequiresNotNull(exceptionTypeName, nameof(exceptionTypeName));
			ExceptionTypeName = exceptionTypeName;
		}

		/// <exclude/>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public InvalidValueAttribute([CanBeNull] string value, [NotNull] Type exceptionType)
			: this(value, GetFullName(exceptionType))
		{
			ContractUtils.RequiresNotNull(exceptionType, nameof(exceptionType));

			Contract.Requires(exceptionType.AssemblyQualifiedName != null);
		}

		// --- object ---

		/// <exclude/>
		public InvalidValueAttribute([CanBeNull] object value, [NotNull] string exceptionTypeName)
			: base(value)
		{
			// Reached by arguments that none of the typed overloads match. An enum member has no
			// implicit numeric conversion and boxes to object, so it lands here, as does a
			// typeof(...) expression.
			ContractUtils.RequiresNotNull(exceptionTypeName, nameof(exceptionTypeName));
			ExceptionTypeName = exceptionTypeName;
		}

		/// <exclude/>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public InvalidValueAttribute([CanBeNull] object value, [NotNull] Type exceptionType)
			: this(value, GetFullName(exceptionType))
		{
			ContractUtils.RequiresNotNull(exceptionType, nameof(exceptionType));

			Contract.Requires(exceptionType.AssemblyQualifiedName != null);
		}

		/// <exclude/>
		[NotNull]
		private static string GetFullName([NotNull] Type exceptionType)
		{
			// This runs inside constructor initializers, before any constructor body. Its NotNull
			// result becomes the exceptionTypeName argument of the chained string-name
			// constructor.
			ContractUtils.RequiresNotNull(exceptionType, nameof(exceptionType));
			ContractUtils.EnsuresNotNullResult<string>();

			return default(string);
		}

		#endregion

		#region Public interface

		#region Properties

		/// <exclude/>
		[NotNull]
		public string ExceptionTypeName { get; private set; }

		#endregion

		#endregion

		#region Protocol support

		#region ObjectInvariant

		/// <exclude/>
		[ContractInvariantMethod, UsedImplicitly]
		private void ObjectInvariant()
		{
			// Every constructor path assigns ExceptionTypeName, either directly or through the
			// chained string-name constructor, and its setter is private.
			Contract.Invariant(ExceptionTypeName != null);
		}

		#endregion

		#endregion
	}
}
