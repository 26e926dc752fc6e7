/*
 * A test entity shaped like the project's rows: Id carries PrimaryKey, and each setter stores its
 * backing field and then raises PropertyChanged with the property's name.
 */
using System.ComponentModel;
using System.Data;
using System.Runtime.CompilerServices;

namespace evlalin.Tests.System
{
    /// <summary>A change-tracked row as the project's entities are: [PrimaryKey] and INotifyPropertyChanged.</summary>
    public class eTestRow : INotifyPropertyChanged
    {
        int m_id; string m_name; decimal m_amount; global::System.DateTime m_when; bool m_done; int? m_count; byte[] m_data;

        [PrimaryKey] public int Id { get => m_id; set => Set(ref m_id, value); }
        public string Name { get => m_name; set => Set(ref m_name, value); }
        public decimal Amount { get => m_amount; set => Set(ref m_amount, value); }
        public global::System.DateTime When { get => m_when; set => Set(ref m_when, value); }
        public bool Done { get => m_done; set => Set(ref m_done, value); }
        public int? Count { get => m_count; set => Set(ref m_count, value); }
        public byte[] Data { get => m_data; set => Set(ref m_data, value); }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName supplies the calling property's name. There is no equality check, so
        /// every assignment raises the event, even one with the same value, while nothing is raised
        /// when no handler is attached.
        /// </summary>
        void Set<T>(ref T field, T value, [CallerMemberName] string name = null)
        {
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
