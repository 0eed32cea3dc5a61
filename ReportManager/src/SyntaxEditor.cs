/*
 * A rich text box that colours keywords as the text changes. On a change it recolours the line
 * holding the caret: the line is set to black and split into words, and a word the Parser reports
 * as a keyword is coloured only when it sits between '[' and ']'. The first non-empty change
 * instead walks every line once, using each returned line length to move the caret to the next
 * line. Redraw is switched off with WM_SETREDRAW while colours change, and Up arrow keydowns are
 * swallowed.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Language;

namespace ReportManager
{
	/// <summary>
	/// Summary description for SyntaxEditor.
	/// </summary>
	internal class SyntaxEditor : System.Windows.Forms.RichTextBox
	{
		[DllImport("user32", EntryPoint = "SendMessage")]
		private static extern int SendMessage(IntPtr hwnd, int wMsg, int wParam, IntPtr lParam);

		private const int WM_SETREDRAW = 0x0b;
		private const int WM_CHAR = 0x0102;
		private const int WM_KEYDOWN = 0x0100;

		private int line = 0;
		private Parser parser;
		private System.ComponentModel.IContainer components;
		private bool isInit = true;


		public SyntaxEditor()
			:base()
		{
			// 该调用是 Windows.Forms 窗体设计器所必需的。
			InitializeComponent();
		}

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs pe)
		{
			base.OnPaint (pe);
		}

		/// <summary>
		/// Returning true marks an Up keydown as handled, so the Up arrow does nothing here; other
		/// keys go to the base class.
		/// </summary>
		protected override bool ProcessKeyEventArgs(ref System.Windows.Forms.Message m)
		{
			int keyValue = m.WParam.ToInt32();

			if(m.Msg == WM_KEYDOWN)
			{
				if( keyValue == (int)(System.Windows.Forms.Keys.Up))
				{					
					return true;
				}
			}

			return base.ProcessKeyEventArgs (ref m);
		}

		/// <summary>
		/// Returns the caret line's length plus one for its line break, which OnTextChanged adds up
		/// to reach the next line's start.
		/// </summary>
		private int SetKeywordColor()
		{ 
			int start = this.SelectionStart;
			line = this.GetLineFromCharIndex( start );
			string s = this.Lines[ line ];
            
			int position = 0;
			for( int i = 0; i < line; i++ )
				position += this.Lines[ i ].Length + 1;

			//字符串处理，先将该行文字置成黑色。
			SendMessage( this.Handle, WM_SETREDRAW, 0, IntPtr.Zero );
			this.SelectionStart = position;
			this.SelectionLength = s.Length;
			this.SelectionColor = Color.Black;
			this.SelectionStart = start;
			this.SelectionLength = 0;

			//按空格分割字符串，逐个检查关键词，然后用颜色呈现。

			char[] sep = { ' ','.','\n','(',')', '}','{','"', '[', ']' };

			string[] sArr = s.Split( sep );
            

			Color cl;
			
			parser = new Parser();
			for( int i = 0; i < sArr.Length; i++ )
			{
				cl = System.Drawing.Color.Black;

				if( parser.IsKeyWord( sArr[i], ref cl ) )
				{
					int pos = 0;
					
					for(int j = 0; j < i; j++)
					{
						pos += sArr[j].Length;
					}

					// pos is the word's offset in s: the lengths of the earlier pieces plus one
					// separator each. Example: "[a] b" splits into "", "a", "", "b"; for "a", pos
					// is 1, IndexOf finds 1, and the neighbours '[' and ']' make it coloured.
					pos += i;
					int index = s.IndexOf( sArr[i], pos );

					char ch1 = '#';
					char ch2 = '#';

					// A word at index 0 has no character before it, so it is never coloured.
					if( index > 0 )
					{
						if( index - 1 > -1 )
						{
							ch1 = s[index - 1];
						}
						if( index + sArr[i].Length < s.Length )
						{
							ch2 = s[index + sArr[i].Length];
						}

						if(ch1 == '[' && ch2 == ']')
						{
							this.SelectionStart = position + index;
							this.SelectionLength = sArr[i].Length;
							this.SelectionColor = cl;
							// The caret is restored with black selected, so text typed next starts
							// in black.
							this.SelectionStart = start;
							this.SelectionLength = 0;
							this.SelectionColor = Color.Black;
						}
					}
	  			} 
                
			}

			SendMessage( Handle, WM_SETREDRAW, 1, IntPtr.Zero );

			Refresh();

			return s.Length + 1;
		}

		protected override void OnTextChanged(EventArgs e)
		{
			//计算有无关键词
			if( this.Text != "" )
			{
				// isInit makes the full pass happen only once; later changes recolour only the
				// caret line.
				if(this.isInit)
				{
					int count = this.Lines.Length;
					int position = 0;
					for( int i = 0; i < count; i++ )
					{
						this.SelectionStart = position;
						position += SetKeywordColor();
					}	

					this.isInit = false;
				}
				else
				{
					SetKeywordColor();
				}
			}

			base.OnTextChanged( e );
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
