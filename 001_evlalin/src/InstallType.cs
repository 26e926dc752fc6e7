namespace evlalin;
// keep in sync with extjs map
public enum InstallType
{
    Staging,
    OnSiteHardwareTech, 
    OnSiteSoftwareTech, 
    StagingCustomerHardware,
    NoLabourRequired,
    RemoteSoftwareTechnician
}
