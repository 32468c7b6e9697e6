namespace BriviNex.EasyOpc.AlarmsAndEvents.LiveMapping
{
using System;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Testing;


/// <summary>
/// Specifies that a field declaration of a type inheriting from <see cref="BaseLib.LiveMapping.OpcLiveMap"/>
/// should be considered as a member (field) of a structured data type.
/// </summary>

[AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field)]
[ComVisible(false)]
[MeansImplicitUse]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public sealed class AEMemberAttribute : Attribute
{
}


/// <summary>
/// Specifies that a field declaration of a type inheriting from <see cref="BaseLib.LiveMapping.OpcLiveMap"/>
/// should be considered as an OPC node.
/// </summary>

[AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event)]
[ComVisible(false)]
[MeansImplicitUse]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public sealed class AENodeAttribute : Attribute
{
	/// <summary>
	/// Browse path.
	/// </summary>

	[CanBeNull]
	public string BrowsePath { get; set; }

	/// <summary>
	/// Qualified name.
	/// </summary>

	[CanBeNull]
	public string QualifiedName { get; set; }
}


/// <summary>
/// Specifies that a type inheriting from <see cref="BaseLib.LiveMapping.OpcLiveMap"/>
/// should be considered as a structured data type (a class in a .NET programming language).
/// </summary>

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
[ComVisible(false)]
[MeansImplicitUse]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public sealed class AETypeAttribute : Attribute
{
}


/// <summary>
/// Specifies a template string for qualified names of a type inheriting from
/// <see cref="BaseLib.LiveMapping.OpcLiveMap"/>.
/// </summary>

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
[ComVisible(false)]
public sealed class AEQualifiedNameTemplateAttribute : Attribute
{
	/// <summary>
	/// Constructs a new instance of the AEQualifiedNameTemplateAttribute class. 
	/// </summary>

	public AEQualifiedNameTemplateAttribute([CanBeNull] string templateString)
	{
		// Null is allowed and stored unchanged; the value is never checked or parsed here.
		TemplateString = templateString;
	}

	/// <summary>
	/// Template string.
	/// </summary>

	[CanBeNull]
	public string TemplateString { get; }
}
}
