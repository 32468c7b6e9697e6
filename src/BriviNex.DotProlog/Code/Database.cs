using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.Code
{
    /// <summary>
    /// A Prolog database.
    /// </summary>
    ///
    /// <remarks>
    /// <para>
    /// This is currently just an in-memory database, using the .NET collections.
    /// Another option would be to use a Prolog-native dictionary (that's why the return type is IEnumerable).
    /// </para>
    /// </remarks>

    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class Database : IDatabase
    {
        /// <summary>
        /// Gets a an empty database.
        /// </summary>

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static Database Empty
        {
            // Each access builds a new instance, so callers never share clauses through this
            // property.
            get { return new Database(); }
        }

        /// <summary>
        /// Internal dictionary.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ElementsNotNull]
        [NotNull]
        private readonly Dictionary<Functor, List<MemoryStream>> _dictionary = new Dictionary<Functor, List<MemoryStream>>();

        /// <summary>
        /// Asserts a new clause.
        /// </summary>
        /// <param name="clause">The clause.</param>

        public void Assert(Clause clause)
        {
            // Clauses are stored as serialized copies, so later changes to the caller's clause
            // object do not reach the database.
            Always.RequiresNotNull(clause, nameof(clause));

            var functor = clause.Functor;
            // The lock covers both the lookup and the append, so two threads asserting the same
            // functor end up in one list.
            lock (_dictionary)
            {
                List<MemoryStream> clauseStreamList;
                if (!_dictionary.TryGetValue(functor, out clauseStreamList))
                {
                    // Add a new list
                    clauseStreamList = new List<MemoryStream>();
                    _dictionary.AddNew(functor, clauseStreamList);
                }

                // Clauses are appended, so they come back from Clauses in the order they were
                // asserted.
                AddClause(clauseStreamList, clause);
            }
        }

        /// <summary>
        /// Gets all the clauses with given functor.
        /// </summary>
        /// <param name="functor">The functor.</param>
        /// <returns>
        /// A collection of clauses, or null (if no clause is defined for given functor).

        /// </returns>

        public IEnumerable<Clause> Clauses(Functor functor)
        {
            Always.RequiresNotNull(functor, nameof(functor));

            // NOTE: This should all be immutable (both streams in the list, and streams in the dictionary).
            List<MemoryStream> clauseStreamList;
            // The lookup and a copy of the list are taken under the lock; the returned sequence
            // reads that copy lazily, after the lock is released.
            lock (_dictionary)
            {
                if (!_dictionary.TryGetValue(functor, out clauseStreamList))
                    return null;
                clauseStreamList = clauseStreamList.ToList();
            }
            // Each enumeration deserializes a fresh clause from every stream, so callers get
            // independent copies and mutating one does not alter the stored clause.
            return clauseStreamList
                .Select(stream => (Clause) Deserialize(stream));
        }

        /// <summary>
        /// Gets a value indicating whether the database contains given functor.
        /// </summary>
        /// <param name="functor">The functor.</param>
        /// <returns>
        /// <c>true</c> if dictionary contains given functor, <c>false</c> if not.
        /// </returns>

        public bool Contains(Functor functor)
        {
            Always.RequiresNotNull(functor, nameof(functor));

            lock (_dictionary)
            {
                return _dictionary.ContainsKey(functor);
            }
        }

        /// <summary>
        /// Creates the serialization formatter.
        /// </summary>
        /// <returns>A formatter.</returns>

        [NotNull]
        protected virtual IFormatter CreateFormatter()
        {
            // Atom goes through a surrogate in every context, so atoms are never serialized with
            // the default formatter.
            var formatter = new BinaryFormatter();
            var surrogateSelector = new SurrogateSelector();
            surrogateSelector.AddSurrogate(typeof(Atom), new StreamingContext(StreamingContextStates.All),
                new AtomSerializationSurrogate());
            formatter.SurrogateSelector = surrogateSelector;
            return formatter;
        }

        /// <summary>
        /// Deserializes particular graph from given stream.
        /// </summary>
        /// <param name="stream">The stream.</param>

        [CanBeNull]
        protected virtual object Deserialize([NotNull] Stream stream)
        {
            Always.RequiresNotNull(stream, nameof(stream));

            IFormatter formatter = CreateFormatter();
            // Rewinding first lets the same stream be read again on every enumeration.
            lock (stream)
            {
                stream.Seek(0, SeekOrigin.Begin);
                return formatter.Deserialize(stream);
            }
        }

        private void Serialize([NotNull] Stream stream, [CanBeNull] object graph)
        {
            IFormatter formatter = CreateFormatter();
            // Each stream is newly created and written once, so writing from position zero fills
            // it from the start.
            stream.Seek(0, SeekOrigin.Begin);
            formatter.Serialize(stream, graph);
        }

        private void AddClause([NotNull] [ItemNotNull] ICollection<MemoryStream> streams, [NotNull] Clause clause)
        {
            var memoryStream = new MemoryStream();
            Serialize(memoryStream, clause);
            streams.Add(memoryStream);
        }
    }
}
