/*
 * SLA failure bits, combinable: 0x01 | 0x04 = 5 means both responses failed.
 */
namespace evlalin;

public enum SlaFailureType
{
    None                   = 0x00,
    SoftwareResponseFailed = 0x01,
    SoftwareSolutionFailed = 0x02,
    HardwareResponseFailed = 0x04,
    HardwareSolutionFailed = 0x08,
}
