using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Composition;

namespace BriviNex.Easy.Internal;

/// <summary>
/// A class providing correct full assembly names for specified assemblies,
/// using the proper realm prefix, if needed.
/// </summary>
/// <remarks>
/// The <see cref="RealmPrefix"/> constant should not be assumed constant.
/// (Although it rarely is changed, we want to accommodate the need to use a different realm prefix.
/// The solution to the need will come in different way. In the meantime,
/// the fields exist here to be defined as the full assembly names.)
/// </remarks>
static class AssemblyNames
{
    #region The No-Realm Sub-Class

    /// <summary>
    /// Provides the full assembly names for the no-realm versions of the assemblies.
    /// </summary>
    /// <remarks>
    /// An explicit version and public key token are specified, because in mixed-version situations,
    /// loading by a partial name can give ambiguous results.
    /// </remarks>
    public class NoRealm
    {
        // ReSharper disable InconsistentNaming
        public const string EasyOpcClassic =
            "BriviNex.EasyOpcClassic, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        /// <summary>
        /// Every version and public key token in this class must be kept in step with the matching
        /// prefixed constant below when the assemblies are re-versioned.
        /// </summary>
        public const string EasyOpcClassicComponents =
            "BriviNex.EasyOpcClassicComponents, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        public const string EasyOpcClassicCore =
            "BriviNex.EasyOpcClassicCore, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        /// <summary>
        /// Each processor architecture has its own assembly identity, so the amd64 and x86 names
        /// differ in their simple name.
        /// </summary>
        public const string EasyOpcClassicRaw_amd64 =
            "App_Web_BriviNex.EasyOpcClassicRaw.amd64, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        public const string EasyOpcClassicRaw_x86 =
            "App_Web_BriviNex.EasyOpcClassicRaw.x86, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        public const string EasyOpcForms =
            "BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        public const string EasyOpcPresentation =
            "BriviNex.EasyOpcPresentation, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string AlleRo =
            "BriviNex.AlleRo, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        public const string AlleRoComponents =
            "BriviNex.AlleRoComponents, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        public const string ServerOpcUA =
            "BriviNex.ServerOpcUA, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        public const string ServerOpcUAComponents =
            "BriviNex.ServerOpcUAComponents, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        // ReSharper restore InconsistentNaming
    }

    #endregion
    /// <summary>
    /// These constants are const, so the prefix is concatenated at compile time and the values are
    /// copied into every assembly that uses them. Changing the prefix requires recompiling those
    /// consumers. The prefix goes before the simple name, so it must still form a valid assembly
    /// simple name.
    /// </summary>
    public const string RealmPrefix = "";

    // ReSharper disable InconsistentNaming
    public const string EasyOpcClassic =
        RealmPrefix + "BriviNex.EasyOpcClassic, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

    public const string EasyOpcClassicComponents =
        RealmPrefix + "BriviNex.EasyOpcClassicComponents, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

    public const string EasyOpcClassicCore =
        RealmPrefix + "BriviNex.EasyOpcClassicCore, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

    public const string EasyOpcClassicRaw_amd64 =
        RealmPrefix +
        "App_Web_BriviNex.EasyOpcClassicRaw.amd64, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

    public const string EasyOpcClassicRaw_x86 =
        RealmPrefix +
        "App_Web_BriviNex.EasyOpcClassicRaw.x86, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

    /// <summary>
    /// This entry carries a different public key token from the rest and has no counterpart in
    /// NoRealm. The same lack of a NoRealm counterpart applies to EasyOpcVS.
    /// </summary>
    public const string EasyOpcFactory =
        RealmPrefix + "BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff";

    public const string EasyOpcForms =
        RealmPrefix + "BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

    public const string EasyOpcPresentation =
        RealmPrefix + "BriviNex.EasyOpcPresentation, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
    public const string AlleRo =
        RealmPrefix + "BriviNex.AlleRo, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

    public const string AlleRoComponents =
        RealmPrefix + "BriviNex.AlleRoComponents, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

    public const string EasyOpcVS =
        RealmPrefix + "BriviNex.EasyOpcVS, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

    public const string ServerOpcUA =
        RealmPrefix + "BriviNex.ServerOpcUA, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

    public const string ServerOpcUAComponents =
        RealmPrefix + "BriviNex.ServerOpcUAComponents, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
    // ReSharper restore InconsistentNaming
}
