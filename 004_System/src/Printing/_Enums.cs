/*
 * Lists printer models, text alignments and text colours, each numbered from zero in declaration
 * order.
 */
namespace System.Printing {
  public enum PrinterModels:int {
    TMT88, TMU220, TMT20, TMT88III,
    NCR
  }

  public enum TextAlignment:int {
    Far,Center,Near
  }

  public enum TextColor:int {
    Black,Red
  }
}
