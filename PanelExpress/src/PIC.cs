/*
 * Loads one image file into a static bitmap and later paints it onto a device context, scaled by a
 * zoom percentage and offset. Load must succeed before Draw; both return 0 on success, -1 on
 * missing input and -2 when an exception is caught.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace PanelExpress
{
	public class PIC
	{
		static private IntPtr sourceHDC = IntPtr.Zero;
		static Bitmap sourceBitmap;
		static private IntPtr parentHwnd = IntPtr.Zero;

		public static int Load(string fileName, IntPtr w, IntPtr h)
		{
			if (System.IO.File.Exists(fileName) == false)
			{
				return -1;
			}
			try
			{
				// Only one image is held, so the previous bitmap is released before it is
				// replaced.
				if (sourceBitmap != null)
				{
					sourceBitmap.Dispose();
				}
				sourceBitmap = (Bitmap)Bitmap.FromFile(fileName);
				// Width and height are written as ints into memory the caller supplies.
				Marshal.StructureToPtr(sourceBitmap.Width, w, true);
				Marshal.StructureToPtr(sourceBitmap.Height, h, true);
			}
			catch(Exception ex)
			{
				string ss_message = ex.Message;
				return -2;
			}
			return 0;
		}

		public static int Draw(IntPtr obj, IntPtr dm, IntPtr hdc)
		{
			if (obj == IntPtr.Zero || dm == IntPtr.Zero || hdc == IntPtr.Zero)
			{
				return -1;
			}
			try
			{
				GraphicDisplay4PE_PV ps = (GraphicDisplay4PE_PV)Marshal.PtrToStructure(obj, typeof(GraphicDisplay4PE_PV));
				GraphicDisplay_DM dm_value = (GraphicDisplay_DM)Marshal.PtrToStructure(dm, typeof(GraphicDisplay_DM));
				// The zoom rate is a percentage, so 150 gives a scale of 1.5.
				float v =  (float)(dm_value.zoomRate) / 100;
				int x = -1 * dm_value.x1;
				int y = dm_value.y1;
				Graphics g = Graphics.FromHdc(hdc);
				// The destination is the scaled bitmap size at the rectangle's top-left corner,
				// and the source origin is the offset divided by the scale. With x1 = -30 and a
				// scale of 1.5, the source x is 30 / 1.5 = 20.
				g.DrawImage(sourceBitmap, new RectangleF(ps.rect.left, ps.rect.top, sourceBitmap.Width * v, sourceBitmap.Height * v),new RectangleF( (float)x/v, (float)y/v, sourceBitmap.Width, sourceBitmap.Height), GraphicsUnit.Pixel);
				g.Dispose();
			}
			catch(Exception ex)
			{
				string ss_message = ex.Message;
				return -2;
			}
			return 0;
		}
	}
}
