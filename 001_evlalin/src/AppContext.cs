/*
 * Supplies application-wide values: a fixed name, the assembly's version, and a database schema
 * read from an embedded text resource.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;

namespace evlalin
{
    public static class AppContext
    {
        public static string Name { get; } = "CRC II";
        public static System.Version Version => typeof(AppContext).GetTypeInfo().Assembly.GetVersion();

        public static DbDef Schema
        {
            get
            {
                // Every read deserializes the resource again and returns a new DbDef.
                var serializer = new XmlSerializer(typeof(DbDef));
                var reader = new StringReader(typeof(AppContext).GetTypeInfo().Assembly.ReadText("evlalin.Data.evlalin.txt"));
                return (DbDef)serializer.Deserialize(reader);
            }
        }
    }
}
