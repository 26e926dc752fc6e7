/*
 * Translates fixed phrases into the cardholder's language. A static constructor fills an in-memory
 * table of AuthMessage rows, each pairing an upper-case English key with French and Spanish text.
 * Get finds a row by the upper-cased English phrase and returns the column chosen by the static
 * Language setting. Because Language is static, setting it changes the result of every later Get
 * call in the process; text with no row passes through unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Auth
{
    public static class AuthTranslation
    {
        /// <summary>
        /// Searched in insertion order with FirstOrDefault, so if two rows shared an English key
        /// the earlier one would win. Only Get reads it.
        /// </summary>
        static List<AuthMessage> Messages { get; }

        /// <summary>
        /// Starts as English; any value other than French or Spanish also selects the English
        /// column in Get.
        /// </summary>
        public static CardHolderLanguage Language { get; set; } = CardHolderLanguage.English;

        /// <summary>
        /// Runs once before the class is first used, so the table is full before any Get call.
        /// </summary>
        static AuthTranslation()
        {
            Messages = new List<AuthMessage>();
            // Several Spanish columns repeat the English text, so Get returns the English wording
            // for those rows when Language is Spanish.
            Messages.Add(new AuthMessage() { English = "AMOUNT", French = "MONTANT", Spanish = "AMOUNT" });
            Messages.Add(new AuthMessage() { English = "ACCOUNT", French = "COMPTE", Spanish = "ACCOUNT" });
            Messages.Add(new AuthMessage() { English = "APPROVAL", French = "APPROUVEE", Spanish = "APPROVAL" });
            Messages.Add(new AuthMessage() { English = "APPROVED", French = "APPROUVEE", Spanish = "APPROVED" });
            // Different English keys can share one translation; APPROVAL, APPROVED and PARTIALLY
            // APPROVED all give APPROUVEE in French.
            Messages.Add(new AuthMessage() { English = "PARTIALLY APPROVED", French = "APPROUVEE", Spanish = "APPROVAL" });
            Messages.Add(new AuthMessage() { English = "THANK YOU", French = "MERCI", Spanish = "THANK YOU" });
            Messages.Add(new AuthMessage() { English = "DECLINED", French = "REFUSEE", Spanish = "DECLINED" });
            Messages.Add(new AuthMessage() { English = "NOT COMPLETED", French = "NON COMPLETE", Spanish = "NOT COMPLETED" });
            Messages.Add(new AuthMessage() { English = "TRANSACTION CANCELLED", French = "OPERATION ANNULEE", Spanish = "TRANSACTION CANCELLED" });

            Messages.Add(new AuthMessage() { English = "BATCH #", French = "NO LOT", Spanish = "BATCH #" });
            Messages.Add(new AuthMessage() { English = "RRN", French = "NRE", Spanish = "RRN" });
            Messages.Add(new AuthMessage() { English = "TIME", French = "HEURE", Spanish = "TIME" });
            Messages.Add(new AuthMessage() { English = "INVOICE #", French = "NO FACTURE", Spanish = "INVOICE #" });
            Messages.Add(new AuthMessage() { English = "REF #", French = "NO. REF", Spanish = "REF #" });
            Messages.Add(new AuthMessage() { English = "APPR CODE", French = "CODE APPR", Spanish = "APPR CODE" });
            Messages.Add(new AuthMessage() { English = "CARD #", French = "NUMERO CARTE", Spanish = "CARD #" });
            Messages.Add(new AuthMessage() { English = "SWIPE", French = "GLISSEE", Spanish = "SWIPE" });
            Messages.Add(new AuthMessage() { English = "CHIP", French = "PUCE", Spanish = "CHIP" });
            Messages.Add(new AuthMessage() { English = "MANUAL", French = "MANUEL", Spanish = "MANUAL" });
            Messages.Add(new AuthMessage() { English = "PROXIMITY", French = "PROXIMITE", Spanish = "PROXIMITY" });

            Messages.Add(new AuthMessage() { English = "SAVINGS", French = "EPARGNE", Spanish = "SAVINGS" });
            Messages.Add(new AuthMessage() { English = "CHEQUING", French = "CHEQUES", Spanish = "CHEQUING" });
            Messages.Add(new AuthMessage() { English = "DEFAULT", French = "PAR DEFAUT", Spanish = "DEFAULT" });
            Messages.Add(new AuthMessage() { English = "VOID SALE", French = "ANNULER VENTE", Spanish = "VOID SALE" });
            Messages.Add(new AuthMessage() { English = "SALE", French = "VENTE", Spanish = "SALE" });

            Messages.Add(new AuthMessage() { English = "VOID RETURN", French = "ANNULATION RETOUR", Spanish = "VOID RETURN" });
            Messages.Add(new AuthMessage() { English = "RETURN", French = "RETOUR", Spanish = "RETURN" });
            Messages.Add(new AuthMessage() { English = "TOTAL", French = "TOTAL", Spanish = "TOTAL" });
            Messages.Add(new AuthMessage() { English = "TIP", French = "POURBOIRE", Spanish = "TIP" });
            Messages.Add(new AuthMessage() { English = "DUPLICATE", French = "COPIE", Spanish = "DUPLICATE" });
            Messages.Add(new AuthMessage() { English = "MERCHANT COPY", French = "COPIE DU DETAILLANT", Spanish = "MERCHANT COPY" });

            Messages.Add(new AuthMessage() { English = "CUSTOMER COPY", French = "COPIE DU CLIENT", Spanish = "CUSTOMER COPY" });
            Messages.Add(new AuthMessage() { English = "REFUND", French = "REMBOURSEMENT", Spanish = "REFUND" });
            Messages.Add(new AuthMessage() { English = "VOID REFUND", French = "NUL REMBOURSEMENT", Spanish = "VOID REFUND" });
            Messages.Add(new AuthMessage() { English = "VERIFIED BY PIN", French = "NIP VERIFIE", Spanish = "Verified by PIN" });

            // Rows whose three columns are identical return the same text in every language.
            Messages.Add(new AuthMessage() { English = "CARD HOLDER ACKNOWLEDGES RECEIPT OF GOODS AND/OR SERVICES IN THE AMOUNT OF THE TOTAL SHOWN ABOVE",
                French = "CARD HOLDER ACKNOWLEDGES RECEIPT OF GOODS AND/OR SERVICES IN THE AMOUNT OF THE TOTAL SHOWN ABOVE",
                Spanish = "CARD HOLDER ACKNOWLEDGES RECEIPT OF GOODS AND/OR SERVICES IN THE AMOUNT OF THE TOTAL SHOWN ABOVE" });
            Messages.Add(new AuthMessage() { English = "SIGNATURE NOT REQUIRED", French = "SIGNATURE NOT REQUIRED", Spanish = "SIGNATURE NOT REQUIRED" });

        }

        public static string Get(string english)
        {
            // The argument is upper-cased before comparing, so "Sale" and "SALE" find the same
            // row. A null argument throws NullReferenceException at ToUpper.
            AuthMessage msg = Messages.FirstOrDefault(m => m.English == english.ToUpper());
            // With no match the argument comes back exactly as given, keeping its case; e.g.
            // Get("Hello") returns "Hello".
            if(msg == null)
                return english;
            
            // A match returns the table text, not the argument, so Get("sale") gives "VENTE" in
            // French and "SALE" in English.
            if (Language == CardHolderLanguage.French)
                return msg.French;
            else if (Language == CardHolderLanguage.Spanish)
                return msg.Spanish;
            else
                return msg.English;
        }
    }
}
