/*
 * Reports whether an exception raised during encoding is an IOException, ServiceResultException or
 * XmlException, or a subclass of one, and treats every other type as unexpected.
 */
using System;
using System.IO;
using System.Xml;
using JetBrains.Annotations;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.Utilities
{
    internal static class BinaryEncoderUtilities
    {
        public static bool IsExpectedException([NotNull] Exception exception)
        {
            return exception is IOException || exception is ServiceResultException || exception is XmlException;
        }
    }
}
