/*
 * Ties a binding's lifetime to a mapping registered on a mapper. On attach, it builds a mapping
 * source, a mapping and a linking target and hands them to the binder's mapper. It then records
 * that mapper and mapping. On detach, it removes the mapping from the recorded mapper and clears
 * both fields, so the two are either both null or both set. Equality and hashing defer to the base
 * class, with an exact runtime type check added.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.LiveMapping;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.LiveBinding
{
    [ToolboxItem(false)]
    [InheritTesters(false)]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.41.1275.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.41.1275.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.41.1275.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.41.1275.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.41.1275.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.41.1275.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.41.1275.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.41.1275.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.41.1275.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.41.1275.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
    [SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("Microsoft.Usage", "CA2237:MarkISerializableTypesWithSerializable")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [CLSCompliant(true)]
    [ComVisible(false)]
    public partial class MappingBinding : BindingBase
    {
        // Mapper that received this binding's mapping during attach; null while detached, and
        // non-null exactly when _currentMapping is non-null.
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private AbstractMapper _currentMapper;

        // Mapping registered on _currentMapper; kept so that detach can pass the same instance
        // back for removal.
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private AbstractMapping _currentMapping;

        /// <summary>
        /// Overload for the inequality operator.
        /// </summary>
        /// <param name="left">Left operand.</param>
        /// <param name="right">Right operand.</param>
        /// <returns>True if the objects are not equal; false otherwise.</returns>
        public static bool operator !=([CanBeNull] MappingBinding left, [CanBeNull] MappingBinding right)
        {
            // The static object.Equals returns true when both operands are null or are the same
            // reference, false when exactly one is null, and otherwise calls the left operand's
            // virtual Equals(object).
            bool result = !Equals(left, right);
            return (result);
        }

        /// <summary>
        /// Overload for the equality operator.
        /// </summary>
        /// <param name="left">Left operand.</param>
        /// <param name="right">Right operand.</param>
        /// <returns>True if the objects are equal; false otherwise.</returns>
        public static bool operator ==([CanBeNull] MappingBinding left, [CanBeNull] MappingBinding right)
        {
            bool result = Equals(left, right);
            return (result);
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [CanBeNull]
        public AbstractMapper CurrentMapper => _currentMapper;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [CanBeNull]
        public AbstractMapping CurrentMapping => _currentMapping;

        // Runs after the base attach, so CurrentBinder is already available. It must not run twice
        // without a detach in between, because the checks below require both fields to be null.
        protected override void AfterAttach()
        {
            base.AfterAttach();

            // The cast throws if the binder is not a MappingBinder, so this binding only works
            // under that binder type.
            MappingBinder mappingBinder = (MappingBinder)CurrentBinder;
            Contract.Assume(mappingBinder != null);
            AbstractMapper currentMapper = mappingBinder.Mapper;

            Contract.Assume(CurrentMapper == null, "The binding is already attached to some mapper.");
            Contract.Assert(CurrentMapping == null, "The binding already has a mapping.");

            AbstractMappingSource mappingSource = CreateMappingSource();
            AbstractMapping mapping = CreateMapping();
            var target = CreateLinkingTarget();
            // An empty array is passed, so the mapping is defined with no causal identifiers.
            var causalIdentifiers = new string[] { };
            // The mapping is registered before the fields are set, so if DefineMapping throws,
            // both fields stay null.
            currentMapper.DefineMapping(mappingSource, mapping, target, causalIdentifiers);

            SetCurrentMapperAndMapping(currentMapper, mapping);
        }

        // Reverses AfterAttach: the base detach runs first, then the mapping recorded at attach is
        // undefined on the mapper it was defined on, taken from the field rather than from the
        // binder.
        protected override void AfterDetach()
        {
            base.AfterDetach();

            Contract.Assume(CurrentMapping != null, "This binding currently has no mapping.");
            Contract.Assert(CurrentMapper != null, "This binding is not attached to any mapper.");
            CurrentMapper.UndefineMapping(CurrentMapping);
            // Clearing both fields together keeps them null or set as a pair, which lets a later
            // attach pass its null checks.
            SetCurrentMapperAndMapping(null, null);
        }

        // Compares only what the base class compares; this class's mapper and mapping fields take
        // no part.
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] MappingBinding other)
        {
            Contract.Requires<ArgumentNullException>(other != null, "other");
            bool result = base.Equals(other);
            return (result);
        }

        protected override bool Equals2(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return (false);
            }
            if (ReferenceEquals(this, obj))
            {
                return (true);
            }
            // Requires an exact type match, so an instance of a subclass never equals a plain
            // MappingBinding, even when their base state matches.
            if (obj.GetType() != this.GetType())
            {
                return (false);
            }
            return (Equals((MappingBinding)obj));
        }

        // Defers to the base hash, consistent with Equals, which also ignores the mapper and
        // mapping fields.
        protected override int GetHashCode2()
        {
            int result = base.GetHashCode2();
            return (result);
        }

        // Both arguments must be null together or non-null together. (mapper, mapping) and (null,
        // null) pass, while (mapper, null) fails the first check and (null, mapping) fails the
        // second.
        private void SetCurrentMapperAndMapping([CanBeNull] AbstractMapper mapper,
            [CanBeNull] AbstractMapping mapping)
        {
            Contract.Requires<ArgumentException>((mapper == null) || (mapping != null), null);
            Contract.Requires<ArgumentException>((mapper != null) || (mapping == null), null);
            _currentMapper = mapper;
            _currentMapping = mapping;
        }

        // Extends the base invariants with the same null-or-set pairing that
        // SetCurrentMapperAndMapping enforces on its arguments.
        [ContractInvariantMethod]
        protected override void ContractInvariantMethod()
        {
            base.ContractInvariantMethod();

            Contract.Invariant((_currentMapper == null) || (_currentMapping != null));
            Contract.Invariant((_currentMapper != null) || (_currentMapping == null));
        }
    }
}
