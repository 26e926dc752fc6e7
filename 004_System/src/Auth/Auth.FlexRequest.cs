/*
 * Turns an AuthRequest into outbound packet text. It first adds a common header holding tags 15
 * and 09. It then adds the transaction code in tag 13, chosen from Code and from flags such as
 * PromptTips or the card type, followed by the fields that operation needs. Most branches end with
 * tag 40 carrying the message type. Amounts above 99999.99 and unsupported codes throw instead of
 * producing text.
 */
using System;

namespace Auth {
    public class FlexRequest : AuthRequest {
        /// <summary>
        /// Every branch that sends tag 30 sends this fixed clerk value of "0".
        /// </summary>
        string m_clerkID = "0";
        /// <summary>
        /// When set, tag 40 carries "101" instead of "011".
        /// </summary>
        public bool IsPAT { get; set; }

        public override string ToString() {
            String msgType = "011";
            if (IsPAT) {
                msgType = "101";
            }
            String reqText = "";
            reqText = AddCommonHeader(reqText);
            // The header has already been built at this point, but nothing is returned when the
            // amount is too large.
            if (AuthAmount > 99999.99M) { throw new Exception("Invalid transaction amount"); }
            if (Code == AuthCode.PinpadStatus) {
                reqText = Add(reqText, "13", "99"); //check for auth pinpad code

            }
            else if (Code == AuthCode.Sale) {
                // Both 03 and 01 map back to AuthCode.Sale in FlexResponse.Code.
                if (PromptTips) {
                    reqText = Add(reqText, "13", "03");
                }
                else {
                    reqText = Add(reqText, "13", "01");
                }
                reqText = Add(reqText, "30", m_clerkID);
                reqText = Add(reqText, "01", Auth.AuthRequest.ToCent(AuthAmount));
                reqText = Add(reqText, "72", POSInvoiceNumber);

                if (AllowManualEntry) { reqText = Add(reqText, "68", "1"); }
                reqText = Add(reqText, "40", msgType); // need to know if the request is C&B or PAT - 101
            }
            else if (Code == AuthCode.Refund) {
                // Gift-card refunds use code 42 and leave out the original approval code (tag 03).
                // Every other refund uses code 05 and sends it.
                if (CardType == CardType.GiftCard) {
                    reqText = Add(reqText, "13", "42");
                }
                else {
                    reqText = Add(reqText, "13", "05");
                }
                reqText = Add(reqText, "30", m_clerkID);
                reqText = Add(reqText, "01", Auth.AuthRequest.ToCent(AuthAmount));
                if (CardType != CardType.GiftCard) {
                    reqText = Add(reqText, "03", this.OriginalApprovalCode);
                }
                reqText = Add(reqText, "72", POSInvoiceNumber);

                if (AllowManualEntry) { reqText = Add(reqText, "68", "1"); }
                reqText = Add(reqText, "40", msgType); // need to know if the request is C&B or PAT - 101
            }
            else if (Code == AuthCode.Void || Code == AuthCode.VoidRefund) {
                // Void and VoidRefund send the same code, 06, and identify the original
                // transaction through tag 75. FlexResponse maps 06 back to Void only.
                reqText = Add(reqText, "13", "06");
                reqText = Add(reqText, "30", m_clerkID);
                reqText = Add(reqText, "75", this.OriginalRefNumber);
                reqText = Add(reqText, "01", Auth.AuthRequest.ToCent(AuthAmount));

                if (AllowManualEntry) { reqText = Add(reqText, "68", "1"); }
                reqText = Add(reqText, "40", msgType); // need to know if the request is C&B or PAT - 101
            }
            else if (Code == AuthCode.Issue) {
                reqText = Add(reqText, "13", "40");
                reqText = Add(reqText, "30", m_clerkID);
                reqText = Add(reqText, "01", Auth.AuthRequest.ToCent(AuthAmount));
                if (AllowManualEntry) { reqText = Add(reqText, "68", "1"); }
                reqText = Add(reqText, "40", msgType); // need to know if the request is C&B or PAT - 101
            }
            else if (Code == AuthCode.BalanceInquiry) {
                reqText = Add(reqText, "13", "41");
                reqText = Add(reqText, "30", m_clerkID);
                if (AllowManualEntry) { reqText = Add(reqText, "68", "1"); }
                reqText = Add(reqText, "40", msgType); // need to know if the request is C&B or PAT - 101
            }
            else if (Code == AuthCode.Reprint) {
                reqText = Add(reqText, "13", "33");
                reqText = Add(reqText, "40", msgType); // need to know if the request is C&B or PAT - 101
            }
            else if (Code == AuthCode.BatchSummary) {
                reqText = Add(reqText, "13", "30");
                reqText = Add(reqText, "40", msgType); // need to know if the request is C&B or PAT - 101
            }
            else if (Code == AuthCode.BatchClose) {
                reqText = Add(reqText, "13", "31");
                // Batch close is the only operation that also sends tag 08, with the value "0".
                reqText = Add(reqText, "08", "0");
                reqText = Add(reqText, "40", msgType); // need to know if the request is C&B or PAT - 101
            }
            else {
                // Any AuthCode without a branch above, such as Reload or Tip, ends up here.
                throw new Exception(string.Format("Invalid transaction {0}", Code.ToString()));
            }
            return reqText;
        }
        /// <summary>
        /// Declared with new, so it hides the base method and is only used when called through
        /// FlexRequest. ServiceReqNum is formatted with at least two digits: 7 becomes "07" and 123
        /// stays "123".
        /// </summary>
        new private String AddCommonHeader(String reqText) {
            int ServiceReqNum = GetElementValue<int>("ServiceReqNum");
            reqText = Add(reqText, "15", ServiceReqNum.ToString("00"));
            reqText = Add(reqText, "09", "02");
            return reqText;
        }
        /// <summary>
        /// Forwards to FlexPacket.Add so that every branch above can use the short call.
        /// </summary>
        string Add(string reqText, string id, string val) {
            reqText = FlexPacket.Add(reqText, id, val);
            return reqText;
        }
    }
}
