/*
 * Collects the raw response text from a payment exchange and exposes it as typed results.
 * AddResult splits the input into lines and turns hex escapes back into control characters. It
 * keeps each decoded line in Results and merges that line's fields into a single tag dictionary.
 * Each property getter reads its tag through GetElementValue and maps wire codes onto the shared
 * enums. Fields accumulate across every AddResult call, so a tag that appears again is appended
 * to, except tags 11 and 13, which are replaced. ToString re-encodes the stored lines for display.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Auth {
    public class FlexResponse : AuthResponse {
        /// <summary>
        /// Shared by every line passed to AddResult; values are merged as described in
        /// FlexPacket.AddToValueList.
        /// </summary>
        private Dictionary<string, string> m_valList = new Dictionary<string, string>();
        /// <summary>
        /// Tag 11 holds the response code; the result is "" when the tag is absent.
        /// </summary>
        private string RspCode {
            get { return GetElementValue<string>("11"); }
        }

        /// <summary>
        /// Does the opposite of the decoding in AddResult, putting one line per stored result with
        /// no trailing newline.
        /// </summary>
        public override string ToString() {
            string rst = "";
            foreach (String resText in Results) {
                if (rst != "") {
                    rst += System.Environment.NewLine;
                }
                rst += resText.EncodeInvisableToHex();
            }
            return rst;
        }
        /// <summary>
        /// Each line is decoded and parsed on its own, but all lines feed the same m_valList.
        /// </summary>
        public override void AddResult(string rspText) {
            foreach (string line in rspText.Split(Environment.NewLine)) {
                String rspDecoded = line.DecodeHexToInvisable();
                Results.Add(rspDecoded);
                FlexPacket.AddToValueList(rspDecoded, m_valList);
            }
        }

        public override string CardNumber {
            get { return GetElementValue<string>("06"); }
        }

        public override string ApprovalCode {
            get { return GetElementValue<string>("03"); }
        }

        /// <summary>
        /// Both parts are read in cents and divided by 100. For example, tag 01 "1000" and tag 02
        /// "150" give 10.00 + 1.50 = 11.50.
        /// </summary>
        public override decimal Total {
            get { return Amount + Tip; }
        }

        public override decimal Amount {
            get { return GetElementValue<decimal>("01"); }
        }

        public override decimal Tip {
            get { return GetElementValue<decimal>("02"); }
        }

        /// <summary>
        /// An absent tag 72 gives 0, and non-numeric text throws.
        /// </summary>
        public override int TxID {
            get { return GetElementValue<int>("72"); }
        }

        public override string ReferenceNumber {
            get { return GetElementValue<string>("75"); }
        }

        /// <summary>
        /// A pinpad status check is approved on response code "000" or "L97". Any other transaction
        /// needs "000" and is then decided by tag 69: "0" is approved, "1" declined, "2" not
        /// completed and "3" cancelled. A cash card is approved whatever tag 69 holds. Any other
        /// response code, or any other tag 69 value, gives GeneralError.
        /// </summary>
        public override AuthStatus AuthStatus {
            get {
                if (Code == AuthCode.PinpadStatus) {
                    if (RspCode == "000" || RspCode == "L97") {
                        return AuthStatus.Approved;
                    }
                    else {
                        return AuthStatus.GeneralError;
                    }
                }
                var status = GetElementValue<string>("69");
                if (RspCode == "000") {
                    if (CardType == CardType.Cash || status == "0") {
                        return AuthStatus.Approved;
                    }
                    else if (status == "1") {
                        return AuthStatus.DeclinedByAcquirer;
                    }
                    else if (status == "2") {
                        return AuthStatus.TransactionNotCompleted;
                    }
                    else if (status == "3") { //abort
                        return AuthStatus.CancelledByUser;
                    }
                    else {
                        return AuthStatus.GeneralError;
                    }
                }
                else {
                    return AuthStatus.GeneralError;
                }
            }
        }

        /// <summary>
        /// Most brand codes are two characters, and single-letter codes are padded with a space, as
        /// in "V ". An unknown or absent code gives OtherCreditCard.
        /// </summary>
        public override CardType CardType {
            get {
                String cardType = GetElementValue<string>("07");
                if (cardType == "V ") { return Auth.CardType.Visa; }
                else if (cardType == "M ") { return Auth.CardType.MasterCard; }
                else if (cardType == "AX") { return Auth.CardType.AmericanExpress; }
                else if (cardType == "DINERCLUB") { return Auth.CardType.DinersClub; }
                else if (cardType == "DI") { return Auth.CardType.DiscoverCard; }
                else if (cardType == "JC") { return Auth.CardType.JCB; }
                else if (cardType == "P ") { return Auth.CardType.DebitCard; }
                else if (cardType == "PI") { return Auth.CardType.DebitCard; }
                else if (cardType == "CP") { return Auth.CardType.GiftCard; }
                else if (cardType == "FL") { return Auth.CardType.GiftCard; }  //GiftCard Canada
                else if (cardType == "FP") { return Auth.CardType.GiftCard; }  //GiftCard US
                else if (cardType == "CA") { return Auth.CardType.Cash; }
                else { return Auth.CardType.OtherCreditCard; }
            }
        }
        /// <summary>
        /// Only the first character of tag 45 matters, and only when the tag is at least three
        /// characters long. Tag 51 equal to "1" turns D and T into their chip fallback variants.
        /// For example, "D.." with tag 51 "1" gives ChipFallBackSwipe. Short, absent or
        /// unrecognised text gives Manual.
        /// </summary>
        public override EntryMode EntryMode {
            get {
                string modeText = GetElementValue<string>("45");
                string fallBackMode = GetElementValue<string>("51");
                if (modeText.Length >= 3) {
                    String mode = modeText.Substring(0, 1);
                    if (mode == "D") {
                        if (fallBackMode == "1") {
                            return EntryMode.ChipFallBackSwipe;
                        }
                        return EntryMode.Swipe;
                    }
                    else if (mode == "T") {
                        if (fallBackMode == "1") {
                            return EntryMode.ChipFallBackManual;
                        }
                        return EntryMode.Manual;
                    }
                    else if (mode == "C") {
                        return EntryMode.Chip;
                    }
                    else if (mode == "M" || mode == "Q") {
                        return EntryMode.Tap;
                    }
                    else if (mode == "R" || mode == "L") {
                        return EntryMode.CardNotPresentManual;
                    }
                }
                return EntryMode.Manual;
            }
        }
        /// <summary>
        /// Codes 01, 02 and 03 all map to Sale, and an unknown or absent code also gives Sale.
        /// </summary>
        public override AuthCode Code {
            get {
                string code = GetElementValue<string>("13");
                if (code == "01") { return AuthCode.Sale; }
                else if (code == "02") { return AuthCode.Sale; }
                else if (code == "03") { return AuthCode.Sale; }
                else if (code == "05") { return AuthCode.Refund; }
                else if (code == "42") { return AuthCode.Refund; }
                else if (code == "06") { return AuthCode.Void; }
                else if (code == "33") { return AuthCode.Reprint; }
                else if (code == "40") { return AuthCode.Issue; }
                else if (code == "41") { return AuthCode.BalanceInquiry; }
                else if (code == "30") { return AuthCode.BatchSummary; }
                else if (code == "31") { return AuthCode.BatchClose; }
                else if (code == "99") { return AuthCode.PinpadStatus; }
                else { return AuthCode.Sale; }
            }
        }

        /// <summary>
        /// Tags 41 (date) and 82 (time) are joined with a space and parsed with DateTime.Parse. If
        /// either tag is empty or parsing fails, the current time is returned, so this getter never
        /// returns null.
        /// </summary>
        public override DateTime? TransactionTime {
            get {
                var lDate = GetElementValue<string>("41");
                var lTime = GetElementValue<string>("82");

                if (lDate != "" && lTime != "") {
                    DateTimeFormatInfo dtfi = new DateTimeFormatInfo();
                    dtfi.ShortDatePattern = "yyyy/MM/dd";
                    dtfi.ShortTimePattern = "HH:mm:ss";

                    try {
                        return DateTime.Parse(lDate + " " + lTime);
                    }
                    catch {
                        return DateTime.Now;
                    }
                }
                return DateTime.Now;
            }
        }

        /// <summary>
        /// Only "0" selects French; any other value, or an absent tag, gives English.
        /// </summary>
        public override CardHolderLanguage Language {
            get {
                if (GetElementValue<string>("61") == "0") { return CardHolderLanguage.French; }
                else { return CardHolderLanguage.English; }
            }
        }

        public override String MerchantID {
            get { return GetElementValue<string>("MerchantID"); }
        }

        public override String TerminalID {
            get { return GetElementValue<string>("37"); }
        }

        /// <summary>
        /// When no message text is found, the fallback shows the raw response code, for example
        /// "Error response: " followed by the value of tag 11.
        /// </summary>
        public override string ErrorText {
            get {
                String res = GetMsg("31", "63");
                if (res == "") {
                    return string.Format("Error response: {0}", RspCode);
                }
                else {
                    return res;
                }
            }
        }
        /// <summary>
        /// The rsField value holds sub-records separated by RS, and each sub-record is a list of
        /// tags separated by GS. The gsField value from each non-empty sub-record is joined with
        /// ".", so sub-records with 63 = "A" and "B" give "A.B". A sub-record that lacks gsField
        /// still adds its separator, so "A" followed by a record without that tag gives "A.".
        /// </summary>
        private string GetMsg(string rsField, string gsField) {
            string msg = "";
            string errMsgs = GetElementValue<string>(rsField);
            if (errMsgs != "") {
                foreach (string errMsg in errMsgs.Split(CharCode.RS)) {
                    if (errMsg != "") {
                        Dictionary<String, String> valList = new Dictionary<string, string>();
                        FlexPacket.AddToValueList(errMsg, valList, true);
                        if (msg != "") { msg += "."; }
                        msg += FlexPacket.GetVal<String>(valList, gsField);
                    }
                }
            }
            return msg;
        }

        /// <summary>
        /// Every getter in this class goes through here, so type conversion, empty handling and the
        /// cents rule for decimals all follow FlexPacket.GetVal.
        /// </summary>
        public override T GetElementValue<T>(String tag) {
            return FlexPacket.GetVal<T>(m_valList, tag);
        }
    }
}
