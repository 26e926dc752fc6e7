using System;
using System.Collections.Generic;
using System.Linq;

namespace evlalin
{
    public class ContractGroupTotals
    {
        /// <summary>
        /// Total (including subsection subtotals) of all applicable Software Sections in the Contract Group
        /// </summary>
        public decimal SWSectionTotal { get; set; }
        /// <summary>
        /// Total (including subsection subtotals) of all applicable Hardware Sections in the Contract Group
        /// </summary>
        public decimal HWSectionTotal { get; set; }
        /// <summary>
        /// Renewal Total as per cross-contract summation.
        /// Includes actual building discounts.
        /// </summary>
        public decimal TotalBeforeDiscount { get; set; }
        /// <summary>
        /// Renewal Total as per cross-contract summation, after units and subsections, before tax.
        /// Includes negative building discounts for applicable residential units.
        /// </summary>
        public decimal TotalBeforeTax { get; set; }
        /// <summary>
        /// Discount as per cross-contract summation.
        /// Term discounts and adjustment discounts are considered.
        /// Includes actual building discounts.
        /// </summary>
        public decimal TotalDiscount { get; set; }
        /// <summary>
        /// Final Renewal Total as per cross-contract summation, after building discount
        /// Final value should be what the Government will ultimately be invoiced upon Renewal.
        /// </summary>
        public decimal Total { get; set; }
        /// <summary>
        /// Final Renewal Payment Total as per cross-contract summation (The highest annual payment; If a term discount has been applied, this may be lowered)
        /// Final value should be what the Government will ultimately be invoiced upon Renewal (for one payment).
        /// </summary>
        public decimal TotalSchedulePayments { get; set; }
        /// <summary>
        /// Final total invoice payment (after term discount) totalled before tax.
        /// </summary>
        public decimal TotalSchedulePaymentsBeforeTax { get; set; }


        public void AddSectionTotal(HardwareOrSoftware hardwareOrSoftware, decimal total)
        {
            // Any value other than Hardware or Software throws, so new enum members must be
            // handled here.
            if (hardwareOrSoftware == HardwareOrSoftware.Hardware) HWSectionTotal += total;
            else if (hardwareOrSoftware == HardwareOrSoftware.Software) SWSectionTotal += total;
            else throw new ArgumentException($"Bad value for {nameof(hardwareOrSoftware)} value: {hardwareOrSoftware}",nameof(hardwareOrSoftware));
        }

        public void AddTaxTotal(int taxId, decimal taxAmount, double taxRate)
        {
            ContractGroupTaxTotal taxTotal;
            // The rate recorded for a TaxID is the one from its first entry; later entries with
            // the same ID add to the amount only, and a different rate is ignored.
            if ((taxTotal = TaxTotals.FirstOrDefault(t => t.TaxID == taxId)) != null) taxTotal.TaxAmount += taxAmount;
            else TaxTotals.Add(new ContractGroupTaxTotal { TaxID = taxId, TaxAmount = taxAmount, TaxRate = taxRate });
        }

        /// <summary>
        /// Total of all the software costs within the contract group broken down by Province
        /// </summary>
        public List<ContractGroupSectionProvTotal> SWSectionProvTotals { get; set; } = new List<ContractGroupSectionProvTotal>();
        /// <summary>
        /// Total of all the hardware costs within the contract group broken down by Province
        /// </summary>
        public List<ContractGroupSectionProvTotal> HWSectionProvTotals { get; set; } = new List<ContractGroupSectionProvTotal>();
        
        /// <summary>
        /// The list is filled through AddTaxTotal, which keeps one entry per TaxID.
        /// </summary>
        public List<ContractGroupTaxTotal> TaxTotals { get; } = new List<ContractGroupTaxTotal>();
        
    }

    public class ContractGroupTaxTotal
    {
        public int TaxID { get; set; }
        public decimal TaxAmount { get; set; }
        /// <summary>
        /// The rate is kept as double, while the amounts are decimal.
        /// </summary>
        public double TaxRate { get; set; }
    }

    public class ContractGroupSectionProvTotal
    {
        public string Province { get; set; }
        /// <summary>
        /// This total is the sum of Section.Total over all matching sections in this province.
        /// </summary>
        public decimal ProvTotal { get; set; }
    }
}
