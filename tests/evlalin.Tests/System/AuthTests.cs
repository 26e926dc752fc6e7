/*
 * Checks the Flex pinpad packet layer. FlexRequest.ToString renders a request as FS-separated
 * tagged fields, and FlexResponse.AddResult splits a received packet back into typed properties
 * and error text. AuthTranslation maps receipt words by the static cardholder language. The
 * translation test changes that shared static and restores English before it returns.
 */
using System;
using System.Text;
using Auth;
using Xunit;

namespace evlalin.Tests.System
{
    /// <summary>J19: Flex pinpad request and response packets and the receipt words.</summary>
    public class AuthTests
    {
        /// <summary>
        /// The field separator as a string, so expected packets can be built by concatenation.
        /// </summary>
        static readonly string FS = CharCode.FS.ToString();

        [Fact]
        public void SaleRequestListsItsFieldsInOrder()
        {
            var req = new FlexRequest { Code = AuthCode.Sale, AuthAmount = 12.5m, POSInvoiceNumber = "INV7", AllowManualEntry = true };
            req.SetElementValue("ServiceReqNum", 7);
            // The fields follow in a fixed order, each after a two-character tag. The amount is
            // written in cents, so 12.5 becomes 1250 after tag 01, and the invoice number follows
            // tag 72.
            Assert.Equal(FS + "1507" + FS + "0902" + FS + "1301" + FS + "300" + FS + "011250" + FS + "72INV7" + FS + "681" + FS + "40011", req.ToString());

            var refund = new FlexRequest { Code = AuthCode.Refund, CardType = CardType.GiftCard, AuthAmount = 3m, IsPAT = true };
            // The refund has the same layout: 3 is written as 300, and the empty invoice number
            // leaves the bare 72 tag.
            Assert.Equal(FS + "1500" + FS + "0902" + FS + "1342" + FS + "300" + FS + "01300" + FS + "72" + FS + "40101", refund.ToString());
            // Assert.Throws needs exactly System.Exception, so a derived exception type for the
            // too-large amount would fail this test.
            Assert.Throws<Exception>(() => new FlexRequest { Code = AuthCode.Sale, AuthAmount = 100000m }.ToString());
        }

        [Fact]
        public void ApprovedResponseIsParsedFromItsTaggedFields()
        {
            var rsp = new FlexResponse();
            // Separators arrive hex-escaped as "[1c]", as a logged response is written.
            rsp.AddResult("[1c]11000[1c]1301[1c]011250[1c]02200[1c]07V [1c]690[1c]03APP123[1c]45C00[1c]610[1c]06****1234[1c]4120240506[1c]72123");
            Assert.Equal(AuthStatus.Approved, rsp.AuthStatus);
            // No field carries 14.50, so Total is expected to be the 12.50 amount plus the 2.00
            // tip.
            Assert.Equal((12.50m, 2.00m, 14.50m), (rsp.Amount, rsp.Tip, rsp.Total));
            Assert.Equal((CardType.Visa, EntryMode.Chip, CardHolderLanguage.French), (rsp.CardType, rsp.EntryMode, rsp.Language));
            Assert.Equal(("APP123", "****1234", 123, AuthCode.Sale), (rsp.ApprovalCode, rsp.CardNumber, rsp.TxID, rsp.Code));
            // ToString writes the separators back in the same [1c] form they were read in.
            Assert.Contains("[1c]11000", rsp.ToString());
        }

        [Fact]
        public void DeclinedResponseCarriesItsMessages()
        {
            var rsp = new FlexResponse();
            // GS starts each message part and RS ends one, so two messages arrive in one field.
            rsp.AddResult(FS + "11000" + FS + "07DI" + FS + "691" + FS + "31" + CharCode.GS + "63CARD EXPIRED" + CharCode.RS + CharCode.GS + "63CALL BANK");
            Assert.Equal(AuthStatus.DeclinedByAcquirer, rsp.AuthStatus);
            Assert.Equal(CardType.DiscoverCard, rsp.CardType);
            // The description joins the acquirer's messages with a full stop and puts the status
            // text in front.
            Assert.Equal("Declined By Acquirer : CARD EXPIRED.CALL BANK", rsp.GetErrorDescription());

            var error = new FlexResponse();
            error.AddResult(FS + "11L97" + FS + "1399");
            Assert.Equal(AuthStatus.Approved, error.AuthStatus);
            error = new FlexResponse();
            error.AddResult(FS + "11E05");
            // The code after tag 11 is carried into the error text.
            Assert.Equal((AuthStatus.GeneralError, "Error response: E05"), (error.AuthStatus, error.ErrorText));
        }

        [Fact]
        public void ReceiptWordsFollowTheCardholderLanguage()
        {
            try
            {
                AuthTranslation.Language = CardHolderLanguage.French;
                Assert.Equal("APPROUVEE", AuthTranslation.Get("approved"));
                Assert.Equal("COPIE DU CLIENT", AuthTranslation.Get("Customer Copy"));
                // A word with no translation comes back unchanged.
                Assert.Equal("not listed", AuthTranslation.Get("not listed"));
                AuthTranslation.Language = CardHolderLanguage.Spanish;
                // The upper-case key still finds its entry, so lookups do not depend on case.
                Assert.Equal("Verified by PIN", AuthTranslation.Get("VERIFIED BY PIN"));
            }
            finally
            {
                // Language is static, so it is set back to English here for the other tests that
                // read it.
                AuthTranslation.Language = CardHolderLanguage.English;
            }
        }
    }
}
