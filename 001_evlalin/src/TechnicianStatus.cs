/*
 * Technician state; the unset value 0 reads as Active.
 */
namespace evlalin;

public enum TechnicianStatus
{
    Active,
    Suspended,
}
