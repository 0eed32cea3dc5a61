using System;
using System.IO;
using System.Globalization;
using System.Resources;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing;
using System.Drawing.Printing;

namespace PanelExpress
{
    public class PDF
    {

        /// <summary>
        /// Returns 0 on success, -1 when no font file exists for the UI culture, and -2 after any
        /// exception, whose message has already been shown.
        /// </summary>
        public static int SavePic2Pdf(UInt16 screenNo, string screenName, IntPtr hCurrentScreen, string fileName, uint attr)
        {
            try
            {
                Bitmap picture = Bitmap.FromHbitmap(hCurrentScreen);

                int docHeight = 0;
                // Any nonzero attr adds 40 to the page height for the footer line and captions.
                // With 10 margins, an 800x600 capture and attr 1 give an 820x660 page.
                if (attr != 0)
                {
                    docHeight = picture.Height + 60;
                }
                else
                {
                    docHeight = picture.Height + 20;
                }

                Document doc = new Document(new iTextSharp.text.Rectangle(0, 0, picture.Width + 20, docHeight), 10, 10, 10, 10);
                PdfWriter writer = PdfWriter.GetInstance(doc, new FileStream(fileName, FileMode.Create));
                doc.Open();

                MemoryStream msPic = new MemoryStream(); 
                picture.Save(msPic, System.Drawing.Imaging.ImageFormat.Bmp); 
                iTextSharp.text.Image i = iTextSharp.text.Image.GetInstance(msPic.GetBuffer(), true); 
                doc.Add(i); 

                
                msPic.Close();

                PdfContentByte cb = writer.DirectContent;

                PdfContentByte cb3 = writer.DirectContent;
                if (attr != 0)
                {
                    // The separator lies 40 above the bottom margin, i.e. 50 from the page edge,
                    // with the caption baseline 20 below it.
                    cb3.MoveTo(doc.LeftMargin, doc.Bottom + 40);
                    cb3.LineTo(doc.PageSize.Width - doc.RightMargin, doc.Bottom + 40);
                    cb3.Stroke();
                }


                iTextSharp.text.Font cb_font3 = PDF.BaseFontAndSize(CultureInfo.CurrentUICulture.Name, 15, 0, iTextSharp.text.BaseColor.BLACK);
                if (null == cb_font3)
                    return -1;

                Phrase p;
                // Bit 0 adds "name(#number);WxH", e.g. "Main(#3);800x600". Bit 1 adds the current
                // time.
                if ((attr & 1) == 1)
                {
                    p = new Phrase(screenName + "(#" + screenNo + ")" + ";" + picture.Width.ToString() + "x" + picture.Height.ToString(), cb_font3);
                    ColumnText.ShowTextAligned(cb, Element.ALIGN_LEFT, p, doc.LeftMargin, doc.Bottom + 20, 0);
                }

                if ((attr & 2) == 2)
                {
                    SizeF sizef;
                    string cur_time = DateTime.Now.ToString();
                    Phrase time = new Phrase(cur_time, cb_font3);
                    Graphics e = Graphics.FromImage(picture);
                    e.PageUnit = GraphicsUnit.Pixel;
                    // The time is measured with a System.Drawing font of the same family and size
                    // to center it on a point 35 left of the right margin.
                    sizef = e.MeasureString(cur_time, ITextSharpFont2Font(cb_font3));
                    ColumnText.ShowTextAligned(cb, Element.ALIGN_LEFT, time, doc.Right - 35 - (sizef.Width / 2), doc.Bottom + 20, 0);
                }
                
                doc.Close();
            }
            catch (Exception err)
            {
               MessageBox.Show(err.Message);
               return -2;
            }

            return 0;
        }

        private static System.Drawing.Font ITextSharpFont2Font(iTextSharp.text.Font font)
        {
            System.Drawing.Font drawingFont = new System.Drawing.Font(font.Familyname, font.Size);
            return drawingFont;
        }

        static private iTextSharp.text.Font BaseFontAndSize(string language, int size, int style, iTextSharp.text.BaseColor baseColor)
        {

            BaseFont bf;
            iTextSharp.text.Font font = null;

            string winDir = System.Environment.GetEnvironmentVariable("windir");
            string myFontPath = winDir + "\\fonts\\";
            string myFontName = "";
            string myFontItem = "";
            // Only the neutral name "en" picks Times. Cultures such as "en-US" fall to the default
            // font.
            switch (language)
            {
                case "zh-CN":
                    myFontName = "simsun.ttc";
                    // The ",1" suffix selects the second face in the TrueType collection. The
                    // existence check uses the path without that suffix.
                    myFontItem = myFontPath + myFontName + ",1";
                    break;
                case "zh-TW":
                    myFontName = "mingliu.ttc";
                    myFontItem = myFontPath + myFontName + ",1";
                    break;
                case "en":
                    myFontName = "times.ttf";
                    myFontItem = myFontPath + myFontName;
                    break;
                default:
                    myFontName = "SIMYOU.TTF";
                    myFontItem = myFontPath + myFontName;
                    break;
            }
            if (!File.Exists(myFontPath + myFontName))
            {
                return null;
            }

            bf = BaseFont.CreateFont(myFontItem, BaseFont.IDENTITY_H, false);

            int finalStyle;
            // Any style below -1 is replaced by 0 (normal); -1 and above pass through unchanged.
            if (style < -1)
            {
                finalStyle = 0;
            }
            else
            {
                finalStyle = style;
            }
            font = new iTextSharp.text.Font(bf, size, finalStyle, baseColor);
            return font;
        }
    }
}
