using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.Data.Sqlite;
using System.Text;
using System.IO;

namespace evlalin.mobile
{
    public class SQLiteUtil
    {
        private string DATABASE_NAME = "lansara.db";

        public SQLiteUtil()
        {

        }
        /// <summary>
        /// Every connection points at the same file in the per-user documents folder; CreateFile
        /// uses the same path to make sure the file exists.
        /// </summary>
        public SqliteConnection CreateConnection()
        {
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            string dbPath = folder + "/" + DATABASE_NAME;


            return new SqliteConnection("Data Source=" + dbPath + ",Version=3;");
        }
        public async Task<List<T>> Read<T>(string columns, string options, params object[] parameters)
        {
            // Create a new connection
            using (SqliteConnection db = CreateConnection())
            {
                // Create a new command
                SqliteCommand c = new SqliteCommand();

                // Create the basic sql statement
                string commandText = string.Format("SELECT {0} FROM {1} {2}", columns, typeof(T).Name, options);

                // Create the replacement parameters
                string[] names = new string[parameters.Length];
                // Each ParameterName holds only its index, to match the @index placeholder written
                // into the text.
                for (int i = 0; i < parameters.Length; i++)
                {
                    // Create the replacement parameter
                    names[i] = string.Format("@{0}", i);

                    // Add a new parameter to the collection
                    SqliteParameter sqlParam = GetSqliteParameter(parameters[i]);
                    // Each ParameterName holds only its index, to match the @index placeholder
                    // written into the text.
                    sqlParam.ParameterName = i.ToString();
                    c.Parameters.Add(sqlParam);
                }

                // Replace the sql statment with the dynamic parameters
                commandText = string.Format(commandText, names);

                // Assign sql text to the command
                c.CommandText = commandText;

                // Assign the connection to the command
                c.Connection = db;


                // Open the connection
                db.Open();

                // Execute the reader
                SqliteDataReader reader = await c.ExecuteReaderAsync();

                // Create a list to hold data
                List<T> list = new List<T>();

                // Loop through the results
                while (await reader.ReadAsync())
                {
                    // Create an instance of the object type passed as a template
                    T obj = Activator.CreateInstance<T>();

                    // Get the results
                    IDataRecord record = (IDataRecord)reader;

                    // Loop through all the columns
                    for (int i = 0, count = record.FieldCount; i < count; i++)
                    {
                        // Get the column name
                        string fieldName = record.GetName(i);

                        // Set the value if not null
                        if (record[i] != DBNull.Value)
                        {
                            // Assign the cell value to the object property
                            PropertyInfo prop = obj.GetType().GetProperty(fieldName);
                            Type propType = Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;
                            object value = propType.IsInstanceOfType(record[i]) ? record[i] : Convert.ChangeType(record[i], propType);
                            prop.SetValue(obj, value);
                        }
                    }

                    // Add the current object to the list
                    list.Add(obj);
                }

                // Close the reader
                reader.Close();

                // Return the list of results
                return list;
            }
        }
        /// <summary>
        /// Any property with at least one attribute counts as a key column. The row is looked up by
        /// those keys; if a match exists the object is updated, otherwise it is inserted. Returns
        /// the affected-row count from Update or Insert.
        /// </summary>
        public async Task<int> UpdateInsert<T>(T obj)
        {
            // Get the key value
            List<string> keyNames = new List<string>();

            // Get all properties of the object
            foreach (PropertyInfo propInfo in obj.GetType().GetProperties())
            {
                // Get the property attributes
                if (propInfo.CustomAttributes.Count() > 0)
                    keyNames.Add(propInfo.Name);
            }

            // The replacement parameters
            List<object> parametersList = new List<object>();
            // Builds, for example, "WHERE Id={0} AND Code={1}" in the placeholder format that Read
            // expects.
            StringBuilder where = new StringBuilder("WHERE ");
            int counter = 0;
            foreach (var keyName in keyNames)
            {
                if (counter > 0)
                    where.Append(string.Format(" AND {0}={{{1}}}", keyName, counter));
                else
                    where.Append(string.Format("{0}={{{1}}}", keyName, counter));

                // The key values are added in the same order as the placeholders, so {n} lines up
                // with parametersList[n].
                parametersList.Add(obj.GetType().GetProperty(keyName).GetValue(obj));

                counter++;
            }


            // Check for existence
            T data = (await Read<T>("*", where.ToString(), parametersList.ToArray())).FirstOrDefault();

            // Update or save?
            if (data != null)
                return await Update(obj);

            else
                return await Insert(obj);

        }
        /// <summary>
        /// Returns -1 for an empty list and 0 otherwise, whether or not the script succeeded. Key
        /// properties are taken from the first item's runtime type.
        /// </summary>
        public async Task<int> UpdateInsert<T>(List<T> list)
        {
            if (list.Count() == 0)
                return -1;

            // Get the key value
            List<string> keyNames = new List<string>();

            // Get all properties of the object
            foreach (PropertyInfo propInfo in list.FirstOrDefault().GetType().GetProperties())
            {
                // Get the property attributes
                if (propInfo.CustomAttributes.Count() > 0)
                    keyNames.Add(propInfo.Name);
            }

            var insertSb = new StringBuilder();

            // The existence check runs for each item, one by one, before the transaction opens.
            // The chosen UPDATE or INSERT text is appended to a single script.
            foreach (var obj in list)
            {
                // The replacement parameters
                List<object> parametersList = new List<object>();
                StringBuilder where = new StringBuilder("WHERE ");
                int counter = 0;
                foreach (var keyName in keyNames)
                {
                    // Get the prop value
                    var propVal = obj.GetType().GetProperty(keyName).GetValue(obj);
                    if (counter > 0)
                        where.Append(string.Format(" AND {0}={{{1}}}", keyName, counter));
                    else
                        where.Append(string.Format("{0}={{{1}}}", keyName, counter));

                    parametersList.Add(propVal);

                    counter++;
                }
                var whereClause = where.ToString();


                // Check for existence
                T data = (await Read<T>("*", where.ToString(), parametersList.ToArray())).FirstOrDefault();

                // Update or save?
                if (data != null)
                    insertSb.Append(SQLCommandCreator.UpdateCommand(obj));
                else
                    insertSb.Append(SQLCommandCreator.InsertCommand(obj));
            }

            // Create a new connection
            using (SqliteConnection db = CreateConnection())
            {
                db.Open();
                // The whole script runs in one transaction, so either every statement is applied
                // or, on an exception, none are.
                SqliteTransaction transaction = db.BeginTransaction();
                try
                {
                    var insertScript = insertSb.ToString();
                    // Create the command
                    var cInsert = new SqliteCommand(insertSb.ToString(), db, transaction);
                    await cInsert.ExecuteNonQueryAsync();

                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    // The error is written to the console and not rethrown; callers still get 0.
                    transaction.Rollback();
                    System.Console.WriteLine(ex.ToString());
                }
                finally
                {
                    transaction.Dispose();
                }

            }



            return 0;
        }

        public async Task<int> ExecuteNonQuery(string script)
        {
            using (SqliteConnection db = CreateConnection())
            {
                db.Open();
                // Create the command
                var c = new SqliteCommand(script, db);

                // Run the script
                return await c.ExecuteNonQueryAsync();
            }
        }
        /// <summary>
        /// The table definition comes from SQLCommandCreator, built from obj.
        /// </summary>
        public async Task<int> CreateTable<T>(T obj)
        {
            // Create a new connection
            using (SqliteConnection db = CreateConnection())
            {
                // Open the connection
                db.Open();
                var sqlC = new SQLCommandCreator();
                // Create Table
                var cTable = new SqliteCommand(SQLCommandCreator.CreateTableCommand(obj), db);

                // Create the table
                return await cTable.ExecuteNonQueryAsync();
            }
        }
        public async Task<int> Update<T>(T obj)
        {
            // Create a new connection
            using (SqliteConnection db = CreateConnection())
            {
                // Create a new command
                SqliteCommand c = new SqliteCommand();

                // Get the type
                Type myType = typeof(T);
                string typeName = myType.Name;

                // Create the basic sql statement
                StringBuilder commandText = new StringBuilder(string.Format("UPDATE {0} SET ", typeName));

                var current = 0;

                // Get all properties of the object
                foreach (PropertyInfo propInfo in myType.GetProperties())
                {
                    // Create the replacement parameter
                    if (current > 0)
                        commandText.Append(string.Format(",{0}=@{1}", propInfo.Name, current));
                    else
                        commandText.Append(string.Format("{0}=@{1}", propInfo.Name, current));

                    // Add a new parameter to the collection
                    SqliteParameter sqlParam = this.GetSqliteParameter(obj, propInfo.Name);
                    sqlParam.ParameterName = current.ToString();
                    c.Parameters.Add(sqlParam);

                    current++;
                }
                commandText.Append(string.Format(" WHERE "));

                // Loop through all the properties to find key values
                var i = 0;
                foreach (PropertyInfo propInfo in myType.GetProperties())
                {

                    // Same key rule as UpdateInsert: a property with any custom attribute is a
                    // key.
                    if (propInfo.GetCustomAttributes().FirstOrDefault() != null)
                    {
                        // Create the replacement parameter
                        if (i > 0)
                            commandText.Append(string.Format(" AND {0}=@{1}", propInfo.Name, current));
                        else
                            commandText.Append(string.Format("{0}=@{1}", propInfo.Name, current));

                        // Add a new parameter to the collection
                        SqliteParameter sqlParam = this.GetSqliteParameter(obj, propInfo.Name);
                        sqlParam.ParameterName = current.ToString();
                        c.Parameters.Add(sqlParam);

                        current++;
                        i++;
                    }
                }

                // Assign sql text to the command
                c.CommandText = commandText.ToString();


                // Open the connection
                db.Open();

                // Assign the connection to the command
                c.Connection = db;

                // Save the object
                return await c.ExecuteNonQueryAsync();
            }
        }
        public async Task<int> Insert<T>(T obj)
        {
            // Create a new connection
            using (SqliteConnection db = CreateConnection())
            {
                // Create a new command
                SqliteCommand c = new SqliteCommand();

                // Get the type
                Type myType = typeof(T);
                string typeName = myType.Name;

                // Create the basic sql statement
                StringBuilder commandText = new StringBuilder(string.Format("INSERT INTO {0} (", typeName));

                var current = 0;
                // Get all properties of the object
                foreach (PropertyInfo propInfo in myType.GetProperties())
                {
                    var uu = propInfo.Name;
                    if (current > 0)
                        commandText.Append(string.Format(",{0}", uu));
                    else
                        commandText.Append(string.Format("{0}", uu));

                    current++;
                }

                commandText.Append(") VALUES (");

                current = 0;
                // Get all properties of the object
                foreach (PropertyInfo propInfo in myType.GetProperties())
                {
                    // Create the replacement parameter
                    if (current > 0)
                        commandText.Append(",@" + current);
                    else
                        commandText.Append("@" + current);

                    // Add a new parameter to the collection
                    SqliteParameter sqlParam = this.GetSqliteParameter(obj, propInfo.Name);
                    sqlParam.ParameterName = current.ToString();
                    c.Parameters.Add(sqlParam);

                    current++;
                }
                commandText.Append(")");

                // Assign sql text to the command
                c.CommandText = commandText.ToString();


                // Open the connection
                db.Open();

                // Assign the connection to the command
                c.Connection = db;

                // Save the object
                return await c.ExecuteNonQueryAsync();
            }
        }
        /// <summary>
        /// Deletes rows whose key properties, meaning those with any custom attribute, equal obj's
        /// values.
        /// </summary>
        public async Task<int> Delete<T>(T obj)
        {
            // Create a new connection
            using (SqliteConnection db = CreateConnection())
            {
                // Create a new command
                SqliteCommand c = new SqliteCommand();

                // Get the type
                Type myType = typeof(T);
                string typeName = myType.Name;

                // Create the basic sql statement
                StringBuilder commandText = new StringBuilder(string.Format("DELETE FROM {0} WHERE ", typeName));


                // Loop through all the properties to find key values
                var current = 0;
                foreach (PropertyInfo propInfo in myType.GetProperties())
                {

                    if (propInfo.GetCustomAttributes().FirstOrDefault() != null)
                    {
                        // Create the replacement parameter
                        if (current > 0)
                            commandText.Append(string.Format(" AND {0}=@{1}", propInfo.Name, current));
                        else
                            commandText.Append(string.Format("{0}=@{1}", propInfo.Name, current));

                        // Add a new parameter to the collection
                        SqliteParameter sqlParam = this.GetSqliteParameter(obj, propInfo.Name);
                        sqlParam.ParameterName = current.ToString();
                        c.Parameters.Add(sqlParam);

                        current++;
                    }
                }

                // Assign sql text to the command
                c.CommandText = commandText.ToString();


                // Open the connection
                db.Open();

                // Assign the connection to the command
                c.Connection = db;

                // Delete the object
                return await c.ExecuteNonQueryAsync();
            }
        }


        /// <summary>
        /// Null becomes DBNull. Only the exact types listed get Integer, Text or Real; anything
        /// else, including nullable forms like int?, is sent as Blob.
        /// </summary>
        public SqliteParameter GetSqliteParameter<T>(T obj, string propName)
        {
            SqliteParameter param = new SqliteParameter();

            // Get the value
            var propVal = obj.GetType().GetProperty(propName).GetValue(obj);

            // Get the type
            Type type = obj.GetType().GetProperty(propName).PropertyType;

            param.Value = propVal == null ? DBNull.Value : propVal;

            // Set type
            if (type == typeof(int) || type == typeof(short) || type == typeof(long))
                param.SqliteType = SqliteType.Integer;

            else if (type == typeof(string) || type == typeof(char))
                param.SqliteType = SqliteType.Text;

            else if (type == typeof(decimal) || type == typeof(double) || type == typeof(float))
                param.SqliteType = SqliteType.Real;

            else
                param.SqliteType = SqliteType.Blob;

            return param;
        }
        /// <summary>
        /// Same mapping as above, but the type is read from the value itself. A null value has no
        /// type, so it gets Blob with DBNull.
        /// </summary>
        public SqliteParameter GetSqliteParameter(object value)
        {
            SqliteParameter param = new SqliteParameter();

            // Get the type
            Type type = value?.GetType();

            // Put in a nul value
            param.Value = value == null ? DBNull.Value : value;

            // Set type
            if (type == typeof(int) || type == typeof(short) || type == typeof(long))
                param.SqliteType = SqliteType.Integer;

            else if (type == typeof(string) || type == typeof(char))
                param.SqliteType = SqliteType.Text;

            else if (type == typeof(decimal) || type == typeof(double) || type == typeof(float))
                param.SqliteType = SqliteType.Real;

            else
                param.SqliteType = SqliteType.Blob;

            return param;
        }

        /// <summary>
        /// Creates an empty file only if none exists. Close releases the handle at once so later
        /// connections can open the file.
        /// </summary>
        public void CreateFile()
        {
            // Figure out where the SqliteDB is or will be
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            string dbPath = folder + "/" + DATABASE_NAME;

            // Check to see if the file exists
            if (!File.Exists(dbPath))
            {
                // Create file
                File.Create(dbPath)
                    .Close();
            }
        }
    }
}
