/*
 * Wraps one contract line for display, built either from a vContractItem or from a
 * vContractMetaItem, and exposes its fields as properties that raise change notifications. The
 * constructors copy the source fields, then pick either a coverage ID and item type or a scope
 * derived from a tag. The two async methods fill in the remaining display data by calling
 * CoverageTools and ContractTools with the shared App.Access. A coverage ID of -1 marks an item
 * with no coverage, which LoadCoverageHours turns into the text "No Coverage".
 */
using System;
using System.Linq;
using System.Threading.Tasks;

namespace evlalin.mobile
{
    public class ContractItemInfo : BaseModel
    {
        private int m_contractID;
        public int ContractID
        {
            get => m_contractID;
            set
            {
                m_contractID = value;
                NotifyPropertyChanged(nameof(ContractID));
            }
        }
        
        private string m_productTypeCode = "";
        public string ProductTypeCode
        {
            get => m_productTypeCode;
            set
            {
                m_productTypeCode = value;
                NotifyPropertyChanged(nameof(ProductTypeCode));
            }
        }
        private string m_description = "";
        public string Description
        {
            get => m_description;
            set
            {
                m_description = value;
                NotifyPropertyChanged(nameof(Description));
            }
        }
        private string m_coverageHours = "";
        public string CoverageHours
        {
            get => m_coverageHours;
            set
            {
                m_coverageHours = value;
                NotifyPropertyChanged(nameof(CoverageHours));
            }
        }
        private string m_contractType = "";
        public string ContractType
        {
            get => m_contractType;
            set
            {
                m_contractType = value;
                NotifyPropertyChanged(nameof(ContractType));
            }
        }
        public int CovrrageID
        {
            get => m_coverageID;
            set
            {
                m_coverageID = value;
                NotifyPropertyChanged(nameof(CovrrageID));
            }
        }

        private int m_coverageID;

        public int ContractItemID
        {
            get => m_contractItemID;
            set
            {
                m_contractItemID = value;
                NotifyPropertyChanged(nameof(ContractItemID));
            }
        }

        private int m_contractItemID;

        public string ItemType
        {
            get => m_itemType;
            set
            {
                m_itemType = value;
                NotifyPropertyChanged(nameof(ItemType));
            }
        }
        private string m_itemType = "";

        public int ItemID
        {
            get => m_itemID;
            set
            {
                m_itemID = value;
                NotifyPropertyChanged(nameof(ItemID));
            }
        }

        private int m_itemID;


        public ContractScopeApplicability? ScopeApplicability
        {
            get => m_scopeApplicability;
            set
            {
                m_scopeApplicability = value;
                NotifyPropertyChanged(nameof(ScopeApplicability));
            }
        }

        private ContractScopeApplicability? m_scopeApplicability;

        /// <summary>
        /// Read-only text for ScopeApplicability, recomputed by Format() on each read; it raises no
        /// change notification of its own.
        /// </summary>
        public string ScopeDesc
        {
            get
            {
                return m_scopeApplicability.Format();
            }
        }
        /// <summary>
        /// For hardware and software items, the coverage ID and item type are written straight to
        /// their fields, so no change notification fires for them during construction.
        /// </summary>
        public ContractItemInfo(vContractItem item)
        {
            ContractID = item.ContractID;
            ProductTypeCode = item.ProductTypeCode;
            Description = item.Description;
            CoverageHours = string.Empty;
            this.ContractType = item.ContractType;
            ContractItemID = item.ContractItemID;
            ItemID = item.ItemID;
            ScopeApplicability = null;

            m_contractItemID = item.ContractItemID;

            // TryParse matches the enum member name case-sensitively. Text that fails to parse,
            // and any parsed value other than Hardware or Software, leaves a coverage ID of -1 and
            // an empty item type.
            if(Enum.TryParse(item.HardwareOrSoftware,out HardwareOrSoftware lvl))
                switch (lvl)
                {
                    case HardwareOrSoftware.Hardware:
                        m_coverageID = item.HardwareCoverageID;
                        m_itemType = "HW";
                        break;
                    case HardwareOrSoftware.Software:
                        m_coverageID = item.SoftwareCoverageID;
                        m_itemType = "SW";
                        break;
                    default:
                        m_coverageID = -1;
                        m_itemType = "";
                        break;
            }
            else
            {
                m_coverageID = -1;
                m_itemType = "";
            }
            
        }
        /// <summary>
        /// Meta items carry no coverage ID, so it is fixed at -1, and ItemID and ItemType keep
        /// their defaults of 0 and an empty string.
        /// </summary>
        public ContractItemInfo(vContractMetaItem metaItem)
        {
            ContractID = metaItem.ContractID;
            ProductTypeCode = metaItem.ProductTypeCode;
            Description = metaItem.Description;
            CoverageHours = string.Empty;
            this.ContractType = metaItem.ContractType;
            m_contractItemID = metaItem.ContractItemID;
            m_coverageID = -1;
            // A null tag becomes empty and falls to the default branch. Only the exact strings
            // "EOL" and "DC" map to the end-of-life and diagnostic scopes; anything else maps to
            // ServicableMetaTagsDefined.
            var scopeTag = metaItem.MetaSectionMetaTag ?? "";
            switch (scopeTag)
            {
                case "EOL":
                    this.ScopeApplicability = ContractScopeApplicability.ServicedEndOfLife;
                    break;
                case "DC":
                    this.ScopeApplicability = ContractScopeApplicability.DiagnosticOnly;
                    break;
                default:
                    this.ScopeApplicability = ContractScopeApplicability.ServicableMetaTagsDefined;
                    break;
            }
            
        }

        /// <summary>
        /// A coverage ID of zero or below skips the lookup, including the -1 both constructors set
        /// when no coverage applies. Otherwise the coverage details are fetched and their human
        /// descriptions joined with " | ", so two entries A and B become "A | B". Exceptions from
        /// the lookup propagate to the caller.
        /// </summary>
        public async Task LoadCoverageHours()
        {
            if (m_coverageID <= 0)
            {
                this.CoverageHours = "No Coverage";
            }
            else
            {
                var cov = await CoverageTools.GetDetailsOfCoverage((Access)App.Access, m_coverageID);
                this.CoverageHours = string.Join(" | ", cov.GetHumanDescription(2));
            }
        }

        /// <summary>
        /// Replaces whatever scope the constructor chose, including one derived from a meta tag,
        /// with the applicability ContractTools reports for this item at the given local time.
        /// </summary>
        public async Task DetermineIfOnContract(DateTime localNow)
        {
            var scopeApplicablity = await ContractTools.GetContractScopeApplicability((Access)App.Access, this.m_contractItemID, localNow);
            this.ScopeApplicability = scopeApplicablity;
        }
        
    }
}
