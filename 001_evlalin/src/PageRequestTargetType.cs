/*
 * Page request recipients: phone number, email, technician, software, or territory.
 */
namespace evlalin;

public enum PageRequestTargetType
{
    PhoneNumber,
    Email,
    Technician,
    Software,
    Territory
}
