using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.IO;
using System.ComponentModel;
using System.Text;
using System.Runtime.Serialization.Formatters.Binary;

namespace XAct {
    /// <summary>
    /// Set of Extension methods to the System.Type data type.
    /// <para>
    /// These are the extension methods that require references to assemblies not available in the PCL profile.
    /// </para>
    /// </summary>
    public static class TypeExtensionsFF {


        /// <summary>
        /// Serializes the value of type <paramref name="valueType"/> into a string.
        /// </summary>
        /// <param name="valueType">Type of the value.</param>
        /// <param name="value">The value.</param>
        /// <param name="serializationMethod">The serialization method.</param>
        /// <returns></returns>
        /// <remarks>
        /// <para>
        /// There are at present three serialization modes supported: 
        /// typeconverter, xml and binary. 
        /// </para>
        /// <para>
        /// If using TypeConverter based serialization, in the case where the serialization 
        /// fails, the code will fallback to Xml based serialization. Similarly,
        /// if the Xml generator also fails (say because the object is not serializable),
        /// the code will fall back to Binary serialization.
        /// </para>
        /// <para>
        /// INTERNAL: WARNING: Don't use this to serialize ANY Services to disk! Wrong place!
        /// </para>
        /// </remarks>
        /// <exception cref="System.NotImplementedException">Will be raised
        /// if calling with json as there are no json serializers available at present.
        /// </exception>
        public static string Serialize(this Type valueType, object value, ref SerializationMethod serializationMethod) {
            string returnValue;
            if (serializationMethod == SerializationMethod.TypeConverter) {
                TypeConverter converter = TypeDescriptor.GetConverter(valueType);
                if ((converter != null) && (converter.CanConvertTo(typeof(string))) && (converter.CanConvertFrom(typeof(string)))) {
                    returnValue = converter.ConvertToInvariantString(value);
                    return returnValue;
                }

                serializationMethod = SerializationMethod.Xml;
            }
            if (serializationMethod == SerializationMethod.Xml) {
                try {
                    StringBuilder stringBuilder = new StringBuilder();
                    using (StringWriter textWriter = new StringWriter(stringBuilder)) {
                        XmlSerializer xmlSerialiser = new XmlSerializer(valueType);
                        xmlSerialiser.Serialize(textWriter, value);
                    }
                    returnValue = stringBuilder.ToString();
                    return returnValue;
                } catch {
                    serializationMethod = SerializationMethod.Binary;
                }
            }
            if (serializationMethod == SerializationMethod.Binary) {
                using (MemoryStream mStream = new MemoryStream()) {
                    new BinaryFormatter().Serialize(mStream, value);
                    returnValue = Convert.ToBase64String(mStream.ToArray());
                }
            } else if (serializationMethod == SerializationMethod.Json) {
                throw new NotImplementedException();
            } else {
                throw new NotImplementedException();
            }
            return returnValue;
        }

        /// <summary>
        /// DeSerializes the given <paramref name="serializedValue"/> of type <paramref name="valueType"/>
        /// using the given <paramref name="serializationMethod"/>.
        /// </summary>
        /// <param name="valueType">The type of object to expect.</param>
        /// <param name="serializedValue">The serialized value.</param>
        /// <param name="serializationMethod">The serialization method.</param>
        /// <returns></returns>
        public static object DeSerialize(this Type valueType, string serializedValue, SerializationMethod serializationMethod) {
            if (serializationMethod == SerializationMethod.Unknown) {
                throw new ArgumentException("serializationMethod");
            }

            if (serializationMethod == SerializationMethod.TypeConverter) {

                TypeConverter converter = TypeDescriptor.GetConverter(valueType);
                return converter.ConvertFromInvariantString(serializedValue);

            } else if (serializationMethod == SerializationMethod.Xml) {

                using (StringReader textReader = new StringReader(serializedValue)) {
                    XmlSerializer xmlSerializer = new XmlSerializer(valueType);
                    object returnValue = xmlSerializer.Deserialize(textReader);
                    textReader.Close();
                    return returnValue;
                }

            } else if (serializationMethod == SerializationMethod.Binary) {
                byte[] buffer = Convert.FromBase64String(serializedValue);
                using (MemoryStream memoryStream = new MemoryStream(buffer)) {
                    object returnValue = new BinaryFormatter { Binder = new ValueTypeSerializationBinder(valueType) }.Deserialize(memoryStream);
                    memoryStream.Close();
                    return returnValue;
                }
            } else if (serializationMethod == SerializationMethod.Json) {
                throw new NotImplementedException();
            } else {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Binds only the types that a value of the expected type is made of: the type itself, its
        /// generic arguments, array elements and field types, and mscorlib generics over those (the
        /// pairs and comparers of the framework's collections). Any other type is refused.
        /// </summary>
        private sealed class ValueTypeSerializationBinder : SerializationBinder {
            private readonly HashSet<Type> _allowedTypes = new HashSet<Type>();

            public ValueTypeSerializationBinder(Type valueType) {
                this.Allow(valueType);
            }

            private void Allow(Type type) {
                if ((type == null) || !this._allowedTypes.Add(type)) {
                    return;
                }
                this.Allow(type.GetElementType());
                foreach (Type argument in type.GetGenericArguments()) {
                    this.Allow(argument);
                }
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
                    this.Allow(field.FieldType);
                }
                this.Allow(type.BaseType);
            }

            public override Type BindToType(string assemblyName, string typeName) {
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if ((type == null) || !(this._allowedTypes.Contains(type) ||
                                        (type.IsGenericType && (type.Assembly == typeof(object).Assembly) && type.GetGenericArguments().All(this._allowedTypes.Contains)))) {
                    throw new SerializationException("Type '{0}' is not part of the expected type.".FormatStringInvariantCulture(typeName));
                }
                return type;
            }
        }
    }
}
