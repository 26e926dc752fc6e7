/*
 * Holds per-printer settings: characters per line, plus control sequences for size, colour,
 * cutting, drawers, barcode, logo and QR code. Each sequence is written as a comma-separated
 * string that mixes hex and decimal values. The static properties are presets that build a fresh
 * instance on every read, so a caller can change one without affecting later reads. Only the first
 * preset fills the QR code strings; the others leave them null.
 */
namespace System.Printing
{
    public class PrinterModel
    {
        /// <summary>
        /// Characters per line: 42 in most presets and 48 in one.
        /// </summary>
        public int CPL { get; set; }

        public string DblWidth { get; set; }
        public string DblWidthHeight { get; set; }
        public string NormalSize { get; set; }
        public string Black { get; set; }
        public string Red { get; set; }
        public string Cut { get; set; }
        public string Drawer1 { get; set; }
        public string Drawer2 { get; set; }
        public string Barcode { get; set; }
        public string PrintLogo { get; set; }

        /// <summary>
        /// These five strings are set only by the first preset below, so code using them must
        /// handle null for every other preset.
        /// </summary>
        public string QrCodePrint { get; set; }
        public string QrCodeEncode { get; set; }
        public string QrCodeSelectModel { get; set; }
        public string QrCodeSize { get; set; }
        public string QrCodeErrorCorrection { get; set; }

        /// <summary>
        /// This is the only preset with QR code values. QrCodeEncode contains the non-numeric
        /// tokens pL and pH, so a consumer cannot treat that string as numbers alone.
        /// </summary>
        public static PrinterModel TM88
        {
            get
            {
                return new PrinterModel()
                {
                    CPL = 42,
                    DblWidth = "0x1d, 0x21, 16",
                    DblWidthHeight = "0x1d, 0x21, 17",
                    NormalSize = "0x1d, 0x21, 0, 0x1c, 0x21, 0",
                    Black = "0x1d, 0x42, 0",
                    Red = "0x1d, 0x42, 1",
                    Cut = "0x1b, 0x64, 6, 0x1b, 0x6d",
                    Drawer1 = "0x1b, 0x70, 0, 50, 100",
                    Drawer2 = "0x1b, 0x70, 1, 50, 100",
                    Barcode = "0x1D, 0x48, 0x02, 0x1D, 0x68, 40, 0x1D, 0x77, 2, 0x1D, 0x6B, 69",
                    PrintLogo = "0x1d, 0x28, 0x4c, 0x06, 0x00, 48, 69, 48, 48, 1, 1",
                    QrCodePrint = "29, 40, 107, 3, 0, 49, 81, 48",
                    QrCodeEncode = "29, 40, 107, pL, pH, 49, 80, 48",
                    QrCodeSelectModel = "29, 40, 107, 4, 0, 49, 65, 50, 0",
                    QrCodeSize = "29, 40, 107, 3, 0, 49, 67, 5",
                    QrCodeErrorCorrection = "29, 40, 107, 3, 0, 49, 69, 48"
                };
            }
        }

        /// <summary>
        /// Differs from the first preset in Cut, in one Barcode value and in a shorter PrintLogo
        /// sequence, and it leaves all QR code strings null.
        /// </summary>
        public static PrinterModel TM88III
        {
            get
            {
                return new PrinterModel()
                {
                    CPL = 42,
                    DblWidth = "0x1d, 0x21, 16",
                    DblWidthHeight = "0x1d, 0x21, 17",
                    NormalSize = "0x1d, 0x21, 0, 0x1c, 0x21, 0",
                    Black = "0x1d, 0x42, 0",
                    Red = "0x1d, 0x42, 1",
                    Cut = "0x1b, 0x64, 4, 0x1b, 0x6d",
                    Drawer1 = "0x1b, 0x70, 0, 50, 100",
                    Drawer2 = "0x1b, 0x70, 1, 50, 100",
                    Barcode = "0x1D, 0x48, 0x02, 0x1D, 0x68, 81, 0x1D, 0x77, 2, 0x1D, 0x6B, 69",
                    PrintLogo = "0x1c, 0x70, 1, 0"
                };
            }
        }

        /// <summary>
        /// Uses size and colour sequences unlike those of the other presets. It sets Barcode to an
        /// empty string rather than null, so a check for null alone still sees a value.
        /// </summary>
        public static PrinterModel TMU220
        {
            get
            {
                return new PrinterModel()
                {
                    CPL = 42,
                    DblWidth = "0x1b, 0x21, 33, 0x1c, 0x21, 4",
                    DblWidthHeight = "0x1b, 0x21, 49, 0x1c, 0x21, 12",
                    NormalSize = "0x1b, 0x21, 1, 0x1c, 0x21, 0",
                    Black = "0x1b, 0x72, 0x00",
                    Red = "0x1b, 0x72, 0x01",
                    Cut = "0x1b, 0x64, 4, 0x1b, 0x6d",
                    Drawer1 = "0x1b, 0x70, 0, 50, 100",
                    Drawer2 = "0x1b, 0x70, 1, 50, 100",
                    Barcode = "",
                    PrintLogo = "0x1d, 0x28, 0x4c, 0x06, 0x00, 48, 69, 48, 48, 1, 1"
                };
            }
        }

        /// <summary>
        /// Matches the preceding presets' common values but uses the first preset's PrintLogo, and
        /// it is the only preset with 48 characters per line.
        /// </summary>
        public static PrinterModel TMT20
        {
            get
            {
                return new PrinterModel()
                {
                    CPL = 48,
                    DblWidth = "0x1d, 0x21, 16",
                    DblWidthHeight = "0x1d, 0x21, 17",
                    NormalSize = "0x1d, 0x21, 0, 0x1c, 0x21, 0",
                    Black = "0x1d, 0x42, 0",
                    Red = "0x1d, 0x42, 1",
                    Cut = "0x1b, 0x64, 4, 0x1b, 0x6d",
                    Drawer1 = "0x1b, 0x70, 0, 50, 100",
                    Drawer2 = "0x1b, 0x70, 1, 50, 100",
                    Barcode = "0x1D, 0x48, 0x02, 0x1D, 0x68, 81, 0x1D, 0x77, 2, 0x1D, 0x6B, 69",
                    PrintLogo = "0x1d, 0x28, 0x4c, 0x06, 0x00, 48, 69, 48, 48, 1, 1"
                };
            }
        }

        /// <summary>
        /// Like the preceding preset but with 42 characters per line and a NormalSize that lacks
        /// the last three values.
        /// </summary>
        public static PrinterModel NCR
        {
            get
            {
                return new PrinterModel()
                {
                    CPL = 42,
                    DblWidth = "0x1d, 0x21, 16",
                    DblWidthHeight = "0x1d, 0x21, 17",
                    NormalSize = "0x1d, 0x21, 0",
                    Black = "0x1d, 0x42, 0",
                    Red = "0x1d, 0x42, 1",
                    Cut = "0x1b, 0x64, 4, 0x1b, 0x6d",
                    Drawer1 = "0x1b, 0x70, 0, 50, 100",
                    Drawer2 = "0x1b, 0x70, 1, 50, 100",
                    Barcode = "0x1D, 0x48, 0x02, 0x1D, 0x68, 81, 0x1D, 0x77, 2, 0x1D, 0x6B, 69",
                    PrintLogo = "0x1d, 0x28, 0x4c, 0x06, 0x00, 48, 69, 48, 48, 1, 1"
                };
            }
        }
    }
}
