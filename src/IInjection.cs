/*
 * Injection contract: a fixed Guid Id, plus settable status and both raw file-name forms.
 */
using System;
namespace Brimerel.Xcalibur.Common.Models.Experiment
{
    public interface IInjection
    {
        Guid Id { get; }

        InjectionStatus Status { get; set; }

        string RawFileNameWithExtension { get; set; }

        string RawFileNameWithoutExtension { get; set; }
    }
}
