/*
 * Help request state, Open (0) or Closed (1).
 */
namespace evlalin;

public enum HelpRequestStatus
{
    Open,
    Closed
}
