/*
 * Holds one phrase's English, French and Spanish text as a row for AuthTranslation.
 */
namespace Auth
{
    public class AuthMessage
    {
        public string English { get; set; }
        public string French { get; set; }
        public string Spanish { get; set; }
    }
}
