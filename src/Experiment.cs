/*
 * Mutable experiment: a job id plus an injection list, created empty.
 */
using System.Collections.Generic;
namespace Brimerel.Xcalibur.Common.Models.Experiment
{
    public class Experiment : IExperiment
    {
        public string JobId { get; set; }

        public ICollection<IInjection> Injections { get; } = new List<IInjection>();
    }
}
