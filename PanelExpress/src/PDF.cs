/*
 * Turns a GDI bitmap handle into a one-page PDF sized to the image, with an optional footer
 * holding a rule, a caption and a timestamp. SavePic2Pdf does the work: it sizes the page, embeds
 * the image, draws the footer on the writer's direct content, then closes the document.
 * BaseFontAndSize picks a TrueType file by culture name, from the Windows font folder or, when
 * windir is unset, from a Linux font folder. ITextSharpFont2Font only serves to measure the
 * timestamp's width. The result is 0 on success, -1 when the font file is absent and -2 after any
 * exception, whose message is shown in a box.
 */
using System;
using System.Data.OleDb;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Drawing;
using System.Drawing.Imaging;
using iTextSharp.text.pdf;
using iTextSharp.text;

namespace PanelExpress
{
    public class PDF
    {
        /// <summary>
        /// attr is a bit set: bit 0 adds the caption and bit 1 the timestamp, while any nonzero
        /// value also draws the separator line and reserves footer height.
        /// </summary>
        public static int SavePic2Pdf(ushort screenNo, String screenName, IntPtr hCurrentScreen, String fileName, uint attr)
        {

            try
            {
                Bitmap screenBitmap = Bitmap.FromHbitmap(hCurrentScreen);
                int pageHeight = 0;

                // The page is the image plus 10-point margins on each side, and nonzero attr adds
                // 40 more below. An 800x600 bitmap with attr = 1 gives an 820x660 page.
                if (attr != 0)
                {
                    pageHeight = screenBitmap.Height + 60;
                }
                else
                {
                    pageHeight = screenBitmap.Height + 20;
                }

                Document doc = new Document(new iTextSharp.text.Rectangle(0, 0, screenBitmap.Width + 20, pageHeight), 10, 10, 10, 10);
                PdfWriter pw = PdfWriter.GetInstance(doc, new FileStream(fileName, FileMode.Create));
                doc.Open();
                MemoryStream stream = new MemoryStream();
                screenBitmap.Save(stream, ImageFormat.Bmp);
                iTextSharp.text.Image photo = iTextSharp.text.Image.GetInstance(stream.ToArray());
                doc.Add(photo);
                stream.Close();

                // Both names refer to the same direct content layer, so the line and text are
                // drawn at absolute coordinates over the laid-out image.
                PdfContentByte cb = pw.DirectContent;
                PdfContentByte cblines = pw.DirectContent;

                if (attr != 0)
                {
                    // doc.Bottom is the bottom margin edge (10 here), so the rule lies at y = 50,
                    // across the width between the margins.
                    cblines.MoveTo(doc.LeftMargin, doc.Bottom + 40);
                    cblines.LineTo(doc.PageSize.Width - doc.RightMargin, doc.Bottom + 40);
                    cblines.Stroke();
                }

                // Size 15 and style 0; the culture name chooses which font file is loaded.
                iTextSharp.text.Font f = BaseFontAndSize(PEVistaStyleForm.s_resourceCulture.Name, 15, 0, iTextSharp.text.BaseColor.Black);

                if (f == null)
                {
                    return -1;
                }

                if ((attr & 0x00000001) == 0x00000001)
                {
                    // Screen "Main", number 3, 800x600 gives "Main(#3);800x600", placed at y =
                    // Bottom + 20, below the rule.
                    Phrase p = new Phrase(screenName + "(#" + screenNo.ToString() + ");" + screenBitmap.Width.ToString() + "x" + screenBitmap.Height.ToString(), f);
                    ColumnText.ShowTextAligned(cb, Element.ALIGN_LEFT, p, doc.LeftMargin, doc.Bottom + 20, 0);
                }

                if ((attr & 0x00000002) == 0x00000002)
                {
                    String dateTimeString = DateTime.Now.ToString();
                    Phrase p2 = new Phrase(dateTimeString, f);
                    // The bitmap's Graphics only measures the string in pixels with a GDI font of
                    // the same family and size. Half that width plus 35 is taken from the right
                    // edge to give the left x of the text.
                    Graphics g = Graphics.FromImage(screenBitmap);
                    g.PageUnit = GraphicsUnit.Pixel;
                    System.Drawing.SizeF sz = g.MeasureString(dateTimeString, ITextSharpFont2Font(f));
                    ColumnText.ShowTextAligned(cb, Element.ALIGN_LEFT, p2, doc.Right - 35 - sz.Width / 2, doc.Bottom + 20, 0);
                }

                doc.Close();
                
                
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return -2;
            }
            return 0;
        }

        static System.Drawing.Font ITextSharpFont2Font(iTextSharp.text.Font font)
        {
            return new System.Drawing.Font(font.Familyname, font.Size);
        }

        /// <summary>
        /// Returns null when the chosen file is missing, which makes the caller return -1.
        /// </summary>
        static iTextSharp.text.Font BaseFontAndSize(string language, int size, int style,  iTextSharp.text.BaseColor baseColor)
        {
            string fontDir = Environment.GetEnvironmentVariable("windir") + @"\fonts\";
            string strFontName = "";
            string fileFullName = "";

            switch (language)
            {
                case "zh-CN":
                case "zh-Hans":
                    strFontName = "simsun.ttc";//大宋体
                    // The ",1" suffix picks the face at index 1 inside the .ttc collection, and
                    // this suffixed string is the one passed to CreateFont.
                    fileFullName = fileFullName + fontDir + strFontName + ",1";
                    break;
                case "zh-TW":
                case "zh-HK":
                case "zh-MO":
                case "zh-SG":
                case "zh-Hant":
                    strFontName = "mingliu.ttc";//细明体
                    fileFullName = fileFullName + fontDir + strFontName + ",1";
                    break;
                case "en":
                case "en-US":
                case "en-GB":
                case "en-CA":
                    strFontName = "times.ttf";//times new roman字体
                    fileFullName = fileFullName + fontDir + strFontName;
                    break;
                default:
                    strFontName = "times.TTF";
                    fileFullName = fileFullName + fontDir + strFontName;
                    break;
            }
            // No %windir% outside Windows: Debian's fonts stand in (DroidSansFallback covers Chinese).
            if (Environment.GetEnvironmentVariable("windir") == null)
            {
                fontDir = "/usr/share/fonts/truetype/";
                strFontName = language.StartsWith("zh") ? "droid/DroidSansFallbackFull.ttf" : "dejavu/DejaVuSerif.ttf";
                fileFullName = fontDir + strFontName;
            }
            // The check uses the bare path without the collection index, since ",1" is not part of
            // the file name.
            if (!File.Exists(fontDir + strFontName))
            {
                return null;
            }

            //参数true的解释：true if the font is to be embedded in the PDF. Loading an embedded font may be slow the first time it is loaded.
            //True表示将字体以文件形式嵌入到生成的PDF文档中，如果字体大的话此文档会特别大；
            //False表示将该字体设置设置为系统的默认字体，所以在PDF文档里面看到的字体可能仅仅是一种替代样式，和实际看到的会有些区别。
            BaseFont bf = BaseFont.CreateFont(fileFullName, BaseFont.IDENTITY_H, false);

            //字体样式，取值有ITALIC、STRIKETHRU 、UNDERLINE 、NORMAL 
            int realStyle = 0;
            // Styles below -1 become 0, and -1 and above pass through unchanged.
            if (style < -1)
            {
                realStyle = 0;
            }
            else
            {
                realStyle = style;
            }

            return new iTextSharp.text.Font(bf, size, realStyle, baseColor);
        }
    }
}
