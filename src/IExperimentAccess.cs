/*
 * Contract for a store that keeps experiments by string id and injections by Guid, and changes an
 * injection's status or raw file name in place.
 */
using System;
using Brimerel.Xcalibur.Common.Models;
using Brimerel.Xcalibur.Common.Models.Experiment;
namespace Brimerel.Xcalibur.Service.Contracts.DataAccess
{
    public interface IExperimentAccess
    {
        void AddExperiment(string id, IExperiment experiment);

        void DeleteExperiment(string id);

        IExperiment GetExperiment(string id);

        IInjection GetInjection(Guid injectionId);

        /// <summary>
        /// An unknown injection id is ignored rather than raising an error.
        /// </summary>
        void UpdateInjectionStatus(Guid injectionId, InjectionStatus status);

        void UpdateInjectionFileName(Guid injectionId, string fileName);
    }
}
