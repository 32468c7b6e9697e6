/*
 * Builds the table of built-in predicates: each entry maps a functor (name plus arity) to the
 * object that runs that predicate. A new table is built each time Default is read.
 * CompleteDatabase.SearchProcedure checks control constructs first, then this table, then the user
 * modules. So a module predicate with the same name and arity as an entry here is never reached
 * through that search.
 */
using JetBrains.Annotations;
using BriviNex.DotProlog.Predicates;
using BriviNex.DotProlog.Predicates.AllSolutions;
using BriviNex.DotProlog.Predicates.ArithmeticEvaluation;
using BriviNex.DotProlog.Predicates.AtomicTermProcessing;
using BriviNex.DotProlog.Predicates.ClrInterop;
using BriviNex.DotProlog.Predicates.LogicAndControl;
using BriviNex.DotProlog.Predicates.TermComparison;
using BriviNex.DotProlog.Predicates.TermCreationAndDecomposition;
using BriviNex.DotProlog.Predicates.TermInputOutput;
using BriviNex.DotProlog.Predicates.TermUnification;
using BriviNex.DotProlog.Predicates.TypeTesting;
using BriviNex.DotProlog.Terms;
using _PrologUnify_2 = BriviNex.DotProlog.Predicates.TermUnification._PrologUnify_2;

namespace BriviNex.DotProlog.Execution
{
    /// <summary>
    /// Holds only the Default factory property; the class keeps no state of its own.
    /// </summary>
    public static class BuiltInPredicates
    {
        /// <summary>
        /// Never null, because the getter always builds a new provider.
        /// </summary>
        [NotNull]
        public static IProcedureProvider Default
        {
            // Each read creates a new provider and new predicate objects. Two callers therefore
            // never share instances made here. Caching the result would change that.
            get
            {
                // The collection initializer adds each functor and handler pair to the provider in
                // turn. Lookups match on both name and arity. So call/2 through call/8 need seven
                // separate entries, each with its own Call_N instance. call/1 is not listed here;
                // ControlConstructFunctors declares it as Call_1. In "\\+" and "\\=", the doubled
                // backslash is C# escaping, so the atom names are \+ and \=.
                return new IntrinsicProcedureProvider
                {
                    {new Functor("=", 2), new _PrologUnify_2()},
                    {new Functor("==", 2), new _TermIdentical_2()},
                    {new Functor("=..", 2), new _Univ_2()},
                    {new Functor("atom", 1), new Atom_1()},
                    {new Functor("atom_chars", 2), new AtomChars_2()},
                    {new Functor("atom_codes", 2), new AtomCodes_2()},
                    {new Functor("atomic", 1), new Atomic_1()},
                    {new Functor("call", 2), new Call_N()},
                    {new Functor("call", 3), new Call_N()},
                    {new Functor("call", 4), new Call_N()},
                    {new Functor("call", 5), new Call_N()},
                    {new Functor("call", 6), new Call_N()},
                    {new Functor("call", 7), new Call_N()},
                    {new Functor("call", 8), new Call_N()},
                    {new Functor("callable", 1), new Callable_1()},
                    {new Functor("compound", 1), new Compound_1()},
                    {new Functor("false", 0), new False_0()},
                    {new Functor("findall", 3), new Findall_3()},
                    {new Functor("float", 1), new Float_1()},
                    {new Functor("ground", 1), new Ground_1()},
                    {new Functor("integer", 1), new Integer_1()},
                    {new Functor("is", 2), new Is_2()},
                    {new Functor("nonvar", 1), new Nonvar_1()},
                    {new Functor("number_chars", 2), new NumberChars_2()},
                    {new Functor("number", 1), new Number_1()},
                    {new Functor("once", 1), new Once_1()},
                    {new Functor("repeat", 0), new Repeat_0()},
                    {new Functor("string", 1), new String_1()},
                    {new Functor("unify_with_occurs_check", 2), new UnifyWithOccursCheck_2()},
                    {new Functor("var", 1), new Var_1()},
                    {new Functor("write", 1), new Write_1()},
                    {new Functor("\\+", 1), new _NotProvable_1()}, // <term>
                    {new Functor("\\=", 2), new _NotPrologUnifiable_2()}, // <term>
                    {new Functor("<", 2), new _ArithmeticLessThan_2()}, // <expression>
                    {new Functor(">", 2), new _ArithmeticGreaterThan_2()}, // <expression>
                    {new Functor("between", 3), new Between_3()},
                    {new Functor("length", 2), new Length_2()},
                    {new Functor("sort", 4), new Sort_4()},
                    {new Functor("clr_convert", 3), new ClrConvert_3()},
                    {new Functor("clr_get_service", 2), new ClrGetService_2()},
                    {new Functor("clr_invoke", 6), new ClrInvoke_6()},
                    {new Functor("clr_object", 1), new ClrObject_1()},
                    {new Functor("clr_represent", 3), new ClrRepresent_3()},
                    {new Functor("clr_throw", 1), new ClrThrow_1()},
                    {new Functor("clr_type", 2), new ClrType_2()},
                };
            }
        }
    }
}
