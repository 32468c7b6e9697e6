using System.Collections.Generic;
using System.Linq;
using System.Text;

using BriviNex.DotProlog.Code;
using BriviNex.DotProlog.Execution;
using BriviNex.DotProlog.Execution.Extensions;
using BriviNex.DotProlog.InputOutput;
using BriviNex.DotProlog.Loading;
using BriviNex.DotProlog.Parsing;
using BriviNex.DotProlog.Terms;

using Xunit;

namespace BriviNex.DotProlog.Tests
{
    /// <summary>
    /// Runs programs through the engine the way its callers do: consult clauses into a program's
    /// database, parse a query, and call it on an engine over that program.
    /// </summary>
    public class EngineTests
    {
        private const string Family =
            "parent(tom, bob).\n" +
            "parent(tom, liz).\n" +
            "parent(bob, ann).\n" +
            "parent(bob, pat).\n" +
            "% a rule\n" +
            "grandparent(X, Z) :- parent(X, Y), parent(Y, Z).\n";

        private readonly Program _program = new Program();

        private Engine CreateEngine(string clauses)
        {
            new Loader(_program.Database).Consult(TextStream.Create(clauses));
            return new Engine(_program);
        }

        private static Term Parse(string text, out ParsingContext parsingContext)
        {
            parsingContext = new ParsingContext();
            TermParsingError error = ReadTermParser.Default.TryParse(TextStream.Create(text), ParsingParameters.Default,
                parsingContext, out Term term);
            Assert.Null(error);
            return term;
        }

        private static Term Parse(string text) => Parse(text, out _);

        // Each answer is the text of the named variable's value, read while the solution's
        // bindings are in place.
        private static List<string> Answers(IEngine engine, string query, string variableName)
        {
            Term goal = Parse(query, out ParsingContext parsingContext);
            Variable variable = parsingContext.VariableNameDictionary[variableName];
            return engine.Call(goal).Select(_ => variable.Dereference().ToString()).ToList();
        }

        [Fact]
        public void Consult_QueryWithVariables_GivesAllSolutionsInClauseOrder()
        {
            Engine engine = CreateEngine(Family);

            Assert.Equal(new[] { "bob", "liz" }, Answers(engine, "parent(tom, X).", "X"));
            Assert.Equal(new[] { "ann", "pat" }, Answers(engine, "grandparent(tom, X).", "X"));
            Assert.Empty(Answers(engine, "grandparent(ann, X).", "X"));
        }

        [Fact]
        public void Is_EvaluatesWithOperatorPriority_AndComparisonsFilter()
        {
            Engine engine = CreateEngine("double(X, Y) :- Y is X * 2.\n");

            Assert.Equal(new[] { "14" }, Answers(engine, "X is 2 + 3 * 4.", "X"));
            Assert.Equal(new[] { "42" }, Answers(engine, "double(21, Y), Y > 40, 1 < Y.", "Y"));
            Assert.Empty(Answers(engine, "double(10, Y), Y > 40.", "Y"));
        }

        [Fact]
        public void Findall_CollectsTemplateCopiesOfAllSolutions()
        {
            Engine engine = CreateEngine(Family);
            Term goal = Parse("findall(X-Y, parent(X, Y), L).", out ParsingContext parsingContext);
            Variable list = parsingContext.VariableNameDictionary["L"];

            List<Term> bags = engine.Call(goal).Select(_ => list.Dereference()).ToList();

            Assert.Equal(new[] { Parse("[tom-bob, tom-liz, bob-ann, bob-pat].") }, bags);
            Assert.Equal(new[] { "[]" }, Answers(engine, "findall(X, parent(ann, X), L).", "L"));
        }

        [Fact]
        public void Consult_SyntaxError_ThrowsSyntaxErrorBall_AfterKeepingEarlierClauses()
        {
            var loader = new Loader(_program.Database);

            var exception = Assert.Throws<PrologException>(() =>
                loader.Consult(TextStream.Create("good(1).\nbad(a b).\n")));

            Assert.Equal(Parse("syntax_error('SpecificTokenExpected')."), exception.Ball);
            Assert.Equal(new[] { "1" }, Answers(new Engine(_program), "good(X).", "X"));
        }

        [Fact]
        public void Write_IntegersAndFloats_WritesThemToTheCurrentOutput()
        {
            Engine engine = CreateEngine("");
            var output = new StringBuilder();
            engine.Environment.CurrentOutputStream = TextStream.Create(output);

            Assert.Single(engine.Call(Parse("write(-12), write(' '), write(2.5), write(' '), write(3.0).")).ToList());
            Assert.Equal("-12 2.5 3.0", output.ToString());
        }

        [Fact]
        public void Call_UnknownPredicate_RaisesExistenceError()
        {
            Engine engine = CreateEngine(Family);

            var exception = Assert.Throws<PrologException>(() => engine.Call(Parse("no_such(tom, X).")).ToList());

            Assert.Equal(Parse("error(existence_error(procedure, no_such/2), [])."), exception.Ball);
        }

        [Fact]
        public void Catch_UnknownPredicate_UnifiesTheErrorWithTheCatcher()
        {
            Engine engine = CreateEngine(Family);

            Assert.Equal(new[] { "procedure" },
                Answers(engine, "catch(no_such(1), error(existence_error(T, _), _), true).", "T"));
        }

        [Fact]
        public void ClrInvoke_CallsStaticMethod_AndClrConvertGivesThePrologValue()
        {
            Engine engine = CreateEngine("");

            Assert.Equal(new[] { "7" }, Answers(engine,
                "clr_type('System.Math', T), clr_invoke(T, 'Max', [public, static, invoke_method], null, [3, 7], R), clr_convert(X, _, R).",
                "X"));
        }

        [Fact]
        public void ClrInvoke_ExceptionFromMethod_RaisesClrError()
        {
            Engine engine = CreateEngine("");

            var exception = Assert.Throws<PrologException>(() => engine.Call(Parse(
                "clr_type('System.Convert', T), clr_invoke(T, 'ToInt32', [public, static, invoke_method], null, [`x`], R).")).ToList());

            Term clrError = exception.Ball.Arguments[0];
            Assert.Equal("clr_error", clrError.Functor.Atom.Name);
            Assert.IsType<System.FormatException>(((ClrObject)clrError.Arguments[0].Dereference()).Value);
        }

        [Fact]
        public void Libraries_ConsultFromResources_AndWorkTogether()
        {
            var loader = new Loader(_program.Database);
            foreach (string library in new[] { "apply", "clr", "lists", "pairs", "System.AppDomain", "System.Array",
                "System.Reflection.Assembly", "System.Reflection.MemberInfo", "System.Type" })
                Assert.Null(loader.TryConsultLibrary(library));
            var engine = new Engine(_program);
            Term goal = Parse("maplist(append([a]), [[b], [c]], L).", out ParsingContext parsingContext);
            Variable list = parsingContext.VariableNameDictionary["L"];

            // The copy takes the values of the bound variables inside the list.
            Assert.Equal(new[] { Parse("[[a, b], [a, c]].") }, engine.Call(goal).Select(_ => list.CreateRenamedCopy()).ToList());
            Assert.Single(Answers(engine,
                "clr_type('System.String', T), clr_type('System.IComparable', I), type_interface(T, I).", "T"));
        }

        [Fact]
        public void Length_UnboundList_GivesDistinctFreshVariables()
        {
            Engine engine = CreateEngine("");

            Assert.Single(Answers(engine, "length(L, 2), L = [a, b].", "L"));
        }

        [Fact]
        public void Consult_BracketedCommentWithStarAndLaterSlash_IsSkippedWhole()
        {
            Engine engine = CreateEngine("/* a * b / c */\nx(1).\n");

            Assert.Equal(new[] { "1" }, Answers(engine, "x(X).", "X"));
        }

        [Fact]
        public void Parse_VariableOccurringThreeTimes_IsNoSingleton()
        {
            Parse("f(X, X, X, Y).", out ParsingContext parsingContext);

            Assert.Equal(new[] { "Y" }, parsingContext.SingletonDictionary.Keys);
        }
    }
}
