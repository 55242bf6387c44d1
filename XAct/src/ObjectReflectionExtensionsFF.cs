/*
 * Copies an object in one of two ways. If it implements ISerializable, it makes a binary
 * serialization round trip. Otherwise it copies the instance fields through reflection, recursing
 * into fields whose types share the source type's namespace.
 */
namespace XAct
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters.Binary;

    /// <summary>
    /// Extension methods to the <see cref="Object"/>
    /// </summary>
    public static class ObjectReflectionExtensionsFF
    {
        /// <summary>
        /// Clones everything, one level deep.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source">The source.</param>
        /// <returns></returns>
        public static T CloneTheUncloneable<T>(this T source)
        {
            // This branch copies the whole graph the object serializes, not just one level.
            if (source is ISerializable)
            {
                using (Stream stream = new MemoryStream())
                {
                    IFormatter formatter = new BinaryFormatter();
                    formatter.Serialize(stream, source);
                    // The stream must be rewound to its start before it is read back, or
                    // Deserialize would begin at the end of the written data.
                    stream.Seek(0, SeekOrigin.Begin);
                    return (T)formatter.Deserialize(stream);
                }
                    
            }

            Type sourceType = source.GetType();

            FieldInfo[] sourceFields = sourceType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // The runtime type needs a parameterless constructor, or Activator throws.
            T target = (T)Activator.CreateInstance(sourceType);

            foreach (FieldInfo field in sourceFields)
            {
                // Fields whose types come from another namespace, such as strings or framework
                // collections, end up shared by reference with the source.
                if (field.FieldType.Namespace != sourceType.Namespace)
                {
                    field.SetValue(target, field.GetValue(source));
                    continue;
                }

                object sourceFieldValue = field.GetValue(source);
                field.SetValue(target, sourceFieldValue == null ? null : sourceFieldValue.CloneTheUncloneable());
            }

            return target;
        }
    }
}
