/*
 * An attachment entry for a contract, with two PrimaryKey-tagged properties, ContractID and
 * AttachmentNumber. It also holds a Status string, FileName, integer FileSize, UploaderID,
 * nullable UploadTime and Comments. Only descriptive values live here; the class holds no file
 * contents. Every setter stores its value and then raises PropertyChanged under its property's
 * name, without validation.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
    public class eContractAttachment : INotifyPropertyChanged
    {
        private int m_ContractID;
        private int m_AttachmentNumber;
        private string m_Status;
        private string m_FileName;
        private int m_FileSize;
        private int m_UploaderID;
        private DateTime? m_UploadTime;
        private string m_Comments;

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        [PrimaryKey]
        public int ContractID
        {
            get { return m_ContractID; }
            set
            {
                m_ContractID = value;
                OnPropertyChanged("ContractID");
            }
        }
        /// <summary>
        /// AttachmentNumber is set by the caller. The class does not assign the next number for a
        /// ContractID, so two objects may carry the same pair.
        /// </summary>
        [PrimaryKey]
        public int AttachmentNumber
        {
            get { return m_AttachmentNumber; }
            set
            {
                m_AttachmentNumber = value;
                OnPropertyChanged("AttachmentNumber");
            }
        }
        public string Status
        {
            get { return m_Status; }
            set
            {
                m_Status = value;
                OnPropertyChanged("Status");
            }
        }
        public string FileName
        {
            get { return m_FileName; }
            set
            {
                m_FileName = value;
                OnPropertyChanged("FileName");
            }
        }
        /// <summary>
        /// FileSize is an int with no unit fixed here. Values up to int.MaxValue, 2147483647, fit,
        /// and negatives are accepted too.
        /// </summary>
        public int FileSize
        {
            get { return m_FileSize; }
            set
            {
                m_FileSize = value;
                OnPropertyChanged("FileSize");
            }
        }
        public int UploaderID
        {
            get { return m_UploaderID; }
            set
            {
                m_UploaderID = value;
                OnPropertyChanged("UploaderID");
            }
        }
        public DateTime? UploadTime
        {
            get { return m_UploadTime; }
            set
            {
                m_UploadTime = value;
                OnPropertyChanged("UploadTime");
            }
        }
        public string Comments
        {
            get { return m_Comments; }
            set
            {
                m_Comments = value;
                OnPropertyChanged("Comments");
            }
        }

        /// <summary>
        /// Status, FileName and Comments start empty. FileSize, both keys and UploaderID start at
        /// 0, and UploadTime at null.
        /// </summary>
        public eContractAttachment()
        {
            Status = String.Empty;
            FileName = String.Empty;
            Comments = String.Empty;
        }
    }
}
