/*
 * Tests the experiment store resolved from an Autofac container. The constructor adds one
 * experiment under "job1" holding a single Pending injection. Each fact then checks lookups,
 * duplicate ids, in-place status and file-name updates, and deletion. xUnit builds a new class
 * instance for every fact, so each fact starts from a fresh container and store.
 */
using System;
using System.Linq;
using Autofac;
using Brimerel.Xcalibur.Common.Models;
using Brimerel.Xcalibur.Common.Models.Experiment;
using Brimerel.Xcalibur.Service.Contracts.DataAccess;
using Xunit;
namespace Brimerel.Xcalibur.Service.DataAccess.Tests
{
    public class ExperimentAccessTests
    {
        private readonly IContainer _container;
        private readonly IExperimentAccess _access;
        private readonly Injection _injection = new Injection { Id = Guid.NewGuid(), Status = InjectionStatus.Pending, RawFileNameWithExtension = "a.raw" };
        private readonly Experiment _experiment = new Experiment();

        public ExperimentAccessTests()
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule<Module>();
            _container = builder.Build();
            _access = _container.Resolve<IExperimentAccess>();
            // The injection goes in before the experiment is added, because AddExperiment is
            // expected to wrap the injections already in the collection.
            _experiment.Injections.Add(_injection);
            _access.AddExperiment("job1", _experiment);
        }

        [Fact]
        public void ModuleRegistersOneSharedInstance()
        {
            // Two resolves give the same object, so the module must register the store as a single
            // instance.
            Assert.Same(_access, _container.Resolve<IExperimentAccess>());
        }

        [Fact]
        public void AddExperimentStoresItAndWrapsItsInjections()
        {
            Assert.Same(_experiment, _access.GetExperiment("job1"));
            Assert.Equal("job1", _experiment.JobId);
            var wrapper = _experiment.Injections.Single();
            // The stored injection has been swapped for a wrapper, so the original object is no
            // longer in the collection.
            Assert.NotSame(_injection, wrapper);
            Assert.Same(wrapper, _access.GetInjection(_injection.Id));
            Assert.Equal(InjectionStatus.Pending, wrapper.Status);
            Assert.Equal("a.raw", wrapper.RawFileNameWithExtension);
            // The wrapper records the status it had when added, under the key injectionPrevStatus.
            Assert.Equal(InjectionStatus.Pending, ((ISupportRuntimeData)wrapper).RuntimeData["injectionPrevStatus"]);

            // A duplicate id throws ArgumentException and leaves the first experiment in place.
            Assert.Throws<ArgumentException>(() => _access.AddExperiment("job1", new Experiment()));
            Assert.Same(_experiment, _access.GetExperiment("job1"));
        }

        [Fact]
        public void UnknownIdsGiveNull()
        {
            Assert.Null(_access.GetExperiment("other"));
            Assert.Null(_access.GetInjection(Guid.NewGuid()));
        }

        [Fact]
        public void UpdateInjectionStatusKeepsTheStatusAtRegistration()
        {
            _access.UpdateInjectionStatus(_injection.Id, InjectionStatus.Running);
            // An unknown id must not throw.
            _access.UpdateInjectionStatus(Guid.NewGuid(), InjectionStatus.Completed);

            var injection = _access.GetInjection(_injection.Id);
            Assert.Equal(InjectionStatus.Running, injection.Status);
            // Changing the status does not touch the recorded previous status, which stays
            // Pending.
            Assert.Equal(InjectionStatus.Pending, ((ISupportRuntimeData)injection).RuntimeData["injectionPrevStatus"]);
        }

        [Fact]
        public void UpdateInjectionFileNameDropsOnlyTheExtension()
        {
            // The injection is fetched before the update, so the asserts show that the stored
            // wrapper is changed in place.
            var injection = _access.GetInjection(_injection.Id);
            _access.UpdateInjectionFileName(_injection.Id, "/data/run1.raw");
            Assert.Equal("/data/run1.raw", injection.RawFileNameWithExtension);
            // Only the extension is dropped and the directory part stays, so /data/run1.raw gives
            // /data/run1.
            Assert.Equal("/data/run1", injection.RawFileNameWithoutExtension);

            _access.UpdateInjectionFileName(_injection.Id, null);
            Assert.Null(injection.RawFileNameWithExtension);
            // A null name leaves the full name null but gives an empty string, not null, for the
            // name without extension.
            Assert.Equal(string.Empty, injection.RawFileNameWithoutExtension);
        }

        [Fact]
        public void DeleteExperimentRemovesItAndItsInjections()
        {
            // Deleting an unknown id must not throw.
            _access.DeleteExperiment("other");
            _access.DeleteExperiment("job1");

            Assert.Null(_access.GetExperiment("job1"));
            // Deleting the experiment also removes its injections from the Guid lookup.
            Assert.Null(_access.GetInjection(_injection.Id));
        }
    }
}
