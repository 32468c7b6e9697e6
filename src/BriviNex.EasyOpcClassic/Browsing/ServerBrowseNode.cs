using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Testing;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.Browsing
{
	/// <summary>
	/// Describes a node for browsing the OPC Data Access servers on a computer, based on server descriptor.
	/// </summary>
	[ComVisible(false)]
	[Designable]
	[Facet("BriviNex.EasyOpc.Forms.Browsing.Internal.ServerBrowseNodeContent, BriviNex.EasyOpcForms, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
		typeof(BaseLib.Media.IContent), "{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]    // runtime deserialization
	public sealed class ServerBrowseNode : ICloneable, IServerBrowseNode
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ServerBrowseNode"/> class.
		/// Copy constructor.
		/// </summary>
		/// <param name="serverBrowseNode">The server browse node to copy from.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		public ServerBrowseNode([NotNull] ServerBrowseNode serverBrowseNode) :
			this(new ServerDescriptor(serverBrowseNode.ServerDescriptor),
				serverBrowseNode.ServerElement == null ? null : new ServerElement(serverBrowseNode.ServerElement),
				serverBrowseNode.Uniquifier)
		{
			// The chained constructor dereferences the argument first, so a null fails there
			// before this check runs.
			ContractUtils.RequiresNotNull(serverBrowseNode, nameof(serverBrowseNode));
		}

		/// <summary>
		/// Initializes a new instance of the ServerBrowseNode class based on server descriptor.
		/// </summary>
		/// <param name="serverDescriptor">The server descriptor.</param>
		public ServerBrowseNode([NotNull] ServerDescriptor serverDescriptor) :
			this(serverDescriptor, null, Guid.Empty)
		{
			// Uniquifier is Guid.Empty, so nodes built from equal descriptors are
			// indistinguishable by it.
			ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
		}

		/// <summary>
		/// Initializes a new instance of the ServerBrowseNode class based on server descriptor.
		/// </summary>
		/// <param name="serverDescriptor">The server descriptor.</param>
		/// <param name="serverElement">Parsed object for singletons.</param>
		/// <param name="uniquifier">Allows to uniquely distinguish the node should all other parameters be equal.</param>
		public ServerBrowseNode([NotNull] ServerDescriptor serverDescriptor,
			[CanBeNull] ServerElement serverElement, Guid uniquifier)
		{
			ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));

			// The descriptor and element are stored by reference; only the copy constructor copies
			// them.
			ServerDescriptor = serverDescriptor;
			ServerElement = serverElement;
			Uniquifier = uniquifier;
		}

		/// <summary>
		/// Initializes a new instance of the ServerBrowseNode class based on
		/// server description coming as a part of a browse element.
		/// </summary>
		/// <param name="serverElement">The element with the server description.</param>
		internal ServerBrowseNode([NotNull] ServerElement serverElement) :
			this(new ServerDescriptor(serverElement), serverElement, Guid.Empty)
		{
			// The same element both builds the descriptor and is kept as ServerElement.
			ContractUtils.RequiresNotNull(serverElement, nameof(serverElement));
		}

		/// <summary>
		/// Allows to uniquely distinguish the node should all other parameters be equal.
		/// </summary>
		[DefaultValue(typeof(Guid), "")]
		[Description("Allows to uniquely distinguish the node should all other parameters be equal.")]
		public Guid Uniquifier { get; private set; }

		#region // Equals, ==, !=, and GetHashCode

		/// <summary>
		/// Determines whether the specified <see cref="object"/> is equal to the current object.
		/// </summary>
		public override bool Equals([CanBeNull] object obj)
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
			return Equals((ServerBrowseNode) obj);
		}

		/// <summary>
		/// Returns a hash code for the current object.
		/// </summary>
		/// <returns>A hash code for the current object.</returns>
		public override int GetHashCode()
		{
			// Uniquifier takes no part in the hash, matching Equals, which also ignores it.
			return
				ServerDescriptor.GetHashCode() ^
				(ServerElement == null ? 0 : ServerElement.GetHashCode()) ^
				0;
		}

		/// <summary>
		/// Converts the object to a string.
		/// </summary>
		public override string ToString()
		{
			return ServerDescriptor.ToString();
		}

		/// <summary>
		/// Determines whether two specified objects are equal.
		/// Two objects that are equal may or may not be references to the same object.
		/// </summary>
		/// <returns>
		/// True when the objects are equal; otherwise, false.
		/// </returns>
		public static bool operator ==([CanBeNull] ServerBrowseNode left,
			[CanBeNull] ServerBrowseNode right)
		{
			// Resolves to object.Equals, so two nulls are equal and null against non-null is not.
			return Equals(left, right);
		}

		/// <summary>
		/// Determines whether two specified objects are not equal.
		/// </summary>
		/// <returns>
		/// True when the objects are not equal; otherwise, false.
		/// </returns>
		public static bool operator !=([CanBeNull] ServerBrowseNode left,
			[CanBeNull] ServerBrowseNode right)
		{
			return !Equals(left, right);
		}

		#endregion

		#region // ICloneable Members

		/// <summary>
		///   Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>
		///   A new object that is a copy of this instance.
		/// </returns>
		public object Clone()
		{
			// Returns a copy that keeps the same Uniquifier, unlike Duplicate.
			return DeepClone();
		}

		#endregion

		#region // Properties

		/// <summary>
		/// Gets the OPC server descriptor.
		/// </summary>
		[NotNull]
		[Description("Gets the OPC server descriptor.")]
		[SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
		public ServerDescriptor ServerDescriptor { get; private set; }

		/// <summary>
		/// Gets the information about the OPC server.
		/// </summary>
		[CanBeNull]
		[DefaultValue(null)]
		[Description("Gets the information about the OPC server.")]
		public ServerElement ServerElement { get; private set; }

		#endregion

		#region // Behavior

		/// <summary>
		/// Returns a copy of the current object where the <see cref="Uniquifier" /> property is set to a new,
		/// unique value.
		/// </summary>
		/// <returns></returns>
		public IServerBrowseNode Duplicate()
		{
			// The clone keeps the Uniquifier; only after copying is it replaced.
			ServerBrowseNode result = DeepClone();
			// A fresh Guid distinguishes the copy, although Equals and GetHashCode still treat it
			// as equal to the original.
			result.Uniquifier = Guid.NewGuid();
			return result;
		}

		/// <summary>
		/// Doing deep clone of this object.
		/// </summary>
		/// <returns></returns>
		[NotNull]
		private ServerBrowseNode DeepClone()
		{
			ContractUtils.EnsuresNotNullResult<ServerBrowseNode>();
			// The copy constructor builds new descriptor and element objects, so the clone shares
			// neither with this node.
			return new ServerBrowseNode(this);
		}

		#endregion

		/// <summary>
		/// Comprehensive equality function, comparing all members of the current object and another object.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		bool Equals([NotNull] ServerBrowseNode other)
		{
			ContractUtils.RequiresNotNull(other, nameof(other));

			// Uniquifier is deliberately left out, so duplicates compare equal to their source.
			return
				Equals(ServerDescriptor, other.ServerDescriptor) &&
				Equals(ServerElement, other.ServerElement) &&
				true;
		}

		#region // Validation support

		[ContractInvariantMethod]
		[UsedImplicitly]
		private void ObjectInvariant()
		{
			// All constructors require a non-null descriptor, and the setter is private, so this
			// holds.
			Contract.Invariant(ServerDescriptor != null);
		}

		#endregion
	}

	/// <summary>
	/// The standard non-abstract class <see cref="ServerBrowseNode"/> should be used as a value.
	/// </summary>
	/// <remarks>
	/// The purpose of this class is to provide means for code contracts to check ancestors passed as nodes are of
	/// correct abstract types.
	/// </remarks>
	[ContractClassFor(typeof(IServerBrowseNode))]
	abstract class IServerBrowseNodeContract : IServerBrowseNode
	{
		/// <summary>
		/// Gets the OPC server descriptor.
		/// </summary>
		public ServerDescriptor ServerDescriptor
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<ServerDescriptor>();
				// The body is never run; only the postcondition above is used, as a contract for
				// implementers.
				return null;
			}
		}

		/// <summary>
		/// Gets the information about the OPC server.
		/// </summary>
		public abstract ServerElement ServerElement { get; }

		public IServerBrowseNode Duplicate()
		{
			// Implementations of Duplicate must never return null.
			ContractUtils.EnsuresNotNullResult<IServerBrowseNode>();
			return null;
		}
	}
}
