/*
 * Gathers the names of permission groups as public static string fields, so code can refer to a
 * group through a field rather than by repeating its literal text.
 */
namespace evlalin
{
    public static class PermissionGroup
    {
    	public static string Developers = "Developers";
    	public static string ESales = "eSales Order";
        public static string Admin = "Admin Tools";
        public static string SOManagement = "Sales Order Management";
    	public static string Logistics = "Logistics";
    	public static string WorkOrders = "Work Orders";
    	public static string Contracts = "Contracts";
    	public static string Dispatch = "Dispatch";
    	public static string Technician = "Technician";
        public static string Report = "Report";
        public static string MobileApp = "Mobile App";
        public static string Netsuite = "Netsuite";
    }
}
