/*
 * Converts a DataSet to and from an XElement with XmlSerializer, writing into an XDocument and
 * returning its root, or reading back through the element's own reader.
 */
using System.Data;
using System.Xml.Linq;
using System.Xml.Serialization;
namespace System.Data
{
    public static class DbDataSetExtensions
    {
        
        public static XElement ToXml(this DataSet ds)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(DataSet));
            XDocument xdoc = new XDocument();
            using (var writer = xdoc.CreateWriter())
                serializer.Serialize(writer, ds);

            return xdoc.Root;
        }

        public static DataSet FromXml(XElement node)
        {
            // A null element yields null rather than a DataSet.
            if (node == null)
            {
                return null;
            }
            XmlSerializer serializer = new XmlSerializer(typeof(DataSet));
            using (var reader = node.CreateReader())
                return (DataSet)serializer.Deserialize(reader);
        }
    }
}
