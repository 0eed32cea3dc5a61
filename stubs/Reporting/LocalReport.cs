// Stand-in for Microsoft.Reporting.WinForms.LocalReport and ReportDataSource (Microsoft Report Viewer),
// which no package serves for Mono/Linux. There is no report-definition (RDLC) engine: in place of a
// definition the caller fills a plain layout (page size and margins in points, texts of the page
// header, of the report body before the table, of the tail after it and of the page footer, and the
// table columns). LocalReport lays the rows of its first data source out page by page from that layout,
// draws and prints a page, finds text, and renders "PDF" (iTextSharp.LGPLv2.Core) and "Excel" (an
// Excel 2003 XML spreadsheet, .xls) from the same rows. In texts, [PageNumber] and [TotalPages] stand
// for the page number and the page count.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

namespace Microsoft.Reporting.WinForms
{
    public sealed class ReportDataSource
    {
        public ReportDataSource(string name, object dataSourceValue) { Name = name; Value = dataSourceValue; }
        public string Name { get; set; }
        public object Value { get; set; }
    }

    public sealed class ReportDataSourceCollection : Collection<ReportDataSource>
    {
    }

    /// <summary>One text box of the layout; Bounds in points, X from the left margin, Y from its band's top.</summary>
    public sealed class ReportLayoutText
    {
        public string Text = "";
        public RectangleF Bounds;
        public Font Font = SystemFonts.DefaultFont;
        public Color Color = Color.Black;
        public Color BackColor = Color.Empty;
        public Color BorderColor = Color.Empty;
        public StringAlignment Alignment = StringAlignment.Near;
    }

    /// <summary>One table column: the data column (Field), its header and width in points.</summary>
    public sealed class ReportLayoutColumn
    {
        public string Field = "";
        public string Header = "";
        public float Width = 80;
        public string Format = "";
        public StringAlignment Alignment = StringAlignment.Near;
        public Color HeaderColor = Color.Black;
        public Color HeaderBackColor = Color.Empty;
        public Color Color = Color.Black;
        public Color BackColor = Color.Empty;
    }

    public class LocalReport
    {
        private readonly List<List<ReportLayoutText>> pages = new List<List<ReportLayoutText>>();
        private DataTable rows;
        private static iTextSharp.text.pdf.BaseFont pdfFont;

        public LocalReport()
        {
            DataSources = new ReportDataSourceCollection();
            PageHeader = new List<ReportLayoutText>();
            Body = new List<ReportLayoutText>();
            Tail = new List<ReportLayoutText>();
            PageFooter = new List<ReportLayoutText>();
            Columns = new List<ReportLayoutColumn>();
            PageSizePoints = new SizeF(595f, 842f);
            HeaderFont = new Font(FontFamily.GenericSansSerif, 9f, FontStyle.Bold);
            DataFont = new Font(FontFamily.GenericSansSerif, 9f);
            HeaderRowHeight = 20f;
            DataRowHeight = 18f;
            GridColor = Color.Black;
        }

        public ReportDataSourceCollection DataSources { get; private set; }
        public string DisplayName { get; set; }

        // The layout, in place of a report definition (points).
        public SizeF PageSizePoints { get; set; }
        public float MarginLeft, MarginTop, MarginRight, MarginBottom;
        public float PageHeaderHeight, PageFooterHeight;
        public List<ReportLayoutText> PageHeader { get; private set; }
        public List<ReportLayoutText> Body { get; private set; }
        public List<ReportLayoutText> Tail { get; private set; }
        public List<ReportLayoutText> PageFooter { get; private set; }
        public List<ReportLayoutColumn> Columns { get; private set; }
        public bool ShowTable = true;
        public float TableX, TableY;
        public Font HeaderFont, DataFont;
        public float HeaderRowHeight, DataRowHeight;
        public Color GridColor;

        /// <summary>Pages laid out by the last RefreshReport; 0 before it or after Clear.</summary>
        public int GetTotalPages()
        {
            lock (pages) return pages.Count;
        }

        internal void ClearPages()
        {
            lock (pages) pages.Clear();
        }

        private DataTable Table()
        {
            foreach (ReportDataSource ds in DataSources)
            {
                if (ds.Value is DataTable) return (DataTable)ds.Value;
                if (ds.Value is DataView) return ((DataView)ds.Value).ToTable();
            }
            return null;
        }

        private string Cell(DataRow row, ReportLayoutColumn col)
        {
            if (!row.Table.Columns.Contains(col.Field)) return "";
            object v = row[col.Field];
            if (v == null || v == DBNull.Value) return "";
            if (col.Format.Length > 0 && v is IFormattable) return ((IFormattable)v).ToString(col.Format, CultureInfo.CurrentCulture);
            return v.ToString();
        }

        private static float Bottom(List<ReportLayoutText> band)
        {
            float b = 0;
            foreach (ReportLayoutText t in band) b = Math.Max(b, t.Bounds.Bottom);
            return b;
        }

        private static void Place(List<ReportLayoutText> page, List<ReportLayoutText> band, float x, float y)
        {
            foreach (ReportLayoutText t in band)
            {
                page.Add(new ReportLayoutText { Text = t.Text, Font = t.Font, Color = t.Color, BackColor = t.BackColor, BorderColor = t.BorderColor,
                    Alignment = t.Alignment, Bounds = new RectangleF(t.Bounds.X + x, t.Bounds.Y + y, t.Bounds.Width, t.Bounds.Height) });
            }
        }

        /// <summary>Lays the rows out: page header and footer on every page, the body texts, then the
        /// table with its header repeated on each page, then the tail.</summary>
        internal void Paginate()
        {
            List<List<ReportLayoutText>> result = new List<List<ReportLayoutText>>();
            float left = MarginLeft;
            float top = MarginTop + PageHeaderHeight;
            float bottom = PageSizePoints.Height - MarginBottom - PageFooterHeight;
            List<ReportLayoutText> page = null;
            float y = 0;
            Action newPage = delegate
            {
                page = new List<ReportLayoutText>();
                result.Add(page);
                y = top;
            };
            newPage();
            Place(page, Body, left, y);
            y += Math.Max(Bottom(Body), TableY);

            // The rows as laid out: the data source may be refilled for another report later.
            DataTable table = Table();
            rows = table = table == null ? null : table.Copy();
            if (ShowTable && Columns.Count > 0)
            {
                bool header = false;
                int count = table == null ? 0 : table.Rows.Count;
                for (int r = -1; r < count; r++)
                {
                    if (!header || y + DataRowHeight > bottom)
                    {
                        if (header || y + HeaderRowHeight + DataRowHeight > bottom && y > top) newPage();
                        AddRow(page, left + TableX, y, true, null);
                        y += HeaderRowHeight;
                        header = true;
                    }
                    if (r < 0) continue;
                    AddRow(page, left + TableX, y, false, table.Rows[r]);
                    y += DataRowHeight;
                }
            }
            float tail = Bottom(Tail);
            if (Tail.Count > 0 && y + tail > bottom && y > top) newPage();
            Place(page, Tail, left, y);

            foreach (List<ReportLayoutText> p in result)
            {
                Place(p, PageHeader, left, MarginTop);
                Place(p, PageFooter, left, bottom);
            }
            lock (pages)
            {
                pages.Clear();
                pages.AddRange(result);
            }
        }

        private void AddRow(List<ReportLayoutText> page, float x, float y, bool header, DataRow row)
        {
            foreach (ReportLayoutColumn col in Columns)
            {
                ReportLayoutText t = new ReportLayoutText();
                t.Bounds = new RectangleF(x, y, col.Width, header ? HeaderRowHeight : DataRowHeight);
                t.Text = header ? col.Header : Cell(row, col);
                t.Font = header ? HeaderFont : DataFont;
                t.Color = header ? col.HeaderColor : col.Color;
                t.BackColor = header ? col.HeaderBackColor : col.BackColor;
                t.BorderColor = GridColor;
                t.Alignment = header ? StringAlignment.Center : col.Alignment;
                page.Add(t);
                x += col.Width;
            }
        }

        private static string Resolve(string text, int page, int total)
        {
            return text.Replace("[PageNumber]", page.ToString()).Replace("[TotalPages]", total.ToString());
        }

        private List<ReportLayoutText> Page(int page, out int total)
        {
            lock (pages)
            {
                total = pages.Count;
                return page >= 1 && page <= total ? pages[page - 1] : new List<ReportLayoutText>();
            }
        }

        internal bool PageContains(int page, string text)
        {
            int total;
            foreach (ReportLayoutText t in Page(page, out total))
                if (Resolve(t.Text, page, total).IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0) return true;
            return false;
        }

        /// <summary>Draws a page in points; find is highlighted. Print layout also draws the margins.</summary>
        internal void DrawPage(Graphics g, int page, bool printLayout, string find)
        {
            int total;
            if (printLayout)
            {
                using (Pen p = new Pen(Color.LightGray) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dot })
                    g.DrawRectangle(p, MarginLeft, MarginTop, PageSizePoints.Width - MarginLeft - MarginRight, PageSizePoints.Height - MarginTop - MarginBottom);
            }
            foreach (ReportLayoutText t in Page(page, out total))
            {
                string text = Resolve(t.Text, page, total);
                if (!t.BackColor.IsEmpty && t.BackColor.A > 0)
                    using (Brush b = new SolidBrush(t.BackColor)) g.FillRectangle(b, t.Bounds);
                if (!string.IsNullOrEmpty(find) && text.IndexOf(find, StringComparison.CurrentCultureIgnoreCase) >= 0)
                    g.FillRectangle(Brushes.Yellow, t.Bounds);
                if (!t.BorderColor.IsEmpty)
                    using (Pen p = new Pen(t.BorderColor, 0.5f)) g.DrawRectangle(p, t.Bounds.X, t.Bounds.Y, t.Bounds.Width, t.Bounds.Height);
                using (StringFormat sf = new StringFormat { Alignment = t.Alignment, LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter })
                using (Brush b = new SolidBrush(t.Color))
                using (Font f = new Font(t.Font.FontFamily, t.Font.SizeInPoints, t.Font.Style, GraphicsUnit.Point))
                {
                    // Inset by 2 points on both sides, unless the text fits its box only without them: a box
                    // measured for its text shows it whole.
                    RectangleF box = RectangleF.Inflate(t.Bounds, -2, 0);
                    float width = g.MeasureString(text, f, PointF.Empty, StringFormat.GenericTypographic).Width;
                    if (width > box.Width && width <= t.Bounds.Width)
                        box = t.Bounds;
                    g.DrawString(text, f, b, box, sf);
                }
            }
        }

        /// <summary>A document that prints every page, on paper of the layout's size.</summary>
        internal PrintDocument CreatePrintDocument()
        {
            PrintDocument doc = new PrintDocument();
            doc.DocumentName = DisplayName ?? "Report";
            doc.DefaultPageSettings.PaperSize = new PaperSize("Report", (int)(PageSizePoints.Width / 72f * 100f), (int)(PageSizePoints.Height / 72f * 100f));
            doc.DefaultPageSettings.Margins = new Margins(0, 0, 0, 0);
            int next = 1;
            doc.BeginPrint += delegate { next = 1; };
            doc.PrintPage += delegate (object s, PrintPageEventArgs e)
            {
                e.Graphics.PageUnit = GraphicsUnit.Point;
                DrawPage(e.Graphics, next, false, "");
                next++;
                e.HasMorePages = next <= GetTotalPages();
            };
            return doc;
        }

        /// <summary>Renders the laid-out report: "PDF" or "Excel" (Excel 2003 XML spreadsheet). deviceInfo is
        /// not read: page size and margins are the layout's.</summary>
        public byte[] Render(string format, string deviceInfo, out string mimeType, out string encoding,
                             out string fileNameExtension, out string[] streams, out Warning[] warnings)
        {
            encoding = null;
            streams = new string[0];
            warnings = new Warning[0];
            if (GetTotalPages() == 0) Paginate();
            if (string.Equals(format, "PDF", StringComparison.OrdinalIgnoreCase))
            {
                mimeType = "application/pdf";
                fileNameExtension = "pdf";
                return RenderPdf();
            }
            if (string.Equals(format, "Excel", StringComparison.OrdinalIgnoreCase))
            {
                mimeType = "application/vnd.ms-excel";
                fileNameExtension = "xls";
                return RenderExcel();
            }
            throw new NotSupportedException("Rendering format " + format + " is not supported.");
        }

        private static iTextSharp.text.pdf.BaseFont PdfFont()
        {
            if (pdfFont == null)
            {
                string ttf = "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf";
                pdfFont = File.Exists(ttf)
                    ? iTextSharp.text.pdf.BaseFont.CreateFont(ttf, iTextSharp.text.pdf.BaseFont.IDENTITY_H, iTextSharp.text.pdf.BaseFont.EMBEDDED)
                    : iTextSharp.text.pdf.BaseFont.CreateFont(iTextSharp.text.pdf.BaseFont.HELVETICA, iTextSharp.text.pdf.BaseFont.CP1252, false);
            }
            return pdfFont;
        }

        private byte[] RenderPdf()
        {
            float h = PageSizePoints.Height;
            using (MemoryStream ms = new MemoryStream())
            {
                iTextSharp.text.Document doc = new iTextSharp.text.Document(new iTextSharp.text.Rectangle(PageSizePoints.Width, h), 0, 0, 0, 0);
                iTextSharp.text.pdf.PdfWriter writer = iTextSharp.text.pdf.PdfWriter.GetInstance(doc, ms);
                doc.Open();
                iTextSharp.text.pdf.PdfContentByte cb = writer.DirectContent;
                iTextSharp.text.pdf.BaseFont font = PdfFont();
                int total = GetTotalPages();
                for (int p = 1; p <= total; p++)
                {
                    if (p > 1) doc.NewPage();
                    int t;
                    foreach (ReportLayoutText item in Page(p, out t))
                    {
                        RectangleF r = item.Bounds;
                        if (!item.BackColor.IsEmpty && item.BackColor.A > 0)
                        {
                            cb.SetRgbColorFill(item.BackColor.R, item.BackColor.G, item.BackColor.B);
                            cb.Rectangle(r.X, h - r.Bottom, r.Width, r.Height);
                            cb.Fill();
                        }
                        if (!item.BorderColor.IsEmpty)
                        {
                            cb.SetLineWidth(0.5f);
                            cb.SetRgbColorStroke(item.BorderColor.R, item.BorderColor.G, item.BorderColor.B);
                            cb.Rectangle(r.X, h - r.Bottom, r.Width, r.Height);
                            cb.Stroke();
                        }
                        string text = Resolve(item.Text, p, t);
                        if (text.Length == 0) continue;
                        float size = item.Font.SizeInPoints;
                        int align = item.Alignment == StringAlignment.Center ? iTextSharp.text.Element.ALIGN_CENTER
                                  : item.Alignment == StringAlignment.Far ? iTextSharp.text.Element.ALIGN_RIGHT : iTextSharp.text.Element.ALIGN_LEFT;
                        float x = align == iTextSharp.text.Element.ALIGN_CENTER ? r.X + r.Width / 2 : align == iTextSharp.text.Element.ALIGN_RIGHT ? r.Right - 2 : r.X + 2;
                        cb.BeginText();
                        cb.SetFontAndSize(font, size);
                        cb.SetRgbColorFill(item.Color.R, item.Color.G, item.Color.B);
                        cb.ShowTextAligned(align, text, x, h - r.Y - r.Height / 2 - size / 3, 0);
                        cb.EndText();
                    }
                }
                doc.Close();
                return ms.ToArray();
            }
        }

        private byte[] RenderExcel()
        {
            const string ss = "urn:schemas-microsoft-com:office:spreadsheet";
            using (MemoryStream ms = new MemoryStream())
            {
                XmlWriterSettings settings = new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) };
                using (XmlWriter w = XmlWriter.Create(ms, settings))
                {
                    w.WriteStartDocument();
                    w.WriteProcessingInstruction("mso-application", "progid=\"Excel.Sheet\"");
                    w.WriteStartElement("", "Workbook", ss);
                    w.WriteAttributeString("xmlns", "ss", null, ss);
                    w.WriteStartElement("", "Worksheet", ss);
                    string name = string.IsNullOrEmpty(DisplayName) ? "Report" : DisplayName;
                    w.WriteAttributeString("ss", "Name", ss, name.Length > 31 ? name.Substring(0, 31) : name);
                    w.WriteStartElement("", "Table", ss);
                    foreach (ReportLayoutText t in Body) Row(w, ss, new string[] { Resolve(t.Text, 1, 1) });
                    DataTable table = rows;
                    if (ShowTable && Columns.Count > 0)
                    {
                        Row(w, ss, Columns.ConvertAll(c => c.Header).ToArray());
                        if (table != null)
                            foreach (DataRow row in table.Rows)
                                Row(w, ss, Columns.ConvertAll(c => Cell(row, c)).ToArray());
                    }
                    foreach (ReportLayoutText t in Tail) Row(w, ss, new string[] { Resolve(t.Text, 1, 1) });
                    w.WriteEndElement();
                    w.WriteEndElement();
                    w.WriteEndElement();
                    w.WriteEndDocument();
                }
                return ms.ToArray();
            }
        }

        private static void Row(XmlWriter w, string ss, string[] cells)
        {
            w.WriteStartElement("", "Row", ss);
            foreach (string c in cells)
            {
                double d;
                bool number = double.TryParse(c, NumberStyles.Float, CultureInfo.InvariantCulture, out d);
                w.WriteStartElement("", "Cell", ss);
                w.WriteStartElement("", "Data", ss);
                w.WriteAttributeString("ss", "Type", ss, number ? "Number" : "String");
                w.WriteString(c);
                w.WriteEndElement();
                w.WriteEndElement();
            }
            w.WriteEndElement();
        }
    }
}
