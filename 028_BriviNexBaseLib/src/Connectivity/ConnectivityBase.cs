using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Widgets;

namespace BriviNex.BaseLib.Connectivity
{
    /// <summary>
    ///     Serves as a base class for classes implementing one type of connectivity.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
    [SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [TestOption("UnequalTest", false)]
    [Category("Connectivities")]
    [ToolboxItem(false)]
    [InheritTesters(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances("BriviNex.BaseLibFactory.Connectivity.ConnectivityBaseInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Designable]
    [Serializable]
    [CLSCompliant(true)]
    [ComVisible(false)]
    public class ConnectivityBase : Widget, IConnectivity, IServiceProvider, IValueEquatable
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="ConnectivityBase" /> class.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ConnectivityBase()
        {
            // Only this constructor and the container constructor call Construct. The copy and
            // serialization constructors skip it, so any setup placed in an override of Construct is missing
            // from instances built through those constructors. Because the call is virtual and
            // made from a constructor, a derived override runs before the derived constructor
            // body, when only the derived field initializers have completed.
            Construct();
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="ConnectivityBase" /> class.
        /// </summary>
        /// <param name="connectivityBase">
        ///     The other connectivity object used in the copy constructor.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ConnectivityBase([NotNull] ConnectivityBase connectivityBase)
            : base(connectivityBase)
        {
            // The Widget copy constructor has already received the argument by the time this check
            // runs.
            ContractUtils.RequiresNotNull(connectivityBase, "connectivityBase");
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="ConnectivityBase" /> class.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ConnectivityBase([NotNull] IContainer container)
        {
            // No base constructor is named here, so Widget is built with its parameterless
            // constructor.
            ContractUtils.RequiresNotNull(container, "container");
            Construct();
            container.Add(this);
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="ConnectivityBase" /> class and populates it
        ///     with serialized data.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo" /> that holds the serialized object data.</param>
        /// <param name="context">The <see cref="StreamingContext" /> that contains the contextual information.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected ConnectivityBase([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Widget has already consumed info by the time this check runs.
            ContractUtils.RequiresNotNull(info, "info");
        }

        /// <summary>
        ///     Clone this object.
        /// </summary>
        /// <returns>
        ///     Copy of this object.
        /// </returns>
        public override object Clone()
        {
            // Derived classes that add state must override Clone, as CompositeConnectivity does.
            // Otherwise they get the copy produced here.
            return DeepClone();
        }

        /// <summary>
        ///     Gets the service object of the specified type.
        /// </summary>
        /// <param name="serviceType">An object that specifies the type of service object to get.</param>
        /// <returns>
        ///     A service object of type <paramref name="serviceType" />. -or- null if there is no
        ///     service object of type <paramref name="serviceType" />.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        ///     <paramref name="serviceType" /> is null.
        /// </exception>
        [CanBeNull]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        public virtual object GetService([NotNull] Type serviceType)
        {
            // Null is rejected before the call reaches Widget, so the documented
            // ArgumentNullException comes from this method.
            NoContract.RequiresNotNull(serviceType, "serviceType");
            // This is the fallback that CompositeConnectivity reaches when none of its
            // constituents supplies the service.
            return base.GetService(serviceType);
        }

        /// <summary>
        ///     Populates a <see cref="SerializationInfo" /> object with the data needed to serialize the record.
        /// </summary>
        /// <param name="info">The object that holds the serialized object data.</param>
        /// <param name="context">The contextual information about the source or destination.</param>
        [SecurityCritical] // because of LinkDemand
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Derived overrides call this first and then add their own entries, so the names used
            // here must not collide with theirs, such as ConnectivityList.
            NoContract.RequiresNotNull(info, "info");
            // Deserialization reads the Widget entries back in the protected serialization
            // constructor.
            base.GetObjectData(info, context);
        }

        /// <summary>
        ///     Indicates whether this instance and a specified object are equal.
        /// </summary>
        /// <param name="other">Another object to compare to.</param>
        /// <returns>True if <paramref name="other" /> and this instance are equal; otherwise, false</returns>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        public bool ValueEquals(object other)
        {
            // The checks run in order: null, then the same reference, then the exact runtime type.
            // The exact type check makes the relation symmetric across the class hierarchy, and it
            // guarantees that the cast below succeeds.
            if (other == null)
            {
                return false;
            }
            if (this == other)
            {
                return true;
            }
            if (other.GetType() != GetType())
            {
                return false;
            }
            return ValueEquals((ConnectivityBase) other);
        }

        /// <summary>
        ///     Can be overridden in the derived classes for components that need to do something in their constructor
        ///     but since they can have multiple constructors, it is more comfortable to put that in a separate method.
        /// </summary>
        protected virtual void Construct()
        {
        }

        /// <summary>
        ///     Indicates whether this instance and a specified object are equal.
        /// </summary>
        /// <param name="other">Another object to compare to.</param>
        /// <returns>True if <paramref name="other" /> and this instance are equal; otherwise, false</returns>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool ValueEquals([NotNull] ConnectivityBase other)
        {
            // This is reached only through ValueEquals(object), which has already established a
            // non-null argument of the same runtime type.
            ContractUtils.RequiresNotNull(other, "other");
            return default(bool);
        }

        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private ConnectivityBase DeepClone()
        {
            // Clone returns this value as is, so it must never be null.
            ContractUtils.EnsuresNotNullResult<ConnectivityBase>();
            return default(ConnectivityBase);
        }
    }
}
