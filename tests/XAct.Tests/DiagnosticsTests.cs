/*
 * Tests the tracing service and the trace-switch service that decides what it writes. Output is
 * captured by adding a CapturingListener to System.Diagnostics.Trace.Listeners around an action,
 * so a test sees only text written through Trace while the action ran. Each message carries a
 * fresh GUID, so output from other tests does not satisfy the assertions. Tests that change shared
 * state, such as the tests-assembly switch level, ReflectionEnabled, CacheTraceSwitches or
 * Enabled, set it back afterwards, because the switch service and its configuration come from the
 * resolver and are shared.
 */
using System;
using System.Diagnostics;
using System.Text;
using Xunit;
using XAct.Diagnostics;
using XAct.Diagnostics.Implementations;
using TraceLevel = XAct.TraceLevel;

namespace XAct.Tests
{
    public class DiagnosticsTests
    {
        /// <summary>
        /// Collects everything written to it. Each write and each read of Text takes a lock on the
        /// builder, so a read sees whole appends only.
        /// </summary>
        private class CapturingListener : TraceListener
        {
            private readonly StringBuilder _text = new StringBuilder();

            public string Text { get { lock (this._text) { return this._text.ToString(); } } }

            public override void Write(string message) { lock (this._text) { this._text.Append(message); } }

            public override void WriteLine(string message) { lock (this._text) { this._text.AppendLine(message); } }
        }

        /// <summary>
        /// Gives the reflection test a caller type that has no trace switch of its own before that
        /// test runs.
        /// </summary>
        private static class NewTypeCaller
        {
            public static void Trace(ITracingService tracingService, string message)
            {
                tracingService.Trace(TraceLevel.Warning, message);
            }
        }

        /// <summary>
        /// A static-method caller for QuickTrace. The test expects its type, name and parameter
        /// list before the message.
        /// </summary>
        private static void CallQuickTrace(ITracingService tracingService, string id)
        {
            tracingService.QuickTrace("quick {0}", id);
        }

        /// <summary>
        /// A constructor caller for QuickTrace. In the expected prefix a constructor shows up as
        /// "..ctor".
        /// </summary>
        private class QuickTraceInConstructor
        {
            public QuickTraceInConstructor(ITracingService tracingService, string id)
            {
                tracingService.QuickTrace("ctor {0}", id);
            }
        }

        /// <summary>
        /// The switch for the tests assembly. Tests raise it to Verbose so that it does not filter
        /// output, then put the old level back.
        /// </summary>
        private static TraceSwitch TestsAssemblyTraceSwitch
        {
            get { return TraceSwitchService.GetAssemblyTraceSwitch(typeof(DiagnosticsTests).Assembly); }
        }

        /// <summary>
        /// The listener is removed in finally, so an action that throws does not leave it attached
        /// and collecting later output. Text is read before the removal.
        /// </summary>
        private static string Capture(Action action)
        {
            var listener = new CapturingListener();
            System.Diagnostics.Trace.Listeners.Add(listener);
            try
            {
                action();
                return listener.Text;
            }
            finally
            {
                System.Diagnostics.Trace.Listeners.Remove(listener);
            }
        }

        /// <summary>
        /// Resolved again on every access, not cached in a field.
        /// </summary>
        private static ITraceSwitchService TraceSwitchService
        {
            get { return DependencyResolver.Current.GetInstance<ITraceSwitchService>(); }
        }

        [Fact]
        public void DefaultTracingService_WritesWhatTheApplicationSwitchAllows()
        {
            string id = Guid.NewGuid().ToString();
            ITracingService tracingService = DependencyResolver.Current.GetInstance<ITracingService>();
            System.Diagnostics.TraceLevel assemblyLevel = TestsAssemblyTraceSwitch.Level;
            TestsAssemblyTraceSwitch.Level = System.Diagnostics.TraceLevel.Verbose;

            string text = Capture(() =>
            {
                // Info is expected to be missing even with the assembly switch at Verbose, so here
                // only the application switch, at Warning, decides.
                tracingService.TraceException(TraceLevel.Info, new Exception("info exception " + id), "info {0}", id);
                // The exception message holds braces. The assertion expects them written as they
                // are, not treated as a format item.
                tracingService.TraceException(TraceLevel.Warning, new Exception("bad json {\"a\":1}"), "json {0}", id);
                tracingService.Trace(TraceLevel.Warning, "warn {0}", id);
                tracingService.Trace(1, TraceLevel.Error, "error {0}", id);
                tracingService.Trace(TraceLevel.Info, "info {0}", id);
                // A None-level message is never written.
                tracingService.Trace(TraceLevel.None, "none {0}", id);
                // Nested exceptions are numbered by depth: the outer one at level 1, its inner one
                // at level 2.
                tracingService.TraceException(TraceLevel.Error, new InvalidOperationException("outer", new Exception("inner")), "failed {0}", id);
                // The debug variants are expected in the captured text too, their exception
                // numbered like the others.
                tracingService.DebugTrace(TraceLevel.Warning, "debug {0}", id);
                tracingService.DebugTraceException(TraceLevel.Warning, new Exception("debug exception"), "debugex {0}", id);
            });
            TestsAssemblyTraceSwitch.Level = assemblyLevel;

            Assert.DoesNotContain("info exception " + id, text);
            Assert.Contains("InnerException (level:1): bad json {\"a\":1}", text);
            Assert.DoesNotContain("[ERR", text);
            Assert.Contains("warn " + id, text);
            Assert.Contains("error " + id, text);
            Assert.DoesNotContain("info " + id, text);
            Assert.DoesNotContain("none " + id, text);
            Assert.Contains("failed " + id, text);
            Assert.Contains("InnerException (level:1): outer", text);
            Assert.Contains("InnerException (level:2): inner", text);
            Assert.Contains("debug " + id, text);
            Assert.Contains("debugex " + id, text);
            Assert.Contains("InnerException (level:1): debug exception", text);
        }

        [Fact]
        public void QuickTrace_PrefixesTheCallingMethod()
        {
            // The id is itself JSON with braces, so the formatted argument must not be parsed as a
            // format string.
            string id = "{\"id\":\"" + Guid.NewGuid() + "\"}";
            ITracingService tracingService = DependencyResolver.Current.GetInstance<ITracingService>();
            System.Diagnostics.TraceLevel assemblyLevel = TestsAssemblyTraceSwitch.Level;
            TestsAssemblyTraceSwitch.Level = System.Diagnostics.TraceLevel.Verbose;
            // Turned on only for this test and off again in finally. With it on, each line is
            // expected to start with the caller's signature.
            TraceSwitchService.Configuration.ReflectionEnabled = true;
            try
            {
                string text = Capture(() =>
                {
                    CallQuickTrace(tracingService, id);
                    new QuickTraceInConstructor(tracingService, id);
                });

                // Expected shape: Type.Method(ParamType name,ParamType name):message, with short
                // CLR type names and no space after the comma.
                Assert.Contains("DiagnosticsTests.CallQuickTrace(ITracingService tracingService,String id):quick " + id, text);
                Assert.Contains("QuickTraceInConstructor..ctor(ITracingService tracingService,String id):ctor " + id, text);
            }
            finally
            {
                TraceSwitchService.Configuration.ReflectionEnabled = false;
                TestsAssemblyTraceSwitch.Level = assemblyLevel;
            }
        }

        [Fact]
        public void NullTracingService_WritesNothing()
        {
            string id = Guid.NewGuid().ToString();
            // Resolves the concrete NullTracingService class directly, not through the
            // ITracingService contract.
            ITracingService tracingService = DependencyResolver.Current.GetInstance<NullTracingService>();

            string text = Capture(() =>
            {
                tracingService.Trace(TraceLevel.Error, "null {0}", id);
                tracingService.TraceException(TraceLevel.Error, new Exception("null exception " + id), "null {0}", id);
                tracingService.QuickTrace("null {0}", id);
            });

            // None of the three calls may write anything that contains the id.
            Assert.DoesNotContain(id, text);
        }

        [Fact]
        public void WithReflectionEnabled_TheFirstMessageFromANewTypeIsTraced()
        {
            string id = Guid.NewGuid().ToString();
            // Held in a local so that finally resets the same configuration object that was
            // changed.
            ITraceSwitchServiceConfiguration configuration = TraceSwitchService.Configuration;
            configuration.ReflectionEnabled = true;
            try
            {
                string text = Capture(() => NewTypeCaller.Trace(DependencyResolver.Current.GetInstance<ITracingService>(), "first " + id));

                Assert.Contains("first " + id, text);
                // The first message got through even though the switch made for the new type
                // stands at Off.
                Assert.Equal(System.Diagnostics.TraceLevel.Off, TraceSwitchService.GetTraceSwitchByType(typeof(NewTypeCaller)).Level);
            }
            finally
            {
                configuration.ReflectionEnabled = false;
            }
        }

        [Fact]
        public void TraceSwitchService_FindsSwitchesByNameTypeAssemblyAndApplication()
        {
            ITraceSwitchService service = TraceSwitchService;
            string name = Guid.NewGuid().ToString();

            // With caching on, the default here, asking twice for one name gives the same switch.
            Assert.Same(service[name], service[name]);
            Assert.Equal(typeof(DiagnosticsTests).FullName, service.GetTraceSwitchByType(typeof(DiagnosticsTests)).DisplayName);
            Assert.Equal(typeof(DiagnosticsTests).FullName, service.GetTraceSwitch(1).DisplayName);
            // An assembly switch is named after the assembly's simple name.
            Assert.Equal("XAct.Tests", service.GetAssemblyTraceSwitch(typeof(DiagnosticsTests).Assembly).DisplayName);
            // A null type falls back to the application switch.
            Assert.Same(service.GetApplicationTraceSwitch(), service.GetTraceSwitchByType(null));
            // The application switch starts at Warning, which the ShouldTrace test depends on.
            Assert.Equal(System.Diagnostics.TraceLevel.Warning, service.GetApplicationTraceSwitch().Level);

            // With caching off, each lookup by name builds a new switch. Caching is turned back on
            // in finally.
            service.Configuration.CacheTraceSwitches = false;
            try
            {
                string uncached = Guid.NewGuid().ToString();
                Assert.NotSame(service[uncached], service[uncached]);
            }
            finally
            {
                service.Configuration.CacheTraceSwitches = true;
            }
        }

        [Fact]
        public void TraceSwitchService_ShouldTrace_TakesTheMostPermissiveSwitch()
        {
            ITraceSwitchService service = TraceSwitchService;

            // With a null type only the application switch (Warning) counts: Warning passes, Info
            // does not, and None never traces.
            Assert.True(service.ShouldTrace(TraceLevel.Warning, null));
            Assert.False(service.ShouldTrace(TraceLevel.Info, null));
            Assert.False(service.ShouldTrace(TraceLevel.None, null));
            Assert.False(service.ShouldTrace(TraceLevel.Info, typeof(Uri)));

            // Raising the Uri switch to Info lets Info through for Uri while Verbose still fails.
            // The more permissive of the type and application switches wins.
            service.GetTraceSwitchByType(typeof(Uri)).Level = System.Diagnostics.TraceLevel.Info;
            Assert.True(service.ShouldTrace(TraceLevel.Info, typeof(Uri)));
            Assert.False(service.ShouldTrace(TraceLevel.Verbose, typeof(Uri)));

            // With the service disabled even Error is refused. It is enabled again in finally.
            service.Enabled = false;
            try
            {
                Assert.False(service.ShouldTrace(TraceLevel.Error, null));
            }
            finally
            {
                service.Enabled = true;
            }
        }

        [Fact]
        public void TraceLevelAndTraceSwitchExtensions()
        {
            Assert.Equal(TraceEventType.Error, System.Diagnostics.TraceLevel.Error.ToTraceEventType());
            Assert.Equal(TraceEventType.Warning, System.Diagnostics.TraceLevel.Warning.ToTraceEventType());
            Assert.Equal(TraceEventType.Information, System.Diagnostics.TraceLevel.Info.ToTraceEventType());
            Assert.Equal(TraceEventType.Verbose, System.Diagnostics.TraceLevel.Verbose.ToTraceEventType());
            // Off has no matching event type and throws.
            Assert.Throws<ArgumentOutOfRangeException>(() => System.Diagnostics.TraceLevel.Off.ToTraceEventType());

            // Each switch takes its level from the default-value argument, given by name.
            var error = new TraceSwitch("e", string.Empty, "Error");
            var info = new TraceSwitch("i", string.Empty, "Info");
            var warning = new TraceSwitch("w", string.Empty, "Warning");

            // Max returns the most verbose level among the receiver and its arguments, so Error,
            // Info and Warning give Info. Min returns the least verbose, Error. With no arguments
            // each returns the switch's own level.
            Assert.Equal(System.Diagnostics.TraceLevel.Info, error.Max(info, warning));
            Assert.Equal(System.Diagnostics.TraceLevel.Error, info.Min(warning, error));
            Assert.Equal(System.Diagnostics.TraceLevel.Error, error.Max());
            Assert.Equal(System.Diagnostics.TraceLevel.Info, info.Min());
            // A Warning switch passes the more severe Error but not Info.
            Assert.True(warning.ShouldTrace(System.Diagnostics.TraceLevel.Error));
            Assert.False(warning.ShouldTrace(System.Diagnostics.TraceLevel.Info));
        }
    }
}
