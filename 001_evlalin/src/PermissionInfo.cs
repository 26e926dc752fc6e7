/*
 * Builds a fixed catalogue of permission rows and looks up the Permission enum values that belong
 * to one group. GetPermissionInfoList creates a new list on every call. Each row pairs the text of
 * a Permission enum member with a group name, a free-text description and an Allowed flag.
 * GetPermissionsOfGroup rebuilds that catalogue and walks it in insertion order. It keeps the rows
 * whose GroupName matches the requested name ignoring case, then parses each kept PermissionName
 * back into a Permission value. No static state is kept, so the two methods can be called in any
 * order and every call starts from the same literal data.
 */
using System;
using System.Collections.Generic;


namespace evlalin
{
    /// <summary>
    /// Each instance is one catalogue row: PermissionName holds the text of a Permission enum
    /// member, GroupName the group it is listed under, PermissionDesc free text, and Allowed a
    /// flag. Instances are plain mutable objects with no validation, so a caller can change a row
    /// after receiving it. Because the catalogue method creates new objects per call, such changes
    /// do not carry into later calls.
    /// </summary>
    public class PermissionInfo
    {
        /// <summary>
        /// Auto-property with no initializer, so it is false for an instance made with new
        /// PermissionInfo(). The catalogue also sets it to false explicitly on every row it builds.
        /// Nothing in this file reads it, so whatever holds the returned objects decides when to
        /// set it.
        /// </summary>
        public bool Allowed { get; set; }

        /**
         * @brief This method returns a distinct list of group members for the name provided.  The group member will attempt to parse to an enum in the Permissions file.
         * @return A list of Permission
         */
        public static List<Permission> GetPermissionsOfGroup(string groupName)
        {
            // A new list is created per call, so the caller owns it. A group with no matching
            // rows, or whose rows all fail to parse, yields this empty list rather than null.
            List<Permission> thesePermissions = new List<Permission>();

            // Declared outside the loop only to receive TryParse's out value, and overwritten on
            // each attempt. When a parse fails it holds the enum default, but that value is never
            // added because the Add sits inside the success branch.
            Permission thisPermission;
            // Rebuilds the full catalogue on each call, so every lookup pays for constructing all
            // rows. Iteration follows insertion order, and that order fixes the order of the
            // returned permissions.
            foreach (var p in PermissionInfo.GetPermissionInfoList())
            {
                // Ordinal, case-insensitive comparison with no culture rules. A groupName that
                // differs from a row's GroupName only in letter case still matches. Any other
                // difference, such as surrounding whitespace, does not. string.Compare ranks null
                // below any non-null string, so a null argument matches no row whose GroupName is
                // non-null.
                if (string.Compare(p.GroupName, groupName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // Case-sensitive parse, since this overload has no ignoreCase argument. Rows
                    // built with Permission.X.ToString() hold the exact member identifier, so they
                    // parse back to the same member. For example, the first catalogue row stores
                    // the name of GrantDeveloperPermissions and parses back to
                    // Permission.GrantDeveloperPermissions. A PermissionName changed by a caller
                    // to text that names no member, or set to null, is skipped without throwing.
                    // Enum.TryParse also accepts a numeric string, which would parse to that
                    // underlying value.
                    if (Enum.TryParse<Permission>(p.PermissionName, out thisPermission))
                    {
                        // No duplicate check happens here: each matching row that parses adds one
                        // value, in catalogue order. Trace for PermissionGroup.Technician: the
                        // loop keeps ViewTechList, skips every row after it that has another
                        // group, keeps TechnicianAvailabilityStatus much further down, and returns
                        // those two in that order.
                        thesePermissions.Add(thisPermission);
                    }
                }
            }
            // The returned list holds enum values only. The descriptions and Allowed flags of the
            // matched rows are dropped, so a caller that needs them must use GetPermissionInfoList
            // instead.
            return thesePermissions;
        }

        /// <summary>
        /// Builds the whole catalogue from literals on every call and returns it. Nothing is cached
        /// or kept in static state. Each PermissionName comes from an enum member's ToString, so
        /// renaming a member changes the stored text with it. GroupName takes PermissionGroup
        /// members, which must be strings because GroupName is a string property. The order of the
        /// Add calls below is the order GetPermissionsOfGroup reports results in.
        /// </summary>
        public static List<PermissionInfo> GetPermissionInfoList()
        {
            // Filled in place by the Add calls below. Nothing else keeps a reference, so the
            // caller gets sole ownership of the list and of every row object in it.
            List<PermissionInfo> thesePermissions = new List<PermissionInfo>();

            // First of the rows tagged Developers, which are the four consecutive rows starting
            // here; none appear later. A lookup for PermissionGroup.Developers therefore yields
            // GrantDeveloperPermissions, TraceTableAccess, Publish and GeneralDeveloperOnlyAccess
            // in that order.
            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.GrantDeveloperPermissions.ToString(),
                GroupName = PermissionGroup.Developers,
                PermissionDesc = "Grant and revoke developer permissions",
                Allowed = false
            });

            // ToString on a defined enum member yields its identifier rather than its number. That
            // is what lets the TryParse in GetPermissionsOfGroup recover the value from this row.
            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.TraceTableAccess.ToString(),
                GroupName = PermissionGroup.Developers,
                PermissionDesc = "Trace table access",
                Allowed = false
            });

            // The object initializer runs after the property initializers at the bottom of the
            // class, so these assignments replace the empty-string defaults. Only PermissionName
            // and GroupName take part in lookups. The description can be reworded without changing
            // any result.
            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.Publish.ToString(),
                GroupName = PermissionGroup.Developers,
                PermissionDesc = "Publish Applications",
                Allowed = false
            });

            // Last Developers row. A further Developers permission would need its own Add with
            // GroupName set to PermissionGroup.Developers before a lookup of that group could
            // return it.
            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.GeneralDeveloperOnlyAccess.ToString(),
                GroupName = PermissionGroup.Developers,
                PermissionDesc = "General developer only access",
                Allowed = false
            });

            // Start of the ESales rows: five consecutive entries ending with ESalesQuotationBlock,
            // with no ESales rows elsewhere. A lookup for that group returns ESalesViewCustomer,
            // ESalesCreateCustomer, ESalesBundle, ESalesQuotation and ESalesQuotationBlock.
            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.ESalesViewCustomer.ToString(),
                GroupName = PermissionGroup.ESales,
                PermissionDesc = "eSales Order View Customer",
                Allowed = false
            });

            // Group membership comes only from GroupName, not from where a row sits or from an
            // enum member's prefix. A row placed here with a different group name would be
            // returned for that other group.
            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.ESalesCreateCustomer.ToString(),
                GroupName = PermissionGroup.ESales,
                PermissionDesc = "eSales Order Create Customer",
                Allowed = false
            });

            // Each row names its Permission member directly, so deleting a member from the enum
            // stops this file compiling until the matching row is removed.
            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.ESalesBundle.ToString(),
                GroupName = PermissionGroup.ESales,
                PermissionDesc = "eSales Order Bundle",
                Allowed = false
            });

            // Adding a new member to the Permission enum does not add a row. The new member stays
            // out of every group lookup until an Add for it is written in this method.
            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.ESalesQuotation.ToString(),
                GroupName = PermissionGroup.ESales,
                PermissionDesc = "eSales Order Quotation",
                Allowed = false
            });

            // Last ESales row. The Admin block follows under the setup comment, and its first row
            // has the AdminToolsAlertGroup name.
            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.ESalesQuotationBlock.ToString(),
                GroupName = PermissionGroup.ESales,
                PermissionDesc = "eSales Order Quotation Block",
                Allowed = false
            });

            //  START OF SETUP GROUP PERMISSIONS
            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.AdminToolsAlertGroup.ToString(),
                GroupName = PermissionGroup.Admin,
                PermissionDesc = "Setup Alert Groups",
                Allowed = false
            });

            // Admin rows follow one pattern: PermissionName from an AdminTools member, GroupName
            // PermissionGroup.Admin, Allowed false. An Admin lookup returns them in the order
            // listed, with AdminToolsAlertGroup first and this row second.
            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.AdminToolsCompanyBranch.ToString(),
                GroupName = PermissionGroup.Admin,
                PermissionDesc = "Setup Company/Branch",
                Allowed = false
            });

            // Duplicating an Add would give the same permission twice in a group lookup, because
            // GetPermissionsOfGroup adds one value per matching row and never checks for repeats.
            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.AdminToolsUser.ToString(),
                GroupName = PermissionGroup.Admin,
                PermissionDesc = "Setup User",
                Allowed = false
            });

            // A string stored outside this code under an earlier member name would stop parsing if
            // that member were renamed. Rows here follow the rename automatically because they
            // call ToString at run time.
            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.AdminToolsSetting.ToString(),
                GroupName = PermissionGroup.Admin,
                PermissionDesc = "Setup Setting",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.AdminToolsTax.ToString(),
                GroupName = PermissionGroup.Admin,
                PermissionDesc = "Setup Tax",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.AdminToolsEcoFee.ToString(),
                GroupName = PermissionGroup.Admin,
                PermissionDesc = "Setup ECO Fee",
                Allowed = false
            });

            // Every row in this method, including this one, sets Allowed to false. A freshly built
            // catalogue therefore grants nothing until a caller changes the flags on its own copy.
            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.AdminToolsItem.ToString(),
                GroupName = PermissionGroup.Admin,
                PermissionDesc = "Setup Item",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.AdminToolsCurrency.ToString(),
                GroupName = PermissionGroup.Admin,
                PermissionDesc = "Setup Currency",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.AdminToolsCoverage.ToString(),
                GroupName = PermissionGroup.Admin,
                PermissionDesc = "Setup Coverage",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.AdminToolsSoftwareType.ToString(),
                GroupName = PermissionGroup.Admin,
                PermissionDesc = "Setup Software Type",
                Allowed = false
            });

            // Rows inside one group keep their relative order in lookups. Moving an Add changes
            // where its permission appears in GetPermissionsOfGroup results for that group, and
            // nothing else.
            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.AdminToolsServiceLevel.ToString(),
                GroupName = PermissionGroup.Admin,
                PermissionDesc = "Setup Service Levels",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.AdminToolsServiceTask.ToString(),
                GroupName = PermissionGroup.Admin,
                PermissionDesc = "Setup Service Tasks",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.AdminToolsTPAPICredentials.ToString(),
                GroupName = PermissionGroup.Admin,
                PermissionDesc = "Setup Third-party API Credentials",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.AdminToolsPagingFormat.ToString(),
                GroupName = PermissionGroup.Admin,
                PermissionDesc = "Setup Paging Formats",
                Allowed = false
            });

            // The description is plain literal text stored as given, independent of the member
            // name. Two rows could share a description without affecting matching or parsing.
            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.AdminToolsTerritory.ToString(),
                GroupName = PermissionGroup.Admin,
                PermissionDesc = "Setup Territories",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.AdminToolsSuppliers.ToString(),
                GroupName = PermissionGroup.Admin,
                PermissionDesc = "Setup Suppliers",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.AdminToolsBusinessType.ToString(),
                GroupName = PermissionGroup.Admin,
                PermissionDesc = "Setup Business Type",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.AdminToolsEmailSetup.ToString(),
                GroupName = PermissionGroup.Admin,
                PermissionDesc = "Setup Email Server",
                Allowed = false
            });

            // PermissionDesc is not compared anywhere here, so its wording and case carry no
            // meaning for lookups. Only GroupName is case-folded and only PermissionName is
            // parsed.
            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.AdminToolsEmailBlackList.ToString(),
                GroupName = PermissionGroup.Admin,
                PermissionDesc = "Setup Email BlackList",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.AdminToolsProblem.ToString(),
                GroupName = PermissionGroup.Admin,
                PermissionDesc = "Setup Problems",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.AdminToolsSaas.ToString(),
                GroupName = PermissionGroup.Admin,
                PermissionDesc = "Setup License Agreement",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.AdminToolsHolidaySetup.ToString(),
                GroupName = PermissionGroup.Admin,
                PermissionDesc = "Setup Statutory Holidays",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.AdminToolsAncillaryReferenceCode.ToString(),
                GroupName = PermissionGroup.Admin,
                PermissionDesc = "Setup Ancillary Reference Codes",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.AdminToolsWarehouseSetup.ToString(),
                GroupName = PermissionGroup.Admin,
                PermissionDesc = "Setup Warehouses",
                Allowed = false
            });

            // The Admin run continues without interruption up to AdminToolsKeyType, so the Admin
            // lookup returns these setup rows back to back.
            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.AdminToolsNotificationSetting.ToString(),
                GroupName = PermissionGroup.Admin,
                PermissionDesc = "Setup Notifications",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.AdminToolsSolutionCode.ToString(),
                GroupName = PermissionGroup.Admin,
                PermissionDesc = "Setup Solution Codes",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.AdminToolsSolutionCodeTypeGroup.ToString(),
                GroupName = PermissionGroup.Admin,
                PermissionDesc = "Setup Solution Code Type Groups",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.AdminToolsRemarkTemplate.ToString(),
                GroupName = PermissionGroup.Admin,
                PermissionDesc = "Setup Remark Template",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.AdminToolsBillableReason.ToString(),
                GroupName = PermissionGroup.Admin,
                PermissionDesc = "Setup Billable Reason",
                Allowed = false
            });

            // The description text is independent of the enum member name. Renaming either one
            // does not change the other, since only the member name is parsed.
            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.AdminToolsServiceType.ToString(),
                GroupName = PermissionGroup.Admin,
                PermissionDesc = "Setup WO Billing Rates",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.AdminToolsBillingGroup.ToString(),
                GroupName = PermissionGroup.Admin,
                PermissionDesc = "Setup Billing Groups",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.AdminToolsTeam.ToString(),
                GroupName = PermissionGroup.Admin,
                PermissionDesc = "Setup Teams",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.AdminToolsJob.ToString(),
                GroupName = PermissionGroup.Admin,
                PermissionDesc = "Setup Project (Jobs)",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.AdminToolsCallBlocks.ToString(),
                GroupName = PermissionGroup.Admin,
                PermissionDesc = "Setup Call Block Accounts",
                Allowed = false
            });

            // Object initializers with the same four properties repeat for every row. A row that
            // left out GroupName would keep the empty-string default and would only be found by a
            // lookup for an empty group name.
            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.AdminToolsAutoBilling.ToString(),
                GroupName = PermissionGroup.Admin,
                PermissionDesc = "Setup Auto Billing",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.AdminToolsCustomerLogin.ToString(),
                GroupName = PermissionGroup.Admin,
                PermissionDesc = "Setup Customer Logins",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.AdminToolsBusyReason.ToString(),
                GroupName = PermissionGroup.Admin,
                PermissionDesc = "Setup Busy Reasons",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.AdminToolsProductType.ToString(),
                GroupName = PermissionGroup.Admin,
                PermissionDesc = "Setup Product Types",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.AdminToolsContractPricingScheme.ToString(),
                GroupName = PermissionGroup.Admin,
                PermissionDesc = "Setup Contract Pricing Schemes",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.AdminToolsDispatchNote.ToString(),
                GroupName = PermissionGroup.Admin,
                PermissionDesc = "Setup Dispatch Notes",
                Allowed = false
            });

            // This member has no AdminTools prefix but is tagged Admin. Admin lookups return it
            // between AdminToolsDispatchNote and AdminToolsManufacturers, since membership depends
            // on GroupName alone.
            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.ModifyResourceLocksForOtherUsers.ToString(),
                GroupName = PermissionGroup.Admin,
                PermissionDesc = "Modify and Release Resource Locks Held by Other Users",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.AdminToolsManufacturers.ToString(),
                GroupName = PermissionGroup.Admin,
                PermissionDesc = "Setup Manufacturers",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.AdminToolsInventoryCategory.ToString(),
                GroupName = PermissionGroup.Admin,
                PermissionDesc = "Setup Inventory Categories",
                Allowed = false
            });

            // Each Add creates a separate PermissionInfo instance. Changing one row's flag on the
            // returned list never changes another row, even when two rows share a group.
            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.AdminToolsNetsuiteClassificationMapping.ToString(),
                GroupName = PermissionGroup.Admin,
                PermissionDesc = "Setup Netsuite Classification Mappings",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.AdminToolsImportStores.ToString(),
                GroupName = PermissionGroup.Admin,
                PermissionDesc = "Import Stores",
                Allowed = false
            });

            // Last row of the contiguous Admin block. ViewLoginRecords further down is the only
            // Admin row after it, so an Admin lookup ends with AdminToolsKeyType followed by
            // ViewLoginRecords.
            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.AdminToolsKeyType.ToString(),
                GroupName = PermissionGroup.Admin,
                PermissionDesc = "Setup Key Types",
                Allowed = false
            });

            // END OF SETUP GROUP PERMISSIONS

            // SO Management
            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.SOManagementSupervisorApproval.ToString(),
                GroupName = PermissionGroup.SOManagement,
                PermissionDesc = "Supervisor Approval",
                Allowed = false
            });

            // Second of the seven SOManagement rows, which run consecutively from
            // SOManagementSupervisorApproval to SOManagementApprovedQuotations. None appear later,
            // so a lookup for that group returns exactly that run in this order.
            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.SOManagementCreditApproval.ToString(),
                GroupName = PermissionGroup.SOManagement,
                PermissionDesc = "Credit Approval",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.SOManagementSalesReport.ToString(),
                GroupName = PermissionGroup.SOManagement,
                PermissionDesc = "Sales Report",
                Allowed = false
            });

            // SalesReport and SalesReportAllBranches are separate members with separate rows and
            // Allowed flags. Nothing in this catalogue ties one to the other.
            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.SOManagementSalesReportAllBranches.ToString(),
                GroupName = PermissionGroup.SOManagement,
                PermissionDesc = "Sales Report For All Branches",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.SOManagementNotification.ToString(),
                GroupName = PermissionGroup.SOManagement,
                PermissionDesc = "Setup Notification",
                Allowed = false
            });

            // The member name and the description use different wording. Lookups only use the
            // member name, so the description can differ freely.
            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.SOManagementCommissionCalc.ToString(),
                GroupName = PermissionGroup.SOManagement,
                PermissionDesc = "Commission Settings",
                Allowed = false
            });

            // Last SOManagement row. The Logistics rows begin right after it with no marker
            // comment, so the group boundary shows only in GroupName.
            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.SOManagementApprovedQuotations.ToString(),
                GroupName = PermissionGroup.SOManagement,
                PermissionDesc = "Approved Quotations",
                Allowed = false
            });

            // First of fifteen consecutive rows tagged PermissionGroup.Logistics, running through
            // UndoApprovePurchaseOrder. A Logistics lookup returns them in this order, starting
            // with LogisticsShipTo.
            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.LogisticsShipTo.ToString(),
                GroupName = PermissionGroup.Logistics,
                PermissionDesc = "Ship To",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.LogisticsCarrier.ToString(),
                GroupName = PermissionGroup.Logistics,
                PermissionDesc = "Carrier",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.LogisticsStockTransfer.ToString(),
                GroupName = PermissionGroup.Logistics,
                PermissionDesc = "Stock Transfer",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.LogisticsStockItem.ToString(),
                GroupName = PermissionGroup.Logistics,
                PermissionDesc = "Setup Stock Item",
                Allowed = false
            });

            // Stock item and its substitute are separate members and rows. A lookup returns
            // LogisticsStockItem immediately before LogisticsSubstituteStockItem.
            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.LogisticsSubstituteStockItem.ToString(),
                GroupName = PermissionGroup.Logistics,
                PermissionDesc = "Setup Stock Item Substitute",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.LogisticsWarehouseInventory.ToString(),
                GroupName = PermissionGroup.Logistics,
                PermissionDesc = "Setup Warehouse Inventory",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.LogisticsWarehouseParStock.ToString(),
                GroupName = PermissionGroup.Logistics,
                PermissionDesc = "Setup Warehouse Par Stock",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.LogisticsInventoryCount.ToString(),
                GroupName = PermissionGroup.Logistics,
                PermissionDesc = "Inventory Count",
                Allowed = false
            });

            // Creating purchase orders and approving them are separate rows. The approval pair
            // sits at the end of the Logistics run, so it comes last in that group's lookup.
            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.LogisticsPurchaseOrder.ToString(),
                GroupName = PermissionGroup.Logistics,
                PermissionDesc = "Create Purchase Order",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.LogisticsReceiving.ToString(),
                GroupName = PermissionGroup.Logistics,
                PermissionDesc = "Receiving Stock",
                Allowed = false
            });

            // Descriptions may be longer or shorter without limit. The length of PermissionDesc
            // has no effect on any comparison here.
            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.LogisticsEnableItemSerialize.ToString(),
                GroupName = PermissionGroup.Logistics,
                PermissionDesc = "Enable Override Item Serialization in Receiving",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.LogisticsShipping.ToString(),
                GroupName = PermissionGroup.Logistics,
                PermissionDesc = "Shipping",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.LogisticsDefectiveReturn.ToString(),
                GroupName = PermissionGroup.Logistics,
                PermissionDesc = "Defective Return",
                Allowed = false
            });

            // This name has no Logistics prefix, yet the row is tagged Logistics. Together with
            // the undo row after it, it follows LogisticsDefectiveReturn at the end of a Logistics
            // lookup.
            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.ApprovePurchaseOrder.ToString(),
                GroupName = PermissionGroup.Logistics,
                PermissionDesc = "Approve Purchase Orders",
                Allowed = false
            });

            // Last Logistics row. The work order rows follow, and the first of them is
            // CreateWorkOrders under the next comment.
            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.UndoApprovePurchaseOrder.ToString(),
                GroupName = PermissionGroup.Logistics,
                PermissionDesc = "Undo Approve Purchase Orders",
                Allowed = false
            });

            //Work Orders
            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.CreateWorkOrders.ToString(),
                GroupName = PermissionGroup.WorkOrders,
                PermissionDesc = "Create Work Orders",
                Allowed = false
            });

            // Work order rows start just above with CreateWorkOrders. Rows of other groups are
            // interleaved further down, and a WorkOrders lookup skips them while keeping the
            // remaining rows in order.
            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.PrintWorkOrderList.ToString(),
                GroupName = PermissionGroup.WorkOrders,
                PermissionDesc = "Print Work Order List",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.ManipulateWorkOrders.ToString(),
                GroupName = PermissionGroup.WorkOrders,
                PermissionDesc = "View and Edit Work Orders",
                Allowed = false
            });

            // This row's description covers both setting and receiving alerts. Both are governed
            // by one member and one Allowed flag.
            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.WorkOrderAlerts.ToString(),
                GroupName = PermissionGroup.WorkOrders,
                PermissionDesc = "Set and Receive Work Order Alert Notifications",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.EditBilledWorkOrder.ToString(),
                GroupName = PermissionGroup.WorkOrders,
                PermissionDesc = "Edit Billed Work Order",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.ResendSybenoClosingInformation.ToString(),
                GroupName = PermissionGroup.WorkOrders,
                PermissionDesc = "Re-Send Sybeno Closing Information",
                Allowed = false
            });

            // Tagged Dispatch although it sits among the work order rows. It is the earliest
            // Dispatch row in the list, so a lookup for PermissionGroup.Dispatch returns UseMaps
            // first, ahead of the rows under the Dispatch comment.
            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.UseMaps.ToString(),
                GroupName = PermissionGroup.Dispatch,
                PermissionDesc = "Use Maps and Tracking",
                Allowed = false
            });

            // A WorkOrders lookup goes straight from the re-send row above UseMaps to
            // BillWorkOrders, because the Dispatch row between them fails the group comparison.
            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.BillWorkOrders.ToString(),
                GroupName = PermissionGroup.WorkOrders,
                PermissionDesc = "Bill Work Orders",
                Allowed = false
            });

            // Billing and unbilling are distinct members with their own rows and flags. This
            // catalogue places no dependency between them.
            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.UnbillWorkOrders.ToString(),
                GroupName = PermissionGroup.WorkOrders,
                PermissionDesc = "Un-Bill Work Orders",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.PageWorkOrders.ToString(),
                GroupName = PermissionGroup.WorkOrders,
                PermissionDesc = "Page Work Orders",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.CancelWorkOrders.ToString(),
                GroupName = PermissionGroup.WorkOrders,
                PermissionDesc = "Cancel Work Orders",
                Allowed = false
            });

            // Cancel and un-cancel follow the same pattern as bill and unbill: adjacent rows,
            // separate members, returned consecutively in a WorkOrders lookup.
            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.UncancelWorkOrders.ToString(),
                GroupName = PermissionGroup.WorkOrders,
                PermissionDesc = "Un-Cancel Work Orders",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.ReverseConsumeParts.ToString(),
                GroupName = PermissionGroup.WorkOrders,
                PermissionDesc = "Reverse Consume Parts",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.EditWorkOrderRemarks.ToString(),
                GroupName = PermissionGroup.WorkOrders,
                PermissionDesc = "Edit Work Order Remarks of Other Users",
                Allowed = false
            });

            // Listed under WorkOrders, so only a lookup for that group returns ChargeCreditCards.
            // No other group contains it.
            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.ChargeCreditCards.ToString(),
                GroupName = PermissionGroup.WorkOrders,
                PermissionDesc = "Charge Credit Cards",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.ViewStoreInfo.ToString(),
                GroupName = PermissionGroup.WorkOrders,
                PermissionDesc = "View Store Info",
                Allowed = false
            });

            // View and modify store info are two rows. A caller checking ModifyStoreInfo gets
            // nothing from ViewStoreInfo's flag, and the reverse also holds.
            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.ModifyStoreInfo.ToString(),
                GroupName = PermissionGroup.WorkOrders,
                PermissionDesc = "Modify Store Info",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.ViewTeamList.ToString(),
                GroupName = PermissionGroup.WorkOrders,
                PermissionDesc = "View Team List",
                Allowed = false
            });

            // Last row tagged WorkOrders anywhere in the list, so a WorkOrders lookup ends with
            // ViewTechActivity.
            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.ViewTechActivity.ToString(),
                GroupName = PermissionGroup.WorkOrders,
                PermissionDesc = "View Technician Activity",
                Allowed = false
            });

            // Tagged Technician and placed before the Technicians comment. Together with
            // TechnicianAvailabilityStatus below, it forms the whole Technician group, with
            // ViewTechList first.
            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.ViewTechList.ToString(),
                GroupName = PermissionGroup.Technician,
                PermissionDesc = "View Technician List",
                Allowed = false
            });

            // A Dispatch row placed among rows of other groups. In a Dispatch lookup it comes
            // second, after UseMaps and before DispatchSetupSchedules.
            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.ViewEmailSurveyList.ToString(),
                GroupName = PermissionGroup.Dispatch,
                PermissionDesc = "View E-mail Survey List",
                Allowed = false
            });

            // An Admin row placed far from the setup block. It is the final value of an Admin
            // lookup, after AdminToolsKeyType.
            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.ViewLoginRecords.ToString(),
                GroupName = PermissionGroup.Admin,
                PermissionDesc = "View Login Records of Other Users",
                Allowed = false
            });

            // Contracts has only these two rows, so a lookup for PermissionGroup.Contracts returns
            // ManipulateContracts and then EditContractRemarks.
            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.ManipulateContracts.ToString(),
                GroupName = PermissionGroup.Contracts,
                PermissionDesc = "View and Edit Contracts",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.EditContractRemarks.ToString(),
                GroupName = PermissionGroup.Contracts,
                PermissionDesc = "Edit Contract Remarks",
                Allowed = false
            });

            //Dispatch

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.DispatchSetupSchedules.ToString(),
                GroupName = PermissionGroup.Dispatch,
                PermissionDesc = "Setup Schedules",
                Allowed = false
            });

            // Dispatch rows under the comment above continue consecutively through
            // ViewPagingHistory. In a Dispatch lookup they follow UseMaps and ViewEmailSurveyList.
            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.DispatchQueues.ToString(),
                GroupName = PermissionGroup.Dispatch,
                PermissionDesc = "Use and modify queues.",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.DispatchViewTechSchedule.ToString(),
                GroupName = PermissionGroup.Dispatch,
                PermissionDesc = "View tech schedule.",
                Allowed = false
            });

            // DispatchViewDispatchNotes is a Dispatch member, separate from AdminToolsDispatchNote
            // in the Admin block. The two have separate rows and flags.
            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.DispatchViewDispatchNotes.ToString(),
                GroupName = PermissionGroup.Dispatch,
                PermissionDesc = "View Dispatch Notes.",
                Allowed = false
            });


            // Its member name has no Dispatch prefix, but it is tagged Dispatch and is returned
            // after DispatchViewDispatchNotes in that group's lookup.
            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.SendArbitraryPage.ToString(),
                GroupName = PermissionGroup.Dispatch,
                PermissionDesc = "Send pages to arbitrary number.",
                Allowed = false
            });

            // Last Dispatch row before the Technician and Report rows. DesktopLogin near the end
            // of the method is the only Dispatch row after it.
            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.ViewPagingHistory.ToString(),
                GroupName = PermissionGroup.Dispatch,
                PermissionDesc = "View paging history.",
                Allowed = false
            });


            // Technicians

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.TechnicianAvailabilityStatus.ToString(),
                GroupName = PermissionGroup.Technician,
                PermissionDesc = "Availability Status drop down.",
                Allowed = false
            });

            //Report permissions

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.ReportWorkOrderReport.ToString(),
                GroupName = PermissionGroup.Report,
                PermissionDesc = "View Work Order Report",
                Allowed = false
            });

            // Report rows form one unbroken run from ReportWorkOrderReport, under the comment
            // above, through ReportDataQuery. No Report rows appear elsewhere, so a Report lookup
            // returns this run in order.
            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.ReportSlaReport.ToString(),
                GroupName = PermissionGroup.Report,
                PermissionDesc = "View SLA Report",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.ReportDravetiaReport.ToString(),
                GroupName = PermissionGroup.Report,
                PermissionDesc = "View DRAVETIA Report",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.ReportJobStatusReport.ToString(),
                GroupName = PermissionGroup.Report,
                PermissionDesc = "View Project (Job) Staus Report",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.ReportTechActivityReport.ToString(),
                GroupName = PermissionGroup.Report,
                PermissionDesc = "View Tech Activity Report",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.ReportTechWorkorderVolumeReport.ToString(),
                GroupName = PermissionGroup.Report,
                PermissionDesc = "View Tech Work Order Volume Report",
                Allowed = false
            });

            // Every report row uses the same group constant. Whether another PermissionGroup value
            // equals it ignoring case decides whether the two groups would merge in
            // GetPermissionsOfGroup.
            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.ReportResponseReport.ToString(),
                GroupName = PermissionGroup.Report,
                PermissionDesc = "View Response Report",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.ReportLocaReport.ToString(),
                GroupName = PermissionGroup.Report,
                PermissionDesc = "View LOCA Report",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.ReportEtaReport.ToString(),
                GroupName = PermissionGroup.Report,
                PermissionDesc = "View ETA Report",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.ReportFtfReport.ToString(),
                GroupName = PermissionGroup.Report,
                PermissionDesc = "View FTF Report",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.ReportCallVolumeReport.ToString(),
                GroupName = PermissionGroup.Report,
                PermissionDesc = "View Call Volume Report",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.ReportContractCoverageReport.ToString(),
                GroupName = PermissionGroup.Report,
                PermissionDesc = "View ContractCoverage Report",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.ReportSolutionCodeReport.ToString(),
                GroupName = PermissionGroup.Report,
                PermissionDesc = "View Solution Code Report",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.ReportPartsConsumptionReport.ToString(),
                GroupName = PermissionGroup.Report,
                PermissionDesc = "View Parts Consumption Report",
                Allowed = false
            });

            // Inventory and purchase order reports are Report rows, separate from the Logistics
            // rows for the same areas. Holding one does not imply the other.
            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.ReportCurrentInventoryReport.ToString(),
                GroupName = PermissionGroup.Report,
                PermissionDesc = "View Current Inventory Report",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.ReportPurchaseOrderReport.ToString(),
                GroupName = PermissionGroup.Report,
                PermissionDesc = "View Purchase Order Report",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.ReportAfterHourReport.ToString(),
                GroupName = PermissionGroup.Report,
                PermissionDesc = "View After Hour Report",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.ReportWorkOrderSummary.ToString(),
                GroupName = PermissionGroup.Report,
                PermissionDesc = "Work Order Summary",
                Allowed = false
            });

            // The description text keeps its own casing and abbreviations. It is stored verbatim
            // and never parsed.
            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.ReportClosedWithin24hrs.ToString(),
                GroupName = PermissionGroup.Report,
                PermissionDesc = "Closed Within 24hrs Report",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.ReportCustomerSummary.ToString(),
                GroupName = PermissionGroup.Report,
                PermissionDesc = "View Customer Summary Report",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.ReportConsumableUsageReport.ToString(),
                GroupName = PermissionGroup.Report,
                PermissionDesc = "View Consumable Usage Report",
                Allowed = false
            });

            // This member's name has no Report prefix, but GroupName is Report. The Report lookup
            // returns it between ReportConsumableUsageReport and ReportKeyAuditReport.
            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.DravivoCallVolumeReport.ToString(),
                GroupName = PermissionGroup.Report,
                PermissionDesc = "View DRAVIVO Northfield Sites Call Volume Report",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.ReportKeyAuditReport.ToString(),
                GroupName = PermissionGroup.Report,
                PermissionDesc = "View Key Audit Report",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.ReportServiceTaskReport.ToString(),
                GroupName = PermissionGroup.Report,
                PermissionDesc = "View Service Task Report",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.ReportMileageReport.ToString(),
                GroupName = PermissionGroup.Report,
                PermissionDesc = "View Mileage Report",
                Allowed = false
            });

            // Last Report row, so a Report lookup ends with ReportDataQuery.
            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.ReportDataQuery.ToString(),
                GroupName = PermissionGroup.Report,
                PermissionDesc = "Query and Export Data",
                Allowed = false
            });


            // First of four consecutive MobileApp rows. A lookup for that group returns
            // MobileExecuteWorkOrder, AssignWorkOrderOnMobile, MobileInventoryCount and
            // MobileViewAllTechKeyStatus in that order.
            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.MobileExecuteWorkOrder.ToString(),
                GroupName = PermissionGroup.MobileApp,
                PermissionDesc = "Execute Work Order",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.AssignWorkOrderOnMobile.ToString(),
                GroupName = PermissionGroup.MobileApp,
                PermissionDesc = "Assign Work Order On Mobile",
                Allowed = false
            });

            // Mobile inventory count is a separate member from LogisticsInventoryCount. The two
            // belong to different groups and keep separate flags.
            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.MobileInventoryCount.ToString(),
                GroupName = PermissionGroup.MobileApp,
                PermissionDesc = "Mobile Inventory Count",
                Allowed = false
            });

            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.MobileViewAllTechKeyStatus.ToString(),
                GroupName = PermissionGroup.MobileApp,
                PermissionDesc = "View All Tech Key Status On Mobile",
                Allowed = false
            });

            // A Dispatch row placed after the mobile rows. It is the final value of a Dispatch
            // lookup, after ViewPagingHistory.
            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.DesktopLogin.ToString(),
                GroupName = PermissionGroup.Dispatch,
                PermissionDesc = "Login in via the CRC2 Desktop client",
                Allowed = false
            });

            // The only row tagged with its group, so a lookup for that group returns a
            // single-element list.
            thesePermissions.Add(new PermissionInfo()
            {
                PermissionName = Permission.Netsuite.ToString(),
                GroupName = PermissionGroup.Netsuite,
                PermissionDesc = "Access and interact with CRC2 / Netsuite integration",
                Allowed = false
            });

            // Hands back the list built above. Each call yields new row objects, so setting
            // Allowed on one result leaves the next call's rows at false.
            return thesePermissions;
        }
        /// <summary>
        /// This initializer runs before any object initializer, so a PermissionInfo created without
        /// a name holds an empty string rather than null. An empty name fails Enum.TryParse and is
        /// skipped by GetPermissionsOfGroup.
        /// </summary>
        public string PermissionName { get; set; } = "";
        /// <summary>
        /// Defaults to empty rather than null, so the string.Compare in GetPermissionsOfGroup sees
        /// null here only if a caller assigns it.
        /// </summary>
        public string GroupName { get; set; } = "";
        /// <summary>
        /// Free text that does not take part in matching or parsing. No code in this file reads it.
        /// </summary>
        public string PermissionDesc { get; set; } = "";
    }
}
