/*
 * Defines the shared vocabulary of the authorization layer: transaction codes, result statuses,
 * card brands, entry modes, cardholder languages, card and wallet processors, and wallet channels.
 * The Flex request and response classes translate wire codes to and from these types. Processors
 * lists the processors offered for each region and kind of card.
 */
using System;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Threading;

namespace Auth {
    /// <summary>
    /// Callback signature that takes a category string and a message text.
    /// </summary>
    public delegate void ShowProgressDelegate(string type, string text);

    /// <summary>
    /// Members take implicit values from 0 in declaration order, so inserting one shifts the
    /// numbers of every member after it.
    /// </summary>
    public enum AuthCode {
        Sale,
        Refund,
        Reload,
        Issue,
        Tip,
        Void,
        BatchClose,
        BatchSummary,
        Initialization,
        ReadMCEmvData,
        Config,
        VoidRefund,
        PinpadStatus,
        BalanceInquiry,
        Reprint,
        Redeem,
        VoidIssue,
        VoidReload,
        ForceRedeem,
        Registration,
        OrderInquiry,
        SetTipPercentage,
        Deactivate,
        EBTVoucherRedeem,
        PinpadSoftwareUpdate
    }

    /// <summary>
    /// Of these values, FlexResponse produces only Approved, DeclinedByAcquirer,
    /// TransactionNotCompleted, CancelledByUser and GeneralError.
    /// </summary>
    public enum AuthStatus {
        Approved,
        PartialApproved,
        DeclinedByAcquirer,
        CommunicationError,
        CancelledByUser,
        TimeoutOnUserInput,
        TransactionNotCompleted,
        BatchEmpty,
        DeclinedByMerchant,
        InvalidParameter,
        Timeout,
        GeneralError
    }

    /// <summary>
    /// Values are explicit and grouped by range: debit is 1000, credit brands run from 1010 to
    /// 1100, gift is 1200, wallets run from 1220 to 1260, EBT kinds run from 1280 to 1283, then
    /// 1290 and cash at 1300. New members therefore do not renumber the existing ones.
    /// </summary>
    public enum CardType {
        DebitCard = 1000,
        Visa = 1010,
        MasterCard = 1020,
        AmericanExpress = 1030,
        DiscoverCard = 1040,
        JCB = 1050,
        enRoute = 1060,
        DinersClub = 1070,
        UnionPayCard = 1080,
        OtherCreditCard = 1100,
        GiftCard = 1200,
        Alipay = 1220,
        WeChat = 1240,
        UnionPay = 1260,
        EBTFoodstamp = 1280,
        EBTCash = 1281,
        EBTeWIC = 1282,
        EBTFoodstampVoucher = 1283,
        UBCMealPlanCard = 1290,
        Cash = 1300
    }

    /// <summary>
    /// FlexResponse maps tag 45 onto Swipe, Chip, Tap, Manual, CardNotPresentManual and the two
    /// chip fallback modes.
    /// </summary>
    public enum EntryMode {
        Swipe,
        Chip,
        Tap,
        Manual,
        Scanner,
        ChipFallBackSwipe,
        ChipFallBackManual,
        CardNotPresentManual,
        ChipFailureAfterHostApproval,
        Scan,
        None
    }

    public enum CardHolderLanguage {
        English,
        French,
        Spanish
    }

    public enum CardProcessor {
        None,
        Chase,
        Global,
        Moneris,
        Moneris2,
        MonerisCore,
        Desjardins,
        Pax,
        Givex,
        TDBank,
        GlobalDesk5000,
        ChaseDesk5000,
        GlobalT650,
        DatacapEasyCheckout,
        StoreDynamics,
        GiftCardDynamics,
    }

    public enum AlipayWeChatPayProcessor {
        None,
        IOTPay,
        AlphaPay
    }

    public enum AuthChannel {
        WX_NATIVE,
        WX_MICROPAY,
        ALIPAY_QR,
        ALIPAY_MICROPAY,
        UPI_QR,
        UPI_MICROPAY,
    }

    /// <summary>
    /// Each getter builds a new list on every call, so a caller that changes the list affects no
    /// one else. Items are typed as Enum so that CardProcessor and AlipayWeChatPayProcessor values
    /// can share one list type.
    /// </summary>
    public static class Processors {
        /// <summary>
        /// The Canadian lists begin with None, but neither US list contains it.
        /// </summary>
        public static List<Enum> CanadianCreditDebitProcessors {
            get {
                return new List<Enum>
                {
                CardProcessor.None,
                CardProcessor.Chase,
                CardProcessor.Global,
                CardProcessor.Moneris2,
                CardProcessor.MonerisCore,
                CardProcessor.Desjardins,
                CardProcessor.TDBank,
                CardProcessor.ChaseDesk5000,
                CardProcessor.GlobalDesk5000,
                CardProcessor.GlobalT650
                };
            }
        }
        public static List<Enum> CanadianGiftCardProcessors {
            get {
                return new List<Enum>
                {
                CardProcessor.None,
                CardProcessor.StoreDynamics,
                CardProcessor.Chase,
                CardProcessor.Global,
                CardProcessor.Desjardins,
                CardProcessor.Givex,
                CardProcessor.TDBank,
                CardProcessor.ChaseDesk5000,
                CardProcessor.GlobalDesk5000,
                CardProcessor.GlobalT650,
                CardProcessor.MonerisCore
                };
            }
        }
        public static List<Enum> USCreditDebitProcessors {
            get {
                return new List<Enum>
                {
                    CardProcessor.StoreDynamics,
                    CardProcessor.Pax,
                    CardProcessor.DatacapEasyCheckout
                };
            }
        }

        public static List<Enum> USGiftCardProcessors {
            get {
                return new List<Enum>
                {
                    CardProcessor.StoreDynamics,
                    CardProcessor.GiftCardDynamics,
                    CardProcessor.Pax,
                    CardProcessor.Givex
                };
            }
        }

        /// <summary>
        /// In this list, None comes last rather than first.
        /// </summary>
        public static List<Enum> AliPayWeChatPayProcessors {
            get {
                return new List<Enum>{
                    AlipayWeChatPayProcessor.IOTPay,
                    AlipayWeChatPayProcessor.AlphaPay,
                    AlipayWeChatPayProcessor.None
                    };
            }
        }
    }
}
