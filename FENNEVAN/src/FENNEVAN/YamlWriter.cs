/*
 * Writes an object as YAML, repeating shared references in full instead of emitting anchors and
 * aliases.
 */
using System.IO;
using YamlDotNet.Serialization;

namespace FENNEVAN
{
    static class YamlWriter
    {
        public static void Serialize(object x, TextWriter output)
        {
            var serializer = new SerializerBuilder().DisableAliases().Build();
            serializer.Serialize(output, x);
        }
    }
}
