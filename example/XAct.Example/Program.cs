/*
 * Schedules Greeter.Greet to run every second with the argument "World" and lets it run for a few
 * seconds. It then prints the counters the scheduler keeps for the job, stops the scheduler and
 * traces the run count as a warning.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using XAct.Diagnostics;
using XAct.Scheduling;
using XAct.Scheduling.Entities;

namespace XAct.Example
{
    /// <summary>
    /// The class whose method the scheduled task calls.
    /// </summary>
    public class Greeter
    {
        public void Greet(string name)
        {
            Console.WriteLine("{0:HH:mm:ss} Hello, {1}!", DateTime.Now, name);
        }
    }

    /// <summary>
    /// Runs a task every second for a few seconds, prints its job details, then traces a warning.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            IQuartzSchedulerController scheduler = DependencyResolver.Current.GetInstance<IQuartzSchedulerController>();

            // The cron expression puts seconds first, so 0/1 fires every second from second zero.
            // MethodName is a plain string, so renaming Greet breaks the task without a compile
            // error.
            var task = new ScheduledTask
                {
                    Name = "Greet",
                    GroupName = "Example",
                    ChronSchedule = "0/1 * * * * ?",
                    AssemblyName = typeof(Greeter).Assembly.GetName().Name,
                    TypeFullName = typeof(Greeter).FullName,
                    MethodName = "Greet"
                };
            // IsAMethodArgument makes this entry a parameter passed to Greet, and Order gives its
            // position among the arguments.
            var argument = new ScheduledTaskMetadata { Enabled = true, IsAMethodArgument = true, Order = 1 };
            argument.SerializeValue("World", typeof(string));
            task.Metadata.Add(argument);

            scheduler.RegisterTask(task);
            // Waiting 3.5 seconds lets the every-second schedule fire about three times before the
            // details are read.
            Thread.Sleep(3500);

            Dictionary<string, object> details = scheduler.GetJobDetails(task);
            Console.WriteLine("Invocation count: {0}", details[AbstractQuartzJob.C_DATAMAP_INVOCATIONCOUNTER_KEY]);
            Console.WriteLine("Last run (UTC):   {0:u}", details[AbstractQuartzJob.C_DATAMAP_INVOCATIONLASTDATETIMEUTCINVOKED_KEY]);
            // The null-coalescing operator prints "(none)" when the job has recorded no exception.
            Console.WriteLine("Last exception:   {0}", details[AbstractQuartzJob.C_DATAMAP_LASTEXCEPTION_KEY] ?? "(none)");
            scheduler.Stop();

            // The listener is added before tracing so that messages written to
            // System.Diagnostics.Trace also reach the console.
            System.Diagnostics.Trace.Listeners.Add(new System.Diagnostics.ConsoleTraceListener());
            ITracingService tracingService = DependencyResolver.Current.GetInstance<ITracingService>();
            tracingService.Trace(TraceLevel.Warning, "The task ran {0} times.", details[AbstractQuartzJob.C_DATAMAP_INVOCATIONCOUNTER_KEY]);
        }
    }
}
