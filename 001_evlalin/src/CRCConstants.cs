namespace evlalin
{
    /// <summary>
    /// Constants shared by the apps, imported with <c>using static evlalin.CRCConstants</c>.
    /// </summary>
    public static class CRCConstants
    {
    }
}
