/*
 * Holds a fixed catalogue of ISO 4217 currencies as shared read-only Currency instances, each with
 * its alphabetic code, numeric code, display name and count of digits after the separator. The
 * constructor is private, so these static properties are the only instances, and code can compare
 * currencies by reference. Values gathers them into a fresh array on every read. TryParse, Parse
 * and GetCurrencyForCountry all resolve their input to one of those same instances rather than
 * building new ones. Parse delegates to TryParse and turns a failed lookup into an exception; the
 * implicit string conversion and ToString render an instance back to text.
 */
using System;
using System.Collections.Generic;

namespace evlalin
{
    /// <summary>
    /// A closed set of immutable currency values: every property is get-only and set once in the
    /// constructor. Equals and GetHashCode are not overridden, so two Currency references are equal
    /// only when they are the same static instance, which holds for anything returned by Parse,
    /// TryParse or GetCurrencyForCountry. No amount is stored here. DigitsAfterSeparator tells
    /// formatting code how many decimals a currency uses, for example 2 for USD, 0 for JPY, 3 for
    /// BHD and 4 for UYW.
    /// </summary>
    public class Currency
    {
        /// <summary>
        /// UnitedArabEmiratesDirham
        /// </summary>
        public static Currency UnitedArabEmiratesDirham { get; } = new Currency("AED", 784, "United Arab Emirates dirham", 2);

        /// <summary>
        /// AfghanAfghani
        /// </summary>
        public static Currency AfghanAfghani { get; } = new Currency("AFN", 971, "Afghan afghani", 2);

        /// <summary>
        /// AlbanianLek
        /// </summary>
        public static Currency AlbanianLek { get; } = new Currency("ALL", 008, "Albanian lek", 2);

        /// <summary>
        /// ArmenianDram
        /// </summary>
        public static Currency ArmenianDram { get; } = new Currency("AMD", 051, "Armenian dram", 2);

        /// <summary>
        /// NetherlandsAntilleanGuilder
        /// </summary>
        public static Currency NetherlandsAntilleanGuilder { get; } = new Currency("ANG", 532, "Netherlands Antillean guilder", 2);

        /// <summary>
        /// AngolanKwanza
        /// </summary>
        public static Currency AngolanKwanza { get; } = new Currency("AOA", 973, "Angolan kwanza", 2);

        /// <summary>
        /// ArgentinePeso
        /// </summary>
        public static Currency ArgentinePeso { get; } = new Currency("ARS", 032, "Argentine peso", 2);

        /// <summary>
        /// AustralianDollar
        /// </summary>
        public static Currency AustralianDollar { get; } = new Currency("AUD", 036, "Australian dollar", 2);

        /// <summary>
        /// ArubanFlorin
        /// </summary>
        public static Currency ArubanFlorin { get; } = new Currency("AWG", 533, "Aruban florin", 2);

        /// <summary>
        /// AzerbaijaniManat
        /// </summary>
        public static Currency AzerbaijaniManat { get; } = new Currency("AZN", 944, "Azerbaijani manat", 2);

        /// <summary>
        /// BosniaandHerzegovinaConvertibleMark
        /// </summary>
        public static Currency BosniaandHerzegovinaConvertibleMark { get; } = new Currency("BAM", 977, "Bosnia and Herzegovina convertible mark", 2);

        /// <summary>
        /// BarbadosDollar
        /// </summary>
        public static Currency BarbadosDollar { get; } = new Currency("BBD", 052, "Barbados dollar", 2);

        /// <summary>
        /// BangladeshiTaka
        /// </summary>
        public static Currency BangladeshiTaka { get; } = new Currency("BDT", 050, "Bangladeshi taka", 2);

        /// <summary>
        /// Bulgarianlev
        /// </summary>
        public static Currency Bulgarianlev { get; } = new Currency("BGN", 975, "Bulgarian lev", 2);

        /// <summary>
        /// BahrainiDinar
        /// </summary>
        public static Currency BahrainiDinar { get; } = new Currency("BHD", 048, "Bahraini dinar", 3);

        /// <summary>
        /// BurundianFranc
        /// </summary>
        public static Currency BurundianFranc { get; } = new Currency("BIF", 108, "Burundian franc", 0);

        /// <summary>
        /// BermudianDollar
        /// </summary>
        public static Currency BermudianDollar { get; } = new Currency("BMD", 060, "Bermudian dollar", 2);

        /// <summary>
        /// BruneiDollar
        /// </summary>
        public static Currency BruneiDollar { get; } = new Currency("BND", 096, "Brunei dollar", 2);

        /// <summary>
        /// Boliviano
        /// </summary>
        public static Currency Boliviano { get; } = new Currency("BOB", 068, "Boliviano", 2);

        /// <summary>
        /// BrazilianReal
        /// </summary>
        public static Currency BrazilianReal { get; } = new Currency("BRL", 986, "Brazilian real", 2);

        /// <summary>
        /// BahamianDollar
        /// </summary>
        public static Currency BahamianDollar { get; } = new Currency("BSD", 044, "Bahamian dollar", 2);

        /// <summary>
        /// BhutaneseNgultrum
        /// </summary>
        public static Currency BhutaneseNgultrum { get; } = new Currency("BTN", 064, "Bhutanese ngultrum", 2);

        /// <summary>
        /// BotswanaPula
        /// </summary>
        public static Currency BotswanaPula { get; } = new Currency("BWP", 072, "Botswana pula", 2);

        /// <summary>
        /// BelarusianRuble
        /// </summary>
        public static Currency BelarusianRuble { get; } = new Currency("BYN", 933, "Belarusian ruble", 2);

        /// <summary>
        /// BelizeDollar
        /// </summary>
        public static Currency BelizeDollar { get; } = new Currency("BZD", 084, "Belize dollar", 2);

        /// <summary>
        /// CanadianDollar
        /// </summary>
        public static Currency CanadianDollar { get; } = new Currency("CAD", 124, "Canadian dollar", 2);

        /// <summary>
        /// CongoleseFranc
        /// </summary>
        public static Currency CongoleseFranc { get; } = new Currency("CDF", 976, "Congolese franc", 2);

        /// <summary>
        /// SwissFranc
        /// </summary>
        public static Currency SwissFranc { get; } = new Currency("CHF", 756, "Swiss franc", 2);

        /// <summary>
        /// ChileanPeso
        /// </summary>
        public static Currency ChileanPeso { get; } = new Currency("CLP", 152, "Chilean peso", 0);

        /// <summary>
        /// ChineseYuan
        /// </summary>
        public static Currency ChineseYuan { get; } = new Currency("CNY", 156, "Chinese yuan", 2);

        /// <summary>
        /// ColombianPeso
        /// </summary>
        public static Currency ColombianPeso { get; } = new Currency("COP", 170, "Colombian peso", 2);

        /// <summary>
        /// CostaRicanColon
        /// </summary>
        public static Currency CostaRicanColon { get; } = new Currency("CRC", 188, "Costa Rican colon", 2);

        /// <summary>
        /// CubanconvertiblePeso
        /// </summary>
        public static Currency CubanconvertiblePeso { get; } = new Currency("CUC", 931, "Cuban convertible peso", 2);

        /// <summary>
        /// CubanPeso
        /// </summary>
        public static Currency CubanPeso { get; } = new Currency("CUP", 192, "Cuban peso", 2);

        /// <summary>
        /// CapeVerdeanEscudo
        /// </summary>
        public static Currency CapeVerdeanEscudo { get; } = new Currency("CVE", 132, "Cape Verdean escudo", 2);

        /// <summary>
        /// CzechKoruna
        /// </summary>
        public static Currency CzechKoruna { get; } = new Currency("CZK", 203, "Czech koruna", 2);

        /// <summary>
        /// DjiboutianFranc
        /// </summary>
        public static Currency DjiboutianFranc { get; } = new Currency("DJF", 262, "Djiboutian franc", 0);

        /// <summary>
        /// DanishKrone
        /// </summary>
        public static Currency DanishKrone { get; } = new Currency("DKK", 208, "Danish krone", 2);

        /// <summary>
        /// DominicanPeso
        /// </summary>
        public static Currency DominicanPeso { get; } = new Currency("DOP", 214, "Dominican peso", 2);

        /// <summary>
        /// AlgerianDinar
        /// </summary>
        public static Currency AlgerianDinar { get; } = new Currency("DZD", 012, "Algerian dinar", 2);

        /// <summary>
        /// EgyptianPound
        /// </summary>
        public static Currency EgyptianPound { get; } = new Currency("EGP", 818, "Egyptian pound", 2);

        /// <summary>
        /// EritreanNakfa
        /// </summary>
        public static Currency EritreanNakfa { get; } = new Currency("ERN", 232, "Eritrean nakfa", 2);

        /// <summary>
        /// EthiopianNirr
        /// </summary>
        public static Currency EthiopianNirr { get; } = new Currency("ETB", 230, "Ethiopian birr", 2);

        /// <summary>
        /// Euro
        /// </summary>
        public static Currency Euro { get; } = new Currency("EUR", 978, "Euro", 2);

        /// <summary>
        /// FijiDollar
        /// </summary>
        public static Currency FijiDollar { get; } = new Currency("FJD", 242, "Fiji dollar", 2);

        /// <summary>
        /// FalklandIslandsPound
        /// </summary>
        public static Currency FalklandIslandsPound { get; } = new Currency("FKP", 238, "Falkland Islands pound", 2);

        /// <summary>
        /// PoundSterling
        /// </summary>
        public static Currency PoundSterling { get; } = new Currency("GBP", 826, "Pound sterling", 2);

        /// <summary>
        /// GeorgianLari
        /// </summary>
        public static Currency GeorgianLari { get; } = new Currency("GEL", 981, "Georgian lari", 2);

        /// <summary>
        /// GhanaianCedi
        /// </summary>
        public static Currency GhanaianCedi { get; } = new Currency("GHS", 936, "Ghanaian cedi", 2);

        /// <summary>
        /// GibraltarPound
        /// </summary>
        public static Currency GibraltarPound { get; } = new Currency("GIP", 292, "Gibraltar pound", 2);

        /// <summary>
        /// GambianDalasi
        /// </summary>
        public static Currency GambianDalasi { get; } = new Currency("GMD", 270, "Gambian dalasi", 2);

        /// <summary>
        /// GuineanFranc
        /// </summary>
        public static Currency GuineanFranc { get; } = new Currency("GNF", 324, "Guinean franc", 0);

        /// <summary>
        /// GuatemalanQuetzal
        /// </summary>
        public static Currency GuatemalanQuetzal { get; } = new Currency("GTQ", 320, "Guatemalan quetzal", 2);

        /// <summary>
        /// GuyaneseDollar
        /// </summary>
        public static Currency GuyaneseDollar { get; } = new Currency("GYD", 328, "Guyanese dollar", 2);

        /// <summary>
        /// HongKongDollar
        /// </summary>
        public static Currency HongKongDollar { get; } = new Currency("HKD", 344, "Hong Kong dollar", 2);

        /// <summary>
        /// HonduranLempira
        /// </summary>
        public static Currency HonduranLempira { get; } = new Currency("HNL", 340, "Honduran lempira", 2);

        /// <summary>
        /// CroatianKuna
        /// </summary>
        public static Currency CroatianKuna { get; } = new Currency("HRK", 191, "Croatian kuna", 2);

        /// <summary>
        /// HaitianGourde
        /// </summary>
        public static Currency HaitianGourde { get; } = new Currency("HTG", 332, "Haitian gourde", 2);

        /// <summary>
        /// HungarianForint
        /// </summary>
        public static Currency HungarianForint { get; } = new Currency("HUF", 348, "Hungarian forint", 2);

        /// <summary>
        /// IndonesianRupiah
        /// </summary>
        public static Currency IndonesianRupiah { get; } = new Currency("IDR", 360, "Indonesian rupiah", 2);

        /// <summary>
        /// IsraelinewShekel
        /// </summary>
        public static Currency IsraelinewShekel { get; } = new Currency("ILS", 376, "Israeli new shekel", 2);

        /// <summary>
        /// IndianRupee
        /// </summary>
        public static Currency IndianRupee { get; } = new Currency("INR", 356, "Indian rupee", 2);

        /// <summary>
        /// IraqiDinar
        /// </summary>
        public static Currency IraqiDinar { get; } = new Currency("IQD", 368, "Iraqi dinar", 3);

        /// <summary>
        /// IranianRial
        /// </summary>
        public static Currency IranianRial { get; } = new Currency("IRR", 364, "Iranian rial", 2);

        /// <summary>
        /// IcelandicKrona
        /// </summary>
        public static Currency IcelandicKrona { get; } = new Currency("ISK", 352, "Icelandic króna", 0);

        /// <summary>
        /// JamaicanDollar
        /// </summary>
        public static Currency JamaicanDollar { get; } = new Currency("JMD", 388, "Jamaican dollar", 2);

        /// <summary>
        /// JordanianDinar
        /// </summary>
        public static Currency JordanianDinar { get; } = new Currency("JOD", 400, "Jordanian dinar", 3);

        /// <summary>
        /// JapaneseYen
        /// </summary>
        public static Currency JapaneseYen { get; } = new Currency("JPY", 392, "Japanese yen", 0);

        /// <summary>
        /// KenyanShilling
        /// </summary>
        public static Currency KenyanShilling { get; } = new Currency("KES", 404, "Kenyan shilling", 2);

        /// <summary>
        /// KyrgyzstaniSom
        /// </summary>
        public static Currency KyrgyzstaniSom { get; } = new Currency("KGS", 417, "Kyrgyzstani som", 2);

        /// <summary>
        /// CambodianRiel
        /// </summary>
        public static Currency CambodianRiel { get; } = new Currency("KHR", 116, "Cambodian riel", 2);

        /// <summary>
        /// ComoroFranc
        /// </summary>
        public static Currency ComoroFranc { get; } = new Currency("KMF", 174, "Comoro franc", 0);

        /// <summary>
        /// NorthKoreanWon
        /// </summary>
        public static Currency NorthKoreanWon { get; } = new Currency("KPW", 408, "North Korean won", 2);

        /// <summary>
        /// SouthKoreanWon
        /// </summary>
        public static Currency SouthKoreanWon { get; } = new Currency("KRW", 410, "South Korean won", 0);

        /// <summary>
        /// KuwaitiDinar
        /// </summary>
        public static Currency KuwaitiDinar { get; } = new Currency("KWD", 414, "Kuwaiti dinar", 3);

        /// <summary>
        /// CaymanIslandsDollar
        /// </summary>
        public static Currency CaymanIslandsDollar { get; } = new Currency("KYD", 136, "Cayman Islands dollar", 2);

        /// <summary>
        /// KazakhstaniTenge
        /// </summary>
        public static Currency KazakhstaniTenge { get; } = new Currency("KZT", 398, "Kazakhstani tenge", 2);

        /// <summary>
        /// LaoKip
        /// </summary>
        public static Currency LaoKip { get; } = new Currency("LAK", 418, "Lao kip", 2);

        /// <summary>
        /// LebanesePound
        /// </summary>
        public static Currency LebanesePound { get; } = new Currency("LBP", 422, "Lebanese pound", 2);

        /// <summary>
        /// SriLankanRupee
        /// </summary>
        public static Currency SriLankanRupee { get; } = new Currency("LKR", 144, "Sri Lankan rupee", 2);

        /// <summary>
        /// LiberianDollar
        /// </summary>
        public static Currency LiberianDollar { get; } = new Currency("LRD", 430, "Liberian dollar", 2);

        /// <summary>
        /// LesothoLoti
        /// </summary>
        public static Currency LesothoLoti { get; } = new Currency("LSL", 426, "Lesotho loti", 2);

        /// <summary>
        /// LibyanDinar
        /// </summary>
        public static Currency LibyanDinar { get; } = new Currency("LYD", 434, "Libyan dinar", 3);

        /// <summary>
        /// MoroccanDirham
        /// </summary>
        public static Currency MoroccanDirham { get; } = new Currency("MAD", 504, "Moroccan dirham", 2);

        /// <summary>
        /// MoldovanLeu
        /// </summary>
        public static Currency MoldovanLeu { get; } = new Currency("MDL", 498, "Moldovan leu", 2);

        /// <summary>
        /// MalagasyAriary
        /// </summary>
        public static Currency MalagasyAriary { get; } = new Currency("MGA", 969, "Malagasy ariary", 2);

        /// <summary>
        /// MacedonianDenar
        /// </summary>
        public static Currency MacedonianDenar { get; } = new Currency("MKD", 807, "Macedonian denar", 2);

        /// <summary>
        /// MyanmarKyat
        /// </summary>
        public static Currency MyanmarKyat { get; } = new Currency("MMK", 104, "Myanmar kyat", 2);

        /// <summary>
        /// MongolianTogrog
        /// </summary>
        public static Currency MongolianTogrog { get; } = new Currency("MNT", 496, "Mongolian tögrög", 2);

        /// <summary>
        /// MacanesePataca
        /// </summary>
        public static Currency MacanesePataca { get; } = new Currency("MOP", 446, "Macanese pataca", 2);

        /// <summary>
        /// MauritanianOuguiya
        /// </summary>
        public static Currency MauritanianOuguiya { get; } = new Currency("MRU", 929, "Mauritanian ouguiya", 2);

        /// <summary>
        /// MauritianRupee
        /// </summary>
        public static Currency MauritianRupee { get; } = new Currency("MUR", 480, "Mauritian rupee", 2);

        /// <summary>
        /// MaldivianRufiyaa
        /// </summary>
        public static Currency MaldivianRufiyaa { get; } = new Currency("MVR", 462, "Maldivian rufiyaa", 2);

        /// <summary>
        /// MalawianKwacha
        /// </summary>
        public static Currency MalawianKwacha { get; } = new Currency("MWK", 454, "Malawian kwacha", 2);

        /// <summary>
        /// MexicanPeso
        /// </summary>
        public static Currency MexicanPeso { get; } = new Currency("MXN", 484, "Mexican peso", 2);

        /// <summary>
        /// MalaysianRinggit
        /// </summary>
        public static Currency MalaysianRinggit { get; } = new Currency("MYR", 458, "Malaysian ringgit", 2);

        /// <summary>
        /// MozambicanMetical
        /// </summary>
        public static Currency MozambicanMetical { get; } = new Currency("MZN", 943, "Mozambican metical", 2);

        /// <summary>
        /// NamibianDollar
        /// </summary>
        public static Currency NamibianDollar { get; } = new Currency("NAD", 516, "Namibian dollar", 2);

        /// <summary>
        /// NigerianNaira
        /// </summary>
        public static Currency NigerianNaira { get; } = new Currency("NGN", 566, "Nigerian naira", 2);

        /// <summary>
        /// NicaraguanCordoba
        /// </summary>
        public static Currency NicaraguanCordoba { get; } = new Currency("NIO", 558, "Nicaraguan córdoba", 2);

        /// <summary>
        /// NorwegianKrone
        /// </summary>
        public static Currency NorwegianKrone { get; } = new Currency("NOK", 578, "Norwegian krone", 2);

        /// <summary>
        /// NepaleseRupee
        /// </summary>
        public static Currency NepaleseRupee { get; } = new Currency("NPR", 524, "Nepalese rupee", 2);

        /// <summary>
        /// NewZealandDollar
        /// </summary>
        public static Currency NewZealandDollar { get; } = new Currency("NZD", 554, "New Zealand dollar", 2);

        /// <summary>
        /// OmaniRial
        /// </summary>
        public static Currency OmaniRial { get; } = new Currency("OMR", 512, "Omani rial", 3);

        /// <summary>
        /// PanamanianBalboa
        /// </summary>
        public static Currency PanamanianBalboa { get; } = new Currency("PAB", 590, "Panamanian balboa", 2);

        /// <summary>
        /// PeruvianSol
        /// </summary>
        public static Currency PeruvianSol { get; } = new Currency("PEN", 604, "Peruvian sol", 2);

        /// <summary>
        /// PapuaNewGuineanKina
        /// </summary>
        public static Currency PapuaNewGuineanKina { get; } = new Currency("PGK", 598, "Papua New Guinean kina", 2);

        /// <summary>
        /// PhilippinePeso
        /// </summary>
        public static Currency PhilippinePeso { get; } = new Currency("PHP", 608, "Philippine peso", 2);

        /// <summary>
        /// PakistaniRupee
        /// </summary>
        public static Currency PakistaniRupee { get; } = new Currency("PKR", 586, "Pakistani rupee", 2);

        /// <summary>
        /// PolishZloty
        /// </summary>
        public static Currency PolishZloty { get; } = new Currency("PLN", 985, "Polish złoty", 2);

        /// <summary>
        /// ParaguayanGuarani
        /// </summary>
        public static Currency ParaguayanGuarani { get; } = new Currency("PYG", 600, "Paraguayan guaraní", 0);

        /// <summary>
        /// QatariRiyal
        /// </summary>
        public static Currency QatariRiyal { get; } = new Currency("QAR", 634, "Qatari riyal", 2);

        /// <summary>
        /// RomanianLeu
        /// </summary>
        public static Currency RomanianLeu { get; } = new Currency("RON", 946, "Romanian leu", 2);

        /// <summary>
        /// SerbianDinar
        /// </summary>
        public static Currency SerbianDinar { get; } = new Currency("RSD", 941, "Serbian dinar", 2);

        /// <summary>
        /// RussianRuble
        /// </summary>
        public static Currency RussianRuble { get; } = new Currency("RUB", 643, "Russian ruble", 2);

        /// <summary>
        /// RwandanFranc
        /// </summary>
        public static Currency RwandanFranc { get; } = new Currency("RWF", 646, "Rwandan franc", 0);

        /// <summary>
        /// SaudiRiyal
        /// </summary>
        public static Currency SaudiRiyal { get; } = new Currency("SAR", 682, "Saudi riyal", 2);

        /// <summary>
        /// SolomonIslandsDollar
        /// </summary>
        public static Currency SolomonIslandsDollar { get; } = new Currency("SBD", 090, "Solomon Islands dollar", 2);

        /// <summary>
        /// SeychellesRupee
        /// </summary>
        public static Currency SeychellesRupee { get; } = new Currency("SCR", 690, "Seychelles rupee", 2);

        /// <summary>
        /// SudanesePound
        /// </summary>
        public static Currency SudanesePound { get; } = new Currency("SDG", 938, "Sudanese pound", 2);

        /// <summary>
        /// SwedishKrona
        /// </summary>
        public static Currency SwedishKrona { get; } = new Currency("SEK", 752, "Swedish krona", 2);

        /// <summary>
        /// SingaporeDollar
        /// </summary>
        public static Currency SingaporeDollar { get; } = new Currency("SGD", 702, "Singapore dollar", 2);

        /// <summary>
        /// SaintHelenaPound
        /// </summary>
        public static Currency SaintHelenaPound { get; } = new Currency("SHP", 654, "Saint Helena pound", 2);

        /// <summary>
        /// SierraLeoneanLeone
        /// </summary>
        public static Currency SierraLeoneanLeone { get; } = new Currency("SLL", 694, "Sierra Leonean leone", 2);

        /// <summary>
        /// SomaliShilling
        /// </summary>
        public static Currency SomaliShilling { get; } = new Currency("SOS", 706, "Somali shilling", 2);

        /// <summary>
        /// SurinameseDollar
        /// </summary>
        public static Currency SurinameseDollar { get; } = new Currency("SRD", 968, "Surinamese dollar", 2);

        /// <summary>
        /// SouthSudanesePound
        /// </summary>
        public static Currency SouthSudanesePound { get; } = new Currency("SSP", 728, "South Sudanese pound", 2);

        /// <summary>
        /// SaoTomeandPrincipeDobra
        /// </summary>
        public static Currency SaoTomeandPrincipeDobra { get; } = new Currency("STN", 930, "São Tomé and Príncipe dobra", 2);

        /// <summary>
        /// SalvadoranColon
        /// </summary>
        public static Currency SalvadoranColon { get; } = new Currency("SVC", 222, "Salvadoran colón", 2);

        /// <summary>
        /// SyrianPound
        /// </summary>
        public static Currency SyrianPound { get; } = new Currency("SYP", 760, "Syrian pound", 2);

        /// <summary>
        /// SwaziLilangeni
        /// </summary>
        public static Currency SwaziLilangeni { get; } = new Currency("SZL", 748, "Swazi lilangeni", 2);

        /// <summary>
        /// ThaiBaht
        /// </summary>
        public static Currency ThaiBaht { get; } = new Currency("THB", 764, "Thai baht", 2);

        /// <summary>
        /// TajikistaniSomoni
        /// </summary>
        public static Currency TajikistaniSomoni { get; } = new Currency("TJS", 972, "Tajikistani somoni", 2);

        /// <summary>
        /// TurkmenistanManat
        /// </summary>
        public static Currency TurkmenistanManat { get; } = new Currency("TMT", 934, "Turkmenistan manat", 2);

        /// <summary>
        /// TunisianDinar
        /// </summary>
        public static Currency TunisianDinar { get; } = new Currency("TND", 788, "Tunisian dinar", 3);

        /// <summary>
        /// Tonganpaanga
        /// </summary>
        public static Currency Tonganpaanga { get; } = new Currency("TOP", 776, "Tongan pa'anga", 2);

        /// <summary>
        /// TurkishLira
        /// </summary>
        public static Currency TurkishLira { get; } = new Currency("TRY", 949, "Turkish lira", 2);

        /// <summary>
        /// TrinidadandTobagoDollar
        /// </summary>
        public static Currency TrinidadandTobagoDollar { get; } = new Currency("TTD", 780, "Trinidad and Tobago dollar", 2);

        /// <summary>
        /// NewTaiwanDollar
        /// </summary>
        public static Currency NewTaiwanDollar { get; } = new Currency("TWD", 901, "New Taiwan dollar", 2);

        /// <summary>
        /// TanzanianShilling
        /// </summary>
        public static Currency TanzanianShilling { get; } = new Currency("TZS", 834, "Tanzanian shilling", 2);

        /// <summary>
        /// UkrainianHryvnia
        /// </summary>
        public static Currency UkrainianHryvnia { get; } = new Currency("UAH", 980, "Ukrainian hryvnia", 2);

        /// <summary>
        /// UgandanShilling
        /// </summary>
        public static Currency UgandanShilling { get; } = new Currency("UGX", 800, "Ugandan shilling", 0);

        /// <summary>
        /// UnitedStatesDollar
        /// </summary>
        public static Currency UnitedStatesDollar { get; } = new Currency("USD", 840, "United States dollar", 2);

        /// <summary>
        /// UruguayanPeso
        /// </summary>
        public static Currency UruguayanPeso { get; } = new Currency("UYU", 858, "Uruguayan peso", 2);

        /// <summary>
        /// UnidadPrevisional
        /// </summary>
        public static Currency UnidadPrevisional { get; } = new Currency("UYW", 927, "Unidad previsional", 4);

        /// <summary>
        /// UzbekistanSom
        /// </summary>
        public static Currency UzbekistanSom { get; } = new Currency("UZS", 860, "Uzbekistan som", 2);

        /// <summary>
        /// VietnameseDong
        /// </summary>
        public static Currency VietnameseDong { get; } = new Currency("VND", 704, "Vietnamese đồng", 0);

        /// <summary>
        /// VanuatuVatu
        /// </summary>
        public static Currency VanuatuVatu { get; } = new Currency("VUV", 548, "Vanuatu vatu", 0);

        /// <summary>
        /// SamoanTala
        /// </summary>
        public static Currency SamoanTala { get; } = new Currency("WST", 882, "Samoan tala", 2);

        /// <summary>
        /// CFAfrancBEAC
        /// </summary>
        public static Currency CFAfrancBEAC { get; } = new Currency("XAF", 950, "CFA franc BEAC", 0);

        /// <summary>
        /// EastCaribbeanDollar
        /// </summary>
        public static Currency EastCaribbeanDollar { get; } = new Currency("XCD", 951, "East Caribbean dollar", 2);

        /// <summary>
        /// SpecialDrawingRights
        /// </summary>
        public static Currency SpecialDrawingRights { get; } = new Currency("XDR", 960, "Special drawing rights", -1);

        /// <summary>
        /// CFAfrancBCEAO
        /// </summary>
        public static Currency CFAfrancBCEAO { get; } = new Currency("XOF", 952, "CFA franc BCEAO", 0);

        /// <summary>
        /// CodeReservedforTesting
        /// </summary>
        public static Currency CodeReservedForTesting { get; } = new Currency("XTS", 963, "Code reserved for testing", -1);

        /// <summary>
        /// ADBUnitofAccount
        /// </summary>
        public static Currency ADBUnitofAccount { get; } = new Currency("XUA", 965, "ADB Unit of Account", -1);

        /// <summary>
        /// Nocurrency
        /// </summary>
        public static Currency NoCurrency { get; } = new Currency("XXX", 999, "No currency ", -1);

        /// <summary>
        /// YemeniRial
        /// </summary>
        public static Currency YemeniRial { get; } = new Currency("YER", 886, "Yemeni rial", 2);

        /// <summary>
        /// SouthAfricanRand
        /// </summary>
        public static Currency SouthAfricanRand { get; } = new Currency("ZAR", 710, "South African rand", 2);

        /// <summary>
        /// ZambianKwacha
        /// </summary>
        public static Currency ZambianKwacha { get; } = new Currency("ZMW", 967, "Zambian kwacha", 2);

        /// <summary>
        /// ZimbabweanDollar
        /// </summary>
        public static Currency ZimbabweanDollar { get; } = new Currency("ZWL", 932, "Zimbabwean dollar", 2);

        /// <summary>
        /// Returns the static currencies declared above, in the same order, which is alphabetical
        /// by alphabetic code. TryParse and Parse search only this sequence, so a currency added as
        /// a new static property cannot be parsed until it is also added to this array.
        /// </summary>
        public static IEnumerable<Currency> Values
        {
            // Each read builds and returns a new array, so a caller that casts the result to
            // Currency[] and changes an element alters only its own copy. The cost is one
            // allocation per read, and TryParse can read it up to three times in a single lookup.
            get
            {
                // The array holds references to the shared instances, not copies, so its entries
                // are the very objects exposed by the static properties and reference comparison
                // against them works.
                return new Currency[]
                {
                    UnitedArabEmiratesDirham,
                    AfghanAfghani,
                    AlbanianLek,
                    ArmenianDram,
                    NetherlandsAntilleanGuilder,
                    AngolanKwanza,
                    ArgentinePeso,
                    AustralianDollar,
                    ArubanFlorin,
                    AzerbaijaniManat,
                    BosniaandHerzegovinaConvertibleMark,
                    BarbadosDollar,
                    BangladeshiTaka,
                    Bulgarianlev,
                    BahrainiDinar,
                    BurundianFranc,
                    BermudianDollar,
                    BruneiDollar,
                    Boliviano,
                    BrazilianReal,
                    BahamianDollar,
                    BhutaneseNgultrum,
                    BotswanaPula,
                    BelarusianRuble,
                    BelizeDollar,
                    CanadianDollar,
                    CongoleseFranc,
                    SwissFranc,
                    ChileanPeso,
                    ChineseYuan,
                    ColombianPeso,
                    CostaRicanColon,
                    CubanconvertiblePeso,
                    CubanPeso,
                    CapeVerdeanEscudo,
                    CzechKoruna,
                    DjiboutianFranc,
                    DanishKrone,
                    DominicanPeso,
                    AlgerianDinar,
                    EgyptianPound,
                    EritreanNakfa,
                    EthiopianNirr,
                    Euro,
                    FijiDollar,
                    FalklandIslandsPound,
                    PoundSterling,
                    GeorgianLari,
                    GhanaianCedi,
                    GibraltarPound,
                    GambianDalasi,
                    GuineanFranc,
                    GuatemalanQuetzal,
                    GuyaneseDollar,
                    HongKongDollar,
                    HonduranLempira,
                    CroatianKuna,
                    HaitianGourde,
                    HungarianForint,
                    IndonesianRupiah,
                    IsraelinewShekel,
                    IndianRupee,
                    IraqiDinar,
                    IranianRial,
                    IcelandicKrona,
                    JamaicanDollar,
                    JordanianDinar,
                    JapaneseYen,
                    KenyanShilling,
                    KyrgyzstaniSom,
                    CambodianRiel,
                    ComoroFranc,
                    NorthKoreanWon,
                    SouthKoreanWon,
                    KuwaitiDinar,
                    CaymanIslandsDollar,
                    KazakhstaniTenge,
                    LaoKip,
                    LebanesePound,
                    SriLankanRupee,
                    LiberianDollar,
                    LesothoLoti,
                    LibyanDinar,
                    MoroccanDirham,
                    MoldovanLeu,
                    MalagasyAriary,
                    MacedonianDenar,
                    MyanmarKyat,
                    MongolianTogrog,
                    MacanesePataca,
                    MauritanianOuguiya,
                    MauritianRupee,
                    MaldivianRufiyaa,
                    MalawianKwacha,
                    MexicanPeso,
                    MalaysianRinggit,
                    MozambicanMetical,
                    NamibianDollar,
                    NigerianNaira,
                    NicaraguanCordoba,
                    NorwegianKrone,
                    NepaleseRupee,
                    NewZealandDollar,
                    OmaniRial,
                    PanamanianBalboa,
                    PeruvianSol,
                    PapuaNewGuineanKina,
                    PhilippinePeso,
                    PakistaniRupee,
                    PolishZloty,
                    ParaguayanGuarani,
                    QatariRiyal,
                    RomanianLeu,
                    SerbianDinar,
                    RussianRuble,
                    RwandanFranc,
                    SaudiRiyal,
                    SolomonIslandsDollar,
                    SeychellesRupee,
                    SudanesePound,
                    SwedishKrona,
                    SingaporeDollar,
                    SaintHelenaPound,
                    SierraLeoneanLeone,
                    SomaliShilling,
                    SurinameseDollar,
                    SouthSudanesePound,
                    SaoTomeandPrincipeDobra,
                    SalvadoranColon,
                    SyrianPound,
                    SwaziLilangeni,
                    ThaiBaht,
                    TajikistaniSomoni,
                    TurkmenistanManat,
                    TunisianDinar,
                    Tonganpaanga,
                    TurkishLira,
                    TrinidadandTobagoDollar,
                    NewTaiwanDollar,
                    TanzanianShilling,
                    UkrainianHryvnia,
                    UgandanShilling,
                    UnitedStatesDollar,
                    UruguayanPeso,
                    UnidadPrevisional,
                    UzbekistanSom,
                    VietnameseDong,
                    VanuatuVatu,
                    SamoanTala,
                    CFAfrancBEAC,
                    EastCaribbeanDollar,
                    SpecialDrawingRights,
                    CFAfrancBCEAO,
                    CodeReservedForTesting,
                    ADBUnitofAccount,
                    NoCurrency,
                    YemeniRial,
                    SouthAfricanRand,
                    ZambianKwacha,
                    ZimbabweanDollar,
                };
            }
        }

        /// <summary>
        /// Resolves free text to a currency by trying three readings in turn: a whole number
        /// compared with the numeric code, then the alphabetic code ignoring case, then the exact
        /// display name. The first hit returns true with the shared instance in outCurrency; if
        /// nothing hits, outCurrency is null and the result is false. For example "978", "eur", "
        /// EUR " and "Euro" all yield Euro, while "euro" fails because only the code comparison
        /// ignores case.
        /// </summary>
        public static bool TryParse(string str, out Currency outCurrency)
        {
            // Leading and trailing white space is removed before any comparison, so "  usd "
            // matches. A null input stays null through the null-conditional call and is not an
            // error: int.TryParse rejects it and both Equals calls below return false for a null
            // argument, so the method simply returns false.
            var text = str?.Trim();

            // Any text that parses as an int is tried as a numeric code first, so leading zeros
            // and a plus sign make no difference: "8", "008" and "+8" all reach the Albanian lek
            // entry with code 8. A number with no matching code, such as "1000", is not rejected
            // here. Control falls through to the alphabetic and name passes, which cannot match
            // digits, and the method returns false.
            if (int.TryParse(text, out var isoCode)) //Check if it is isonummeric 3-digit as input
            {
                // Scans in Values order and stops at the first currency whose numeric code equals
                // the parsed number; the comparison is exact, so a negative input such as "-784"
                // finds nothing.
                foreach (Currency currency in Values)
                    if (currency.Iso4217NumericCode == isoCode)
                    {
                        outCurrency = currency;
                        // Returning inside the loop skips both string passes, so a numeric match
                        // always wins over any alphabetic or name match.
                        return true;
                    }
            }

            // The second pass compares the trimmed text with each three-letter code using an
            // ordinal comparison that ignores case. "usd", "Usd" and "USD" therefore all give
            // UnitedStatesDollar, and the current culture plays no part.
            foreach (Currency currency in Values)
                if (currency.Iso4217AlphaCode.Equals(text, StringComparison.OrdinalIgnoreCase))
                {
                    // The instance comes from Values, so it is the same object as the matching
                    // static property.
                    outCurrency = currency;
                    // Stops at the first code match; the name pass below runs only when no code
                    // matched.
                    return true;
                }

            // The last pass matches the display name with the default string.Equals, which is
            // ordinal and case-sensitive, so the text must equal Name exactly, accents included:
            // "Polish złoty" matches but "Polish zloty" and "polish złoty" do not. Because the
            // input was trimmed, a Name that itself ends in a space, as the NoCurrency entry's
            // does, cannot be reached by name; "XXX" or 999 still finds it.
            foreach (Currency currency in Values)
                if (currency.Name.Equals(text))
                {
                    // This is the same shared instance again; parsing never creates a new
                    // Currency.
                    outCurrency = currency;
                    return true;
                }

            // Reached when none of the three passes matched, which includes null, empty and
            // all-blank input. An out parameter must be assigned before returning, so null is
            // stored even on failure.
            outCurrency = null;
            // A false result is the only sign of failure; for the shown catalogue this method does
            // not throw, whatever the input.
            return false;
        }

        /// <summary>
        /// Strict form of TryParse for callers that treat an unknown currency as an error. It
        /// accepts exactly the same inputs and returns the same shared instance, and differs only
        /// in throwing instead of returning false.
        /// </summary>
        public static Currency Parse(string str)
        {
            // The variable named text holds the resolved Currency, not a string.
            if (TryParse(str, out var text))
                return text;
            // The message quotes the untrimmed input between a backtick and an apostrophe. A null
            // input concatenates as an empty string, giving "Cannot parse `' as a currency.", so
            // building the message cannot fail on null.
            throw new ArgumentException("Cannot parse `" + str + "' as a currency.");
        }

        /// <summary>
        /// Maps a country name to its currency for two countries only. Any other name, including a
        /// different case or surrounding spaces such as "canada" or " Canada", returns null rather
        /// than throwing, so callers must check the result.
        /// </summary>
        public static Currency GetCurrencyForCountry(string country)
        {
            // A switch on a null string would fall to the default branch and return null, so this
            // explicit check is what makes a null argument throw instead.
            if (country == null)
                throw new ArgumentNullException(nameof(country));

            // The switch uses ordinal, case-sensitive string equality on the argument exactly as
            // given, with no trimming.
            switch (country)
            {
                // Both cases return the static instance directly, without going through Values.
                // The result is still the same object that Parse("CAD") or Parse("USD") would
                // return.
                case "Canada": return CanadianDollar;
                case "United States": return UnitedStatesDollar;
                // Every country not listed above ends here. A new case should return one of the
                // static instances so that reference equality with the rest of the catalogue still
                // holds.
                default: return null;
            }
        }

        /// <summary>
        /// Lets a Currency be used where a string is expected, producing only its alphabetic code:
        /// string s = Currency.Euro gives "EUR". A null reference converts to null instead of
        /// throwing. Because the conversion is implicit, passing a Currency to a string parameter
        /// silently yields the code, not the longer ToString text.
        /// </summary>
        public static implicit operator string(Currency currency) => currency?.Iso4217AlphaCode;

        /// <summary>
        /// Three-letter alphabetic code. The constructor guarantees it is never null, and TryParse
        /// matches it ignoring case.
        /// </summary>
        public string Iso4217AlphaCode { get; }
        /// <summary>
        /// The numeric code is held as an int, so the leading zeros written in the declarations
        /// above are not kept. C# has no octal literals, so 008 and 051 are the decimal values 8
        /// and 51.
        /// </summary>
        public int Iso4217NumericCode { get; }
        /// <summary>
        /// Restores the three-digit form with the D3 format, padding with zeros: 8 becomes "008",
        /// 36 becomes "036", and 784 stays "784". ToString uses this form.
        /// </summary>
        public string Iso4217NumericCodeAsString => Iso4217NumericCode.ToString("D3");
        /// <summary>
        /// Display name, which the constructor does not check for null. TryParse matches it
        /// exactly, and ToString puts it first.
        /// </summary>
        public string Name { get; }
        /// <summary>
        /// Number of digits after the decimal separator: 2 for most entries, 0 for entries such as
        /// JapaneseYen and SouthKoreanWon, 3 for entries such as BahrainiDinar and OmaniRial, and 4
        /// for UnidadPrevisional. SpecialDrawingRights, CodeReservedForTesting, ADBUnitofAccount
        /// and NoCurrency carry -1 rather than a count, so code that rounds or formats with this
        /// value has to handle a negative number.
        /// </summary>
        public int DigitsAfterSeparator { get; }

        /// <summary>
        /// Private, so no Currency can be created outside this class. That makes the static
        /// properties the complete set of instances, which is what reference comparison and the
        /// Values list rely on. The numeric code, name and digit count are not validated.
        /// </summary>
        private Currency(string iso4217AlphaCode, int numericCode, string name, int digitsAfterSeparator)
        {
            // Only the alphabetic code is required. A null here throws ArgumentNullException while
            // the static properties initialize, and that surfaces as a TypeInitializationException
            // on the first use of Currency.
            Iso4217AlphaCode = iso4217AlphaCode ?? throw new ArgumentNullException(nameof(iso4217AlphaCode));
            // Kept with no range check. Iso4217NumericCodeAsString pads shorter values to three
            // digits, but the D3 format prints a larger value in full, for example 1000 as "1000".
            Iso4217NumericCode = numericCode;
            // Stored as given, even if null or ending in a space.
            Name = name;
            // Stored without a range check, so the -1 entries keep their negative value.
            DigitsAfterSeparator = digitsAfterSeparator;
        }

        /// <summary>
        /// Produces the name followed by both codes, for example "Euro
        /// {ISO4217-Alpha=EUR|ISO4217-Numeric=978}", or "Albanian lek
        /// {ISO4217-Alpha=ALL|ISO4217-Numeric=008}" with the padded number. The implicit string
        /// conversion yields only the alphabetic code, so an explicit ToString call and a
        /// conversion to string give different text.
        /// </summary>
        public override string ToString() =>
            Name
                + " {ISO4217-Alpha="
                + Iso4217AlphaCode
                + "|ISO4217-Numeric="
                + Iso4217NumericCodeAsString
                + "}";
    }
}
