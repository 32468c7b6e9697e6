using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Threading;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.DotProlog.Terms.Extensions;

namespace BriviNex.DotProlog.Terms {

/// <summary>
/// Represents a Prolog variable.
/// </summary>
[Serializable]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public sealed class Variable : Term {
    // INTERFACE //

    /// <summary>
    /// Determines whether the two <see cref="Variable"/>s are equal.
    /// </summary>
    /// <param name="left">The first <see cref="Variable"/> to compare, or <c>null</c>.</param>
    /// <param name="right">The second <see cref="Variable"/> to compare, or <c>null</c>.</param>
    /// <returns>
    /// <c>true</c> if the two <see cref="Variable"/>s are equal; otherwise, <c>false</c>.
    /// </returns>
    /// <remarks>
    /// Compares using the <see cref="Object.Equals(System.Object)">Object.Equals</see> (instance) method.
    /// </remarks>
    public static bool operator ==([CanBeNull] Variable? left, [CanBeNull] Variable? right) {
        // Uses the instance Equals. Two unbound variables are equal only when they share an Id,
        // and bound ones compare by their values.
        return object.Equals(left, right);
    }

    /// <summary>
    /// Determines whether the two <see cref="Variable"/>s are not equal.
    /// </summary>
    /// <param name="left">The first <see cref="Variable"/> to compare, or <c>null</c>.</param>
    /// <param name="right">The second <see cref="Variable"/> to compare, or <c>null</c>.</param>
    /// <returns>
    /// <c>true</c> if the two <see cref="Variable"/>s are not equal; otherwise, <c>false</c>.
    /// </returns>
    /// <remarks>
    /// Compares using the negation of the <see cref="Object.Equals(System.Object)">Object.Equals</see> (instance) method.
    /// </remarks>
    public static bool operator !=([CanBeNull] Variable? left, [CanBeNull] Variable? right) {
        return !object.Equals(left, right);
    }

    #region Pseudoproperties

    /// <summary>
    /// An unbound variable prints as an underscore followed by its Id, e.g. Id 42 gives "_42".
    /// </summary>
    [NotNull]
    public string Name => string.Format(CultureInfo.InvariantCulture, "_{0}", Id);

    #endregion Pseudoproperties

    #region Overridden members

    /// <summary>
    /// An unbound variable is never constant, ground or a number. A bound one answers for its
    /// value, following any chain of variables.
    /// </summary>
    [Pure]
    public override bool IsConstant => _value?.IsConstant ?? false;

    [Pure]
    public override bool IsGround => _value?.IsGround ?? false;

    [Pure]
    public override bool IsNumber => _value?.IsNumber ?? false;

    [Pure]
    public bool IsBound => _value is not null;

    /// <summary>
    /// A bound variable reports its value's type, so the Is... checks see through bindings, and
    /// IsVariable holds only for an unbound variable.
    /// </summary>
    [Pure]
    public override TermType TermType => _value is null ? TermType.Variable : _value.TermType;

    [Pure]
    [CanBeNull]
    public Term? Value {
        get => _value;

        private set {
            // Assigning the current value again skips OnValueChanged.
            if (ReferenceEquals(value, _value)) {
                return;
            }

            Term? oldValue = _value;
            _value = value;

            OnValueChanged(oldValue);
        }
    }

    [Pure]
    [NotNull]
    [MustUseReturnValue]
    public override Term Dereference() {
        // Follows a chain such as X -> Y -> 5 down to 5, or down to the last unbound variable,
        // which returns itself.
        return
            _value is not null
                ? _value.Dereference()
                : base.Dereference();
    }

    /// <summary>
    /// Determines whether the specified <see cref="object"/> <paramref name="obj"/> is equal to the current one.
    /// </summary>
    /// <param name="obj">The object to compare with the current object.</param>
    [MustUseReturnValue]
    public override bool Equals(object? obj) {
        if (obj is null) {
            return false;
        }

        if (ReferenceEquals(this, obj)) {
            return true;
        }

        var other = obj as Term;
        // The other side is dereferenced, so X bound to 5 equals both 5 and any variable bound to
        // 5.
        return other is not null && this.Equals(other.Dereference());
    }

    /// <summary>
    /// Returns the hash code.
    /// </summary>
    [MustUseReturnValue]
    public override int GetHashCode() {
        // Recursion runs through the chain of bindings. Very deep chains throw
        // InsufficientExecutionStackException rather than overflowing the stack.
        RuntimeHelpers.EnsureSufficientExecutionStack();

        // A bound variable hashes like its value, which keeps the hash consistent with Equals
        // treating the two as equal.
        return
            _value is not null
                ? _value.GetHashCode()
                : Id.GetHashCode();
    }

    /// <summary>
    /// Returns a <see cref="String"/> containing a fully qualified type name.
    /// </summary>
    [MustUseReturnValue]
    public override string ToString() {
        RuntimeHelpers.EnsureSufficientExecutionStack();

        return
            _value is not null
                ? _value.ToString()!
                : Name;
    }

    /// <summary>
    /// Determines the sort order of this variable against another.
    /// </summary>
    /// <param name="other">The other term.</param>
    [Pure]
    [MustUseReturnValue]
    public override int CompareTo(Term other) {
        Always.RequiresNotNull(other, nameof(other));

        int crossTypeOrderingCompareResult = base.CompareTo(other);
        if (crossTypeOrderingCompareResult != 0) {
            return crossTypeOrderingCompareResult;
        }
        // Reaching here with both types equal to Variable means both are unbound. Older variables,
        // with a smaller Id, sort first.
        if (other.TermType == TermType.Variable) {
            Variable variable = this.GetVariable();
            Variable otherVariable = other.GetVariable();
            return variable.Id.CompareTo(otherVariable.Id);
        }
        // Otherwise this variable is bound, so the value's own ordering applies.
        return _value!.CompareTo(other);
    }

    #endregion Overridden members

    #region Unification

    /// <summary>
    /// Gets the next unique identifier for a variable.
    /// </summary>
    private static long GetNextId() => Interlocked.Increment(ref _currentId);

    #endregion Helpers

    // IMPLEMENTATION //

    internal void AddParentVariable([NotNull] Variable parentVariable) {
    }

    /// <summary>
    /// Binds the specified new value to this <see cref="Variable"/>.
    /// </summary>
    /// <remarks>
    /// The variable themselves may be in a chained structure.
    /// This methods dives in until it finds a variable whose <see cref="Value"/> is <c>null</c>.
    /// Since this is what the <see cref="Variable"/> represents, it will set its value to the new value.
    /// </remarks>
    [NotNull]
    internal Variable Bind([NotNull] Term newValue) {
        // Walks a chain of bound variables and binds the unbound one at its end. It returns that
        // variable so the binding can be undone later. Every link before the end must be a
        // Variable for the cast to hold. Unify passes dereferenced variables, so there the first
        // one is already unbound.
        Variable currentVariable = this;
        while (true) {
            if (currentVariable.Value is null) {
                currentVariable.Value = newValue;
                return currentVariable;
            }

            currentVariable = (Variable) currentVariable.Value;
        }
    }

    internal void ClearCaches() {
    }

    internal override Term CreateRenamedCopy(IDictionary<Term, Term> renamingDictionary) {
        // Every occurrence of the same variable maps to one copy, so f(X, X) copies to f(Y, Y)
        // with one shared fresh Y.
        if (renamingDictionary.TryGetValue(this, out Term? renamedCopy)) {
            return renamedCopy;
        }
        renamedCopy = new Variable();
        renamingDictionary.AddNew(this, renamedCopy);
        return renamedCopy;
    }

    internal void RemoveParentVariable([NotNull] Variable parentVariable) {
    }

    /// <summary>
    /// Unbinds the value of this <see cref="Variable"/> (i.e. set <see cref="Value"/> to <c>null</c>.
    /// </summary>
    internal void Unbind() {
        // Follows links that are variables and clears the last one. With X -> Y -> 5, X.Unbind()
        // clears Y and leaves X bound to Y.
        Variable currentVariable = this;
        while (currentVariable.Value is Variable x) {
            currentVariable = x;
        }

        currentVariable.Value = null;
    }

    #region Helpers

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static long _currentId;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    private Term? _value;

    /// <summary>
    /// Ids come from a shared counter through Interlocked.Increment, so variables created on
    /// different threads still get distinct ids, starting at 1.
    /// </summary>
    public long Id { get; private set; } = GetNextId();

    /// <summary>
    /// Compares the logical value of this <see cref="Variable"/> to another.
    /// </summary>
    /// <param name="other">The other <see cref="Variable"/>.</param>
    [Pure]
    private bool Equals([NotNull] Term other) {
        // ReSharper disable once AssignNullToNotNullAttribute
        return
            _value is null
                ? other is Variable otherVariable && Id == otherVariable.Id
                : object.Equals(_value, other);
    }

    /// <summary>
    /// A deserialized variable takes a new Id so it cannot share one with a variable already alive
    /// in this process. Its Name changes accordingly.
    /// </summary>
    [OnDeserialized]
    private void OnDeserializedMethod(StreamingContext context) {
        Id = GetNextId();
    }

    /// <summary>
    /// Parent links change only on transitions. Unbinding from a variable removes this variable as
    /// its parent. Binding a previously unbound variable to a variable adds it. Rebinding from one
    /// value to another touches neither.
    /// </summary>
    private void OnValueChanged([CanBeNull] Term? oldValue) {
        ClearCaches();
        if (_value is null) {
            if (oldValue is Variable oldVariable) {
                oldVariable.RemoveParentVariable(this);
            }
        }

        if (oldValue is null) {
            if (_value is Variable newVariable) {
                newVariable.AddParentVariable(this);
            }
        }
    }

    #endregion Helpers
}

} // namespace BriviNex.DotProlog.Terms
