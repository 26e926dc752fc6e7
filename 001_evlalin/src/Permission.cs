/*
 * Permission values, grouped by feature area under heading comments. Members carry implicit values
 * counting up from 0 in declaration order, so inserting or moving one renumbers every member after
 * it, while appending at the end keeps existing numbers.
 */
namespace evlalin;

/// <summary>
/// Describes the various permission types for the InfinityUserRolePermission object
/// </summary>
public enum Permission
{
    /// <summary>
    /// The first three members, values 0 to 2, come before every heading.
    /// </summary>
    GrantDeveloperPermissions,
    GeneralDeveloperOnlyAccess,
    TraceTableAccess,
    // Misc
    Publish,

    // eSales
    ESalesViewCustomer,
    /// <summary>
    /// The eSales group runs from ESalesViewCustomer 4 to ESalesDRAVIVODashboard 12.
    /// </summary>
    ESalesCreateCustomer,
    ESalesBundle,
    ESalesQuotation,
    ESalesQuotationBlock,
    ESalesUSDashboard,
    ESalesCanadaDashboard,
    ESalesMobileDashboard,
    ESalesDRAVIVODashboard,

    // Admin Tools
    AdminToolsAlertGroup,
    /// <summary>
    /// Admin Tools spans AdminToolsAlertGroup 13 to AdminToolsImportStores 57.
    /// </summary>
    AdminToolsAncillaryReferenceCode,
    AdminToolsAutoBilling,
    AdminToolsBillableReason,
    AdminToolsBillingGroup,
    AdminToolsBusinessType,
    AdminToolsBusyReason,
    AdminToolsCallBlocks,
    AdminToolsCompanyBranch,
    AdminToolsContractPricingScheme,
    AdminToolsCoverage,
    AdminToolsCurrency,
    AdminToolsCustomerLogin,
    AdminToolsDispatchNote,
    AdminToolsEcoFee,
    AdminToolsEmailSetup,
    AdminToolsEmailBlackList,
    AdminToolsHolidaySetup,
    AdminToolsInventoryCategory,
    AdminToolsItem,
    AdminToolsJob,
    AdminToolsServiceTask,
    AdminToolsManufacturers,
    AdminToolsNetsuiteClassificationMapping,
    AdminToolsNotificationSetting,
    AdminToolsPagingFormat,
    AdminToolsProblem,
    AdminToolsProductType,
    AdminToolsRemarkTemplate,
    AdminToolsSaas,
    AdminToolsServiceLevel,
    AdminToolsServiceType,
    AdminToolsSetting,
    AdminToolsSoftwareType,
    AdminToolsSolutionCode,
    AdminToolsSolutionCodeTypeGroup,
    AdminToolsSuppliers,
    AdminToolsTPAPICredentials,
    AdminToolsTax,
    AdminToolsTeam,
    AdminToolsTerritory,
    AdminToolsKeyType,
    AdminToolsUser,
    AdminToolsWarehouseSetup,
    AdminToolsImportStores,

    // SO Management
    SOManagementSupervisorApproval,
    /// <summary>
    /// SO Management covers values 58 to 64.
    /// </summary>
    SOManagementCreditApproval,
    SOManagementSalesReport,
    SOManagementSalesReportAllBranches,
    SOManagementNotification,
    SOManagementCommissionCalc,
    SOManagementApprovedQuotations,

    // Logistics
    LogisticsShipTo,
    /// <summary>
    /// Logistics covers values 65 to 79.
    /// </summary>
    LogisticsCarrier,
    LogisticsStockTransfer,
    LogisticsStockItem,
    LogisticsSubstituteStockItem,
    LogisticsPurchaseOrder,
    LogisticsReceiving,
    LogisticsShipping,
    LogisticsDefectiveReturn,
    LogisticsEnableItemSerialize,
    LogisticsWarehouseInventory,
    LogisticsWarehouseParStock,
    LogisticsInventoryCount,
    /// <summary>
    /// ApprovePurchaseOrder is 78 and UndoApprovePurchaseOrder 79; a member added above them in
    /// Logistics would shift both up by one.
    /// </summary>
    ApprovePurchaseOrder,
    UndoApprovePurchaseOrder,

    // Work Orders
    CreateWorkOrders,
    /// <summary>
    /// Work Orders covers values 80 to 95.
    /// </summary>
    PrintWorkOrderList,
    ManipulateWorkOrders,
    WorkOrderAlerts,
    EditBilledWorkOrder,
    UseMaps,
    BillWorkOrders,
    UnbillWorkOrders,
    PageWorkOrders,
    CancelWorkOrders,
    UncancelWorkOrders,
    ReverseConsumeParts,
    EditWorkOrderRemarks,
    ChargeCreditCards,
    ModifyResourceLocksForOtherUsers,
    ResendSybenoClosingInformation,

    // Techs
    ViewTeamList,
    /// <summary>
    /// Techs covers values 96 to 99.
    /// </summary>
    ViewTechActivity,
    ViewTechList,
    ViewEmailSurveyList,

    // Stores
    ModifyStoreInfo,
    /// <summary>
    /// Stores covers values 100 to 102.
    /// </summary>
    ViewStoreInfo,
    ViewLoginRecords,

    // Contracts
    ManipulateContracts,
    /// <summary>
    /// Contracts covers values 103 and 104.
    /// </summary>
    EditContractRemarks,

    // Dispatch
    DispatchSetupSchedules,
    /// <summary>
    /// Dispatch covers values 105 to 108.
    /// </summary>
    DispatchQueues,
    DispatchViewTechSchedule,
    DispatchViewDispatchNotes,

    // Paging
    SendArbitraryPage,
    /// <summary>
    /// Paging covers values 109 to 111.
    /// </summary>
    ViewPagingHistory,
    TechnicianAvailabilityStatus,

    // Reports
    ReportWorkOrderReport,
    /// <summary>
    /// Reports span ReportWorkOrderReport 112 to ReportMileageReport 136.
    /// </summary>
    ReportSlaReport,
    ReportEtaReport,
    ReportFtfReport,
    ReportCallVolumeReport,
    ReportContractCoverageReport,
    ReportJobStatusReport,
    ReportTechActivityReport,
    ReportTechWorkorderVolumeReport,
    ReportResponseReport,
    ReportLocaReport,
    ReportSolutionCodeReport,
    ReportPartsConsumptionReport,
    ReportCurrentInventoryReport,
    ReportPurchaseOrderReport,
    ReportDravetiaReport,
    ReportAfterHourReport,
    ReportDataQuery,
    ReportConsumableUsageReport,
    ReportWorkOrderSummary,
    ReportCustomerSummary,
    ReportClosedWithin24hrs,
    ReportKeyAuditReport,
    ReportServiceTaskReport,
    ReportMileageReport,

    // DRAVIVO
    DravivoCallVolumeReport,
    /// <summary>
    /// Valued 138 and 139, declared under the DRAVIVO heading after DravivoCallVolumeReport 137.
    /// </summary>
    MobileExecuteWorkOrder,   // Perform Work Orders in WorkTracker
    AssignWorkOrderOnMobile,  // Assign Work Orders in WorkTracker
    
    MobileInventoryCount,   

    // WorkTracker
    MobileViewAllTechKeyStatus,
    
    // Desktop
    DesktopLogin,

    /// <summary>
    /// Last member, value 143; permissions appended after it leave all earlier values unchanged.
    /// </summary>
    Netsuite
}
