using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.DotProlog.Terms;
using JetBrains.Annotations;

namespace BriviNex.DotProlog.Syntax
{
    /// <summary>
    /// Represents a collection that can be used to retrieve operators.
    /// </summary>
    /// <threadsafety static="true" instance="true" />
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1" +
        ", Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class OperatorTable : IOperatorTable, IEnumerable<Operator>
    {
        /// <summary>
        /// Gets an operator table containing all standard ISO operators.
        /// </summary>
        /// <value>
        /// An instance of the class containing all standard ISO operators.
        /// </value>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static OperatorTable Standard
        {
            // Each read builds a new table, so changes made by callers never leak into later reads
            // of Standard.
            get
            {
                // Add replaces any earlier entry with the same class and name, so the two 1200
                // entries named ":-" both survive only because one is infix and one prefix. The
                // same holds for "-" and "+", which appear once as yfx and once as fy.
                return new OperatorTable()
                    {
                        new Operator(1200, OperatorSpecifier.Xfx, ":-"),
                        new Operator(1200, OperatorSpecifier.Xfx, "-->"),
                        new Operator(1200, OperatorSpecifier.Fx, ":-"),
                        new Operator(1200, OperatorSpecifier.Fx, "?-"),

                        new Operator(1100, OperatorSpecifier.Xfy, ";"),
                        new Operator(1050, OperatorSpecifier.Xfy, "->"),

                        new Operator(1000, OperatorSpecifier.Xfy, ","),

                        new Operator(900, OperatorSpecifier.Fy, "\\+"),

                        new Operator(700, OperatorSpecifier.Xfx, "="),
                        new Operator(700, OperatorSpecifier.Xfx, "\\="),
                        new Operator(700, OperatorSpecifier.Xfx, "=="),
                        new Operator(700, OperatorSpecifier.Xfx, "\\=="),
                        new Operator(700, OperatorSpecifier.Xfx, "@<"),
                        new Operator(700, OperatorSpecifier.Xfx, "@=<"),
                        new Operator(700, OperatorSpecifier.Xfx, "@>"),
                        new Operator(700, OperatorSpecifier.Xfx, "@>="),
                        new Operator(700, OperatorSpecifier.Xfx, "=.."),

                        new Operator(700, OperatorSpecifier.Xfx, "is"),
                        new Operator(700, OperatorSpecifier.Xfx, "=:="),
                        new Operator(700, OperatorSpecifier.Xfx, "=\\="),
                        new Operator(700, OperatorSpecifier.Xfx, "<"),
                        new Operator(700, OperatorSpecifier.Xfx, "=<"),
                        new Operator(700, OperatorSpecifier.Xfx, ">"),
                        new Operator(700, OperatorSpecifier.Xfx, ">="),

                        new Operator(500, OperatorSpecifier.Yfx, "+"),
                        new Operator(500, OperatorSpecifier.Yfx, "-"),
                        new Operator(500, OperatorSpecifier.Yfx, "/\\"),
                        new Operator(500, OperatorSpecifier.Yfx, "\\/"),

                        new Operator(600, OperatorSpecifier.Xfx, ":"),

                        new Operator(400, OperatorSpecifier.Yfx, "*"),
                        new Operator(400, OperatorSpecifier.Yfx, "/"),
                        new Operator(400, OperatorSpecifier.Yfx, "//"),
                        new Operator(400, OperatorSpecifier.Yfx, "rem"),
                        new Operator(400, OperatorSpecifier.Yfx, "mod"),
                        new Operator(400, OperatorSpecifier.Yfx, "<<"),
                        new Operator(400, OperatorSpecifier.Yfx, ">>"),
                        new Operator(400, OperatorSpecifier.Yfx, "div"),

                        new Operator(200, OperatorSpecifier.Xfx, "**"),
                        new Operator(200, OperatorSpecifier.Xfy, "^"),
                        new Operator(200, OperatorSpecifier.Fy, "-"),
                        new Operator(200, OperatorSpecifier.Fy, "\\"),
                        new Operator(200, OperatorSpecifier.Fy, "+"),

                        new Operator(100, OperatorSpecifier.Xfx, "@"),
                    };
            }
        }

        /// <summary>
        /// Adds an operator.
        /// </summary>
        /// <param name="operator">An operator to add.</param>
        /// <exception cref="System.ArgumentNullException">
        /// <paramref name="operator" /> is null.
        /// </exception>
        public void Add([NotNull] Operator @operator)
        {
            // Check arguments
            Always.RequiresNotNull(@operator, nameof(@operator));

            // Code
            var @class = @operator.Class;
            // The class is derived from the specifier, so an operator with an undefined specifier
            // throws here before anything is stored.
            var dictionary = this.GetOperatorDictionary(@class);
            // Indexing instead of Dictionary.Add means a duplicate class and name overwrites the
            // earlier operator rather than throwing.
            dictionary[(Atom)@operator.Name] = @operator;
        }

        /// <summary>
        /// Returns the operator of given class with given name.
        /// </summary>
        /// <param name="operatorClass">The operator class to retrieve.</param>
        /// <param name="name">An atom denoting the name of the operator to get.</param>
        /// <returns>
        /// A <see cref="Operator">Operator</see> instance that was previously added to this operator table
        /// with given class and name, in case such an operator exists; otherwise, null.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">
        /// <paramref name="name" /> is null.
        /// </exception>
        public Operator Find(OperatorClass operatorClass, Atom name)
        {
            // Check arguments
            Always.RequiresNotNull(name, nameof(name));

            // Code
            Operator @operator;
            // An invalid class throws ArgumentException here instead of returning null; null is
            // returned only when a valid class has no such name.
            var dictionary = this.GetOperatorDictionary(operatorClass);
            if (!dictionary.TryGetValue(name, out @operator))
                return null;

            // Body
            return @operator;
        }

        /// <summary>
        /// Gets <see cref="Operator">Operator</see> instances that form the content of this operator table.
        /// </summary>
        /// <returns>
        /// An enumerator.
        /// </returns>
        [NotNull]
        public IEnumerator<Operator> GetEnumerator()
        {
            // Operators come out grouped as infix, then postfix, then prefix; order within a group
            // follows the dictionary and is not guaranteed.
            return _infixOperatorDictionary.Values
                .Concat(_postfixOperatorDictionary.Values)
                .Concat(_prefixOperatorDictionary.Values)
                .GetEnumerator();
        }

        /// <summary>
        /// Returns an <see cref="System.Collections.IEnumerator" />, which can be used to enumerate the collection.
        /// This method is a specific implementation of a method declared in a non-generic interface
        /// <see cref="System.Collections.IEnumerable" />.
        /// </summary>
        /// <returns>
        /// An enumerator.
        /// </returns>
        /// <remarks>
        /// <para>
        /// This implementation calls <see cref="GetEnumerator()" />.
        /// </para>
        /// </remarks>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            // This delegates to the generic enumerator so that both interfaces yield the same
            // sequence.
            return this.GetEnumerator();
        }

        #region Auxiliary methods

        /// <summary>
        /// Each class has a separate dictionary, so the same name may be held once per class
        /// without collision.
        /// </summary>
        [NotNull, ElementsNotNull]
        private Dictionary<Atom, Operator> GetOperatorDictionary(OperatorClass @class)
        {
            // The dictionaries are private fields and are returned directly, so callers within
            // this class change the table through them.
            switch (@class)
            {
                case OperatorClass.Infix:
                    return _infixOperatorDictionary;
                case OperatorClass.Postfix:
                    return _postfixOperatorDictionary;
                case OperatorClass.Prefix:
                    return _prefixOperatorDictionary;
                default:
                    // Only the three named classes are handled; any other value falls through to
                    // this exception.
                    throw new ArgumentException("Invalid operator class.").SetErrorId("BriviNex.{08F2FC62}");
            }
        }

        #endregion

        #region Private fields

        /// <summary>
        /// This is the store for xfx, xfy and yfx operators.
        /// </summary>
        [NotNull, ElementsNotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Dictionary<Atom, Operator>
            _infixOperatorDictionary = new Dictionary<Atom, Operator>();

        /// <summary>
        /// This is the store for xf and yf operators; the Standard table leaves it empty.
        /// </summary>
        [NotNull, ElementsNotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Dictionary<Atom, Operator>
            _postfixOperatorDictionary = new Dictionary<Atom, Operator>();

        /// <summary>
        /// This is the store for fx and fy operators.
        /// </summary>
        [NotNull, ElementsNotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Dictionary<Atom, Operator>
            _prefixOperatorDictionary = new Dictionary<Atom, Operator>();

        #endregion
    }
}
