using JetBrains.Annotations;

using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.Predicates.ClrInterop
{
    /// <summary>
    /// Functors of the terms that represent CLR values (see <c>clr_represent/3</c>): <c>empty</c> (a
    /// null reference), <c>db_null</c>, <c>boolean(B)</c>, <c>int32(I)</c>, <c>string(S)</c>, and
    /// <c>object(Type, Arguments, Initializers)</c> for a new object.
    /// </summary>
    public static class ClrRepresentationFunctors
    {
        [NotNull]
        public static readonly Functor Boolean_1 = new Functor("boolean", 1);

        [NotNull]
        public static readonly Functor DBNull_0 = new Functor("db_null", 0);

        [NotNull]
        public static readonly Functor Empty_0 = new Functor("empty", 0);

        [NotNull]
        public static readonly Functor Int32_1 = new Functor("int32", 1);

        [NotNull]
        public static readonly Functor Object_3 = new Functor("object", 3);

        [NotNull]
        public static readonly Functor String_1 = new Functor("string", 1);
    }
}
