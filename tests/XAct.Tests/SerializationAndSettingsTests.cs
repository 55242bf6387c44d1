/*
 * Runs xUnit checks on the type-based Serialize and DeSerialize extensions, the SerializedObject
 * entity and the Settings store fed from SerializedApplicationSetting records. Serialize takes the
 * method by ref, and the tests read it back afterwards to see which method was actually used,
 * including fallbacks from TypeConverter to Xml to Binary. The Serialized helper turns a key and
 * value into a stored record, which the settings tests then load into modules and turn back into a
 * record with its context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Xunit;
using XAct.Settings;

namespace XAct.Tests
{
    /// <summary>
    /// Has only public get/set properties and the implicit parameterless constructor, so the
    /// fallback test expects TypeConverter to give way to Xml for it.
    /// </summary>
    public class XmlPoint
    {
        public int X { get; set; }
        public int Y { get; set; }
    }

    /// <summary>
    /// Has no parameterless constructor and a private setter, so the fallback test expects it to
    /// skip Xml. The attribute is what lets the Binary path handle it.
    /// </summary>
    [Serializable]
    public class BinaryOnly
    {
        public BinaryOnly(string text) { this.Text = text; }
        public string Text { get; private set; }
    }

    public class SerializationAndSettingsTests
    {
        [Fact]
        public void Serialize_RoundTripsByEachMethod()
        {
            // Serialize may rewrite this ref value, so each case below resets it before the call.
            SerializationMethod method = SerializationMethod.TypeConverter;
            string text = typeof(int).Serialize(42, ref method);
            Assert.Equal("42", text);
            Assert.Equal(42, typeof(int).DeSerialize(text, method));

            method = SerializationMethod.Xml;
            text = typeof(XmlPoint).Serialize(new XmlPoint { X = 1, Y = 2 }, ref method);
            var point = (XmlPoint)typeof(XmlPoint).DeSerialize(text, method);
            // Xml works for this type, so the ref value is expected to come back unchanged.
            Assert.Equal(SerializationMethod.Xml, method);
            Assert.Equal(2, point.Y);

            method = SerializationMethod.Binary;
            text = typeof(Version).Serialize(new Version(1, 2, 3), ref method);
            Assert.Equal(new Version(1, 2, 3), typeof(Version).DeSerialize(text, method));
            // A binary value is read only as the type it is expected to be.
            Assert.Throws<SerializationException>(() => typeof(BinaryOnly).DeSerialize(text, method));
        }

        [Fact]
        public void Serialize_FallsBackFromTypeConverterToXmlToBinary()
        {
            // The previous call left Xml in the variable, so TypeConverter is set again to check
            // the full fallback chain.
            SerializationMethod method = SerializationMethod.TypeConverter;
            typeof(XmlPoint).Serialize(new XmlPoint(), ref method);
            Assert.Equal(SerializationMethod.Xml, method);

            method = SerializationMethod.TypeConverter;
            string text = typeof(BinaryOnly).Serialize(new BinaryOnly("b"), ref method);
            Assert.Equal(SerializationMethod.Binary, method);
            Assert.Equal("b", ((BinaryOnly)typeof(BinaryOnly).DeSerialize(text, method)).Text);

            method = SerializationMethod.TypeConverter;
            var dictionary = new Dictionary<string, int> { { "a", 1 } };
            // Only the round trip is asserted here, not which method the chain settled on.
            text = typeof(Dictionary<string, int>).Serialize(dictionary, ref method);
            Assert.Equal(dictionary, typeof(Dictionary<string, int>).DeSerialize(text, method));
        }

        [Fact]
        public void Serialize_RejectsUnknownJsonAndNone()
        {
            // Json is expected to fail in both directions, while Unknown and None are rejected as
            // bad arguments.
            SerializationMethod method = SerializationMethod.Json;
            Assert.Throws<NotImplementedException>(() => typeof(int).Serialize(1, ref method));
            Assert.Throws<NotImplementedException>(() => typeof(int).DeSerialize("1", SerializationMethod.Json));
            Assert.Throws<ArgumentException>(() => typeof(int).DeSerialize("1", SerializationMethod.Unknown));
            Assert.Throws<ArgumentException>(() => new SerializedObject(SerializationMethod.None, typeof(int), 1));
        }

        [Fact]
        public void SerializedObject_SerializesAndDeserializesItsValue()
        {
            // The stored type name is the full name, "System.Int32". DeserializeValue<long> is
            // expected to turn the stored "5" into 5L.
            var serializedObject = new SerializedObject(SerializationMethod.TypeConverter, typeof(int), 5);
            Assert.Equal("System.Int32", serializedObject.SerializedValueType);
            Assert.Equal("5", serializedObject.SerializedValue);
            Assert.Equal(5, serializedObject.DeserializeValue());
            Assert.Equal(5L, serializedObject.DeserializeValue<long>());
            // A type from neither mscorlib nor XAct is found among the loaded assemblies.
            Assert.Equal(3, ((XmlPoint)new SerializedObject(SerializationMethod.Xml, typeof(XmlPoint), new XmlPoint { X = 3 }).DeserializeValue()).X);

            // SerializeValue returns the method it used, which is checked directly.
            var entity = new SerializedObject();
            // None on the call and on the entity: Xml.
            Assert.Equal(SerializationMethod.Xml, entity.SerializeValue(DayOfWeek.Friday, typeof(DayOfWeek)));
            Assert.Equal(DayOfWeek.Friday, entity.DeserializeValue<DayOfWeek>());

            // An empty entity gives null untyped and default(int), which is 0, when typed.
            Assert.Null(new SerializedObject().DeserializeValue());
            Assert.Equal(0, new SerializedObject().DeserializeValue<int>());
        }

        /// <summary>
        /// Each record gets a fresh Guid. A null zoneOrTier marks a setting that is not tied to a
        /// zone, and value must not be null because GetType is called on it.
        /// </summary>
        private static SerializedApplicationSetting Serialized(string key, object value, string zoneOrTier = null)
        {
            var result = new SerializedApplicationSetting { Id = Guid.NewGuid(), Key = key, ZoneOrTierIdentifier = zoneOrTier };
            var serializedObject = new SerializedObject(SerializationMethod.TypeConverter, value.GetType(), value);
            // The method is copied from the object and not fixed as TypeConverter, because the
            // constructor may have fallen back, as happens for XmlPoint below.
            result.SerializationMethod = serializedObject.SerializationMethod;
            result.SerializedValueType = serializedObject.SerializedValueType;
            result.SerializedValue = serializedObject.SerializedValue;
            return result;
        }

        [Fact]
        public void Load_PutsSettingsIntoModules_MostSpecificFirst_AndNeverOverwrites()
        {
            var settings = new Settings.Settings();

            // The "Module:Name" keys split into a module and a name. The four records give three
            // settings because the two Title records merge, with the Web one kept, and the untyped
            // record has no value.
            settings.Load(new[]
                {
                    Serialized("Title", "General"),
                    Serialized("Core:Timeout", 30),
                    Serialized("Title", "Web only", "Web"),
                    new SerializedApplicationSetting { Key = "Core:Untyped" }
                }, false, false);

            List<Setting> all = settings.GetAllSettings();
            Assert.Equal(3, all.Count);
            Setting timeout = all.Single(x => x.Name == "Timeout");
            Assert.Equal(30, timeout.Value);
            Assert.Equal(typeof(int), timeout.ValueType);
            Assert.Null(all.Single(x => x.Name == "Untyped").Value);
            Assert.True(settings.GetModule("Core", null).ContainsSetting("Timeout"));
            Assert.Equal("Web only", all.Single(x => x.Name == "Title").Value);

            // The second load passes true for the first flag. The test expects Timeout to stay 30
            // rather than take 99, while the new Point is added.
            settings.Load(new[] { Serialized("Core:Timeout", 99), Serialized("Core:Point", new XmlPoint { X = 4 }) }, true, false);
            Assert.Equal(30, settings.GetAllSettings().Single(x => x.Name == "Timeout").Value);
            Assert.Equal(4, ((XmlPoint)settings.GetAllSettings().Single(x => x.Name == "Point").Value).X);

            settings.ClearAllSettings();
            Assert.Empty(settings.GetAllSettings());
        }

        [Fact]
        public void SerializeAsSerializedSetting_CarriesTheValueAndTheContext()
        {
            var settings = new Settings.Settings();
            SerializedApplicationSetting source = Serialized("Core:Timeout", 30);
            settings.Load(new[] { source }, true, true);
            // The scope's three identifiers are what ContextIdentity joins below.
            var applicationSettings = new ApplicationSettings
                {
                    ContextIdentifier = new ApplicationSettingScope { EnvironmentIdentifier = "Prod", ZoneOrTierIdentifier = "Web", HostIdentifier = "Host1" }
                };

            // Single works because only one record was loaded.
            SerializedApplicationSetting result = settings.GetAllSettings().Single().SerializeAsSerializedSetting(applicationSettings);

            // The Id of the source record carries through the load and back out.
            Assert.Equal(source.Id, result.Id);
            Assert.Equal("30", result.SerializedValue);
            Assert.Equal("System.Int32", result.SerializedValueType);
            Assert.Equal(SerializationMethod.TypeConverter, result.SerializationMethod);
            Assert.Equal("Prod:Web:Host1", result.ContextIdentity());
            // The composite key is the context identity plus the setting name "Timeout". The
            // module prefix "Core" does not appear in it.
            Assert.Equal("Prod:Web:Host1:Timeout", result.CompositeKey());
        }
    }
}
