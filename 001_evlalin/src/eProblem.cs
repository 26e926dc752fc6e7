using System;
using System.ComponentModel;

namespace evlalin
{
    /// <summary>
    /// Holds a problem entry with a numeric ProblemID marked PrimaryKey, an Active flag and a
    /// description. Each setter stores its value and raises PropertyChanged with the property name,
    /// whether or not the value changed.
    /// </summary>
    public class eProblem : INotifyPropertyChanged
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


		private int m_ProblemID;
		[PrimaryKey]
		public int ProblemID 
		{
			get { return m_ProblemID;}
			set 
			{
				m_ProblemID = value;
				OnPropertyChanged("ProblemID");
			}
		}

		private bool m_Active;
		public bool Active 
		{
			get { return m_Active;}
			set 
			{
				m_Active = value;
				OnPropertyChanged("Active");
			}
		}

		private string m_Description;
		public string Description 
		{
			get { return m_Description;}
			set 
			{
				m_Description = value;
				OnPropertyChanged("Description");
			}
		}

		/// <summary>
		/// ProblemID starts at 0 and Active at false; only Description is given String.Empty.
		/// </summary>
		public eProblem()
		{
			Description = String.Empty;
		}
	}
}
