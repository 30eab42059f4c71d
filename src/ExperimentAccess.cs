/*
 * Keeps experiments and their injections in memory, keyed by job id and by injection Guid.
 * AddExperiment swaps each injection in the experiment's list for a RuntimeInjection wrapper and
 * indexes that same wrapper. Status and file-name updates by Guid therefore change the object the
 * experiment holds. DeleteExperiment drops the experiment and its listed injections from both
 * maps.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using Autofac;
using Brimerel.Xcalibur.Common.Models;
using Brimerel.Xcalibur.Common.Models.Experiment;
using Brimerel.Xcalibur.Service.Contracts.DataAccess;
namespace Brimerel.Xcalibur.Service.DataAccess
{
    public class ExperimentAccess : IExperimentAccess
    {
        /// <summary>
        /// Job id to experiment; Add on this map throws on an existing key.
        /// </summary>
        private readonly IDictionary<string, IExperiment> _experiments = new ConcurrentDictionary<string, IExperiment>();
        private readonly IDictionary<Guid, IInjection> _injections = new ConcurrentDictionary<Guid, IInjection>();

        public void AddExperiment(string id, IExperiment experiment)
        {
            if (experiment is Experiment realExperiment)
            {
                realExperiment.JobId = id;
            }

            // A duplicate id throws here, before any injection is wrapped or indexed.
            _experiments.Add(id, experiment);

            // Snapshot first so the list can be cleared and refilled without changing it while it
            // is enumerated.
            var injections = experiment.Injections.ToList();

            experiment.Injections.Clear();
            foreach (var injection in injections)
            {
                var modifiedInjection = new RuntimeInjection(injection);
                experiment.Injections.Add(modifiedInjection);

                // Keeps the status the injection had when added, before later
                // UpdateInjectionStatus calls change it.
                modifiedInjection.RuntimeData["injectionPrevStatus"] = injection.Status;

                // A repeated injection Id throws here, after the experiment itself is already
                // stored.
                _injections.Add(injection.Id, modifiedInjection);
            }
        }

        public void DeleteExperiment(string id)
        {
            if (_experiments.TryGetValue(id, out var experiment))
            {
                _experiments.Remove(id);

                // Walks the stored wrappers, which AddExperiment put into this list.
                foreach (var injection in experiment.Injections)
                {
                    _injections.Remove(injection.Id);
                }
            }
        }

        public IExperiment GetExperiment(string id)
        {
            return _experiments.TryGetValue(id, out var experiment) ? experiment : null;
        }

        public IInjection GetInjection(Guid injectionId)
        {
            return _injections.TryGetValue(injectionId, out var injection) ? injection : null;
        }

        public void UpdateInjectionStatus(Guid injectionId, InjectionStatus status)
        {
            var injection = GetInjection(injectionId);
            if (injection != null)
            {
                injection.Status = status;
            }
        }

        public void UpdateInjectionFileName(Guid injectionId, string fileName)
        {
            var injection = GetInjection(injectionId);
            if (injection != null)
            {
                injection.RawFileNameWithExtension = fileName;
                injection.RawFileNameWithoutExtension = GetFullPathWithoutExtension(fileName);
            }
        }

        /// <summary>
        /// Null gives an empty string; for example, "C:\data\run1.raw" becomes "C:\data\run1".
        /// </summary>
        private static string GetFullPathWithoutExtension(string path)
        {
            if (path == null)
            {
                return string.Empty;
            }

            return Path.Combine(Path.GetDirectoryName(path), Path.GetFileNameWithoutExtension(path));
        }

        /// <summary>
        /// Copies an injection and adds a per-run data dictionary that starts empty.
        /// </summary>
        private class RuntimeInjection : Injection, ISupportRuntimeData
        {
            public RuntimeInjection(IInjection injection) : base(injection)
            {
                RuntimeData = new Dictionary<string, object>();
            }

            public IDictionary<string, object> RuntimeData { get; }
        }
    }

    [ExcludeFromCodeCoverage]
    public class Module : Autofac.Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            // SingleInstance means every consumer shares one set of maps.
            builder.RegisterType<ExperimentAccess>()
                .As<IExperimentAccess>()
                .SingleInstance();
        }
    }
}
