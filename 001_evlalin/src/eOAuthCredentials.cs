/*
 * Holds one named set of OAuth credential values as strings: version, realm, signature method,
 * consumer key and secret, and token and token secret. Each setter stores the value and then
 * raises PropertyChanged with its property name, so a listener is told whenever any credential
 * changes. Nothing here signs a request or checks that the values are well formed; the class only
 * carries them.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;

namespace evlalin
{
	public class eOAuthCredentials : INotifyPropertyChanged
	{
        private string m_Name;
        private string m_Version;
        private string m_Realm;
        private string m_SignatureMethod;
        private string m_ConsumerKey;
        private string m_ConsumerSecret;
        private string m_Token;
        private string m_TokenSecret;
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Name is the only PrimaryKey-marked field and is a string, so a fresh instance's key is
        /// empty until assigned.
        /// </summary>
        [PrimaryKey]
        public string Name
        {
            get { return m_Name; }
            set
            {
                m_Name = value;
                this.OnPropertyChanged("Name");
            }
        }
        public string Version
        {
            get { return m_Version; }
            set
            {
                m_Version = value;
                this.OnPropertyChanged("Version");
            }
        }
        public string Realm
        {
            get { return m_Realm; }
            set
            {
                m_Realm = value;
                this.OnPropertyChanged("Realm");
            }
        }
        public string SignatureMethod
        {
            get { return m_SignatureMethod; }
            set
            {
                m_SignatureMethod = value;
                this.OnPropertyChanged("SignatureMethod");
            }
        }
        public string ConsumerKey
        {
            get { return m_ConsumerKey; }
            set
            {
                m_ConsumerKey = value;
                this.OnPropertyChanged("ConsumerKey");
            }
        }
        /// <summary>
        /// The event argument carries only the property name, so a listener learns that
        /// ConsumerSecret changed but must read the property to get the value.
        /// </summary>
        public string ConsumerSecret
        {
            get { return m_ConsumerSecret; }
            set
            {
                m_ConsumerSecret = value;
                this.OnPropertyChanged("ConsumerSecret");
            }
        }
        public string Token
        {
            get { return m_Token; }
            set
            {
                m_Token = value;
                this.OnPropertyChanged("Token");
            }
        }
        public string TokenSecret
        {
            get { return m_TokenSecret; }
            set
            {
                m_TokenSecret = value;
                this.OnPropertyChanged("TokenSecret");
            }
        }
		/// <summary>
		/// All eight strings start empty rather than null, so every credential field of a fresh
		/// instance is empty.
		/// </summary>
		public eOAuthCredentials()
        {
            this.Name = string.Empty;
            this.Version = string.Empty;
            this.Realm = string.Empty;
            this.SignatureMethod = string.Empty;
            this.ConsumerKey = string.Empty;
            this.ConsumerSecret = string.Empty;
            this.Token = string.Empty;
            this.TokenSecret = string.Empty;
        }

	}
}
