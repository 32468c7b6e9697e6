/*
 * Finds an enum field by name in an OPC UA EnumDefinition.
 */
using System.Linq;
using JetBrains.Annotations;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.Extensions
{
    // ReSharper disable once InconsistentNaming
#pragma warning disable 1591
    internal static class EnumDefinitionExtension
    {
        #region Public extension methods

        [CanBeNull]
        public static EnumField FindEnumField([NotNull] this EnumDefinition enumDefinition, [NotNull] string name)
        {
            // Uses ordinal, case-sensitive string equality. The first matching field is returned,
            // or null when none matches.
            return enumDefinition.Fields.FirstOrDefault(field => field.Name == name);
        }

        #endregion
    }
#pragma warning restore 1591
}
