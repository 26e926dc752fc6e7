/*
 * Holds one tax record: an integer key, an internal id string, a name, a rate, location fields,
 * and text flags such as Inactive, Taxable, Parts, Shipping and Labor. Every setter stores its
 * value and then raises PropertyChanged with the property name. The constructor sets all eleven
 * string properties to empty. Only NetsuiteTaxID (0) and Rate (0.0) start at numeric defaults, and
 * no string starts null.
 */
using System.ComponentModel;
using System.Data.SqlClient;

namespace evlalin
{
	public class eNetsuiteTax : INotifyPropertyChanged
	{
        /// <summary>
        /// NetsuiteTaxID is the PrimaryKey-marked integer, kept apart from the string InternalID;
        /// nothing here ties one to the other.
        /// </summary>
        private int m_NetsuiteTaxID;
        private string m_InternalID;
        /// <summary>
        /// Inactive, Taxable, Parts, Shipping and Labor are strings, not booleans, so whatever text
        /// they hold is stored unparsed, and an empty string is their starting value.
        /// </summary>
        private string m_Inactive;
        private string m_TaxName;
        private double m_Rate;
        private string m_City;
        private string m_Zipcode;
        private string m_DefaultCode;
        private string m_Country;
        private string m_Taxable;
        private string m_Parts;
        private string m_Shipping;
        private string m_Labor;
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        [PrimaryKey]
        public int NetsuiteTaxID
        {
            get { return m_NetsuiteTaxID; }
            set
            {
                m_NetsuiteTaxID = value;
                this.OnPropertyChanged("NetsuiteTaxID");
            }
        }
        public string InternalID
        {
            get { return m_InternalID; }
            set
            {
                m_InternalID = value;
                this.OnPropertyChanged("InternalID");
            }
        }
        public string Inactive
        {
            get { return m_Inactive; }
            set
            {
                m_Inactive = value;
                this.OnPropertyChanged("Inactive");
            }
        }
        public string TaxName
        {
            get { return m_TaxName; }
            set
            {
                m_TaxName = value;
                this.OnPropertyChanged("TaxName");
            }
        }
        /// <summary>
        /// Rate is a double stored as given, with no range check and no rounding; this class does
        /// no tax arithmetic with it.
        /// </summary>
        public double Rate
        {
            get { return m_Rate; }
            set
            {
                m_Rate = value;
                this.OnPropertyChanged("Rate");
            }
        }
        public string City
        {
            get { return m_City; }
            set
            {
                m_City = value;
                this.OnPropertyChanged("City");
            }
        }
        /// <summary>
        /// Zipcode is a string, so leading zeros and letters are kept as given.
        /// </summary>
        public string Zipcode
        {
            get { return m_Zipcode; }
            set
            {
                m_Zipcode = value;
                this.OnPropertyChanged("Zipcode");
            }
        }
        public string DefaultCode
        {
            get { return m_DefaultCode; }
            set
            {
                m_DefaultCode = value;
                this.OnPropertyChanged("DefaultCode");
            }
        }
        /// <summary>
        /// Country here is a plain field, not PrimaryKey-marked as it is in
        /// eNetsuiteClassificationMapping.
        /// </summary>
        public string Country
        {
            get { return m_Country; }
            set
            {
                m_Country = value;
                this.OnPropertyChanged("Country");
            }
        }
        public string Taxable
        {
            get { return m_Taxable; }
            set
            {
                m_Taxable = value;
                this.OnPropertyChanged("Taxable");
            }
        }
        public string Parts
        {
            get { return m_Parts; }
            set
            {
                m_Parts = value;
                this.OnPropertyChanged("Parts");
            }
        }
        public string Shipping
        {
            get { return m_Shipping; }
            set
            {
                m_Shipping = value;
                this.OnPropertyChanged("Shipping");
            }
        }
        public string Labor
        {
            get { return m_Labor; }
            set
            {
                m_Labor = value;
                this.OnPropertyChanged("Labor");
            }
        }
		/// <summary>
		/// The empty strings are assigned through the setters, which raise nothing yet because no
		/// handler can be attached during construction.
		/// </summary>
		public eNetsuiteTax()
        {
            this.InternalID = string.Empty;
            this.Inactive = string.Empty;
            this.TaxName = string.Empty;
            this.City = string.Empty;
            this.Zipcode = string.Empty;
            this.DefaultCode = string.Empty;
            this.Country = string.Empty;
            this.Taxable = string.Empty;
            this.Parts = string.Empty;
            this.Shipping = string.Empty;
            this.Labor = string.Empty;
        }

	}
}
