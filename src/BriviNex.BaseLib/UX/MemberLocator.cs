/*
 * Identifies a type member by a type locator plus a member name, and converts it to and from
 * strings such as "Namespace.Type.Member,Assembly". Construction can start from strings, a Type, a
 * MemberDescriptor, another locator or serialized data. The string forms go through
 * MemberLocatorString and then MemberFullName, which split the text back into assembly, type and
 * member parts. Equality, hashing, cloning and serialization each extend the base type's versions
 * with the member name.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;

// ReSharper disable once CheckNamespace

namespace BriviNex.BaseLib.UX
{

[CLSCompliantAttribute(true)]
[ComVisibleAttribute(false)]
[DesignableAttribute(false)]
[Serializable]
public class MemberLocator : TypeLocator
{
	#region Construction

	public MemberLocator()
		: this("", "", "", "")
	{
	}

	/// <summary>
	/// The type comes from the descriptor's component type, which may be null; the (Type, string)
	/// constructor accepts that.
	/// </summary>
	public MemberLocator([NotNull] MemberDescriptor memberDescriptor)
		: this(Always.PassThroughNonNull(memberDescriptor, nameof(memberDescriptor)).GetComponentType(), Always.PassThroughNonNull(memberDescriptor, nameof(memberDescriptor)).Name)
	{
	}

	public MemberLocator([NotNull] MemberLocator memberLocator)
		: base(Always.PassThroughNonNull(memberLocator, nameof(memberLocator)))
	{
		_memberName = memberLocator.MemberName;
	}

	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(SerializationException))]
	protected MemberLocator([NotNull] SerializationInfo info, StreamingContext context)
		: base(Always.PassThroughNonNull(info, nameof(info)), context)
	{
		_memberName = info.GetStringNotNull("MemberName");
	}

	/// <summary>
	/// No base constructor is chosen here, so the base starts from its parameterless state and the
	/// setter fills in every part; text with no dot before its first comma throws
	/// ArgumentException.
	/// </summary>
	public MemberLocator([NotNull] string memberLocatorString)
	{
		Always.RequiresNotNull(memberLocatorString, nameof(memberLocatorString));

		MemberLocatorString = memberLocatorString;
	}

	public MemberLocator([NotNull] string typeLocatorString, [NotNull] string memberName)
		: base(Always.PassThroughNonNull(typeLocatorString, nameof(typeLocatorString)))
	{
		Always.RequiresNotNull(memberName, nameof(memberName));

		_memberName = memberName;
	}

	public MemberLocator([NotNull] string assemblyName, [NotNull] string typeNamespace, [NotNull] string typeName,
		[NotNull] string memberName)
		: base(
			Always.PassThroughNonNull(assemblyName, nameof(assemblyName)),
			Always.PassThroughNonNull(typeNamespace, nameof(typeNamespace)),
			Always.PassThroughNonNull(typeName, nameof(typeName)))
	{
		Always.RequiresNotNull(memberName, nameof(memberName));

		_memberName = memberName;
	}

	public MemberLocator([CanBeNull] Type type, [NotNull] string memberName)
		: base(type)
	{
		Always.RequiresNotNull(memberName, nameof(memberName));

		_memberName = memberName;
	}
	#endregion

	#region MemberLocatorString

	[InvalidValue(null, typeof(ArgumentNullException))]
	[NotNull]
	[PropertyBehavior(true)]
	public string MemberLocatorString
	{
		// Type "Ns.Widget" in assembly "Lib" with member "Run" gives "Ns.Widget.Run,Lib".
		get { return string.Join(",", MemberFullName, AssemblyName); }
		set
		{
			Always.RequiresNotNull(value, nameof(value));
			// Splits into at most two parts, so later commas stay in the assembly part:
			// "Ns.Widget.Run,Lib, Culture=neutral" gives member full name "Ns.Widget.Run" and
			// assembly "Lib, Culture=neutral". With no comma, ElementAtOrDefault passes null to
			// AssemblyName.
			var split = value.Split(new[] { ',' }, 2);
			MemberFullName = split[0];
			AssemblyName = split.ElementAtOrDefault(1);
		}
	}
	#endregion

	#region MemberFullName

	[InvalidValue(null, typeof(ArgumentNullException))]
	[NotNull]
	[PropertyBehavior(true)]
	public string MemberFullName
	{
		get { return TypeFullName + "." + _memberName; }
		set
		{
			Always.RequiresNotNull(value, nameof(value));

			// Splitting at the last dot means "Ns.Outer.Inner.Run" gives type "Ns.Outer.Inner" and
			// member "Run"; a leading dot leaves an empty type name and a trailing dot an empty
			// member name.
			var lastDotIndex = value.LastIndexOf('.');
			if (lastDotIndex < 0) throw new ArgumentException("Member full name must contain at least one dot.", nameof(value));

			TypeFullName = value.Substring(0, lastDotIndex);
			MemberName = value.Substring(lastDotIndex + 1);
		}
	}
	#endregion

	#region MemberName

	[InvalidValue(null, typeof(ArgumentNullException))]
	[NotNull]
	[PropertyBehavior(true)]
	public string MemberName
	{
		get { return _memberName; }
		set { _memberName = Always.PassThroughNonNull(value, nameof(value)); }
	}
	#endregion

	#region Overridden methods

	public override bool Equals(object obj)
	{
		if (obj is null) return false;
		if (ReferenceEquals(this, obj)) return true;
		// The runtime types are compared exactly, so a MemberLocator never equals an instance of a
		// subclass or of plain TypeLocator.
		if (obj.GetType() != GetType()) return false;
		return Equals((MemberLocator) obj);
	}

	public override int GetHashCode()
	{
		unchecked
		{
			// Mixes the base hash with the member name's hash; unchecked lets the multiplication
			// wrap instead of throwing in a checked build.
			return base.GetHashCode()*397 ^ _memberName.GetHashCode();
		}
	}
	#endregion

	#region ICloneable methods

	public override object Clone()
	{
		// The copy is a plain MemberLocator made by the copy constructor, whatever the runtime
		// type of this instance.
		return DeepClone();
	}
	#endregion ICloneable methods

	#region ISerializable methods

	[Throws(typeof(ArgumentNullException))]
	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		Always.RequiresNotNull(info, nameof(info));

		base.GetObjectData(info, context);
		// The key must match the one the serialization constructor reads.
		info.AddValue("MemberName", _memberName);
	}
	#endregion

	#region Equality Operators

	public static bool operator ==([CanBeNull] MemberLocator left, [CanBeNull] MemberLocator right)
	{
		// Object.Equals handles null on either side and otherwise calls the virtual Equals
		// override above.
		return Equals(left, right);
	}

	public static bool operator !=([CanBeNull] MemberLocator left, [CanBeNull] MemberLocator right)
	{
		return !Equals(left, right);
	}
	#endregion

	#region IEquatable<MemberLocator> - Equality

	protected bool Equals([NotNull] MemberLocator other)
	{
		Always.RequiresNotNull(other, nameof(other));

		// string.Equals compares ordinally, so member names that differ only in case are not
		// equal.
		return base.Equals(other) && string.Equals(_memberName, other._memberName);
	}
	#endregion

	#region Private Methods

	[NotNull]
	private MemberLocator DeepClone()
	{
		return new MemberLocator(this);
	}
	#endregion

	#region Object Invariant

	[UsedImplicitly]
	private void ObjectInvariant()
	{
	}
	#endregion

	#region Private Fields

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private string _memberName;
	#endregion
}

}
