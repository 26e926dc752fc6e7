/*
 * Holds the mapping metadata that can be placed on classes and their properties: a table name,
 * view SQL text, index definitions, and per-column markers for primary key, auto-increment, text
 * type and maximum length. Here only PrimaryKeyAttribute and AutoIncrementAttribute are read back,
 * through DbCommandHelper.IsPrimaryKey and IsAutoIncrement.
 */
using System;

namespace System.Data
{
    [AttributeUsage(AttributeTargets.Class)]
    public class TableAttribute : Attribute
    {
        public string Name { get; set; }

        public TableAttribute(string name)
        {
            Name = name;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ViewAttribute : Attribute
    {
        public string SQL { get; set; }

        public ViewAttribute(string sql)
        {
            SQL = sql;
        }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class NTextAttribute : Attribute
    { }

    /// <summary>
    /// AllowMultiple lets one target carry several indexes, and AttributeTargets.All lets the
    /// attribute be placed on any member.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class IndexAttribute : Attribute
    {
        public string Name { get; set; }
        /// <summary>
        /// Columns is a single string, so an index over several columns lists them all in this one
        /// value.
        /// </summary>
        public string Columns { get; set; }
        public bool Unique { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class PrimaryKeyAttribute : Attribute
    { }

    [AttributeUsage(AttributeTargets.Property)]
    public class AutoIncrementAttribute : Attribute
    { }

    [AttributeUsage(AttributeTargets.Property)]
    public class MaxLengthAttribute : Attribute
    {
        public int Value { get; private set; }
        public MaxLengthAttribute(int length)
        {
            Value = length;
        }
    }
}
