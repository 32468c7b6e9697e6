using System.IO;
using System.Xml.Serialization;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Xml
{
    /// <summary>
    /// Reads and writes objects as XML files (this assembly's own copy of the BaseLib helpers it calls).
    /// </summary>
    internal static class XmlUtilities
    {
        /// <summary>
        /// Reads an object of type <typeparamref name="T"/> from an XML file.
        /// </summary>
        [CanBeNull]
        public static T ReadData<T>([NotNull] string path)
        {
            using (var stream = File.OpenRead(path))
                return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
        }

        /// <summary>
        /// Writes an object to an XML file.
        /// </summary>
        public static void WriteData<T>([NotNull] T data, [NotNull] string path)
        {
            using (var stream = File.Create(path))
                new XmlSerializer(typeof(T)).Serialize(stream, data);
        }
    }
}
