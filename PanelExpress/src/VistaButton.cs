/*
 * A Windows Forms user control that draws a button as clickable text with a coloured glow over a
 * background image. It keeps a visual state in mButtonState (None, Hover or Pressed). Mouse, focus
 * and Space key events change that state, swap the background image to match it, and drive two
 * timers that move mGlowAlpha between 0 and 255. Paint draws the text and then the glow from the
 * current state and alpha. The value of PanelSim.nOemNum picks the control's outline (rectangle
 * when it is 50, ellipse otherwise) and which set of images GetImage returns. Click is raised here
 * only for a Space key release, through the calledbykey flag.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using PanelExpress.Properties;

namespace PanelExpress {
      /// <summary>
      /// Makes Click the event the forms designer picks when it creates a default handler for this
      /// control.
      /// </summary>
      [System.ComponentModel.DefaultEvent("Click")]
      public class VistaButton : System.Windows.Forms.UserControl {

              /// <summary>
              /// Sets up the timers and event wiring first, then the paint styles, transparency and
              /// fade speed.
              /// </summary>
              public VistaButton() {
                  InitializeComponent();


                  // UserPaint with AllPaintingInWmPaint hands all drawing to VistaButton_Paint.
                  // ResizeRedraw repaints on every size change. Selectable lets the control take
                  // focus, which the GotFocus and LostFocus handlers need.
                  // SupportsTransparentBackColor is set in the same call.
                  this.SetStyle ( System.Windows.Forms.ControlStyles.AllPaintingInWmPaint
                                 | System.Windows.Forms.ControlStyles.DoubleBuffer
                                 | System.Windows.Forms.ControlStyles.ResizeRedraw
                                 | System.Windows.Forms.ControlStyles.Selectable
                                 | System.Windows.Forms.ControlStyles.SupportsTransparentBackColor
                                 | System.Windows.Forms.ControlStyles.UserPaint, true);


                  // The transparent back colour can only be set after SupportsTransparentBackColor
                  // is enabled above, so these two steps must stay in this order.
                  this.BackColor = System.Drawing.Color.Transparent;

                  // Each timer tick moves the glow alpha by 30. At 30 ms per tick, a full fade-in
                  // from 0 takes nine ticks, about 270 ms.
                  mFadeIn.Interval  = 30;
                  mFadeOut.Interval = 30;
              }

              //-----------------------------------//
              // Designer Properties

              private string                             m_strBkImgSrcName = string.Empty;

              [System.ComponentModel.Category("Text")]
              [System.ComponentModel.Description("The text that is displayed on the button.")]
              public string ButtonText {
                    get { return mText; }
                    // Invalidate makes the next paint draw the new text.
                    set { mText = value; this.Invalidate(); }
              }

              private System.Drawing.ContentAlignment  mTextAlign = System.Drawing.ContentAlignment.MiddleCenter;

              [System.ComponentModel.Category("Text"),
              System.ComponentModel.DefaultValue(typeof(ContentAlignment), "MiddleCenter"),
              System.ComponentModel.Description("The alignment of the button text that is displayed on the control.")]
              public System.Drawing.ContentAlignment TextAlign {
                get {
                    return mTextAlign;
                }
                set {
                    // StringFormatAlignment turns this value into a StringFormat each time the
                    // text is drawn.
                    mTextAlign = value;
                    this.Invalidate();
                }
              }


              /// <summary>
              /// Setting this name also loads the matching normal-state image through GetImage.
              /// ChangeBackGroundImage later builds the hover and pressed resource names from it.
              /// </summary>
              [System.ComponentModel.Category("Appearance"),
              System.ComponentModel.DefaultValue(""),
              System.ComponentModel.Description("The resource name of the button image in current button namespace.")]
              public string  ButtonImageSourceName {
                    get { return m_strBkImgSrcName; }
                    set { 
                            m_strBkImgSrcName = value;
                            // GetImage only checks whether the name is exactly "Open". Any other
                            // name, the empty default included, gives the Run image of the current
                            // image set.
                            this.BackgroundImage = GetImage(m_strBkImgSrcName);
                    }
              }

              /// <summary>
              /// Browsable(false) hides this from the property grid, so designers set the image
              /// through ButtonImageSourceName. The setter still passes any value straight to the
              /// base control.
              /// </summary>
              [System.ComponentModel.Category("Appearance"),
              System.ComponentModel.Browsable(false),
              System.ComponentModel.DefaultValue("")]
              public override System.Drawing.Image BackgroundImage {

                      get {
                              return base.BackgroundImage;
                      }
                      set {
                               // Use ButtonImageSourceName to set the image for button.
                               base.BackgroundImage = value;
                      }
              }

              private Color m_HoverGlowColor   = System.Drawing.Color.White;

              [System.ComponentModel.Category("Appearance"),
               System.ComponentModel.DefaultValue(typeof(Color), "255,255,255"),
               System.ComponentModel.Description("The colour that the button glows when the mouse is inside the client area.")]
              public System.Drawing.Color HoverGlowColor {
                  get {

                      return m_HoverGlowColor;
                  }
                  set {

                      // Used only while the button is not pressed. The glow alpha then scales how
                      // strongly this colour shows at the glow's centre.
                      m_HoverGlowColor = value;
                      this.Invalidate();
                  }
              }

              private Color m_PressedGlowColor = System.Drawing.Color.Black;

              [System.ComponentModel.Category("Appearance"),
               System.ComponentModel.DefaultValue(typeof(Color), "0,0,0"),
               System.ComponentModel.Description("The colour that the button glows when the mouse is pressed.")]
              public System.Drawing.Color PressedGlowColor {
                  get {

                      return m_PressedGlowColor;
                  }

                  set {

                      // While pressed, this colour forms a ring: fully transparent at the centre
                      // and alpha 80 at the edge of the gradient.
                      m_PressedGlowColor = value;
                      this.Invalidate();
                  }
              }

              //-----------------------------------//

              private bool calledbykey = false;
              /// <summary>
              /// Shared by the event handlers, ChangeBackGroundImage and DrawGlow. It picks both
              /// the background image and the glow style.
              /// </summary>
              private State mButtonState = State.None;
              /// <summary>
              /// Both timers are created in InitializeComponent and started or stopped only by the
              /// mouse and key handlers. At most one of them runs at a time.
              /// </summary>
              private System.Windows.Forms.Timer mFadeIn;
              private System.Windows.Forms.Timer mFadeOut;
              /// <summary>
              /// Stays within 0 to 255 because of the clamps in the tick handlers and the fixed
              /// values set on leave and press. That range keeps Color.FromArgb in DrawGlow within
              /// its valid alpha range.
              /// </summary>
              private int mGlowAlpha = 0;
              /// <summary>
              /// Starts as null until ButtonText is set.
              /// </summary>
              private string mText;

              private System.ComponentModel.Container components = null;

              // Clean up any resources being used.
              protected override void Dispose(bool disposing) {
                  // Managed components are released only when called from Dispose(), not from a
                  // finalizer. The base class then releases the control itself.
                  if (disposing) {
                      if (components != null) {
                          components.Dispose();
                      }
                  }

                  base.Dispose(disposing);
              }

              /// <summary>
              /// Creates the timers and hooks every handler. GotFocus and LostFocus reuse the mouse
              /// enter and leave handlers, so keyboard focus gives the same hover look as the
              /// pointer.
              /// </summary>
              private void InitializeComponent() {
                  mFadeIn = new System.Windows.Forms.Timer();
                  mFadeOut = new System.Windows.Forms.Timer();
                  // 
                  // VistaButton
                  // 
                  this.Name = "VistaButton";
                  this.Size = new System.Drawing.Size(100, 32);
                  this.Paint += new System.Windows.Forms.PaintEventHandler(this.VistaButton_Paint);
                  this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.VistaButton_KeyUp);
                  this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.VistaButton_KeyDown);
                  this.MouseEnter += new System.EventHandler(this.VistaButton_MouseEnter);
                  this.MouseLeave += new System.EventHandler(this.VistaButton_MouseLeave);
                  this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.VistaButton_MouseUp);
                  this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.VistaButton_MouseDown);
                  this.GotFocus += new System.EventHandler(this.VistaButton_MouseEnter);
                  this.LostFocus += new System.EventHandler(this.VistaButton_MouseLeave);
                  mFadeIn.Tick += new System.EventHandler(mFadeIn_Tick);
                  mFadeOut.Tick += new System.EventHandler(mFadeOut_Tick);
                  this.Resize += new System.EventHandler(this.VistaButton_Resize);
              }
              



              #region Support Methods




              /// <summary>
              /// Builds the outline that VistaButton_Resize turns into the control's Region. The
              /// same setting decides the glow clip shape in DrawGlow, so the two agree.
              /// </summary>
              private System.Drawing.Drawing2D.GraphicsPath RoundRect(System.Drawing.RectangleF r) {

                      System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath();
                      System.Drawing.RectangleF bounds    = r;

                      // A value of 50 gives a plain rectangle. Every other value gives an ellipse
                      // inscribed in r.
                      int nCategory = PanelSim.nOemNum;

                      switch(nCategory)
                      {
                          case 50:
                          {
                              gp.AddRectangle(bounds);
                          }
                          break;
                          
                          default:
                          {
                              gp.AddEllipse(r.Left, r.Top, r.Width, r.Height);
                          }
                          break;
                      }

                      return gp;
              }


              /// <summary>
              /// The first switch sets the vertical placement from the row (Top, Middle or Bottom).
              /// The second sets the horizontal placement from the column. For example, BottomRight
              /// gives LineAlignment Far and Alignment Far. A value outside the nine members leaves
              /// the StringFormat defaults in place.
              /// </summary>
              private System.Drawing.StringFormat StringFormatAlignment(System.Drawing.ContentAlignment textalign) {
                  System.Drawing.StringFormat format = new System.Drawing.StringFormat();

                  switch (textalign) {
                      case System.Drawing.ContentAlignment.TopLeft:
                      case System.Drawing.ContentAlignment.TopCenter:
                      case System.Drawing.ContentAlignment.TopRight:
                          format.LineAlignment = System.Drawing.StringAlignment.Near;
                          break;
                      case System.Drawing.ContentAlignment.MiddleLeft:
                      case System.Drawing.ContentAlignment.MiddleCenter:
                      case System.Drawing.ContentAlignment.MiddleRight:
                          format.LineAlignment = System.Drawing.StringAlignment.Center;
                          break;
                      case System.Drawing.ContentAlignment.BottomLeft:
                      case System.Drawing.ContentAlignment.BottomCenter:
                      case System.Drawing.ContentAlignment.BottomRight:
                          format.LineAlignment = System.Drawing.StringAlignment.Far;
                          break;
                  }
                  switch (textalign) {
                      case System.Drawing.ContentAlignment.TopLeft:
                      case System.Drawing.ContentAlignment.MiddleLeft:
                      case System.Drawing.ContentAlignment.BottomLeft:
                          format.Alignment = System.Drawing.StringAlignment.Near;
                          break;
                      case System.Drawing.ContentAlignment.TopCenter:
                      case System.Drawing.ContentAlignment.MiddleCenter:
                      case System.Drawing.ContentAlignment.BottomCenter:
                          format.Alignment = System.Drawing.StringAlignment.Center;
                          break;
                      case System.Drawing.ContentAlignment.TopRight:
                      case System.Drawing.ContentAlignment.MiddleRight:
                      case System.Drawing.ContentAlignment.BottomRight:
                          format.Alignment = System.Drawing.StringAlignment.Far;
                          break;
                  }

                  return format;
              }


              /// <summary>
              /// Looks up an embedded resource named namespace + ".Resources." + name. For example,
              /// "Open_Hover" becomes "PanelExpress.Resources.Open_Hover".
              /// GetManifestResourceStream returns null when no resource has that exact name, and
              /// the callers check for that.
              /// </summary>
              public static System.IO.Stream  GetStream(string name) {
                  return Assembly.GetExecutingAssembly().GetManifestResourceStream(typeof(VistaButton).Namespace + ".Resources." + name);

              }


              /// <summary>
              /// Returns one of six images from the generated Resources class. PanelSim.nOemNum
              /// picks the set (8, 50 or any other value), and the name picks Open or Run within
              /// it.
              /// </summary>
              public static System.Drawing.Image GetImage(string name) {

                  int nCategory = PanelSim.nOemNum;
                  
                  switch(nCategory)
                  {
                      case 8:
                      {
                          if( "Open" == name)
                          {
                              return Resources.Open_CAST;
                          }
                          else
                          {
                              return Resources.Run_CAST;
                          }
                      }

                      case 50:
                      {
                          if( "Open" == name)
                          {
                              return Resources.Open_TALLELIO;
                          }
                          else
                          {
                              return Resources.Run_TALLELIO;
                          }
                      }
                
                      default:
                      {
                          if( "Open" == name)
                          {
                              return Resources.Open;
                          }
                          else
                          {
                              return Resources.Run;
                          }
                      }
                  }
              }


              /// <summary>
              /// Puts the background image in line with mButtonState. The event handlers must
              /// update the state before calling this method.
              /// </summary>
              public void ChangeBackGroundImage()
              {
                    switch(mButtonState)
                    {

                      case State.None:
                      {
                              // The normal state always reloads the base image through GetImage,
                              // so leaving the button restores it even after a hover or pressed
                              // image was shown.
                              BackgroundImage = GetImage(m_strBkImgSrcName);
                              break;
                      }
                    
                      // Hover looks for an embedded resource whose name has "_Hover" inserted
                      // before the last dot. For example, "Btn.png" becomes "Btn_Hover.png", and a
                      // name with no dot, such as "Open", becomes "Open_Hover". If no such
                      // resource exists, the current image is kept.
                      case State.Hover:
                      {
                              int  nLastDot = 0;

                              nLastDot = m_strBkImgSrcName.LastIndexOf(".");

                              if(  nLastDot > -1 )
                              {

                                      System.IO.Stream resStream = GetStream( m_strBkImgSrcName.Substring(0, nLastDot) 
                                                                                  + "_Hover" 
                                                                                  + m_strBkImgSrcName.Substring(nLastDot, m_strBkImgSrcName.Length - nLastDot));
                                      if(resStream != null)
                                      {
                                               BackgroundImage = System.Drawing.Image.FromStream(resStream);
                                               break;
                                      }                               
                              }
                              else
                              {
                                      System.IO.Stream resStream = GetStream( m_strBkImgSrcName + "_Hover");
                                                                                  
                                      if(resStream != null)
                                      {

                                               BackgroundImage = System.Drawing.Image.FromStream(resStream);
                                               break;
                                      }
                              }


                              break;

                      }

                      // Pressed follows the same naming rule as Hover with "_Pressed". For
                      // example, "Open" looks up "Open_Pressed", and a missing resource leaves the
                      // image unchanged.
                      case State.Pressed:
                      {
                              int  nLastDot = 0;

                              nLastDot = m_strBkImgSrcName.LastIndexOf(".");

                              if(  nLastDot > -1 )
                              {
                                      System.IO.Stream resStream = GetStream( m_strBkImgSrcName.Substring(0, nLastDot) 
                                                                                  + "_Pressed" 
                                                                                  + m_strBkImgSrcName.Substring(nLastDot, m_strBkImgSrcName.Length - nLastDot));
                                      if(resStream != null)
                                      {
                                               BackgroundImage = System.Drawing.Image.FromStream(resStream);
                                               break;
                                      }
                              }
                              else
                              {
                                      System.IO.Stream resStream = GetStream( m_strBkImgSrcName + "_Pressed");
                                      if(resStream != null)
                                      {
                                               BackgroundImage = System.Drawing.Image.FromStream(resStream);
                                      }
                              }
                      break;
                      }
                    }
              }



              /// <summary>
              /// Paints a radial gradient clipped to an inner shape. The gradient is centre-bright
              /// for hover and focus, and edge-dark for pressed.
              /// </summary>
              private void DrawGlow(System.Drawing.Graphics g) {

                  int alpha_c;
                  int alpha_s;

                  // The clip area is inset from the top-left and scaled down. For the default
                  // 100x32 size: left 100/8+1 = 13, top 32/8+3 = 7, width (100*117-40)/160 = 72,
                  // height (32*121-40)/160 = 23, using integer division throughout.
                  int width  = this.Width/8 + 1;
                  int height = this.Height/8 + 3;

                  int  nWidthc  = (this.Width*117 - 40)/160;
                  int  nHeightc = (this.Height*121- 40)/160;


                  // Set different transparent value when Pressed or Hover                            
                  // other Glow Effect parameters
                  int x, y, w, h;
                  System.Drawing.Color glowColor;
                  // Pressed uses a gradient ellipse twice the control's size, starting about 90%
                  // of a size outside it. At 100x32 that is (-90,-28,200,64), with centre alpha 0
                  // and edge alpha 80, which gives a darkened border.
                  if(this.mButtonState == State.Pressed) {
                          alpha_s = 80;
                          alpha_c = 0;

                          x = -this.Width*9/10;
                          y = -this.Height*9/10;
                          w = this.Width*2;
                          h = this.Height*2;
                          glowColor = PressedGlowColor;
                  }
                  else {
                          alpha_s = 0;
                          // Otherwise the centre alpha follows the fade: mGlowAlpha 255 gives
                          // 510/7 = 72 and 0 gives 0, with a transparent edge. The ellipse is the
                          // control's size, shifted left by Width/8 and up by Height/4.
                          alpha_c = this.mGlowAlpha*2/7;
                          x = -this.Width/8;
                          y = -this.Height/4;
                          w = this.Width;
                          h = this.Height;
                          glowColor = HoverGlowColor;
                  }  //  END 'Set different transparent value when Pressed or Hover     

                  // Set Glow Area
                  using (GraphicsPath path = new GraphicsPath())
                  {
                      int nCategory = PanelSim.nOemNum;

                      // Uses the same switch on PanelSim.nOemNum as RoundRect, so the glow takes
                      // the same rectangle or ellipse form as the control's outline.
                      switch(nCategory)
                      {
                          case 50:
                          {
                              path.AddRectangle (new System.Drawing.RectangleF(width,height,nWidthc,nHeightc));                                
                          }
                          break;
                          
                          default:
                          {
                              path.AddEllipse (width, height, nWidthc, nHeightc);
                          }
                          break;
                      }

                      // The path is disposed when the using block ends. The clip taken from it
                      // stays on the Graphics until ResetClip below.
                      g.SetClip(path);
                  } //  END of 'Set Glow Area


                  // Let Glow Fade out from the center of Button gradually  
                  using (GraphicsPath path = new GraphicsPath()) 
                  {
                      path.AddEllipse(x, y, w, h);
                      using (PathGradientBrush br = new PathGradientBrush(path)) 
                      {
                          // Centre and surround colours share glowColor and differ only in alpha,
                          // so the gradient changes only transparency.
                          br.CenterColor = System.Drawing.Color.FromArgb(alpha_c, glowColor);
                          br.SurroundColors = new Color[] { System.Drawing.Color.FromArgb(alpha_s,
                                                                                   glowColor) };
                          g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                          g.FillPath (br, path); 
                      }
                  }

                  // Clearing the clip keeps any later drawing on this Graphics from being limited
                  // to the glow shape.
                  g.ResetClip();
              }  //  END of DrawGlow



      
              /// <summary>
              /// Draws ButtonText in the fore colour inside a box inset 8 pixels at the left and
              /// top and 9 at the right and bottom. At 100x32 the box is (8,8,83,15).
              /// </summary>
              private void DrawText(System.Drawing.Graphics g) 
              {
                  System.Drawing.StringFormat format;
                  System.Drawing.Rectangle    textBounds;

                      format = StringFormatAlignment(this.TextAlign);


                  textBounds       = this.ClientRectangle;
                  textBounds.X     += 8;
                  textBounds.Y     += 8;
                  textBounds.Width  = this.Width-17;
                  textBounds.Height = this.Height-17;

                  g.DrawString (ButtonText, 
                         this.Font, 
                         new System.Drawing.SolidBrush(this.ForeColor), 
                         textBounds, 
                         format ) ;

              }





              #endregion



              #region Control Events



              /// <summary>
              /// Runs on every invalidation from the property setters, timer ticks and event
              /// handlers.
              /// </summary>
              private void VistaButton_Paint(System.Object sender, System.Windows.Forms.PaintEventArgs e)
              {
                  e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                  e.Graphics.InterpolationMode =
                      System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

                  // Text is drawn first so the glow is painted over it and tints it. Drawing in
                  // this order also means the glow clip cannot cut off the text.
                  DrawText( e.Graphics);
                  DrawGlow( e.Graphics);

              }

      
              /// <summary>
              /// Rebuilds the control's Region from the client rectangle grown by one pixel on
              /// every side. The Region limits where the control is drawn and where it takes mouse
              /// input, so with the ellipse outline the corners are see-through and ignore clicks.
              /// </summary>
              private void VistaButton_Resize(System.Object sender, System.EventArgs e)
              {
                  System.Drawing.Rectangle r = this.ClientRectangle;
                  r.X -= 1;
                  r.Y -= 1;
                  r.Width += 2;
                  r.Height += 2;

                  using (System.Drawing.Drawing2D.GraphicsPath gp = this.RoundRect(r)) {
                      this.Region = new System.Drawing.Region(gp);
                  }

              }



              /// <summary>
              /// Also handles GotFocus. Starts the fade-in from the current alpha and stops any
              /// fade-out still running.
              /// </summary>
              private void VistaButton_MouseEnter(System.Object sender, System.EventArgs e)
              {

                      // While the wait cursor is showing, the enter, leave, down and up handlers
                      // all skip their state changes.
                      if(this.Cursor != System.Windows.Forms.Cursors.WaitCursor)
                      {                  
                                mButtonState = State.Hover;
                                ChangeBackGroundImage();
                                mFadeOut.Stop();
                                mFadeIn.Start();
                      }
              }

      
              /// <summary>
              /// Also handles LostFocus. It returns to the normal image and starts the fade-out.
              /// </summary>
              private void VistaButton_MouseLeave(System.Object sender, System.EventArgs e)
              {

                        if(this.Cursor != System.Windows.Forms.Cursors.WaitCursor)
                        {
                              mButtonState = State.None;
                              ChangeBackGroundImage();
                              // Alpha is zeroed before the fade-out starts, so the fade-out's
                              // first tick finds 0 - 30 <= 0, stops the timer and repaints with no
                              // glow.
                              mGlowAlpha=0;
                              mFadeIn.Stop();
                              mFadeOut.Start();
                        }
              }

      
              /// <summary>
              /// Reacts only to the left button. The Space key handler calls this method with a
              /// synthetic left-button event.
              /// </summary>
              private void VistaButton_MouseDown(System.Object sender, System.Windows.Forms.MouseEventArgs e)
              {

                        if (e.Button ==  System.Windows.Forms.MouseButtons.Left) {

                              if(this.Cursor != System.Windows.Forms.Cursors.WaitCursor)
                              {                          
                                      mButtonState = State.Pressed;
                                      // Stopping both timers holds alpha at 255 for as long as the
                                      // button stays pressed. DrawGlow does not use the alpha in
                                      // the pressed state, but MouseUp then shows a full hover
                                      // glow.
                                      mGlowAlpha=255;
                                      mFadeIn.Stop();
                                      mFadeOut.Stop();
                                      ChangeBackGroundImage();
                                      this.Invalidate();
                              }
                        }
              }

      
              /// <summary>
              /// Raises alpha by 30 each tick and clamps at 255. From 0 it goes 30, 60 … 240, and
              /// the ninth tick sets 255 and stops the timer.
              /// </summary>
              private void mFadeIn_Tick(System.Object sender, System.EventArgs e)
              {

                  if((mGlowAlpha + 30) >= 255) {
                      mGlowAlpha = 255;
                      mFadeIn.Stop();
                  }
                  else {
                      mGlowAlpha += 30;
                  }

                  this.Invalidate();
              }

      
              /// <summary>
              /// Lowers alpha by 30 each tick and clamps at 0, where the timer stops. From 255 it
              /// goes 225 … 15, and the ninth tick sets 0.
              /// </summary>
              private void mFadeOut_Tick(System.Object sender, System.EventArgs e)
              {

                  if((mGlowAlpha - 30) <= 0) {
                      mGlowAlpha = 0;
                      mFadeOut.Stop();
                  }
                  else {
                      mGlowAlpha -= 30;
                  }

                  this.Invalidate();
              }

      
              /// <summary>
              /// Space acts like a left-button press. The mouse coordinates are zero because
              /// MouseDown does not read them.
              /// </summary>
              private void VistaButton_KeyDown(System.Object sender, 
                                               System.Windows.Forms.KeyEventArgs e)
              {

                  if (e.KeyCode == System.Windows.Forms.Keys.Space) {
                      System.Windows.Forms.MouseEventArgs mea;
                      mea =  new MouseEventArgs (System.Windows.Forms.MouseButtons.Left, 0,0,0,0);
                      VistaButton_MouseDown(sender, mea);
                  }
              }

      
              /// <summary>
              /// Space release acts like a left-button release, but with calledbykey set so that
              /// MouseUp raises Click.
              /// </summary>
              private void VistaButton_KeyUp(System.Object sender, 
                                             System.Windows.Forms.KeyEventArgs e)
              {

                  if (e.KeyCode == System.Windows.Forms.Keys.Space) {
                      System.Windows.Forms.MouseEventArgs mea;
                      mea = new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 0, 0, 0, 0);
                      // Marks this release as keyboard-driven so MouseUp raises Click; the flag is
                      // cleared after the call.
                      calledbykey = true;
                      VistaButton_MouseUp(sender, mea);
                      calledbykey = false;
                  }
              }

      
              /// <summary>
              /// Returns to the hover state with both timers stopped, so the glow stays at whatever
              /// alpha was set last.
              /// </summary>
              private void VistaButton_MouseUp(System.Object sender, System.Windows.Forms.MouseEventArgs e)
              {

              if (e.Button == System.Windows.Forms.MouseButtons.Left) {

                  if(this.Cursor != System.Windows.Forms.Cursors.WaitCursor)
                  {

                  mButtonState = State.Hover;
                  mFadeIn.Stop();
                  mFadeOut.Stop();
                  this.Invalidate();
                  // Click is raised here only for the keyboard path. A real mouse release leaves
                  // calledbykey false.
                  if (calledbykey) {
                      this.OnClick(EventArgs.Empty);
                      calledbykey = false;
                  }
                  }
              }

              }
              #endregion


              #region 'Enums

              public enum Style {
                  Default,
                  Flat
              }


              /// <summary>
              /// Drives which background image ChangeBackGroundImage loads and which glow style
              /// DrawGlow paints.
              /// </summary>
              public enum State {
                  None,
                  Hover,
                  Pressed
              }

              #endregion

       }
}
