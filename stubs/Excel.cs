// Stand-in for Microsoft.Office.Interop.Excel (the Excel COM interop), with only what Print.PrintCsv uses:
// open a CSV file, set up its first sheet and print it. There is no Excel here: the sheet is printed as a
// table of text cells through System.Drawing.Printing on the printer named by ActivePrinter (the default
// printer); with no printer, PrintOut throws the printing system's InvalidPrinterException.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using Microsoft.VisualBasic.FileIO;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlPaperSize { xlPaperA4 = 9 }

    public class Application
    {
        public bool Visible { get; set; }
        public bool DisplayAlerts { get; set; }
        public Workbooks Workbooks { get; } = new Workbooks();
        public string ActivePrinter { get; set; } = new PrinterSettings().PrinterName;
        public void Quit() { }
    }

    public class ApplicationClass : Application { }

    public class Workbooks
    {
        public _Workbook Open(string filename, object updateLinks, object readOnly, object format, object password,
            object writeResPassword, object ignoreReadOnlyRecommended, object origin, object delimiter, object editable,
            object notify, object converter, object addToMru, object local, object corruptLoad)
        {
            // A quoted field (with doubled quotes inside) is one cell, commas and all.
            var rows = new List<string[]>();
            using (var parser = new TextFieldParser(filename) { Delimiters = new[] { "," }, HasFieldsEnclosedInQuotes = true })
                while (!parser.EndOfData)
                    rows.Add(parser.ReadFields());
            return new _Workbook { Worksheets = new[] { null, new Worksheet { Rows = rows } } };
        }
        public void Close() { }
    }

    public class _Workbook
    {
        /// <summary>1-based, as in Excel.</summary>
        public Worksheet[] Worksheets;
        public bool Saved { get; set; }
    }

    public class PageSetup
    {
        public bool PrintGridlines { get; set; }
        public bool CenterHorizontally { get; set; }
        public XlPaperSize PaperSize { get; set; }
    }

    public class _Worksheet
    {
        internal List<string[]> Rows;
        public PageSetup PageSetup { get; } = new PageSetup();
        public void Activate() { }

        /// <summary>Prints the cells in rows, one line each, with gridlines and centring as set up.</summary>
        public void PrintOut(object from, object to, object copies, object preview, object activePrinter,
            object printToFile, object collate, object prToFileName)
        {
            var font = new System.Drawing.Font(FontFamily.GenericSansSerif, 9);
            int next = 0;
            var doc = new PrintDocument();
            doc.PrinterSettings.PrinterName = activePrinter as string;
            if (PageSetup.PaperSize == XlPaperSize.xlPaperA4)
                doc.DefaultPageSettings.PaperSize = new PaperSize("A4", 827, 1169);
            doc.PrintPage += (s, e) =>
            {
                var g = e.Graphics;
                // Laid out in points (margins come in 1/100 inch): Mono's printer graphics place text
                // in points whatever the page unit, lines in the page unit.
                g.PageUnit = GraphicsUnit.Point;
                RectangleF m = new RectangleF(e.MarginBounds.X * 0.72f, e.MarginBounds.Y * 0.72f, e.MarginBounds.Width * 0.72f, e.MarginBounds.Height * 0.72f);
                int nCols = Rows.Max(r => r.Length);
                var widths = Enumerable.Range(0, nCols).Select(c => Rows.Max(r => c < r.Length ? g.MeasureString(r[c], font).Width : 0) + 8).ToArray();
                float left = m.Left, y = m.Top, h = font.GetHeight(g) + 4;
                if (PageSetup.CenterHorizontally)
                    left += (m.Width - widths.Sum()) / 2;
                for (; next < Rows.Count && y + h <= m.Bottom; next++, y += h)
                {
                    float x = left;
                    for (int c = 0; c < nCols; x += widths[c++])
                    {
                        if (c < Rows[next].Length)
                            g.DrawString(Rows[next][c], font, Brushes.Black, x + 4, y + 2);
                        if (PageSetup.PrintGridlines)
                            g.DrawRectangle(Pens.Gray, x, y, widths[c], h);
                    }
                }
                e.HasMorePages = next < Rows.Count;
            };
            doc.Print();
        }
    }

    public class Worksheet : _Worksheet { }
}
