using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Testing;
using JetBrains.Annotations;


namespace BriviNex.EasyOpc.Browsing
{
	/// <summary>
	/// Describes a node for browsing the OPC Data Access servers on a computer, based on location string and OPC technology(ies).
	/// </summary>
	[ComVisible(false)]
	[DisplayName("OPC Computer")]
	[Facet("BriviNex.EasyOpc.Forms.Browsing.Internal.OpcComputerBrowseNodeContent, BriviNex.EasyOpcForms, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
		typeof(BaseLib.Media.IContent), "{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]    // runtime deserialization
	public class OpcComputerBrowseNode : ComputerBrowseNode
	{
		/// <summary>
		/// Initializes a new instance of the OpcComputerBrowseNode class based on
		/// an OPC server descriptor object.
		/// The technologies is taken from the serverDescriptor argument.
		/// </summary>
		/// <param name="serverDescriptor">A server descriptor, as part of which the OPC node
		/// information necessary for initialization is passed.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public OpcComputerBrowseNode([NotNull] ServerDescriptor serverDescriptor) :
			this(serverDescriptor.Location, serverDescriptor.Technology)
		{
			// The serverDescriptor check runs after the chained constructor has already read its
			// members, so a null argument fails there first.
			ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="OpcComputerBrowseNode"/> class.
		/// </summary>
		/// <param name="location">The computer location. Use string.Empty to specify local computer.</param>
		/// <param name="technologies">OPC technologies.</param>
		public OpcComputerBrowseNode([NotNull] string location, OpcTechnologies technologies) :
			base(location)
		{
			// Empty is accepted and means the local computer; only null is rejected.
			ContractUtils.RequiresNotNull(location, nameof(location));

			Technologies = technologies;
		}

		#region // Equals, ==, !=, and GetHashCode

		/// <summary>
		/// Determines whether the specified <see cref="object"/>. is equal to the current object.
		/// </summary>
		/// <returns>
		/// True if the specified object is equal to the current object; otherwise, false.
		/// </returns>
		public override bool Equals(object obj)
		{
			// an object is not equal to null.
			if (obj == null)
				return false;

			// If both are references to the same object, they are equal
			if (ReferenceEquals(this, obj))
				return true;

			// If obj is not type-compatible, it is not equal.
			if (obj.GetType() != GetType())
				return false;

			// The exact type check above makes this cast always succeed.
			return Equals((OpcComputerBrowseNode) obj);
		}

		/// <summary>
		/// Returns a hash code for the current object.
		/// </summary>
		/// <returns>A hash code for the current object.</returns>
		public override int GetHashCode()
		{
			// XOR with the base hash keeps the hash consistent with Equals, which also compares
			// the base members and Technologies.
			return
				base.GetHashCode() ^
				Technologies.GetHashCode() ^
				0;
		}

		/// <summary>
		/// Comprehensive equality function, comparing all members of the current object and another object.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected bool Equals([NotNull] OpcComputerBrowseNode other)
		{
			// Reached from Equals(object) only with a non-null argument of the same runtime type.
			ContractUtils.RequiresNotNull(other, nameof(other));

			return
				base.Equals(other) &&
				(Technologies == other.Technologies) &&
				true;
		}

		/// <summary>
		/// Determines whether two specified objects are equal.
		/// Two objects that are equal may or may not be references to the same object.
		/// </summary>
		/// <returns>
		/// True when the objects are equal; otherwise, false.
		/// </returns>
		public static bool operator ==([CanBeNull] OpcComputerBrowseNode left,
			[CanBeNull] OpcComputerBrowseNode right)
		{
			// Resolves to object.Equals, which handles null on either side and then calls the
			// overridden Equals.
			return Equals(left, right);
		}

		/// <summary>
		/// Determines whether two specified objects are not equal.
		/// </summary>
		/// <returns>
		/// True when the objects are not equal; otherwise, false.
		/// </returns>
		public static bool operator !=([CanBeNull] OpcComputerBrowseNode left,
			[CanBeNull] OpcComputerBrowseNode right)
		{
			return !Equals(left, right);
		}

		#endregion

		/// <summary>
		/// Gets the OPC technologies to be used for server browsing. Defaults to Com.
		/// </summary>
		[DefaultValue(OpcTechnologies.Com)]
		[Description("The OPC technologies to be used for server browsing.")]
		public OpcTechnologies Technologies { get; private set; }

		#region // Behavior

		/// <summary>
		/// Determines whether or not the current object matches the provided computer node.
		/// </summary>
		/// <returns>
		/// True when the current object matches the provided computer node; otherwise, false.
		/// </returns>
		public override bool Matches(ComputerBrowseNode otherComputerBrowseNode)
		{
			if (!base.Matches(otherComputerBrowseNode))
				return false;

			// A plain ComputerBrowseNode carries no technologies, so it is treated as offering all
			// of them.
			OpcTechnologies otherTechnologies = OpcTechnologies.All;
			OpcComputerBrowseNode opcOtherComputerBrowseNode = otherComputerBrowseNode as OpcComputerBrowseNode;
			if (opcOtherComputerBrowseNode != null)
				otherTechnologies = opcOtherComputerBrowseNode.Technologies;
			// Matches only when the other node offers every technology flag this node has; for
			// example, this Com against other All matches, but this All against other Com does
			// not.
			return ((otherTechnologies & Technologies) == Technologies);
		}

		/// <summary>
		/// Returns the string representation of the object.
		/// </summary>
		public override string ToString()
		{
			string baseString = base.ToString();

			// The current culture is used because this text is for display.
			return string.Format(CultureInfo.CurrentCulture, "{0} [{1}]", baseString, Technologies.GetDisplayText());
		}

		#endregion
	}
}
