using System;
using System.Collections.Generic;
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.Code
{
    /// <summary>
    /// Represents a clause.
    /// </summary>
    [Serializable]
    public class Clause
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public Clause([NotNull] Term head, [NotNull] Term body)
        {
            Always.RequiresNotNull(head, nameof(head));
            Always.RequiresNotNull(body, nameof(body));
            // Functor and Arguments read straight from Head, so a head that is not an atom or
            // compound term is rejected here.
            Always.Requires(head.IsCallable, "Prolog clause head must be a callable term (either an atom or a compound term).");

            Head = head;
            Body = body;
        }

        /// <summary>
        /// Arguments.
        /// </summary>
        [NotNull]
        [ItemNotNull]
        public IList<Term> Arguments
        {
            get { return Head.Arguments; }
        }

        /// <summary>
        /// Body of the clause.
        /// </summary>
        [NotNull]
        public Term Body { get; }

        /// <summary>
        /// Functor.
        /// </summary>
        [NotNull]
        public Functor Functor
        {
            get { return Head.Functor; }
        }

        /// <summary>
        /// Head of the clause.
        /// </summary>
        [NotNull]
        public Term Head { get; }

        /// <summary>
        /// Returns <c>true</c> if the clause is a fact; <c>false</c> otherwise.
        /// </summary>
        public bool IsFact
        {
            // A clause is a fact only when its body equals CodeAtoms.True; any other body, even
            // one that always succeeds, makes it a rule.
            get { return (Body == CodeAtoms.True); }
        }

        /// <summary>
        /// Returns <c>true</c> if the clause is a rule; <c>false</c> otherwise.
        /// </summary>
        public bool IsRule
        {
            get { return !IsFact; }
        }

        /// <summary>
        /// Returns a string that represents this object.
        /// </summary>
        /// <returns>
        /// The string value of this object.
        /// </returns>
        [MustUseReturnValue]
        public override string ToString()
        {
            // Facts print as the bare head, and rules as "head :- body". The invariant culture
            // keeps the text the same under any locale.
            if (IsFact)
                return String.Format(CultureInfo.InvariantCulture, "{0}", Head);

            return String.Format(CultureInfo.InvariantCulture, "{0} :- {1}", Head, Body);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
