/*
 * Holds one detail row of an inventory count, keyed by InventoryCountDetailID, linking an
 * InventoryCountID and a UserID with optional start and end times. Setters store the value and
 * then raise PropertyChanged with the property name, the same pattern as the other entity classes,
 * written here with expression-bodied getters.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
    public class eInventoryCountDetail : INotifyPropertyChanged
    {
        #region Events
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The null-conditional call reads the handler once and skips raising when none is
            // attached.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        #region Private Properties
        private int m_InventoryCountDetailID;
        private int m_InventoryCountID;
        private int m_UserID;
        private DateTime? m_StartTime;
        private DateTime? m_EndTime;
        #endregion

        #region Public Properties

        [PrimaryKey]
        public int InventoryCountDetailID
        {
            get => m_InventoryCountDetailID;
            set { m_InventoryCountDetailID = value; OnPropertyChanged("InventoryCountDetailID"); }
        }

        public int InventoryCountID
        {
            get => m_InventoryCountID;
            set { m_InventoryCountID = value; OnPropertyChanged("InventoryCountID"); }
        }

        public int UserID
        {
            get => m_UserID;
            set { m_UserID = value; OnPropertyChanged("UserID"); }
        }

        /// <summary>
        /// StartTime and EndTime start null, and the setters accept any pair, including an EndTime
        /// earlier than StartTime.
        /// </summary>
        public DateTime? StartTime
        {
            get => m_StartTime;
            set { m_StartTime = value; OnPropertyChanged("StartTime"); }
        }

        public DateTime? EndTime
        {
            get => m_EndTime;
            set { m_EndTime = value; OnPropertyChanged("EndTime"); }
        }

        #endregion
    }
}
