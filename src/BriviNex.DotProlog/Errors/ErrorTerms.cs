/*
 * Builds the standard Prolog error terms as atoms or compounds whose functor comes from
 * ErrorFunctorNames and whose arguments are the caller's terms in parameter order. Each builder
 * checks its arguments for null first, then returns a new Compound over a List created for that
 * call. The atom-typed parameters take values like those in ValidTypes, ValidDomains or
 * PermissionTypes, but any Atom is accepted. Errors that have no arguments are exposed as shared
 * Atom fields rather than methods.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.Errors
{
    /// <summary>
    /// Prolog error terms for standard errors.
    /// </summary>
    public static class ErrorTerms
    {
        /// <summary>
        /// &lt;atom&gt;.
        /// </summary>
        [NotNull]
        public static readonly Atom InstantiationError = Atom.Add("instantiation_error");

        /// <summary>
        /// clr_error(Exception).
        /// </summary>
        [NotNull]
        public static Compound ClrError([NotNull] object exception)
        {
            // The parameter is typed as object rather than Exception, so any CLR value can be
            // reported; only null is checked for.
            Always.RequiresNotNull(exception, nameof(exception));

            // Wrapping the value in a ClrObject lets an arbitrary CLR object sit as a term
            // argument, giving a one-argument clr_error compound.
            return new Compound(ErrorFunctorNames.ClrError, new List<Term> { new ClrObject(exception) });
        }

        // Existence error
        /// <summary>
        /// existence_error(ObjectType, Culprit).
        /// </summary>
        [NotNull]
        public static Compound ExistenceError([NotNull] Atom objectType, [NotNull] Term culprit)
        {
            Always.RequiresNotNull(objectType, nameof(objectType));
            Always.RequiresNotNull(culprit, nameof(culprit));

            // This is the arity-2 form; for example, ObjectTypes.Procedure with a term for foo/1
            // gives existence_error(procedure, foo/1).
            return new Compound(ErrorFunctorNames.ExistenceError, new List<Term> { objectType, culprit });
        }

        /// <summary>
        /// existence_error(ObjectType, Term, Culprit).
        /// </summary>
        [NotNull]
        public static Compound ExistenceError([NotNull] Atom objectType, [NotNull] Term term, [NotNull] Term culprit)
        {
            Always.RequiresNotNull(objectType, nameof(objectType));
            Always.RequiresNotNull(term, nameof(term));
            Always.RequiresNotNull(culprit, nameof(culprit));

            // This overload places term between objectType and culprit, giving arity 3; the list
            // order becomes the argument order of the compound.
            return new Compound(ErrorFunctorNames.ExistenceError, new List<Term> { objectType, term, culprit });
        }

        /// <summary>
        /// domain_error(ValidDomain, Culprit).
        /// </summary>
        [NotNull]
        public static Compound DomainError([NotNull] Atom validDomain, [NotNull] Term culprit)
        {
            Always.RequiresNotNull(validDomain, nameof(validDomain));
            Always.RequiresNotNull(culprit, nameof(culprit));

            // For example, ValidDomains.NotLessThanZero with a term for -1 gives
            // domain_error(not_less_than_zero, -1).
            return new Compound(ErrorFunctorNames.DomainError, new List<Term> { validDomain, culprit });
        }

        /// <summary>
        /// evaluation_error(EvaluationError).
        /// </summary>
        [NotNull]
        public static Compound EvaluationError([NotNull] Atom evaluationError)
        {
            Always.RequiresNotNull(evaluationError, nameof(evaluationError));

            // Single-argument builders like this one take only an Atom, so the cause is a fixed
            // name; for example, EvaluationErrors.ZeroDivisor gives
            // evaluation_error(zero_divisor).
            return new Compound(ErrorFunctorNames.EvaluationError, new List<Term> { evaluationError });
        }

        /// <summary>
        /// permission_error(Operation, PermissionType, Culprit).
        /// </summary>
        [NotNull]
        public static Compound PermissionError([NotNull] Atom operation, [NotNull] Atom permissionType, [NotNull] Term culprit)
        {
            Always.RequiresNotNull(operation, nameof(operation));
            Always.RequiresNotNull(permissionType, nameof(permissionType));
            Always.RequiresNotNull(culprit, nameof(culprit));

            // The argument order follows the parameters, operation first, so Modify,
            // StaticProcedure and foo/1 give permission_error(modify, static_procedure, foo/1).
            return new Compound(ErrorFunctorNames.PermissionError, new List<Term> { operation, permissionType, culprit });
        }

        /// <summary>
        /// representation_error(RepresentationFlag).
        /// </summary>
        [NotNull]
        public static Compound RepresentationError([NotNull] Atom representationFlag)
        {
            Always.RequiresNotNull(representationFlag, nameof(representationFlag));

            return new Compound(ErrorFunctorNames.RepresentationError, new List<Term> { representationFlag });
        }

        /// <summary>
        /// resource_error(Resource).
        /// </summary>
        [NotNull]
        public static Compound ResourceError([NotNull] Atom resource)
        {
            Always.RequiresNotNull(resource, nameof(resource));

            return new Compound(ErrorFunctorNames.ResourceError, new List<Term> { resource });
        }

        /// <summary>
        /// syntax_error(SyntaxError).
        /// </summary>
        [NotNull]
        public static Compound SyntaxError([NotNull] Atom syntaxError)
        {
            Always.RequiresNotNull(syntaxError, nameof(syntaxError));

            return new Compound(ErrorFunctorNames.SyntaxError, new List<Term> { syntaxError });
        }

        /// <summary>
        /// system_error.
        /// </summary>
        [NotNull]
        public static readonly Atom SystemError = Atom.Add("system_error");

        /// <summary>
        /// type_error(ValidType, Culprit).
        /// </summary>
        [NotNull]
        public static Compound TypeError([NotNull] Atom validType, [NotNull] Term culprit)
        {
            Always.RequiresNotNull(validType, nameof(validType));
            Always.RequiresNotNull(culprit, nameof(culprit));

            // For example, ValidTypes.Integer with a culprit term gives type_error(integer,
            // Culprit).
            return new Compound(ErrorFunctorNames.TypeError, new List<Term> { validType, culprit });
        }
    }
}
