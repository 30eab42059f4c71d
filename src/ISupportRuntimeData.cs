/*
 * Exposes a string-keyed dictionary of extra values attached at runtime.
 */
using System.Collections.Generic;
namespace Brimerel.Xcalibur.Common.Models
{
    public interface ISupportRuntimeData
    {
        IDictionary<string, object> RuntimeData { get; }
    }
}
