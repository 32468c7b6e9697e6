using System.Linq;

using BriviNex.DotProlog.Code;
using BriviNex.DotProlog.InputOutput;
using BriviNex.DotProlog.Loading;
using BriviNex.DotProlog.Terms;

using Xunit;

namespace BriviNex.DotProlog.Tests
{
    public class DatabaseTests
    {
        [Fact]
        public void Asserting_while_enumerating_clauses_of_the_same_functor_keeps_the_enumeration_going()
        {
            var database = new Database();
            new Loader(database).Consult(TextStream.Create("p(1).\np(2).\n"));
            var functor = new Functor("p", 1);

            int count = 0;
            foreach (Clause clause in database.Clauses(functor))
            {
                database.Assert(clause);
                count++;
            }

            Assert.Equal(2, count);
            Assert.Equal(4, database.Clauses(functor).Count());
        }
    }
}
