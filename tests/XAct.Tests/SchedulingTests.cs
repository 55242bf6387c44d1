/*
 * Tests the Quartz-backed scheduler controller by registering tasks that fire every second, then
 * polling until the expected effect shows up. ScheduledTarget records calls in a static queue and
 * ExecutableTarget counts runs, so tests can watch the jobs from outside. Job data such as the
 * invocation counter, last run time and last exception is read back through GetJobDetails. The
 * controller is resolved on every access and shared by the tests, and each test removes its tasks
 * in finally so that no task keeps firing into later tests. Fixed sleeps are used only where a
 * test checks that nothing fires.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Quartz;
using Xunit;
using XAct.Scheduling;
using XAct.Scheduling.Entities;

namespace XAct.Tests
{
    public class ScheduledTarget
    {
        /// <summary>
        /// Static, since the test holds no reference to the instance the job runs on.
        /// </summary>
        public static readonly ConcurrentQueue<string> Calls = new ConcurrentQueue<string>();

        public void Run(string text, int number)
        {
            // Records the text and the number joined, so "x" and 7 give "x7", matching the
            // assertion's text + 7.
            Calls.Enqueue(text + number);
        }

        public void Fail()
        {
            throw new InvalidOperationException("target failed");
        }
    }

    public class ExecutableTarget : IHasExecutableAction
    {
        /// <summary>
        /// Incremented with Interlocked because job runs may overlap.
        /// </summary>
        public static int Executions;

        public void Execute()
        {
            Interlocked.Increment(ref Executions);
        }
    }

    public class SchedulingTests
    {
        private static IQuartzSchedulerController Controller
        {
            get { return DependencyResolver.Current.GetInstance<IQuartzSchedulerController>(); }
        }

        private static ScheduledTask NewTask(Type targetType, string methodName)
        {
            // A GUID name keeps tasks apart. The cron expression fires every second, and the
            // target type is found through its assembly name and full type name.
            return new ScheduledTask
                {
                    Name = Guid.NewGuid().ToString(),
                    GroupName = "tests",
                    ChronSchedule = "0/1 * * * * ?",
                    MethodName = methodName,
                    AssemblyName = targetType.Assembly.GetName().Name,
                    TypeFullName = targetType.FullName
                };
        }

        /// <summary>
        /// The value is serialized with its runtime type. Order sets the argument's position, and
        /// metadata that is disabled or not a method argument is not passed.
        /// </summary>
        private static ScheduledTaskMetadata Argument(object value, int order, bool enabled = true, bool isAMethodArgument = true)
        {
            var metadata = new ScheduledTaskMetadata { Order = order, Enabled = enabled, IsAMethodArgument = isAMethodArgument };
            metadata.SerializeValue(value, value.GetType());
            return metadata;
        }

        private static int InvocationCount(ScheduledTask task)
        {
            object count;
            // Before the first run the counter key is missing, so 0 is returned.
            return Controller.GetJobDetails(task).TryGetValue(AbstractQuartzJob.C_DATAMAP_INVOCATIONCOUNTER_KEY, out count) ? (int)count : 0;
        }

        /// <summary>
        /// Polls every 100 ms until the condition holds or the time runs out (six seconds by
        /// default). A timeout returns false, so the caller's Assert.True fails instead of hanging.
        /// </summary>
        private static bool WaitUntil(Func<bool> condition, int seconds = 6)
        {
            DateTime end = DateTime.UtcNow.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.UtcNow > end)
                {
                    return false;
                }
                Thread.Sleep(100);
            }
            return true;
        }

        [Fact]
        public void RegisteredTask_CallsTheTargetMethodWithItsEnabledArgumentsInOrder()
        {
            ScheduledTask task = NewTask(typeof(ScheduledTarget), "Run");
            string text = Guid.NewGuid().ToString();
            // Only the enabled method arguments are passed, sorted by Order: text (1) and then 7
            // (2). That matches Run(text, number).
            task.Metadata.Add(Argument(7, 2));
            task.Metadata.Add(Argument("ignored", 0, enabled: false));
            task.Metadata.Add(Argument("note", 3, isAMethodArgument: false));
            task.Metadata.Add(Argument(text, 1));

            Assert.Same(Controller, DependencyResolver.Current.GetInstance<ISchedulerController>());
            Controller.RegisterTask(task);
            try
            {
                // Waits for the recorded call and for at least two runs before reading the job
                // data.
                Assert.True(WaitUntil(() => ScheduledTarget.Calls.Contains(text + 7) && InvocationCount(task) >= 2));

                Dictionary<string, object> details = Controller.GetJobDetails(task.Id);
                Assert.IsType<DateTime>(details[AbstractQuartzJob.C_DATAMAP_INVOCATIONLASTDATETIMEUTCINVOKED_KEY]);
                // After runs that succeed, the last-exception entry is present and holds null.
                Assert.Null(details[AbstractQuartzJob.C_DATAMAP_LASTEXCEPTION_KEY]);
                Assert.NotNull(Controller.GetJobDetails(task.Name, task.GroupName));
                // Registering a task leaves the underlying Quartz scheduler started.
                Assert.True(Controller.GetInnerItem<IScheduler>().IsStarted);
            }
            finally
            {
                Controller.RemoveTask(task);
            }
        }

        [Fact]
        public void ThrowingTarget_HasItsExceptionStored_WhileTheTriggerKeepsFiring()
        {
            ScheduledTask task = NewTask(typeof(ScheduledTarget), "Fail");
            Controller.RegisterTask(task);
            try
            {
                // At least two runs show that the trigger keeps firing after the target throws.
                Assert.True(WaitUntil(() => InvocationCount(task) >= 2));

                var exception = (Exception)Controller.GetJobDetails(task)[AbstractQuartzJob.C_DATAMAP_LASTEXCEPTION_KEY];
                // The stored exception wraps the target's exception in a
                // TargetInvocationException, so the message is read from InnerException.
                Assert.IsType<TargetInvocationException>(exception);
                Assert.Equal("target failed", exception.InnerException.Message);
            }
            finally
            {
                Controller.RemoveTask(task);
            }
        }

        [Fact]
        public void TargetWithoutTheMethod_RunsItsExecutableAction()
        {
            // The type has no method with that name, so the job is expected to fall back to
            // IHasExecutableAction.Execute.
            ScheduledTask task = NewTask(typeof(ExecutableTarget), "NoSuchMethod");
            int before = ExecutableTarget.Executions;
            Controller.RegisterTask(task);
            try
            {
                Assert.True(WaitUntil(() => ExecutableTarget.Executions > before));
            }
            finally
            {
                Controller.RemoveTask(task);
            }
        }

        [Fact]
        public void PausedTask_StopsUntilResumed()
        {
            ScheduledTask task = NewTask(typeof(ExecutableTarget), "NoSuchMethod");
            Controller.RegisterTask(task);
            try
            {
                Assert.True(WaitUntil(() => InvocationCount(task) >= 1));
                Controller.PauseTask(task);
                // The short sleep lets a run already under way finish before the count is taken.
                // The longer wait spans several one-second triggers that must not fire.
                Thread.Sleep(500);
                int paused = InvocationCount(task);
                Thread.Sleep(2500);
                Assert.Equal(paused, InvocationCount(task));

                Controller.ResumeTask(task);
                Assert.True(WaitUntil(() => InvocationCount(task) > paused));
            }
            finally
            {
                Controller.RemoveTask(task);
            }
        }

        [Fact]
        public void RemoveTask_ByIdAndByNameAndGroup()
        {
            ScheduledTask byId = NewTask(typeof(ExecutableTarget), "NoSuchMethod");
            ScheduledTask byName = NewTask(typeof(ExecutableTarget), "NoSuchMethod");
            // RegisterTask takes several tasks in one call.
            Controller.RegisterTask(byId, byName);

            Assert.True(Controller.CheckExists(byId));
            Assert.True(Controller.CheckExists(byName));

            Controller.RemoveTask(byId.Id);
            Controller.RemoveTask(byName.Name, byName.GroupName);

            Assert.False(Controller.CheckExists(byId));
            Assert.False(Controller.CheckExists(byName));
            // After removal, each GetJobDetails overload returns null.
            Assert.Null(Controller.GetJobDetails(byId.Id));
            Assert.Null(Controller.GetJobDetails(byName.Name, byName.GroupName));
            Assert.Null(Controller.GetJobDetails(byId));
        }

        [Fact]
        public void StandbyAndStop_ThenStart_RunTheRegisteredTasksAgain()
        {
            ScheduledTask task = NewTask(typeof(ExecutableTarget), "NoSuchMethod");
            Controller.RegisterTask(task);
            try
            {
                Assert.True(WaitUntil(() => InvocationCount(task) >= 1));

                // Standby stops firing without dropping the jobs, and Start resumes them.
                Controller.Standby();
                Thread.Sleep(500);
                int standing = InvocationCount(task);
                Thread.Sleep(2000);
                Assert.Equal(standing, InvocationCount(task));
                Controller.Start();
                Assert.True(WaitUntil(() => InvocationCount(task) > standing));

                ScheduledTask badCron = NewTask(typeof(ExecutableTarget), "NoSuchMethod");
                badCron.ChronSchedule = "every second please";
                // An unparsable cron expression is rejected with FormatException at registration.
                Assert.Throws<FormatException>(() => Controller.RegisterTask(badCron));

                // Stop shuts the Quartz scheduler down. After Start, the registered task is
                // expected to exist again and to fire.
                Controller.Stop();
                Assert.True(Controller.GetInnerItem<IScheduler>().IsShutdown);
                Controller.Start();
                Assert.True(Controller.CheckExists(task));
                Assert.True(WaitUntil(() => InvocationCount(task) >= 1));
            }
            finally
            {
                Controller.RemoveTask(task);
            }
        }
    }
}
