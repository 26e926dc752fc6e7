/*
 * Reads the reply rows for one phone number from the local SQLite file and lists them. Each row
 * becomes a five-part tuple, and the tuple list is bound to ListView_Tasks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite.Mobile;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace evlalin.mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WorkTasksPage : ContentPage
    {
        /// <summary>
        /// Holds reply time, header, bracketed date, reply text and formatted phone, in the order
        /// the rows were read.
        /// </summary>
        List<(DateTime?, string, string, string, string)> tasks = new();
        DataTable dataTable_Tasks = null;
        SQLiteConnection cnn_lite;

        public WorkTasksPage(string RefPhone)
        {
            InitializeComponent();

            cnn_lite = new SQLiteConnection("Data Source = evlalin.db3");
            cnn_lite.Open();

            string query = "select * from wrktasks_mobile where RefPhone = @RefPhone";
            SQLiteDataAdapter sQLiteDataAdapter_Tasks = new(query, cnn_lite);
            // Parameter binding keeps the phone out of the SQL text.
            sQLiteDataAdapter_Tasks.SelectCommand.Parameters.AddWithValue("@RefPhone", RefPhone);

            dataTable_Tasks = new();
            sQLiteDataAdapter_Tasks.Fill(dataTable_Tasks);
            foreach (DataRow dataRow in dataTable_Tasks.Rows)
            {
                // Parse throws on an empty or non-date Reply_Time, so the page fails to build.
                var RTDateTime = DateTime.Parse(dataRow["Reply_Time"].ToString());
                // DateTime.MinValue maps to null, marking a missing time.
                var Reply_Time = RTDateTime != DateTime.MinValue ? RTDateTime : (DateTime?)null;
                var Reply_Header = dataRow["Reply_Header"].ToString();
                var Reply_Date = "[" + dataRow["Reply_Date"].ToString().Base64Decode() + "]";
                var Reply = dataRow["Reply"].ToString();
                var Reply_RefPhone = dataRow["RefPhone"].ToString().FormatPhone();


                tasks.Add((Reply_Time, Reply_Header, Reply_Date, Reply, Reply_RefPhone));
            }

            ListView_Tasks.HasUnevenRows = true;
            ListView_Tasks.ItemsSource = tasks;
            // With HasUnevenRows set, -1 lets each row size to its content.
            ListView_Tasks.RowHeight = -1;

        }
    }
}
