/*
 * Reads and builds a text packet format in which fields are separated by the FS control character
 * and each field is a two-character tag followed by its value. The constructor takes the header
 * and response code from fixed positions in a packet. AddToValueList parses response text into a
 * tag-to-value dictionary, and GetVal reads a tag back from that dictionary as a typed value. Add
 * appends one tagged field to the request text.
 */
using System;
using System.Collections.Generic;

namespace Auth {
    public class FlexPacket {
        private string m_packText;
        private string m_rspCode;
        private string m_header;
        public FlexPacket(string packText) {
            m_packText = packText;
            // The response code occupies characters 18 to 20, so anything shorter than 21
            // characters cannot hold it.
            if (m_packText.Length < 21) { throw new Exception("Invalid Flex packet"); }
            m_rspCode = m_packText.Substring(18, 3);
            m_header = m_packText.Substring(0, 15);
        }
        public String RspCode {
            get { return m_rspCode; }
        }
        public String Header {
            get { return m_header; }
        }
        /// <summary>
        /// Pieces of two characters or fewer are skipped, so a tag with no value is never stored. A
        /// repeated tag has its values concatenated, so "01" with "12" and then "01" with "34"
        /// gives "1234". Tags 11 and 13 are the exception: a later value replaces the earlier one.
        /// With isSubList set, the text is split on GS instead of FS.
        /// </summary>
        public static void AddToValueList(string rspText, Dictionary<String, String> valList, bool isSubList=false) {
            string[] valStrList;
            if (isSubList) {
                valStrList = rspText.Split(CharCode.GS);
            }
            else {
                valStrList = rspText.Split(CharCode.FS);
            }
            foreach (string valText in valStrList) {
                if (valText.Length > 2) {
                    String field = valText.Substring(0, 2);
                    String val = valText.Substring(2);
                    if (valList.ContainsKey(field) && field != "11" && field != "13") { //RspCode and RC will always only have one value
                        valList[field] += val;
                    }
                    else {
                        valList[field] = val;
                    }
                }
            }
        }


        /// <summary>
        /// A missing tag and an empty value are treated the same way: string gives "", and any
        /// other type gives default(T). Decimals are read as cents, so "1250" becomes 12.50. Text
        /// that cannot be converted to T makes Convert.ChangeType throw.
        /// </summary>
        public static T GetVal<T>(Dictionary<string, string> valList, string tag) {
            String val = "";
            if (valList.ContainsKey(tag)) {
                val = valList[tag];
            }
            else {
                val = "";
            }

            object returnVal;

            if (string.IsNullOrEmpty(val)) {
                if (typeof(T) == typeof(string)) {
                    returnVal = "";
                }
                else {
                    returnVal = default(T);
                }
            }
            else {
                returnVal = Convert.ChangeType(val, typeof(T));
                if (typeof(T) == typeof(decimal)) {
                    returnVal = ((decimal)returnVal / 100);
                }
            }
            return (T)returnVal;
        }

        /// <summary>
        /// Each field is preceded by FS, so the request text begins with a separator. For example,
        /// Add("", "13", "01") gives FS followed by "1301".
        /// </summary>
        public static string Add(string reqText, string id, string val) {
            reqText += CharCode.FS;
            reqText += id;
            reqText += val;
            return reqText;
        }
    }
}
