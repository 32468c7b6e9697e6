/*
 * Ties ReferenceConverter to a component type. The parameterless constructor uses typeof(T), while
 * the other constructor takes any type, passed through PassThroughNonNull before it reaches the
 * base constructor.
 */
namespace BriviNex.BaseLib.ComponentModel.Referencing.Internal
{
#region Using directives

using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

#endregion

[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class ComponentReferenceConverter<T> : ReferenceConverter
{
	public ComponentReferenceConverter([NotNull] Type type) : base(type.PassThroughNonNull(nameof(type)))
	{
	}

	public ComponentReferenceConverter() : this(typeof(T))
	{
	}
}
}
