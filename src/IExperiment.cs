/*
 * Exposes an experiment's injections as a mutable collection with no setter.
 */
using System.Collections.Generic;
namespace Brimerel.Xcalibur.Common.Models.Experiment
{
    public interface IExperiment
    {
        ICollection<IInjection> Injections { get; }
    }
}
