/*
 * Declares an internal enum of five argument kinds, beginning with None.
 */
namespace BriviNex.DotProlog.Parsing
{
    internal enum ArgumentType
    {
        None,
        Arg,
        Head,
        Tail,
        Inner
    }
}
