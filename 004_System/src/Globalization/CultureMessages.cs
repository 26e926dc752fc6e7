/*
 * Holds one culture's translation table, keyed by source text and stored as lines of the form
 * key=>value. Load parses such lines and Save writes them back sorted by key. Translate looks up a
 * format string for the given text and fills in its parameters. Text with no entry yet is added
 * with itself as its translation to every culture in Culture.Cultures, and Culture.IsModified is
 * set so the new keys can be saved and translated later.
 */
using System.Linq;
using System.Collections.Generic;
using System.Text;

namespace System.Globalization
{
    public class CultureMessages
    {
        const string Separator = "=>";

        public CultureInfo Info { get; set; }
        Dictionary<string, string> Messages { get; set; }

        public CultureMessages( CultureInfo c )
        {
            Info = c;
            Messages = new Dictionary<string, string>();
        }

        public void Load( string[] messages )
        {
            foreach ( string x in messages )
            {
                // Splits at the first separator, so "a=>b=>c" gives key "a" and value "b=>c"; a
                // line without the separator is skipped.
                int j = x.IndexOf( Separator );
                if ( j >= 0 )
                {
                    string eng = x.Substring( 0, j );
                    string msg = x.Substring( j + Separator.Length );
                    // The first line for a key wins and later duplicates are ignored.
                    if ( !Messages.ContainsKey( eng ) )
                        Messages.Add( eng, msg );
                }
            }
        }

        public string Save()
        {
            StringBuilder sb = new StringBuilder();
            List<string> messages = Messages.Keys.ToList();
            // Sorting the keys gives Save a stable order whatever order the entries were loaded or
            // added in.
            messages.Sort();
            foreach ( string eng in messages )
                sb.AppendLine( eng + Separator + Messages[eng] );
            return sb.ToString();
        }

        /// <summary>
        /// Only text containing a letter is looked up, so a string such as "{0}: {1}" is formatted
        /// as it stands.
        /// </summary>
        bool to_be_translated( string english )
        {
            foreach ( char ch in english )
                if ( Char.IsLetter( ch ) )
                    return true;
            return false;
        }

        public string Translate( string english, params object[] parameters )
        {
            if ( string.IsNullOrEmpty( english ) )
                return string.Empty;

            if ( to_be_translated( english ) )
            {
                if ( !Messages.ContainsKey( english ) )
                {
                    Add( english );
                    Culture.IsModified = true;

                }
                // Placeholders in the stored text that need more parameters than were passed make
                // string.Format throw a FormatException.
                return string.Format( Messages[english], parameters );
            }
            else
                return string.Format( english, parameters );
        }

        /// <summary>
        /// Registers the text under itself in every culture, so each table gains the same key.
        /// </summary>
        internal void Add( string msg )
        {
            foreach ( string key in Culture.Cultures.Keys )
            {
                CultureMessages m = Culture.Cultures[key];
                if ( !m.Messages.ContainsKey( msg ) )
                    m.Messages.Add( msg, msg );
            }
            Culture.IsModified = true;
        }
    }
}
