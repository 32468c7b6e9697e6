/*
 * Inspects raw JSON data held by an IJsonDecoder3. The entry on top of its Stack is treated as the
 * current JSON object when it is a Dictionary<string, object>. FieldNames and HasField look only
 * at that top entry. GetObject builds on GetField to fetch a nested value and requires it to be an
 * object.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using Opc.Ua;
using Opc.Ua2;

namespace BriviNex.EasyOpc.UA.Sdk.Extensions
{
    // ReSharper disable once InconsistentNaming
#pragma warning disable 1591
    internal static class IJsonDecoder2Extension
    {
        #region Public extension methods

        [CanBeNull, ItemNotNull]
        public static IReadOnlyCollection<string> FieldNames([NotNull] this IJsonDecoder3 jsonDecoder3)
        {
            var jsonData = jsonDecoder3.Stack.Peek();
            // When the top entry is not a dictionary, the result is null rather than an empty
            // collection.
            return (jsonData as Dictionary<string, object>)?.Keys;
        }

        [CanBeNull]
        public static object GetField([NotNull] this IJsonDecoder3 jsonDecoder3, [CanBeNull] string fieldName)
        {
            var jsonDecoder = Check.PassThroughNonNull(jsonDecoder3, nameof(jsonDecoder3));
            // A false result from ReadField maps to null, the same value returned for a field that
            // reads as null.
            if (!jsonDecoder.ReadField(fieldName, out object result))
                return null;

            return result;
        }

        [CanBeNull, ElementsCanBeNull]
        public static Dictionary<string, object> GetObject([NotNull] this IJsonDecoder3 jsonDecoder3, [CanBeNull] string fieldName, bool allowMissing)
        {
            var jsonData = jsonDecoder3.GetField(fieldName);
            if (allowMissing && jsonData == null)
                return null;
            // With allowMissing false, a missing field also reaches this throw, and the message
            // then shows an empty type name.
            if (!(jsonData is Dictionary<string, object> jsonDataObject))
            {
                throw new ServiceResultException(
                    $"The OPC UA lossy JSON decoder expected a JSON object literal reading field '{fieldName}', got '{jsonData?.GetType()}' instead.")
                    .SetErrorId("BriviNex.{7A3820C9}");
            }
            return jsonDataObject;
        }

        public static bool HasField([NotNull] this IJsonDecoder3 jsonDecoder3, [NotNull] string fieldName)
        {
            var jsonData = jsonDecoder3.Stack.Peek();
            return (jsonData as Dictionary<string, object>)?.ContainsKey(fieldName) == true;
        }

        #endregion
    }
#pragma warning restore 1591
}
