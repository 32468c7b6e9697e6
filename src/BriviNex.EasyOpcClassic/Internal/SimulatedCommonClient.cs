using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Navigation;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Widgets;
using BriviNex.EasyOpc.NodeSpace;
using BriviNex.EasyOpc.OperationModel;
using BriviNex.BaseLib.Runtime.InteropServices;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.EasyOpc.Internal
{
	/// <summary>
	/// A "builder object" that can be used to choose the computers whose server
	/// objects are enumerated, and to specify the global context parameters.
	/// </summary>
	[ToolboxItem(false)]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[TestOption("UnequalTest", false)]
	[BriviNex.BaseLib.Annotations.Designable, InheritTesters(false), Instances("BriviNex.EasyOpcFactory.Internal.SimulatedCommonClientInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
	[SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
	[SuppressMessage("Microsoft.Usage", "CA2229:ImplementSerializationConstructors")]
	[SuppressMessage("Microsoft.Usage", "CA2240:ImplementISerializableCorrectly")]
	[SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
	[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
	[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
	[SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
	[SuppressMessage("BriviNex.Testing", "CX5505:ICloneableTesterOnICloneable")]
	[Serializable, ComVisible(false)]
	public partial class SimulatedCommonClient : NotifyingWidget, IValueEquatable
	{
		#region Construction
		/// <summary>
		/// Initializes a new instance of the <see cref="SimulatedCommonClient"/> class
		/// with default settings.
		/// </summary>
		public SimulatedCommonClient()
		{
			// The parameterless and container constructors call Construct.
			Construct();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SimulatedCommonClient"/> class
		/// with the specified <see cref="IContainer"/> instance.
		/// </summary>
		/// <param name="container">The container to add the object to.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public SimulatedCommonClient([NotNull] IContainer container)
		{
			ContractUtils.RequiresNotNull(container, "container");
			Construct();
			container.Add(this);
		}

		/// <summary>
		/// Protected copy constructor. Copies another instance to the current instance.
		/// </summary>
		/// <param name="client">The instance to copy.</param>
		[ContractVerification(false)]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected SimulatedCommonClient([NotNull] SimulatedCommonClient client)
			: base(client)
		{
			ContractUtils.RequiresNotNull(client, "client");
			ComputerDictionary = new Dictionary<string, Computer>(client.ComputerDictionary);
		}
		#endregion // Construction

		protected static void CheckException(
			[CanBeNull] Exception exception)
		{
			// Contract: the method returns normally only when exception is null, so a non-null
			// exception must leave by throwing.
			Contract.Ensures(exception == null);
			if (exception != null)
				throw new OpcException("The simulated OPC client operation has failed.", exception);
		}

		[NotNull]
		protected static Exception CreateException([NotNull, LocalizationRequired(true)] string message, [NotNull] string errorId)
		{
			// The message must be non-null, and the returned exception is never null.
			ContractUtils.RequiresNotNull(message, "message");
			ContractUtils.EnsuresNotNullResult<Exception>();
			return new SimulatedCOMException(message).SetErrorId(errorId);
		}

		[NotNull]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected static string MakeNodeId([NotNull] BrowsePath browsePath)
		{
			// The browse path must be non-null, and the node id returned is never null.
			ContractUtils.RequiresNotNull(browsePath, "browsePath");
			ContractUtils.EnsuresNotNullResult<string>();
			return String.Join(".", browsePath.BrowseNames);
		}

		#region IValueEquatable

		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		protected bool ValueEquals([NotNull] SimulatedCommonClient other)
		{
			// Callers outside the class normally come through ValueEquals(object), which has
			// already filtered out null and mismatched types.
			ContractUtils.RequiresNotNull(other, "other");
			return ComputerDictionary.OrderBy(pair => pair.Key).SequenceEqual(other.ComputerDictionary.OrderBy(pair => pair.Key));
		}

		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
		public bool ValueEquals(object other)
		{
			// Null is never equal.
			if (other == null)
				return false;
			if (this == other)
				return true;
			// Requiring the exact runtime type means a derived instance never equals a base
			// instance, which keeps equality symmetric. It also makes the cast below safe.
			if (other.GetType() != GetType())
				return false;
			return ValueEquals((SimulatedCommonClient) other);
		}
		#endregion // IValueEquatable

		#region Clone-Related

		public override object Clone()
		{
			// Cloning is deep, so the copy does not share mutable state that DeepClone copies.
			return DeepClone();
		}

		[NotNull]
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
		private SimulatedCommonClient DeepClone()
		{
			// DeepClone guarantees a non-null result.
			ContractUtils.EnsuresNotNullResult<SimulatedCommonClient>();
			return new SimulatedCommonClient(this);
		}
		#endregion // IDeepCloneable

		#region Class Support

		/// <summary>
		/// Sets the dictionary of computers to be browsed to empty dictionary.
		/// </summary>
		private void ResetComputerDictionary()
		{
			// Clears the dictionary in place instead of replacing it, so the non-null invariant
			// holds and existing references see the change.
			ComputerDictionary.Clear();
		}

		private bool ShouldSerializeComputerDictionary()
		{
			// The designer serializes the dictionary only when it has entries, so an empty
			// dictionary is treated as the default. The property's Content visibility makes the
			// designer serialize the entries rather than the reference.
			return ComputerDictionary.Count > 0;
		}

		/// <summary>
		/// Validates the internal consistency of this object.
		/// </summary>
		[ContractInvariantMethod, UsedImplicitly]
		private void ObjectInvariant()
		{
			// ComputerDictionary must never be null. Members use it without null checks.
			Contract.Invariant(ComputerDictionary != null);
		}
		#endregion

		private void Construct()
		{
			ComputerDictionary = new Dictionary<string, Computer>();
		}

		#region OPC Properties

		private Dictionary<string, Computer> _computerDictionary;

		/// <summary>
		/// Gets or sets a dictionary of computers. The key is a simple machine name.
		/// </summary>
		/// <remarks>
		/// <para>
		/// Key is a machine name. For the local machine, the key is an empty string.
		/// </para>
		/// <para>
		/// Currently, an instance must be supplied. Dictionary cannot be set to <b>null</b>.
		/// </para>
		/// </remarks>
		[Description("The computers available.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
		[NotNull]
		public Dictionary<string, Computer> ComputerDictionary
		{
			// Marked pure, so contract conditions such as the invariant may call this getter.
			[System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
			get { return _computerDictionary; }
			// The setter is private: outside code can change the entries but cannot replace or
			// null the dictionary.
			private set { _computerDictionary = value; }
		}
		#endregion
	}
}
