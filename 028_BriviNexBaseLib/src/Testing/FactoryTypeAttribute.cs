/*
 * Abstract attribute base that stores a type name for a class or struct, and can be applied
 * several times to the same target. One constructor takes the name as a string. The other takes a
 * Type and chains to the first with that type's assembly-qualified name. Either way, ClassName
 * ends up holding the name, and the invariant requires it to be non-null.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Testing
{
	// ReSharper disable once CheckNamespace

	/// <exclude/>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = true)]
	[SuppressMessage("Microsoft.Design", "CA1019:DefineAccessorsForAttributeArguments")]
	[SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
	[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
	[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
	[ComVisible(false)]
	public abstract class FactoryTypeAttribute : Attribute
	{
		#region Construction

		/// <exclude/>
		protected FactoryTypeAttribute([NotNull] string typeName)
		{
			// Both constructors reach this point, because the Type overload chains here. So this
			// assignment is the only place ClassName is set.
			ContractUtils.RequiresNotNull(typeName, nameof(typeName));
			ClassName = typeName;
		}

		/// <exclude/>
		[SuppressMessage("Microsoft.Design", "CA1019:DefineAccessorsForAttributeArguments")]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected FactoryTypeAttribute([NotNull] Type type)
			: this(type.AssemblyQualifiedName)
		{
			// Constructor initializers run before the body, so type.AssemblyQualifiedName has
			// already been read and passed on by the time this check runs.
			ContractUtils.RequiresNotNull(type, nameof(type));

			// Type.AssemblyQualifiedName is null for some types, such as generic type parameters.
			// This precondition excludes those, so the forwarded name can satisfy the non-null
			// ClassName invariant.
			Contract.Requires(type.AssemblyQualifiedName != null);
		}

		#endregion

		#region Properties

		/// <exclude/>
		[NotNull]
		// ReSharper disable once UnusedAutoPropertyAccessor.Local
		public string ClassName { get; private set; }

		#endregion

		#region Protocol support

		#region ObjectInvariant

		/// <exclude/>
		[ContractInvariantMethod, UsedImplicitly]
		private void ObjectInvariant()
		{
			// The string constructor is the only writer of ClassName, and the setter is private,
			// so this condition holds for the whole lifetime of the instance.
			Contract.Invariant(ClassName != null);
		}

		#endregion

		#endregion
	}
}
