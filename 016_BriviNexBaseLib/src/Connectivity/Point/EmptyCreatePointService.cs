namespace BriviNex.BaseLib.Connectivity.Point
{
	#region Using directives
	using System;
	using System.Globalization;
	using System.Linq;
	using System.Runtime.InteropServices;

	using BriviNex.BaseLib.Composition;
	using BriviNex.BaseLib.Diagnostics;
	using BriviNex.BaseLib.Testing;
	#endregion

	/// -summary-
	/// Represents an empty point creation service, that is, one that cannot create points of any type.
	/// -summary-
	[Serializable]
	[CLSCompliant(true), ComVisible(false)]
	[Instances("BriviNex.BaseLibFactory.Connectivity.Point.EmptyCreatePointServiceInstances, BriviNex.BaseLibFactory, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[TestOption("UnequalTest", false)]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	public class EmptyCreatePointService : ICreatePointService
	{
		#region ObjectFactoryService implementation

		/// -summary-
		/// Gets a collection of all supported types.
		/// -summary-
		public System.Collections.Generic.IEnumerable<Type> Types
		{
			// The sequence is always empty, so callers enumerating supported types never find one
			// this service accepts.
			get { return Enumerable.Empty<Type>(); }
		}

		/// -summary-
		/// Creates an instance of an object of a specified type.
		/// -summary-
		/// <param name="type">The type of the object to create.</param>
		/// -returns-The newly created object.
		public object CreateObject(Type type)
		{
			// A null type is rejected as a null argument before the general refusal, so the two
			// failures stay distinguishable.
			Always.RequiresNotNull(type, nameof(type));
			// Every non-null type is refused; this method never returns normally.
			throw new ArgumentException(
				String.Format(CultureInfo.CurrentCulture, "Empty create point service cannot create a point of type \"{0}\".", type));
		}

		#endregion
	}
}
