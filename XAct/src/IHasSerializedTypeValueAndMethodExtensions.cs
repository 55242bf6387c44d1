namespace XAct
{
    using System;
    using System.Xml;

    /// <summary>
    /// Extension methods to the <see cref="IHasSerializedTypeValueAndMethod"/>
    /// interface.
    /// </summary>
    public static class IHasSerializedTypeValueAndMethodExtensions
    {
        /// <summary>
        /// Serializes the value.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="entity">The entity.</param>
        /// <param name="value">The value.</param>
        /// <param name="valueType">Type of the value.</param>
        /// <param name="serializationMethod"> </param>
        /// <returns>
        /// The actual Serialization method used.
        /// </returns>
        public static SerializationMethod SerializeValue<T>(this IHasSerializedTypeValueAndMethod entity, T value, Type valueType, SerializationMethod serializationMethod=SerializationMethod.None)
        {
            if (serializationMethod == SerializationMethod.None)
            {
                serializationMethod = entity.SerializationMethod;
            }
            if (serializationMethod == SerializationMethod.None)
            {
                serializationMethod = SerializationMethod.Xml;
            }

            entity.SerializedValue = TypeExtensionsFF.Serialize(valueType,value, ref serializationMethod);
            entity.SerializedValueType = valueType.FullName;
            entity.SerializationMethod = serializationMethod;
            return serializationMethod;
        }


        /// <summary>
        /// Deserializes the value obtained from the <see cref="IHasSerializedTypeValueAndMethod.SerializedValue" />
        /// parameter, using the <see cref="IHasSerializedTypeValueAndMethod.SerializedValueType" />
        /// to figure out what type to deserialize into (an object).
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <returns></returns>
        public static object DeserializeValue(this IHasSerializedTypeValueAndMethod entity)
        {
            object result;
            if (entity.SerializedValueType.IsNullOrEmpty())
            {
                result = null;
            }
            else
            {
                Type sourceType = AppDomain.CurrentDomain.GetTypeFromTypeFullName(entity.SerializedValueType);

                result = TypeExtensionsFF.DeSerialize(sourceType, entity.SerializedValue, entity.SerializationMethod);
            }
            return result;
        }


        /// <summary>
        /// Deserializes the value obtained from the <see cref="IHasSerializedTypeValueAndMethod.SerializedValue" />
        /// parameter, using the <see cref="IHasSerializedTypeValueAndMethod.SerializedValueType" />
        /// to figure out what type to deserialize into, and finally uses
        /// an implicit cast to convert it to the desired targetType.
        /// <para>
        /// That, or returns the default for that type. 
        /// </para>
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="entity">The entity.</param>
        /// <returns></returns>
        public static T DeserializeValue<T>(this IHasSerializedTypeValueAndMethod entity)
        {
            return DeserializeValue(entity).ConvertTo<T>();
        }


        


    }
}
