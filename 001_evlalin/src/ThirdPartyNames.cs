/*
 * Two third-party names, valued 0 and 1.
 */
namespace evlalin;

public enum ThirdPartyNames
{
    Ralsarex = 0,
    Sybeno
}
