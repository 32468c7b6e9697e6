using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.LiveMapping;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.LiveBinding
{
    /// <summary>
    /// Abstract base class for a binding that maintains a mapping.
    /// </summary>
    /// <seealso cref="BindingBase"/>
    [InheritTesters(false), Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [CLSCompliant(true)]
    [ComVisible(false), ToolboxItem(false)]
    [SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
    [SuppressMessage("Microsoft.Usage", "CA2237:MarkISerializableTypesWithSerializable")]
    [SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    public class MappingBinding : BindingBase
    {
        #region Private Fields

        // Kept together with _currentMapping: either both are null or both are set.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private AbstractMapper _currentMapper;
        // Non-null only while _currentMapper is also non-null.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private AbstractMapping _currentMapping;

        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="MappingBinding"/> class.
        /// </summary>
        protected MappingBinding()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="MappingBinding"/> class
        /// from an existing instance.
        /// </summary>
        /// <param name="binding">
        /// An existing instance of the <see cref="MappingBinding"/> class.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="binding"/> is a <b>null</b> reference (Nothing in Visual Basic).</para>
        /// </exception>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected MappingBinding([NotNull] MappingBinding binding)
            : base(binding)
        {
            // The copy is passed to the base constructor before the null check here runs.
            ContractUtils.RequiresNotNull(binding, "binding");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MappingBinding"/> class
        /// with the specified value which serves as its container.
        /// </summary>
        /// <param name="container">
        /// A <see cref="IContainer"/> instances related with this instance.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected MappingBinding([NotNull] IContainer container) : base(container)
        {
            // The container reaches the base constructor before this check runs.
            ContractUtils.RequiresNotNull(container, "container");
        }

        #endregion

        #region Public Operators

        /// <summary>
        /// Determines whether two specified instances are equal.
        /// </summary>
        /// <param name="left">
        /// The left instance to compare, or a <b>null</b> reference (<b>Nothing</b> in Visual Basic).
        /// </param>
        /// <param name="right">
        /// The right instance to compare, or a <b>null</b> reference (<b>Nothing</b> in Visual Basic).
        /// </param>
        /// <returns>
        /// <b>true</b> if the two instances are equal; otherwise, <b>false</b>.
        /// </returns>
        public static bool operator ==([CanBeNull] MappingBinding left, [CanBeNull] MappingBinding right)
        {
            // Object.Equals handles null on either side and otherwise defers to the virtual
            // Equals, so this operator follows value equality, not reference identity.
            return Object.Equals(left, right);
        }

        /// <summary>
        /// Determines whether two specified instances are not equal.
        /// </summary>
        /// <param name="left">
        /// The left instance to compare, or a <b>null</b> reference (<b>Nothing</b> in Visual Basic).
        /// </param>
        /// <param name="right">
        /// The right instance to compare, or a <b>null</b> reference (<b>Nothing</b> in Visual Basic).
        /// </param>
        /// <returns>
        /// <b>true</b> if the two instances are not equal; otherwise, <b>false</b>.
        /// </returns>
        public static bool operator !=([CanBeNull] MappingBinding left, [CanBeNull] MappingBinding right)
        {
            // Always the exact opposite of the == operator.
            return !Object.Equals(left, right);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The mapper that maintains mapping information.
        /// </summary>
        /// <value>
        /// An abstract <see cref="AbstractMapper"/> object.
        /// </value>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [CanBeNull]
        public AbstractMapper CurrentMapper
        {
            // Null whenever CurrentMapping is null, and non-null whenever it is set.
            get { return _currentMapper; }
        }

        /// <summary>
        /// The mapping created by interaction with its subject and "walking" the appropriate mapper's mapping cache.
        /// </summary>
        /// <value>
        /// <para>
        /// An abstract <see cref="AbstractMapping"/> object derived class that reflects the specific type
        /// of a component in <see cref="BindingBase.Subject"/>.
        /// </para>
        /// <para>
        /// May be <b>null</b> (<b>Nothing</b> in Visual Basic), in which case the binding is not bound to any element.
        /// </para>
        /// </value>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [CanBeNull]
        public AbstractMapping CurrentMapping
        {
            // Set and cleared together with CurrentMapper, so both are either null or non-null.
            get { return _currentMapping; }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Creates a new instance of a mapping for the currently bound subject,
        /// or <b>null</b> (<b>Nothing</b> in Visual Basic) if the subject does not fit or it is <b>null</b> (<b>Nothing</b> in Visual Basic).
        /// </summary>
        /// <returns>
        /// An abstract <see cref="AbstractMapping"/> object derived class that reflects the specific type
        /// of a component in <see cref="BindingBase.Subject"/>,
        /// or <b>null</b> (<b>Nothing</b> in Visual Basic) if the subject does not fit or it is <b>null</b> (<b>Nothing</b> in Visual Basic).
        /// </returns>
        /// <remarks>
        /// <para>
        /// Normally, the function merely creates an instance of its mapping class
        /// and relies on <see cref="AbstractMapping.FindOrCreateMappingForSubject"/> factory
        /// to determine if it can serve as a mapping for <see cref="BindingBase.Subject"/>.
        /// </para>
        /// </remarks>
        [NotNull]
        protected virtual AbstractMapping CreateMapping()
        {
            // Overrides must return non-null, even though the summary allows null when the subject
            // does not fit.
            ContractUtils.EnsuresNotNullResult<AbstractMapping>();

            // The base body only declares the postcondition and returns the default value.
            return default(AbstractMapping);
        }

        /// <summary>
        /// Creates a new instance of a mapping source for the currently bound subject,
        /// or <b>null</b> (<b>Nothing</b> in Visual Basic) if the subject does not fit or it is <b>null</b> (<b>Nothing</b> in Visual Basic).
        /// </summary>
        /// <returns>
        /// An abstract <see cref="AbstractMappingSource"/> object derived class that reflects the specific type
        /// of a component in <see cref="BindingBase.Subject"/>,
        /// or <b>null</b> (<b>Nothing</b> in Visual Basic) if the subject does not fit or it is <b>null</b> (<b>Nothing</b> in Visual Basic).
        /// </returns>
        /// <remarks>
        /// <para>
        /// Normally, the function merely creates an instance of its mapping source class.
        /// There is no predefined algorithm to determine if it can serve as a mapping source for <see cref="BindingBase.Subject"/>,
        /// in the default implementation, it always "successfully" returns the instance.
        /// </para>
        /// </remarks>
        [NotNull]
        protected virtual AbstractMappingSource CreateMappingSource()
        {
            // Overrides must return non-null under this postcondition.
            ContractUtils.EnsuresNotNullResult<AbstractMappingSource>();

            return default(AbstractMappingSource);
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">
        /// An object to compare with this object.
        /// </param>
        /// <returns>
        /// <b>true</b> if the current object is equal to the <paramref name="other"/> parameter;
        /// otherwise, <b>false</b>.
        /// </returns>
        /// <remarks>
        /// <para>
        /// The method can safely assume that <paramref name="other"/> is not a <b>null</b> reference (<b>Nothing</b> in Visual Basic)
        /// and that it is exactly the same type as the current object, so no type checking is needed in the method.
        /// </para>
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] MappingBinding other)
        {
            // Equals2 has already ruled out null and a type mismatch, so this method only has to
            // compare state.
            ContractUtils.RequiresNotNull(other, "other");

            // MappingBinding adds no compared state, so any two instances of the same type compare
            // equal at this level.
            return true;
        }

        /// <summary>
        /// Indicates whether this instance and a specified object are equal.
        /// This method overrides <see cref="Object.Equals(object)"/>.
        /// </summary>
        /// <param name="obj">
        /// The object to compare with the current instance.
        /// </param>
        /// <returns>
        /// <b>true</b> if <paramref name="obj"/> and this instance are the same type
        /// and represent the same value; otherwise, <b>false</b>.
        /// </returns>
        protected override bool Equals2(object obj)
        {
            // A null argument is never equal, which lets later steps dereference obj.
            if (ReferenceEquals(obj, null))
                return false;
            // Same instance means equal, without comparing any fields.
            if (ReferenceEquals(this, obj))
                return true;
            // Exact runtime types must match, so a derived instance never equals its base and the
            // comparison stays symmetric.
            if (obj.GetType() != this.GetType())
                return false;
            // The cast cannot fail here because the runtime types were just checked to be
            // identical.
            return Equals((MappingBinding)obj);
        }

        /// <summary>
        /// Function for overriding <see cref="object.GetHashCode">Object.GetHashCode</see> in a derived class.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer hash code for the current object.
        /// </returns>
        protected override int GetHashCode2()
        {
            // Only the base fields are hashed, which agrees with Equals adding no fields at this
            // level.
            int hashCode = base.GetHashCode2();
            return hashCode;
        }

        #endregion

        #region Private Methods

        // Code Contracts calls this invariant method; it is never called directly.
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [UsedImplicitly]
        [ContractInvariantMethod]
        private void ObjectInvariant()
        {
            // If a mapper is set, a mapping must be set too.
            Contract.Invariant((_currentMapper == null) || (_currentMapping != null));
            // If no mapper is set, no mapping may be set either; together with the previous line,
            // both are null or both are non-null.
            Contract.Invariant((_currentMapper != null) || (_currentMapping == null));
        }

        // The only intended way to change the mapper and mapping pair, so the paired-null
        // invariant can be kept.
        private void SetCurrentMapperAndMapping([CanBeNull] AbstractMapper mapper, [CanBeNull] AbstractMapping mapping)
        {
            // Passing a mapper without a mapping throws ArgumentException.
            Contract.Requires<ArgumentException>((mapper == null) || (mapping != null));
            // Passing a mapping without a mapper throws ArgumentException.
            Contract.Requires<ArgumentException>((mapper != null) || (mapping == null));
        }

        #endregion
    }
}
