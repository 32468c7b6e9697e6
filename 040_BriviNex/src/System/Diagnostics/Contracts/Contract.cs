/*
 * Defines an internal Contract class whose Invariant, Ensures and two Requires methods each take a
 * condition, a user message and source text. Every body is empty, so a call evaluates its
 * arguments and returns without checking anything or throwing.
 */
namespace System.Diagnostics.Contracts
{
    internal sealed class Contract
    {
        public static void Invariant(
            bool condition,
            string userSuppliedString,
            string sourceText)
        {
        }

        public static void Ensures(
            bool condition,
            string userSuppliedString,
            string sourceText)
        {
        }

        public static void Requires<TException>(
            bool condition,
            string userSuppliedString,
            string sourceText)
        {
        }

        public static void Requires(
            bool condition,
            string userSuppliedString,
            string sourceText)
        {
        }
    }
}
