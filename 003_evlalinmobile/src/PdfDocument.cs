/*
 * Draws PDF pages with SkiaSharp into an in-memory stream, taking all sizes and positions in
 * inches and converting them to PDF points. Calls go in this order: construct, BeginPage, draw,
 * EndPage (repeated for each page), Close, then SaveTo or GetData to get the bytes. Dispose
 * releases the memory buffer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;

namespace evlalin.mobile
{
    public class PdfDocument : IDisposable
    {
        public SKPaint TitlePaint { get; set; } = new SKPaint
        {
            TextSize = 14.0f,
            IsAntialias = true,
            Color = Color.Black.ToSKColor(),
            Typeface = SKTypeface.FromFamilyName("Arial", SKFontStyle.Bold)
        };
        public SKPaint DetailPaint { get; set; } = new SKPaint
        {
            TextSize = 10.0f,
            IsAntialias = true,
            Color = Color.Black.ToSKColor(),
            Typeface = SKTypeface.FromFamilyName("Arial")
        };
        public SKPaint HeaderPaint { get; set; } = new SKPaint
        {
            TextSize = 10.0f,
            IsAntialias = true,
            Color = Color.Black.ToSKColor(),
            Typeface = SKTypeface.FromFamilyName("Arial", SKFontStyle.Bold)
        };
        public SKPaint LinePaint { get; set; } = new SKPaint
        {
            StrokeWidth = 1,
            Color = Color.Black.ToSKColor()
        };

        /// <summary>
        /// Page size is in inches; 8.5 by 11 becomes 612 by 792 points.
        /// </summary>
        public float PageWidth = 8.5f;
        public float PageHeight = 11.0f;

        /// <summary>
        /// Holds the canvas of the current page, set by BeginPage; drawing before the first
        /// BeginPage has no canvas to draw on.
        /// </summary>
        private SKCanvas m_canvas { get; set; }
        private SKDocument m_doc;
        private MemoryStream m_ms;

        /// <summary>
        /// Uses 72 points per inch, so 1.5 inches gives 108 points.
        /// </summary>
        private float ToPixel(float f)
        {
            return f * 72f;
        }

        public PdfDocument()
        {
            m_ms = new MemoryStream();
            m_doc = SKDocument.CreatePdf(new SKManagedWStream(m_ms));
        }

        public void BeginPage()
        {
            m_canvas = m_doc.BeginPage(ToPixel(PageWidth), ToPixel(PageHeight));
        }

        public void EndPage()
        {
            m_doc.EndPage();
        }

        public void Close()
        {
            m_doc.Close();
        }

        public void DrawText(string text, float x, float y, float width, SKPaint paint, bool rightAlign = false)
        {
            if (!rightAlign)
            {
                m_canvas.DrawText(text, ToPixel(x), ToPixel(y), paint);
            }
            else
            {
                // The paint may be shared between calls, so its alignment is restored afterwards.
                // x + width is the right edge: x 1 and width 2 end the text at 216 points. y is
                // the text baseline.
                var tempAlignment = paint.TextAlign;
                paint.TextAlign = SKTextAlign.Right;
                m_canvas.DrawText(text, ToPixel(x + width), ToPixel(y), paint);
                paint.TextAlign = tempAlignment;
            }
        }

        public void DrawLine(float x0, float y0, float x1, float y1, SKPaint paint)
        {
            m_canvas.DrawLine(ToPixel(x0), ToPixel(y0), ToPixel(x1), ToPixel(y1), LinePaint);
        }

        public void SaveTo(string path)
        {
            using (var writer = File.Create(path))
            {
                // Writing the document leaves the position at the end, so it is rewound to copy
                // from the start.
                m_ms.Position = 0;
                m_ms.CopyTo(writer);
            }
        }

        public byte[] GetData()
        {
            // ToArray returns the whole buffer regardless of the stream position.
            return m_ms.ToArray();
        }

        public void Dispose()
        {
            m_ms.Dispose();
        }
    }
}
