using System;
using System.ComponentModel;

namespace evlalin
{
    /// <summary>
    /// Holds a hash string for a combination of Url, Algorithm and Client, all three marked
    /// PrimaryKey. Hash is the only field outside that key. Setters store the value and raise
    /// PropertyChanged with the property's name.
    /// </summary>
    public class eResourceHash : INotifyPropertyChanged
    {
        #region OnPropertyChanged        
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion


		private string m_Url;
		[PrimaryKey]
		public string Url 
		{
			get { return m_Url;}
			set 
			{
				m_Url = value;
				OnPropertyChanged("Url");
			}
		}

		private string m_Algorithm;
		[PrimaryKey]
		public string Algorithm 
		{
			get { return m_Algorithm;}
			set 
			{
				m_Algorithm = value;
				OnPropertyChanged("Algorithm");
			}
		}

		private string m_Client;
		[PrimaryKey]
		public string Client 
		{
			get { return m_Client;}
			set 
			{
				m_Client = value;
				OnPropertyChanged("Client");
			}
		}

		/// <summary>
		/// Hash is kept as text exactly as assigned; this class neither computes it nor checks it
		/// against Algorithm.
		/// </summary>
		private string m_Hash;
		public string Hash 
		{
			get { return m_Hash;}
			set 
			{
				m_Hash = value;
				OnPropertyChanged("Hash");
			}
		}

		/// <summary>
		/// All four strings start as String.Empty.
		/// </summary>
		public eResourceHash()
		{
			Url = String.Empty;
			Algorithm = String.Empty;
			Client = String.Empty;
			Hash = String.Empty;
		}
	}
}
