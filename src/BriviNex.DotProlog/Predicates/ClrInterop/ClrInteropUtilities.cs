/*
 * Translates values between Prolog terms and CLR objects for the interop predicates, along two
 * separate paths. ConvertToClrValue and ConvertToPrologTerm map one scalar in either direction,
 * picking the CLR type from a TypeCode. RepresentationToClrObject instead reads a representation
 * term and dispatches on its functor. For object/3 it calls CreateClrValue, which constructs the
 * instance and hands it to ApplyInitializerList, whose ApplyInitializer sets properties or fills
 * collections through ApplyCollectionInitializer. Nested values pass through CoerceToClrValue back
 * into RepresentationToClrObject, so the process is recursive, with each step's Solution merged by
 * += and a null Solution passed straight up as the failure result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Utilities.Internal;

using BriviNex.DotProlog.Execution;
using BriviNex.DotProlog.Execution.Extensions;
using BriviNex.DotProlog.Terms;
using BriviNex.DotProlog.Terms.Extensions;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.DotProlog.Predicates.ClrInterop
{
    /// <summary>Utilities for ClrInterop predicates.</summary>
    public static class ClrInteropUtilities
    {
        /// ------------------------------------------------------------------------------------------------
        /// <summary>Converts a Boolean value to an atom.</summary>
        /// <remarks>
        /// In certain representations of CLR objects in Prolog, Boolean values are transformed to/from atoms
        /// <c>true</c> and <c>false</c>. This method performs the conversion in the <c>CLR --&gt;
        /// PROLOG</c> direction.
        /// </remarks>
        /// <param name="value">The value.</param>
        /// <returns>The atom.</returns>
        /// ------------------------------------------------------------------------------------------------
        [NotNull]
        public static Atom BooleanToAtom(bool value)
        {
            // The atom names "true" and "false" are the same ones the Boolean cases of
            // ConvertToClrValue and RepresentationToClrObject accept, so a value converted here
            // converts back unchanged.
            return Atom.Add(value ? "true" : "false");
        }

        /// ------------------------------------------------------------------------------------------------
        /// <summary>Converts a Prolog term to a value that is an instance of a type, represented by the given type
        /// code.</summary>
        /// <param name="prologTerm">Prolog term.</param>
        /// <param name="typeCode">The type code.</param>
        /// <param name="executionContext">The execution context.</param>
        /// <param name="value">[out] The value.</param>
        /// <returns>true if the conversion succeeded, false otherwise.</returns>
        /// ------------------------------------------------------------------------------------------------
        [ThrowsAttribute(typeof(PrologException))]
        public static bool ConvertToClrValue([NotNull] Term prologTerm, TypeCode typeCode, [NotNull] IExecutionContext executionContext, [CanBeNull] out object value)
        {
            Always.RequiresNotNull(prologTerm, nameof(prologTerm));
            Always.RequiresNotNull(executionContext, nameof(executionContext));

            // The out parameter must be assigned before any return, so it is set to null first;
            // every early "return false" below therefore leaves value null.
            value = null;
            switch (typeCode)
            {
                // Empty maps to the atom null. A term the context does not read as an atom makes
                // the method return false instead of throwing.
                case TypeCode.Empty:
                    {
                        if (!executionContext.GetAtomName(prologTerm, out string atomName))
                            return false;
                        if (atomName != "null")
                            throw new NotImplementedException().SetErrorId("BriviNex.{3527B20B}");
                        value = null;
                        return true;
                    }

                case TypeCode.Object:
                    throw new NotImplementedException().SetErrorId("BriviNex.{769B6738}");

                case TypeCode.DBNull:
                    {
                        // Unlike the neighbouring cases, the atom is read from the term itself
                        // with TryGetAtomName rather than through the execution context.
                        if (!prologTerm.TryGetAtomName(out string atomName))
                            return false;
                        if (atomName != "db_null")
                            throw new NotImplementedException().SetErrorId("BriviNex.{0A7D315B}");
                        // The single shared DBNull.Value instance is returned, matching the
                        // db_null atom produced by ConvertToPrologTerm.
                        value = DBNull.Value;
                        return true;
                    }

                case TypeCode.Boolean:
                    {
                        // Only the exact atoms false and true are matched, so the comparison is
                        // case-sensitive.
                        if (!executionContext.GetAtomName(prologTerm, out string atomName))
                            return false;
                        switch (atomName)
                        {
                            case "false":
                                value = false;
                                return true;
                            case "true":
                                value = true;
                                return true;
                            default:
                                throw new NotImplementedException().SetErrorId("BriviNex.{3ABD94A1}");
                        }
                    }

                // A character is expected as a one-character atom, for example the atom a gives
                // the char 'a'; an atom such as ab has length 2 and is rejected.
                case TypeCode.Char:
                    {
                        if (!executionContext.GetAtomName(prologTerm, out string atomName))
                            return false;
                        if (atomName.Length != 1)
                            throw new NotImplementedException().SetErrorId("BriviNex.{54D11AAF}");
                        value = atomName[0];
                        return true;
                    }

                // All signed widths and the unsigned widths up to 32 bits share one path: the
                // integer is read as a long, then converted to the target type. For example 42
                // with TypeCode.Int16 is read as 42L and the helper is asked for a value of type
                // Int16.
                case TypeCode.SByte:
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                    {
                        if (!executionContext.GetIntegerValue(prologTerm, out long longValue))
                            return false;

                        // The type code is turned into the Type that the converter targets, so the
                        // same code serves all seven integer cases.
                        Type type = TypeCodeUtilities.GetType(typeCode);
                        // The conversion uses the invariant culture, so the result does not depend
                        // on the current thread's culture settings.
                        var exception = ConvertUtilities.TryEnrichedChangeType(longValue, type, CultureInfo.InvariantCulture, out object convertedValue);
                        if (exception != null)
                            return (bool)executionContext.ClrError(exception);
                        value = convertedValue;
                        return true;
                    }

                case TypeCode.UInt64:
                    throw new NotImplementedException().SetErrorId("BriviNex.{65D09E3A}");

                // Single and Double both start from a double read by GetNumberValue and then
                // convert to the target type as the integer cases do.
                case TypeCode.Single:
                case TypeCode.Double:
                    {
                        if (!executionContext.GetNumberValue(prologTerm, out double doubleValue))
                            return false;

                        Type type = TypeCodeUtilities.GetType(typeCode);
                        var exception = ConvertUtilities.TryEnrichedChangeType(doubleValue, type, CultureInfo.InvariantCulture, out object convertedValue);
                        if (exception != null)
                        {
                            // Here the ClrError result is discarded and false is returned
                            // explicitly, unlike in the integer branch.
                            executionContext.ClrError(exception);
                            return false;
                        }

                        value = convertedValue;
                        return true;
                    }

                case TypeCode.Decimal:
                    throw new NotImplementedException().SetErrorId("BriviNex.{D797F3AD}");

                case TypeCode.DateTime:
                    throw new NotImplementedException().SetErrorId("BriviNex.{F6E6D6C6}");

                case TypeCode.String:
                    {
                        // A term the context cannot read as a string throws here rather than
                        // returning false as the other cases do.
                        if (!executionContext.GetStringValue(prologTerm, out string stringValue))
                            throw new NotImplementedException().SetErrorId("BriviNex.{AA834538}");
                        value = stringValue;
                        return true;
                    }

                default:
                    // Reached only for values outside the TypeCode members listed above, such as
                    // an integer cast to TypeCode.
                    throw new ArgumentException("Invalid type code given to conversion to CLR value.", nameof(typeCode)).
                        SetErrorId("BriviNex.{E355AE49}");
            }
        }

        /// ------------------------------------------------------------------------------------------------
        /// <summary>Converts a value that is an instance of a type, represented by the given type code, to a Prolog
        /// term.</summary>
        /// <param name="value">The value.</param>
        /// <param name="typeCode">The type code.</param>
        /// <param name="prologTerm">Prolog term.</param>
        /// <param name="executionContext">The execution context.</param>
        /// <returns>The solution to the unification.</returns>
        /// ------------------------------------------------------------------------------------------------
        [CanBeNull, ItemNotNull]
        [ThrowsAttribute(typeof(PrologException))]
        public static Solution ConvertToPrologTerm([CanBeNull] object value, TypeCode typeCode, [NotNull] Term prologTerm, [NotNull] IExecutionContext executionContext)
        {
            Always.RequiresNotNull(prologTerm, nameof(prologTerm));
            Always.RequiresNotNull(executionContext, nameof(executionContext));

            // Each case unboxes value with a cast that must match typeCode exactly: a boxed int
            // passed with TypeCode.Int64 throws InvalidCastException, and null with a value-type
            // code throws NullReferenceException. The result is whatever Unify returns for the
            // target term.
            switch (typeCode)
            {
                // Empty and DBNull ignore value and unify with the same atoms ConvertToClrValue
                // reads back.
                case TypeCode.Empty:
                    return executionContext.Unify(prologTerm, Atom.Add("null"));

                case TypeCode.Object:
                    throw new NotImplementedException().SetErrorId("BriviNex.{8D8A9F74}");

                case TypeCode.DBNull:
                    return executionContext.Unify(prologTerm, Atom.Add("db_null"));

                case TypeCode.Boolean:
                    return executionContext.Unify(prologTerm, BooleanToAtom((bool)value));

                // A char becomes a one-character atom, the inverse of the Char case of
                // ConvertToClrValue.
                case TypeCode.Char:
                    return executionContext.Unify(prologTerm, Atom.Add(((char)value).ToString()));

                // Each integer width up to Int64 is unboxed at its own type and then wrapped in a
                // PInteger.
                case TypeCode.SByte:
                    return executionContext.Unify(prologTerm, new PInteger((sbyte)value));

                case TypeCode.Byte:
                    return executionContext.Unify(prologTerm, new PInteger((byte)value));

                case TypeCode.Int16:
                    return executionContext.Unify(prologTerm, new PInteger((Int16)value));

                case TypeCode.UInt16:
                    return executionContext.Unify(prologTerm, new PInteger((UInt16)value));

                case TypeCode.Int32:
                    return executionContext.Unify(prologTerm, new PInteger((int)value));

                case TypeCode.UInt32:
                    return executionContext.Unify(prologTerm, new PInteger((uint)value));

                case TypeCode.Int64:
                    return executionContext.Unify(prologTerm, new PInteger((long)value));

                case TypeCode.UInt64:
                    throw new NotImplementedException().SetErrorId("BriviNex.{0AB0D607}");

                case TypeCode.Single:
                    // Both floating-point types produce a PFloat term.
                    return executionContext.Unify(prologTerm, new PFloat((float)value));

                case TypeCode.Double:
                    return executionContext.Unify(prologTerm, new PFloat((double)value));

                case TypeCode.Decimal:
                    throw new NotImplementedException().SetErrorId("BriviNex.{7CDEDDC6}");

                case TypeCode.DateTime:
                    throw new NotImplementedException().SetErrorId("BriviNex.{6ACCA485}");

                case TypeCode.String:
                    // Strings become PString terms, not atoms, whereas characters above become
                    // atoms.
                    return executionContext.Unify(prologTerm, new PString((string)value));

                default:
                    throw new ArgumentException("Invalid type code given to conversion to Prolog term.", nameof(typeCode)).
                        SetErrorId("BriviNex.{84F5AAD0}");
            }
        }

        /// ------------------------------------------------------------------------------------------------
        /// <summary>Converts a Prolog term to a CLR value (using reflection if needed).</summary>
        /// <param name="representationTerm">The representation term.</param>
        /// <param name="associationsTerm">The associations term.</param>
        /// <param name="executionContext">The execution context.</param>
        /// <param name="value">[out] The value.</param>
        /// <returns>The solution of the conversion.</returns>
        /// ------------------------------------------------------------------------------------------------
        [CanBeNull, ItemNotNull]
        [ThrowsAttribute(typeof(PrologException))]
        public static Solution RepresentationToClrObject([NotNull] Term representationTerm, [NotNull] Term associationsTerm,
            [NotNull] IExecutionContext executionContext, [CanBeNull] out object value)
        {
            Always.RequiresNotNull(representationTerm, nameof(representationTerm));
            Always.RequiresNotNull(associationsTerm, nameof(associationsTerm));
            Always.RequiresNotNull(executionContext, nameof(executionContext));

            // Assigned first so that every failing return leaves value null.
            value = null;

            // An unbound representation cannot be decoded, so the method returns null when the
            // context rejects it as uninstantiated.
            if (!executionContext.CheckArgumentInstantiated(representationTerm))
                return null;

            // The empty/0 representation succeeds with an empty Solution and leaves value null.
            if (representationTerm.HasFunctor(ClrRepresentationFunctors.Empty_0))
            {
                return Solution.Empty;
            }
            else if (representationTerm.HasFunctor(ClrRepresentationFunctors.Object_3))
            {
                // Argument 0 must wrap a CLR Type, argument 1 is the constructor argument list and
                // argument 2 the initializer list; each is checked before construction.
                Compound compound = representationTerm.GetCompound();
                if (!executionContext.GetClrObjectValue(compound.GetArgument(0), out object atValue))
                    throw new NotImplementedException().SetErrorId("BriviNex.{93BCB986}");
                if (!(atValue is Type type))
                    throw new NotImplementedException().SetErrorId("BriviNex.{D6834478}");
                if (!executionContext.GetList(compound.GetArgument(1), out List<Term> argumentList))
                    throw new NotImplementedException().SetErrorId("BriviNex.{5BD4E20E}");
                if (!executionContext.GetList(compound.GetArgument(2), out List<Term> initializerList))
                    throw new NotImplementedException().SetErrorId("BriviNex.{1A7A7FE2}");
                // The created instance and the initializers' combined Solution both come from
                // CreateClrValue.
                return CreateClrValue(type, argumentList, initializerList, associationsTerm, executionContext, out value);
            }
            else if (representationTerm.HasFunctor(ClrRepresentationFunctors.DBNull_0))
            {
                value = DBNull.Value;
                return Solution.Empty;
            }
            else if (representationTerm.HasFunctor(ClrRepresentationFunctors.Boolean_1))
            {
                // A boolean/1 whose argument is not an atom yields null; false and true map to the
                // matching bool.
                Compound compound = representationTerm.GetCompound();
                if (!executionContext.GetAtomName(compound.GetArgument(0), out string atomName))
                    return null;
                switch (atomName)
                {
                    case "false":
                        value = false;
                        return Solution.Empty;
                    case "true":
                        value = true;
                        return Solution.Empty;
                    default:
                        throw new NotImplementedException().SetErrorId("BriviNex.{D3A83C62}");
                }
            }
            else if (representationTerm.HasFunctor(ClrRepresentationFunctors.Int32_1))
            {
                Compound compound = representationTerm.GetCompound();
                if (!executionContext.GetIntegerValue(compound.GetArgument(0), out long longValue))
                    return null;
                // The explicit cast narrows the long to int. In an unchecked context 4294967297
                // becomes 1, while in a checked context it throws OverflowException.
                value = (int)longValue;
                return Solution.Empty;
            }
            else if (representationTerm.HasFunctor(ClrRepresentationFunctors.String_1))
            {
                Compound compound = representationTerm.GetCompound();
                // Fails with null when the argument is not readable as a string.
                if (!executionContext.GetStringValue(compound.GetArgument(0), out string stringValue))
                    return null;
                value = stringValue;
                return Solution.Empty;
            }

            // Any functor not matched above throws.
            throw new NotImplementedException().SetErrorId("BriviNex.{06100D70}");
        }

        [CanBeNull, ItemNotNull]
        [ThrowsAttribute(typeof(PrologException))]
        private static Solution ApplyCollectionInitializer([NotNull] object @object, [NotNull] [ItemNotNull] IList<Term> elementList,
            [NotNull] Term associationsList, [NotNull] IExecutionContext executionContext)
        {
            object argument = default(object);
            // The Solutions from coercing every key, value and item are merged into this one and
            // returned at the end.
            Solution solution = Solution.Empty;

            // The runtime type is searched, so Add methods declared only on a derived type are
            // still found.
            Type type = @object.GetType();
            MethodInfo addMethod1 = null;
            MethodInfo addMethod2 = null;
            foreach (Term itemRepresentationTerm in elementList)
            {
                // A list such as [a-1, b-2] results in Add(a, 1) then Add(b, 2); a -/2 element
                // always takes this path and is never passed as a single item.
                if (itemRepresentationTerm.TryGetCompound(out Compound keyValueRepresentationTermCompound) && keyValueRepresentationTermCompound.HasFunctor("-", 2))
                {
                    // "dictionary" element (key-value pair)
                    if (addMethod2 == null)
                    {
                        // The method is chosen by name and parameter count only; a lookup error
                        // goes to ClrError and its result is returned.
                        var ex = type.TryGetRequiredMethod(info => info.Name == "Add" && info.GetParameters().Length == 2, out addMethod2);
                        if (ex != null)
                            return executionContext.ClrError(ex);
                    }

                    // The key and the value are coerced separately, and either one returning null
                    // stops the whole initializer.
                    Solution s;

                    // Key
                    if ((s = CoerceToClrValue(keyValueRepresentationTermCompound.GetArgument(0), associationsList, executionContext,
                        out object keyArgument)) == null)
                        return null;
                    solution += s;

                    // Value
                    if ((s = CoerceToClrValue(keyValueRepresentationTermCompound.GetArgument(1), associationsList, executionContext,
                        out object valueArgument)) == null)
                        return null;
                    solution += s;

                    // The coerced key and value are passed to Add in that order.
                    var exception = addMethod2.TryInvoke(@object, new[] {keyArgument, valueArgument}, out argument);
                    if (exception != null)
                        return executionContext.ClrError(exception);
                }
                else
                {
                    // "collection" element
                    if (addMethod1 == null)
                    {
                        // Same lookup as for pairs, but for an Add taking exactly one parameter.
                        var exception = type.TryGetRequiredMethod(info => info.Name == "Add" && info.GetParameters().Length == 1, out addMethod1);
                        if (exception != null)
                            return executionContext.ClrError(exception);
                    }

                    Solution s;

                    // Value
                    if ((s = CoerceToClrValue(itemRepresentationTerm, associationsList, executionContext, out object itemArgument)) == null)
                        return null;
                    // Accumulated before Add runs, so the merged Solution includes this item's
                    // coercion even if Add then fails.
                    solution += s;

                    var exception2 = addMethod1.TryInvoke(@object, new[] {itemArgument}, out argument);
                    if (exception2 != null)
                        return executionContext.ClrError(exception2);
                }
            }

            // Empty when elementList is empty, and the object is then unchanged.
            return solution;
        }

        [CanBeNull, ItemNotNull]
        [ThrowsAttribute(typeof(PrologException))]
        private static Solution ApplyInitializer([NotNull] object @object, [NotNull] Term initializer, [NotNull] Term associationsTerm,
            [NotNull] IExecutionContext executionContext)
        {
            // Instance initializer
            if (initializer.IsList())
            {
                // The whole list is treated as elements to Add to @object, not as a property
                // assignment.
                if (!executionContext.GetList(initializer, out List<Term> elementList))
                    return null;

                return ApplyCollectionInitializer(@object, elementList, associationsTerm, executionContext);
            }

            if (!executionContext.GetCompound(initializer, out Compound compound))
                return executionContext.TypeError(Errors.ValidTypes.Atom, initializer);

            // Only =/2 compounds are accepted as property initializers.
            if (!compound.HasFunctor("=", 2))
                throw new NotImplementedException().SetErrorId("BriviNex.{7A0C9C04}");

            // The left-hand side of = must be an atom giving the property name.
            if (!executionContext.GetAtomName(compound.GetArgument(0), out string name))
                throw new NotImplementedException().SetErrorId("BriviNex.{2EB8FCC8}");

            PropertyInfo property;
            {
                // The property is looked up on the runtime type of @object; a lookup error is
                // reported through ClrError.
                var exception = @object.GetType().TryGetRequiredProperty(name, out property);
                if (exception != null)
                    return executionContext.ClrError(exception);
            }

            MemberInfo memberInfo = property;

            var valueRepresentationTerm = compound.GetArgument(1);

            // A list value does not replace the property; the current value is read and amended
            // instead, so it also works for read-only collection properties.
            if (valueRepresentationTerm.IsList())
            {
                if (!executionContext.GetList(valueRepresentationTerm, out List<Term> elementList))
                    return null;

                // property may not have a setter (e.g. list), use elements to amend it (e.g. by calling Add)
                var exception = memberInfo.TryGetValue(@object, null, out object collection);
                if (exception != null)
                {
                    executionContext.ClrError(exception);
                    return null;
                }
                // A property holding null cannot be amended and throws.
                if (collection == null)
                    throw new NotImplementedException().SetErrorId("BriviNex.{B0152DBA}");

                // Each element is handled as an initializer of the collection object through
                // ApplyInitializerList, which also brackets them with BeginInit and EndInit when
                // the collection supports it.
                return ApplyInitializerList(collection, elementList, associationsTerm, executionContext);
            }
            else
            {
                // The right-hand side is taken as-is if it already wraps a CLR object, otherwise
                // it is decoded as a representation term.
                Solution solution = CoerceToClrValue(valueRepresentationTerm, associationsTerm, executionContext, out object value);
                if (solution == null)
                    return null;

                {
                    // A setter failure is reported through ClrError, and null is returned instead
                    // of that result.
                    var exception = memberInfo.TrySetValue(@object, value, null);
                    if (exception != null)
                    {
                        executionContext.ClrError(exception);
                        return null;
                    }
                }

                return solution;
            }
        }

        /// <summary>
        /// Applies the initializers in list order and merges their Solutions. For objects
        /// implementing ISupportInitialize, BeginInit runs before the first initializer and EndInit
        /// in the finally block, so EndInit runs even when an initializer returns null or throws.
        /// </summary>
        [CanBeNull, ItemNotNull]
        [ThrowsAttribute(typeof(PrologException))]
        private static Solution ApplyInitializerList([NotNull] object @object, [NotNull] [ItemNotNull] IList<Term> initializerList,
            [NotNull] Term associationsTerm, [NotNull] IExecutionContext executionContext)
        {
            if (@object is ISupportInitialize supportInitialize)
                supportInitialize.BeginInit();
            try
            {
                Solution resultSolution = Solution.Empty;
                foreach (Term initializer in initializerList)
                {
                    Solution s;

                    // The first initializer that returns null stops the loop, and the ones before
                    // it have already changed @object.
                    if ((s = ClrInteropUtilities.ApplyInitializer(@object, initializer, associationsTerm, executionContext)) == null)
                        return null;
                    resultSolution += s;
                }
                // An empty initializer list gives an empty Solution, with BeginInit and EndInit
                // still called.
                return resultSolution;
            }
            finally
            {
                if (@object is ISupportInitialize supportInitialize2)
                    supportInitialize2.EndInit();
            }
        }

        /// <summary>
        /// A term that already wraps a CLR object gives that object with an empty Solution; any
        /// other term is decoded recursively by RepresentationToClrObject.
        /// </summary>
        [CanBeNull, ItemNotNull]
        [ThrowsAttribute(typeof(PrologException))]
        private static Solution CoerceToClrValue([NotNull] Term representationTerm, [NotNull] Term associationsTerm,
            [NotNull] IExecutionContext executionContext, [CanBeNull] out object value)
        {
            return representationTerm.TryGetClrObjectValue(out value) ? Solution.Empty :
                RepresentationToClrObject(representationTerm, associationsTerm, executionContext, out value);
        }

        /// <summary>
        /// Builds an instance of type with its parameterless constructor, then applies the
        /// initializers to it.
        /// </summary>
        [CanBeNull, ItemNotNull]
        private static Solution CreateClrValue([NotNull] Type type, [NotNull] [ItemNotNull] IList<Term> argumentList,
            [NotNull] [ItemNotNull] IList<Term> initializerList,
            [NotNull] Term associationsTerm, [NotNull] IExecutionContext executionContext, [CanBeNull] out object value)
        {
            // Only construction without arguments is handled, so a non-empty argument list throws.
            if (argumentList.Count != 0)
                throw new NotImplementedException().SetErrorId("BriviNex.{1E2780CD}");

            // An empty argument array is passed, so only a constructor usable with no arguments
            // can succeed; a failure is returned through ClrError.
            var exception = ActivatorUtilities.TryCreateInstance(type, new object[] { }, out value);
            if (exception != null)
                return executionContext.ClrError(exception);

            // value already holds the new instance here, so it stays set even when an initializer
            // fails and null is returned.
            return ApplyInitializerList(value, initializerList, associationsTerm, executionContext);
        }

    }
}
