/*
 * Describes a database schema as plain serializable classes: a DbDef holds tables, each with
 * columns and indexes, and views given by name and SQL text. ToXml serializes the whole DbDef with
 * XmlSerializer into an XDocument and returns its root. Parse reverses this from an XML string, or
 * from text read from an assembly through ReadText.
 */
using System.Reflection;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.IO;
namespace System.Data
{
    public class DbDef
    {
        public TableDef[] Tables { set; get; }
        public ViewDef[] Views { set; get; }

        public XElement ToXml()
        {

            XmlSerializer serializer = new XmlSerializer(typeof(DbDef));
            XDocument xdoc = new XDocument();
            using (var writer = xdoc.CreateWriter())
                serializer.Serialize(writer, this);
            
            return xdoc.Root;
        }

        public static DbDef Parse(Assembly assembly, string name)
        {
            return DbDef.Parse(assembly.ReadText(name));
        }
        
        /// <summary>
        /// XmlSerializer throws InvalidOperationException when the text does not match the DbDef
        /// shape.
        /// </summary>
        public static DbDef Parse(string s)
        {
            var serializer = new XmlSerializer(typeof(DbDef));
            StringReader str = new StringReader(s);
            return (DbDef)serializer.Deserialize(str);
        }
    }
    
    public class TableDef
    {
        public string Name { set; get; }
        public IndexDef[] Indexes { set; get; }
        public ColumnDef[] Columns { set; get; }
    }
    
    public class IndexDef
    {
        public string Name { set; get; }
        public bool Key { set; get; }
        /// <summary>
        /// Columns is a single string rather than an array of names.
        /// </summary>
        public string Columns { set; get; }
        public bool Unique { set; get; }
        public bool IgnoreNulls { set; get; }
    }
    
    public class ColumnDef
    {
        public string Name { set; get; }
        public string DataType { set; get; }
        public bool Required { set; get; }
        public int Length { set; get; }
    }

    public class ViewDef
    {
        public string Name { set; get; }
        public string SQL { set; get; }
    }

}
