/*
 * Injection states; Pending is zero, so it is the default.
 */
namespace Brimerel.Xcalibur.Common.Models
{
    public enum InjectionStatus
    {
        Pending,
        Running,
        Completed
    }
}
