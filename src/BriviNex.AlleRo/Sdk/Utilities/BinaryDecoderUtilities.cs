/*
 * Classifies an exception raised during OPC UA binary decoding as expected or not. Two argument
 * exception types are accepted only when thrown by specific library members, and three exception
 * families are accepted by type alone.
 */
using System;
using System.IO;
using System.Xml;
using JetBrains.Annotations;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.Utilities
{
    internal static class BinaryDecoderUtilities
    {
        public static bool IsExpectedException([NotNull] Exception exception)
        {
            var type = exception.GetType();
            // This is an exact type match, so subclasses don't count; TargetSite must identify
            // BinaryReader.ReadBytes as the throwing method.
            if (type == typeof(ArgumentOutOfRangeException) &&
                exception.TargetSite != null &&
                exception.TargetSite.DeclaringType == typeof(BinaryReader) &&
                exception.TargetSite.Name == "ReadBytes")
            {
                return true;
            }

            // Likewise exact, and accepted only when thrown by a Guid constructor.
            if (type == typeof(ArgumentException) &&
                exception.TargetSite != null &&
                exception.TargetSite.DeclaringType == typeof(Guid) &&
                exception.TargetSite.Name == ".ctor")
            {
                return true;
            }

            // These use is, so subclasses of the three types count too.
            if (exception is IOException || exception is ServiceResultException || exception is XmlException)
                return true;

            return false;
        }
    }
}
