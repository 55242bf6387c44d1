/*
 * Tests a set of extension methods and the conversion service: byte arrays, name-value and string
 * dictionaries, CSV output, deep cloning, stack-frame signatures, XSLT loading, string encryption,
 * thread slots and timer jitter. CsvRow, CloneInner and CloneOuter are plain shapes that the CSV
 * and clone tests feed in. Only the conversion service comes from the resolver. The other tests
 * call the extensions on local values.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Xsl;
using Xunit;
using XAct.Services;

namespace XAct.Tests
{
    public class CsvRow
    {
        public string Name { get; set; }
        public int Age { get; set; }
    }

    public class CloneInner
    {
        public string Text;
    }

    public class CloneOuter
    {
        public int Number;
        public CloneInner Inner;
    }

    public class ExtensionsTests
    {
        [Fact]
        public void ByteArrays_ToStringAndToStream()
        {
            byte[] bytes = Encoding.ASCII.GetBytes("abc");

            Assert.Equal("abc", bytes.ByteArrayToString());
            // A null array gives an empty string rather than an exception.
            Assert.Equal(string.Empty, ((byte[])null).ByteArrayToString());
            // ToStream gives a readable stream over the same bytes, here read back as text.
            using (var reader = new StreamReader(bytes.ToStream()))
            {
                Assert.Equal("abc", reader.ReadToEnd());
            }
        }

        [Fact]
        public void ConversionService_ConvertsNullEnumsConvertiblesAndConverters()
        {
            IConversionService service = DependencyResolver.Current.GetInstance<IConversionService>();
            var list = new List<int>();
            Guid guid = Guid.NewGuid();

            Assert.IsType<ConversionFFService>(service);
            Assert.Equal(12, service.Convert<int>("12"));
            Assert.Equal("12", 12.ConvertTo<string>());
            Assert.Equal(2.5m, "2.5".ConvertTo<decimal>());
            // Null converts to the default of the target type: 0 for int, null for string.
            Assert.Equal(0, service.Convert<int>(null));
            Assert.Null(service.Convert<string>(null));
            // An enum converts from its name regardless of case, and from its number (Friday is
            // 5).
            Assert.Equal(DayOfWeek.Friday, service.Convert<DayOfWeek>("friday"));
            Assert.Equal(DayOfWeek.Friday, service.Convert<DayOfWeek>(5));
            Assert.Equal(guid, service.Convert<Guid>(guid.ToString()));
            Assert.Equal(7, "7".ConvertTo<int?>());
            // A value that already has the target type comes back as the same object.
            Assert.Same(list, service.Convert<IList<int>>(list));
            // int has no conversion to Guid, so the call throws InvalidCastException.
            Assert.Throws<InvalidCastException>(() => service.Convert<Guid>(12));
        }

        [Fact]
        public void NameValueAndStringDictionaries()
        {
            var collection = new NameValueCollection { { "page", "3" }, { "q", "x" } };
            Assert.Equal(new Dictionary<string, string> { { "page", "3" }, { "q", "x" } }, collection.ToDictionary());
            // PageNumber parses the named value. A missing key or a null collection gives 0.
            Assert.Equal(3, collection.PageNumber<int>("page"));
            Assert.Equal(0, collection.PageNumber<int>("missing"));
            Assert.Equal(0, ((NameValueCollection)null).PageNumber<int>("page"));

            var dictionary = new StringDictionary { { "n", "7" }, { "empty", string.Empty }, { "zero", "0" } };
            // GetValue parses to the type of the fallback. A missing key or an empty value gives
            // the fallback.
            Assert.Equal(7, dictionary.GetValue("n", 1));
            Assert.Equal(1, dictionary.GetValue("missing", 1));
            Assert.Equal(1, dictionary.GetValue("empty", 1));
            // An uninitialized (default) value gives the default asked for.
            Assert.Equal(1, dictionary.GetValue("zero", 1));
        }

        [Fact]
        public void ToCsv_WritesAHeaderAndARowPerItem()
        {
            var rows = new List<CsvRow> { new CsvRow { Name = "Bob", Age = 3 }, new CsvRow { Age = 4 } };
            string newLine = System.Environment.NewLine;

            // The header lists property names in declaration order. A null Name is written as an
            // empty field (",4"), and every row, the last included, ends with Environment.NewLine.
            Assert.Equal("Name,Age" + newLine + "Bob,3" + newLine + ",4" + newLine, rows.ToCsv());
            // Passing false leaves out the header line.
            Assert.Equal("Bob,3" + newLine + ",4" + newLine, rows.ToCsv(false));
            // A value with a comma, a quote or a line break is quoted, its quotes doubled.
            Assert.Equal("\"Smith, \"\"Bob\"\"\",5" + newLine, new List<CsvRow> { new CsvRow { Name = "Smith, \"Bob\"", Age = 5 } }.ToCsv(false));
        }

        [Fact]
        public void CloneTheUncloneable_CopiesFieldsAndClonesThoseOfTheSameNamespace()
        {
            var source = new CloneOuter { Number = 1, Inner = new CloneInner { Text = "t" } };

            // Fields are copied. Inner is a type from the same namespace, so it is cloned too
            // rather than shared, and a null field stays null.
            CloneOuter clone = source.CloneTheUncloneable();

            Assert.NotSame(source, clone);
            Assert.Equal(1, clone.Number);
            Assert.NotSame(source.Inner, clone.Inner);
            Assert.Equal("t", clone.Inner.Text);
            Assert.Null(new CloneOuter { Number = 2 }.CloneTheUncloneable().Inner);

            // For a dictionary of lists the test expects the inner list to be copied as well, not
            // shared.
            var serializable = new Dictionary<string, List<int>> { { "a", new List<int> { 1 } } };
            Dictionary<string, List<int>> serializableClone = serializable.CloneTheUncloneable();
            Assert.NotSame(serializable["a"], serializableClone["a"]);
            Assert.Equal(new[] { 1 }, serializableClone["a"]);
        }

        /// <summary>
        /// NoInlining keeps this method in its own stack frame, so frame 0 is this method and not
        /// its caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string SignatureOf(int number, DateTime when)
        {
            return new StackFrame(0).GetMethodSignature(true);
        }

        private class SignatureInConstructor
        {
            public readonly string Signature;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public SignatureInConstructor(int number)
            {
                this.Signature = new StackFrame(0).GetMethodSignature(true);
            }
        }

        [Fact]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StackFrames_NameTheirMethodAndType()
        {
            // Signatures read "Type.Method(ParamType name,...)" with short type names, and a
            // constructor shows up as "..ctor".
            Assert.Equal("SignatureInConstructor..ctor(Int32 number)", new SignatureInConstructor(1).Signature);
            Assert.Equal("ExtensionsTests.SignatureOf(Int32 number,DateTime when)", SignatureOf(1, DateTime.Now));
            Assert.Equal(typeof(ExtensionsTests), new StackFrame(0).GetDeclaringType());
            // Frame 0 of a new StackTrace is the running test method, which is marked NoInlining
            // for that reason. The StackTrace overload of GetMethodSignature leaves out the type
            // prefix.
            Assert.Equal(typeof(ExtensionsTests), new StackTrace().CurrentMethodDeclaringType(0));
            Assert.Equal("StackFrames_NameTheirMethodAndType()", new StackTrace().GetMethodSignature(0));
        }

        [Fact]
        public void CreateXslCompiledTransform_LoadsAStylesheet()
        {
            const string xsl =
                "<xsl:stylesheet version='1.0' xmlns:xsl='http://www.w3.org/1999/XSL/Transform'>" +
                "<xsl:output method='text'/><xsl:template match='/'>Hello <xsl:value-of select='/name'/></xsl:template></xsl:stylesheet>";

            // The stylesheet uses text output, so the transform writes plain text with no XML
            // declaration.
            XslCompiledTransform transform = new MemoryStream(Encoding.UTF8.GetBytes(xsl)).CreateXslCompiledTransform();
            var writer = new StringWriter();
            transform.Transform(XmlReader.Create(new StringReader("<name>World</name>")), null, writer);

            Assert.Equal("Hello World", writer.ToString());
        }

        [Fact]
        public void EncryptAndDecrypt_RoundTrip()
        {
            const string key = "0123456789abcdefghijklmn";
            byte[] iv = { 1, 2, 3, 4, 5, 6, 7, 8 };

            // The output is a string, and Decrypt with the same key and IV gives back the
            // original.
            string encrypted = "secret text".Encrypt(key, iv);

            Assert.NotEqual("secret text", encrypted);
            Assert.Equal("secret text", encrypted.Decrypt(key, iv));
            // An empty input encrypts to null, and null decrypts to null.
            Assert.Null(string.Empty.Encrypt(key, iv));
            Assert.Null(((string)null).Decrypt(key, iv));
        }

#pragma warning disable 618
        /// <summary>
        /// Warning 618 (an obsolete member is used) is turned off around this test for the
        /// thread-slot calls.
        /// </summary>
        [Fact]
        public void ThreadSlots_SetAndGet()
        {
            // A unique slot name, so earlier runs or other tests cannot have set it.
            string slotName = "slot-" + Guid.NewGuid();

            Thread.CurrentThread.SetTLSObject(slotName, 42);

            Assert.Equal(42, Thread.CurrentThread.GetTLSObject<int>(slotName));
            // An unset slot gives default(T), null for string. An empty slot name throws
            // ArgumentException.
            Assert.Null(Thread.CurrentThread.GetTLSObject<string>("unset-" + Guid.NewGuid()));
            Assert.Throws<ArgumentException>(() => Thread.CurrentThread.GetTLSObject<int>(string.Empty));
        }
#pragma warning restore 618

        [Fact]
        public void AddRandonmessToTimerInterval_StaysWithinAQuarterCappedAtOneSecond()
        {
            using (var timer = new System.Timers.Timer())
            {
                // Interval is reset on each pass because the method changes it in place. Fifty
                // passes sample the random range. With 1000 ms a quarter is 250, giving 750 to
                // 1250. With 8000 ms a quarter is 2000, capped at 1000, giving 7000 to 9000.
                for (int i = 0; i < 50; i++)
                {
                    timer.Interval = 1000;
                    timer.AddRandonmessToTimerInterval(1000);
                    Assert.InRange(timer.Interval, 750, 1250);

                    timer.Interval = 8000;
                    timer.AddRandonmessToTimerInterval(8000);
                    Assert.InRange(timer.Interval, 7000, 9000);
                }
            }
        }
    }
}
