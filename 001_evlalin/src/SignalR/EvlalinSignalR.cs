/*
 * Carries an access token into requests and an error string back.
 */
namespace evlalin.SignalR
{
    public class RequestArgs
    {
        public string AccessToken { get; set; }
    }

    public class RequestResult
    {
        public string Error { get; set; }
    }
}
