/*
 * Holds one numbered target of a notification setting: a target type text and an integer id, with
 * PropertyChanged raised after each assignment.
 */
using System.ComponentModel;
using System.Data.SqlClient;

namespace evlalin
{
	public class eNotificationSettingTarget : INotifyPropertyChanged
	{
        private int m_NotificationSettingID;
        private int m_TargetNumber;
        private string m_TargetType;
        private int m_IntegerID;
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// NotificationSettingID and TargetNumber both carry the PrimaryKey attribute, so the pair,
        /// for example setting 4 with target number 2, is what those attributes mark.
        /// </summary>
        [PrimaryKey]
        public int NotificationSettingID
        {
            get { return m_NotificationSettingID; }
            set
            {
                m_NotificationSettingID = value;
                this.OnPropertyChanged("NotificationSettingID");
            }
        }
        [PrimaryKey]
        public int TargetNumber
        {
            get { return m_TargetNumber; }
            set
            {
                m_TargetNumber = value;
                this.OnPropertyChanged("TargetNumber");
            }
        }
        public string TargetType
        {
            get { return m_TargetType; }
            set
            {
                m_TargetType = value;
                this.OnPropertyChanged("TargetType");
            }
        }
        /// <summary>
        /// IntegerID is a single integer whatever TargetType holds; this class does not check that
        /// the two agree.
        /// </summary>
        public int IntegerID
        {
            get { return m_IntegerID; }
            set
            {
                m_IntegerID = value;
                this.OnPropertyChanged("IntegerID");
            }
        }
		/// <summary>
		/// TargetType starts empty; both key numbers and IntegerID start at 0.
		/// </summary>
		public eNotificationSettingTarget()
        {
            this.TargetType = string.Empty;
        }

	}
}
