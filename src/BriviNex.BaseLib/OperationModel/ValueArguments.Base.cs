/*
 * Declares ValueArguments, which extends OperationArguments with one Value argument alongside the
 * inherited State, and marks it for binary serialization, COM exposure and designer use. The other
 * partial parts add constructors, equality and hashing over both State and Value, and binary and
 * XML round-tripping of Value.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml;
namespace BriviNex.BaseLib.OperationModel;
/// <summary>
/// Holds an object <see cref="Value">Value</see> as an argument
/// to some operation.
/// </summary>
[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[CLSCompliant(true)]
[ComDefaultInterface(typeof(ComTypes._ValueArguments))]
[ComVisible(true)]
[Description("Holds an Object value as an argument to some operation.")]
[Designable]
[DisplayName("Value Arguments")]
[Guid("92D39BBB-5701-4E07-A4C0-9DA1D7EC9EAB")]
[Instances("BriviNex.BaseLibFactory.OperationModel.ValueArgumentsInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TypeConverter(typeof(ExpandableObjectConverter))]
public partial class ValueArguments : OperationArguments, ComTypes._ValueArguments
{
	#region Private Fields
	/// <summary>
	/// Backing store for Value, assigned only by the Value setter after ValidateValue accepts it;
	/// may be null.
	/// </summary>
	[CanBeNull]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private object _value;
	#endregion
}
