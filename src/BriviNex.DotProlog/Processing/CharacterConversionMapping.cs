using System.Diagnostics;
using BriviNex.BaseLib.Testing;
using JetBrains.Annotations;

namespace BriviNex.DotProlog.Processing
{
    /// <summary>
    /// Represents character conversion mapping.
    /// </summary>
    /// <threadsafety static="true" instance="true" />
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1" +
        ", Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class CharacterConversionMapping : ICharacterConversionMapping
    {
        /// <summary>
        /// Gets an instance of a character conversion mapping containing the default mapping.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static CharacterConversionMapping Default
        {
            // A new instance is returned on every read, so one caller's changes cannot reach
            // another's default mapping.
            get { return new CharacterConversionMapping(); }
        }
    }
}
