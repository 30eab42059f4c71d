/*
 * Plain settable injection model whose Id, unlike on the interface, can be assigned.
 */
using System;
namespace Brimerel.Xcalibur.Common.Models.Experiment
{
    public class Injection : IInjection
    {
        public Injection()
        {
        }

        /// <summary>
        /// Copies all four values from another injection; a null argument throws
        /// NullReferenceException when its Id is read.
        /// </summary>
        public Injection(IInjection injection)
        {
            Id = injection.Id;
            Status = injection.Status;
            RawFileNameWithExtension = injection.RawFileNameWithExtension;
            RawFileNameWithoutExtension = injection.RawFileNameWithoutExtension;
        }

        public Guid Id { get; set; }

        public InjectionStatus Status { get; set; }

        public string RawFileNameWithExtension { get; set; }

        public string RawFileNameWithoutExtension { get; set; }
    }
}
