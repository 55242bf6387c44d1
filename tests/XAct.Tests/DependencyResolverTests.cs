/*
 * Checks how DependencyResolver.Current chooses and builds default bindings declared with
 * DefaultBindingImplementation attributes. The small types below set up the cases: two classes
 * bound to one contract at different priorities, one class bound to two contracts with singleton
 * lifetimes, and a contract bound to nothing. Every test goes through the same resolver, so
 * singletons it hands out are shared by all the tests.
 */
using System;
using Xunit;
using XAct.Diagnostics;
using XAct.Diagnostics.Implementations;
using XAct.Services;

namespace XAct.Tests
{
    public interface IBoundTwice { }

    /// <summary>
    /// Low priority, so it loses IBoundTwice to NormalBinding, yet it is still built when its own
    /// class is asked for.
    /// </summary>
    [DefaultBindingImplementation(typeof(IBoundTwice), BindingLifetimeType.Undefined, Priority.Low)]
    public class LowBinding : IBoundTwice { }

    [DefaultBindingImplementation(typeof(IBoundTwice), BindingLifetimeType.Undefined, Priority.Normal)]
    public class NormalBinding : IBoundTwice { }

    public interface ISingletonService { }

    public interface ISameSingletonService { }

    /// <summary>
    /// One class serves two contracts with different singleton lifetimes, and the singleton test
    /// expects both contracts to give back one object.
    /// </summary>
    [DefaultBindingImplementation(typeof(ISingletonService), BindingLifetimeType.Singleton)]
    [DefaultBindingImplementation(typeof(ISameSingletonService), BindingLifetimeType.SingletonPerDomain)]
    public class SingletonService : ISingletonService, ISameSingletonService { }

    public interface IUnbound { }

    public class DependencyResolverTests
    {
        [Fact]
        public void GetInstance_BuildsBoundClassWithItsConstructorServices()
        {
            ITracingService tracingService = DependencyResolver.Current.GetInstance<ITracingService>();

            Assert.IsType<DefaultTracingService>(tracingService);
            // Undefined lifetime: a new one each call; its configuration is a Singleton.
            Assert.NotSame(tracingService, DependencyResolver.Current.GetInstance<ITracingService>());
            Assert.Same(DependencyResolver.Current.GetInstance<ITraceSwitchService>().Configuration,
                        DependencyResolver.Current.GetInstance<ITraceSwitchService>().Configuration);
        }

        [Fact]
        public void GetInstance_TakesTheHighestPriorityBinding()
        {
            Assert.IsType<NormalBinding>(DependencyResolver.Current.GetInstance<IBoundTwice>());
        }

        [Fact]
        public void GetInstance_KeepsOneInstancePerSingletonClass()
        {
            object first = DependencyResolver.Current.GetInstance<ISingletonService>();

            Assert.Same(first, DependencyResolver.Current.GetInstance<ISingletonService>());
            Assert.Same(first, DependencyResolver.Current.GetInstance<ISameSingletonService>());
        }

        [Fact]
        public void GetInstance_OfUnboundContract_ThrowsOrGivesNull()
        {
            // The bool chooses between a throw and null for a contract with no binding. A concrete
            // class is built even when only its own type is asked for.
            Assert.Throws<InvalidOperationException>(() => DependencyResolver.Current.GetInstance<IUnbound>(true));
            Assert.Null(DependencyResolver.Current.GetInstance(typeof(IUnbound), false));
            Assert.IsType<LowBinding>(DependencyResolver.Current.GetInstance(typeof(LowBinding), false));
        }
    }
}
