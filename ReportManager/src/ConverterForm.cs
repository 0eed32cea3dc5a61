/*
 * Provides a small picker that the editor service shows as a drop-down, offering either three
 * check boxes or a grid of position buttons depending on the type byte passed to the constructor.
 * The constructor only stores the type, the service and the starting label; the controls are built
 * later by the Load handler, which picks one of three builders. The button builders place the
 * buttons around the control's horizontal middle, wire each one to a click handler and then
 * highlight the button whose code StrPositionToByte finds for the starting label. Each click
 * handler passes its fixed code to SetBtnBgColor, which repaints the buttons white, greens the
 * chosen one and rewrites selectType with an English or Chinese label picked from the UI culture,
 * and then closes the drop-down. selectType is therefore both the input label and the result, and
 * every label SetBtnBgColor writes is one that StrPositionToByte accepts, so a stored value maps
 * back to the same button.
 */
using System ;
using System.Windows.Forms;
using System.Windows.Forms.Design ;
using System.ComponentModel ;
using System.Drawing ;
using System.Globalization ;

using Microsoft.Reporting.WinForms ;

namespace ReportManager
{
    /// <summary>
    /// Drop-down control to choose position options
    /// </summary>
    internal partial class ConverterForm : UserControl
    {
        /// <summary>
        /// Editor service supplied by the caller; every click handler calls its CloseDropDown after
        /// recording the choice, so it has to be non-null whenever a button can be clicked.
        /// </summary>
        private IWindowsFormsEditorService _edSvc ;
        /// <summary>
        /// Layout selector read in the Load handler and in SetBtnBgColor: 0 builds the three check
        /// boxes, 1 the 3×3 point-marker grid and 2 the twelve-button legend ring; any other value
        /// matches no case and builds nothing.
        /// </summary>
        private byte _type ;
        
    #region Properties
        /// <summary>
        /// Get the selected value
        /// </summary>
        public string selectType = "";
    #endregion
        
        /// <summary>
        /// These three check boxes are created only for type 0; for the other types they stay null.
        /// </summary>
        private System.Windows.Forms.CheckBox margin ;
        private System.Windows.Forms.CheckBox reverse ;
        private System.Windows.Forms.CheckBox interlaced ;
        /// <summary>
        /// Running y position for the next check box. It starts 4 pixels from the top and moves
        /// down by each box's height plus 2 as the box is placed.
        /// </summary>
        private int checkBoxY = 4 ;
        
        /// <summary>
        /// Position buttons, created only by the builder for the current type: type 1 creates the
        /// left, center and right groups, type 2 the left, right, top and bottom groups, and the
        /// fields outside that set stay null.
        /// </summary>
        private Button leftTop ;
        private Button leftCenter ;
        private Button leftBottom ;
        private Button rightTop ;
        private Button rightCenter ;
        private Button rightBottom ;
        private Button centerTop ;
        private Button centerCenter ;
        private Button centerBottom ;
        private Button topLeft ;
        private Button topCenter ;
        private Button topRight ;
        private Button bottomLeft ;
        private Button bottomCenter ;
        private Button bottomRight ;
        
    /// <summary> 
    /// Necessary component design variables .
    /// </summary>
        private System.ComponentModel.IContainer components ;

        /// <summary>
        /// Init the instnace
        /// </summary>
        /// <param name="type">The type enum byte value</param>
        /// <param name="edSvc">The IWindowsFormsEditorService instance</param>
        /// <param name="initSel">The default type description string</param>
        public ConverterForm( byte type , IWindowsFormsEditorService edSvc , string initSel )
        {
            // Runs first so that the Load and ClientSizeChanged handlers are attached; Load fires
            // later, after the fields below have been set, which is why the builders can depend on
            // _type and selectType.
            this.InitializeComponent() ;
            _type = type ;
            _edSvc = edSvc ;
            // The starting label is stored as given. It is converted to a button code only when a
            // button builder runs, and a label that matches nothing leaves every button
            // unhighlighted.
            selectType = initSel ;
        }
        
        /// <summary>
        /// Convert initSel value that from string to byte
        /// </summary>
        /// <param name="type">String value</param>
        /// <returns>Byte value</returns>
        public byte StrPositionToByte( string type )
        {
            // Maps a label to the 0–14 button code used by SetBtnBgColor and the click handlers.
            // Each code accepts the English name and every Chinese label SetBtnBgColor can write
            // for it, so "RightCenter" and its Chinese counterpart both give 7. Matching is exact
            // and case-sensitive, and a null or empty string reaches the default case.
            switch ( type )
            {
                case "LeftTop":
                case "左上":
                    return 0 ;
                    
                case "LeftCenter":
                case "左中":
                    return 1 ;
                    
                case "LeftBottom":
                case "左下":
                    return 2 ;
                    
                case "CenterTop":
                case "中上":
                    return 3 ;
                    
                case "CenterCenter":
                case "正中":
                    return 4 ;
                    
                case "CenterBottom":
                case "中下":
                    return 5 ;
                    
                case "RightTop":
                case "右上":
                    return 6 ;
                    
                case "RightCenter":
                case "右中":
                    return 7 ;
                    
                case "RightBottom":
                case "右下":
                    return 8 ;
                    
                // The three top codes accept two Chinese spellings because SetBtnBgColor writes a
                // different label for zh-CN and for zh-TW here; the bottom codes accept one
                // because both cultures get the same label there.
                case "TopLeft":
                case "顶部居左":
                case "頂部居左":
                    return 9 ;
                    
                case "TopCenter":
                case "顶部居中":
                case "頂部居中":
                    return 10 ;
                    
                case "TopRight":
                case "顶部居右":
                case "頂部居右":
                    return 11 ;
                    
                case "BottomLeft":
                case "底部居左":
                    return 12 ;
                    
                case "BottomCenter":
                case "底部居中":
                    return 13 ;
                    
                case "BottomRight":
                case "底部居右":
                    return 14 ;
                    
                // 128 lies outside 0–14, so SetBtnBgColor reaches its empty default: every
                // existing button is repainted white and selectType keeps its current text.
                default:
                    return 128 ;
            }
        }

    #region Event Handler
        /// <summary>
        /// ClientSizeChanged event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ConverterForm_ClientSizeChanged( object sender , EventArgs e )
        {
            // Only reads the width; nothing is moved, so the buttons keep the positions computed
            // from the width at Load time.
            int ctlWidth = this.Width ;
        }
        
        /// <summary>
        /// LOAD event , create the options for the type
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ConverterForm_Load( object sender , EventArgs e )
        {
            // Builds the content when Load fires; a _type outside 0–2 matches no case and the
            // control stays empty.
            switch ( _type )
            {
                case 0 :
                    this.CreateCheckedListBox() ;
                    break ;
                    
                case 1 :
                    this.CreatePointMarker() ;
                    break ;
                
                case 2 :
                    this.CreateLegendLocation() ;
                    break ;     
            }
        }
    #endregion
        
    #region Private method
        /// <summary>
        /// Create the check box options
        /// </summary>
        private void CreateCheckedListBox()
        {
            // Each box is created, placed at the current checkBoxY and added before checkBoxY
            // moves down, so the order of the blocks below is the top-to-bottom order on screen.
            margin = new CheckBox() ;
            reverse = new CheckBox() ;
            interlaced = new CheckBox() ;
            
            #region Location , Text
            // All three boxes share x = 10; only the y position changes between them.
            margin.Location = new Point( 10 , checkBoxY ) ;
            margin.Text = "侧边距" ;
            this.Controls.Add( margin ) ;
            // Advancing by the box's own height plus 2 leaves a 2-pixel gap; for example, with
            // boxes 24 pixels high the second starts at 4 + 24 + 2 = 30 and the third at 56.
            checkBoxY += margin.Height + 2 ;
            
            reverse.Location = new Point( 10 , checkBoxY ) ;
            reverse.Text = "反转" ;
            this.Controls.Add( reverse ) ;
            checkBoxY += reverse.Height + 2;
                
            interlaced.Location = new Point( 10 , checkBoxY ) ;
            interlaced.Text = "交错带" ;
            this.Controls.Add( interlaced ) ;
            checkBoxY += interlaced.Height + 2 ;
            #endregion
        }
        
        /// <summary>
        /// Create PointMarker type options control
        /// </summary>
        private void CreatePointMarker()
        {
            #region Instance button
            // All nine buttons have to exist before SetPointMarkerLocationSize and SetBtnBgColor
            // run, because both methods dereference every button of this layout.
            leftTop = new Button() ;
            leftCenter = new Button() ;
            leftBottom = new Button() ;
            
            centerTop = new Button() ;
            centerCenter = new Button() ;
            centerBottom = new Button() ;
            
            rightTop = new Button() ;
            rightCenter = new Button() ;
            rightBottom = new Button() ;
            #endregion
            
            // Positions come from the control's width at this moment, before the buttons are added
            // to Controls.
            this.SetPointMarkerLocationSize( ) ;
            
            #region Add to controls
            this.Controls.Add( leftTop ) ;
            this.Controls.Add( leftCenter ) ;
            this.Controls.Add( leftBottom ) ;
            
            this.Controls.Add( centerTop ) ;
            this.Controls.Add( centerCenter ) ;
            this.Controls.Add( centerBottom ) ;
            
            this.Controls.Add( rightTop ) ;
            this.Controls.Add( rightCenter ) ;
            this.Controls.Add( rightBottom ) ;
            #endregion
            
            // 68 is the last row's top (46) plus the button height (20) plus 2, so the bottom row
            // keeps the same 2-pixel margin as the top row.
            this.Height = 68 ;
            
            #region Click event
            // Each handler sends its own fixed code to SetBtnBgColor and then closes the
            // drop-down, so one click both records the choice and ends the picker.
            leftTop.Click += new EventHandler( leftTop_Click ) ;
            leftCenter.Click += new EventHandler( leftCenter_Click ) ;
            leftBottom.Click += new EventHandler( leftBottom_Click ) ;
            
            centerTop.Click += new EventHandler( centerTop_Click ) ;
            centerCenter.Click += new EventHandler( centerCenter_Click ) ;
            centerBottom.Click += new EventHandler( centerBottom_Click ) ;
            
            rightTop.Click += new EventHandler( rightTop_Click ) ;
            rightCenter.Click += new EventHandler( rightCenter_Click ) ;
            rightBottom.Click += new EventHandler( rightBottom_Click ) ;
            #endregion
            
            // Highlights the starting choice: the constructor's label becomes a code, so
            // "CenterCenter" gives 4 and greens the middle button. This also rewrites selectType
            // in the current UI culture's wording, so an English label can come back as Chinese
            // under zh-CN.
            this.SetBtnBgColor( this.StrPositionToByte( this.selectType ) ) ;
        }
        
        /// <summary>
        /// Create LegendLocation type options control
        /// </summary>
        private void CreateLegendLocation()
        {
            #region Instance button
            // Twelve buttons form a ring, three down each side and three across the top and
            // bottom, with no center group; this is the set SetBtnBgColor repaints when _type is
            // 2.
            leftTop = new Button() ;
            leftCenter = new Button() ;
            leftBottom = new Button() ;
            
            topLeft = new Button() ;
            topCenter = new Button() ;
            topRight = new Button() ;
            
            rightTop = new Button() ;
            rightCenter = new Button() ;
            rightBottom = new Button() ;
            
            bottomLeft = new Button() ;
            bottomCenter = new Button() ;
            bottomRight = new Button() ;
            #endregion
            
            // Layout is computed from the current width before the buttons are added, as in the
            // point-marker builder.
            this.SetLegendLocationSize() ;
            
            #region Add to controls
            this.Controls.Add( leftTop ) ;
            this.Controls.Add( leftCenter ) ;
            this.Controls.Add( leftBottom ) ;
            
            this.Controls.Add( topLeft ) ;
            this.Controls.Add( topCenter ) ;
            this.Controls.Add( topRight ) ;
            
            this.Controls.Add( rightTop ) ;
            this.Controls.Add( rightCenter ) ;
            this.Controls.Add( rightBottom ) ;
            
            this.Controls.Add( bottomLeft ) ;
            this.Controls.Add( bottomCenter ) ;
            this.Controls.Add( bottomRight ) ;
            #endregion
            
            // 112 is the bottom row's top (90) plus the button height (20) plus 2.
            this.Height = 112 ;
            
            #region Click event
            leftTop.Click += new EventHandler( leftTop_Click ) ;
            leftCenter.Click += new EventHandler( leftCenter_Click ) ;
            leftBottom.Click += new EventHandler( leftBottom_Click ) ;
            
            topLeft.Click += new EventHandler( topLeft_Click ) ;
            topCenter.Click += new EventHandler( topCenter_Click ) ;
            topRight.Click += new EventHandler( topRight_Click ) ;
            
            rightTop.Click += new EventHandler( rightTop_Click ) ;
            rightCenter.Click += new EventHandler( rightCenter_Click ) ;
            rightBottom.Click += new EventHandler( rightBottom_Click ) ;
            
            bottomLeft.Click += new EventHandler( bottomLeft_Click ) ;
            bottomCenter.Click += new EventHandler( bottomCenter_Click ) ;
            bottomRight.Click += new EventHandler( bottomRight_Click ) ;
            #endregion
            
            // Same starting highlight as in the point-marker builder; the labels that map to
            // buttons in this layout are the left, right, top and bottom names.
            this.SetBtnBgColor( this.StrPositionToByte( this.selectType ) ) ;
        }
        
        /// <summary>
        /// Set each button location and size
        /// </summary>
        private void SetPointMarkerLocationSize( )
        {
            // Buttons are 20×20 on a 24-pixel column pitch and a 22-pixel row pitch, leaving 4
            // pixels between columns and 2 between rows.
            Size btnSize = new Size( 20 , 20 ) ;
            // Columns are centred on the current width: with the designer width of 224, halfW is
            // 112 and the columns start at x = 78, 102 and 126, so the middle column spans 102–122
            // around the centre.
            int halfW = this.Width / 2 ;
            
            #region Each button set
            
            // Rows start at y = 2, 24 and 46, matching the height of 68 set by the builder.
            leftTop.Location = new Point( halfW - 34 , 2 ) ;
            leftTop.Size = btnSize ;
            leftCenter.Location = new Point( halfW - 34 , 24 ) ;
            leftCenter.Size = btnSize ;
            leftBottom.Location = new Point( halfW - 34 , 46 ) ;
            leftBottom.Size = btnSize ;
            
            centerTop.Location = new Point( halfW - 10 , 2 ) ;
            centerTop.Size = btnSize ;
            centerCenter.Location = new Point( halfW - 10 , 24 ) ;
            centerCenter.Size = btnSize ;
            centerBottom.Location = new Point( halfW - 10 , 46 ) ;
            centerBottom.Size = btnSize ;
            
            rightTop.Location = new Point( halfW + 14 , 2 ) ;
            rightTop.Size = btnSize ;
            rightCenter.Location = new Point( halfW + 14 , 24 ) ;
            rightCenter.Size = btnSize ;
            rightBottom.Location = new Point( halfW + 14 , 46 ) ;
            rightBottom.Size = btnSize ;
            #endregion
        }
        
        /// <summary>
        /// Set each legend button location and size
        /// </summary>
        private void SetLegendLocationSize()
        {
            Size btnSize = new Size( 20 , 20 ) ;
            // With the designer width of 224, halfW is 112: the side columns start at x = 56 and
            // 146, and the top and bottom buttons at x = 80, 102 and 124.
            int halfW = this.Width / 2 ;
            #region Each button set
            
            // The side columns start one row down, at y = 24, 46 and 68, so they sit between the
            // top row at y = 2 and the bottom row at y = 90.
            leftTop.Location = new Point( halfW - 56 , 24 ) ;
            leftTop.Size = btnSize ;
            leftCenter.Location = new Point( halfW - 56 , 46 ) ;
            leftCenter.Size = btnSize ;
            leftBottom.Location = new Point( halfW - 56 , 68 ) ;
            leftBottom.Size = btnSize ;
            
            // The top and bottom rows use the same three x offsets, 22 apart, so each bottom
            // button lines up under its top counterpart.
            topLeft.Location = new Point( halfW - 32 , 2 ) ;
            topLeft.Size = btnSize ;
            topCenter.Location = new Point( halfW - 10 , 2 ) ;
            topCenter.Size = btnSize ;
            topRight.Location = new Point( halfW + 12 , 2 ) ;
            topRight.Size = btnSize ;
            
            rightTop.Location = new Point( halfW + 34 , 24 ) ;
            rightTop.Size = btnSize ;
            rightCenter.Location = new Point( halfW + 34 , 46 ) ;
            rightCenter.Size = btnSize ;
            rightBottom.Location = new Point( halfW + 34 , 68 ) ;
            rightBottom.Size = btnSize ;
            
            // y = 90 places the bottom row 2 pixels below the last side row, which ends at 68 + 20
            // = 88.
            bottomLeft.Location = new Point( halfW - 32 , 90 ) ;
            bottomLeft.Size = btnSize ;
            bottomCenter.Location = new Point( halfW - 10 , 90 ) ;
            bottomCenter.Size = btnSize ;
            bottomRight.Location = new Point( halfW + 12 , 90 ) ;
            bottomRight.Size = btnSize ;
            #endregion
        }
        
        /// <summary>
        /// Each button click event set background color green
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void leftTop_Click( object sender , EventArgs e )
        {
            // Code 0 is leftTop. SetBtnBgColor runs before CloseDropDown, so selectType already
            // holds the new label when the drop-down is closed.
            this.SetBtnBgColor( 0x00 ) ;
            // Closing the drop-down returns control to the code that opened it through the editor
            // service.
            this._edSvc.CloseDropDown() ;
        }
        
        /// <summary>
        /// The remaining handlers follow the same pattern, each passing the code that
        /// StrPositionToByte gives for its button's name: left 0–2, center 3–5, right 6–8, top 9–11
        /// (0x09–0x0b) and bottom 12–14 (0x0c–0x0e).
        /// </summary>
        private void leftCenter_Click( object sender , EventArgs e )
        {
            this.SetBtnBgColor( 0x01 ) ;
            this._edSvc.CloseDropDown() ;
        }
        
        private void leftBottom_Click( object sender , EventArgs e )
        {
            this.SetBtnBgColor( 0x02 ) ;
            this._edSvc.CloseDropDown() ;
        }
        
        /// <summary>
        /// The center handlers are attached only by the point-marker builder.
        /// </summary>
        private void centerTop_Click( object sender , EventArgs e )
        {
            this.SetBtnBgColor( 0x03 ) ;
            this._edSvc.CloseDropDown() ;
        }
        
        private void centerCenter_Click( object sender , EventArgs e )
        {
            this.SetBtnBgColor( 0x04 ) ;
            this._edSvc.CloseDropDown() ;
        }
        
        private void centerBottom_Click( object sender , EventArgs e )
        {
            this.SetBtnBgColor( 0x05 ) ;
            this._edSvc.CloseDropDown() ;
        }
        
        private void rightTop_Click( object sender , EventArgs e )
        {
            this.SetBtnBgColor( 0x06 ) ;
            this._edSvc.CloseDropDown() ;
        }
        
        private void rightCenter_Click( object sender , EventArgs e )
        {
            this.SetBtnBgColor( 0x07 ) ;
            this._edSvc.CloseDropDown() ;
        }
        
        private void rightBottom_Click( object sender , EventArgs e )
        {
            this.SetBtnBgColor( 0x08 ) ;
            this._edSvc.CloseDropDown() ;
        }
        
        /// <summary>
        /// The top and bottom handlers are attached only by the legend builder.
        /// </summary>
        private void topLeft_Click( object sender , EventArgs e )
        {
            this.SetBtnBgColor( 0x09 ) ;
            this._edSvc.CloseDropDown() ;
        }
        
        private void topCenter_Click( object sender , EventArgs e )
        {
            this.SetBtnBgColor( 0x0a ) ;
            this._edSvc.CloseDropDown() ;
        }
        
        private void topRight_Click( object sender , EventArgs e )
        {
            this.SetBtnBgColor( 0x0b ) ;
            this._edSvc.CloseDropDown() ;
        }
        
        private void bottomLeft_Click( object sender , EventArgs e )
        {
            this.SetBtnBgColor( 0x0c ) ;
            this._edSvc.CloseDropDown() ;
        }
        
        private void bottomCenter_Click( object sender , EventArgs e )
        {
            this.SetBtnBgColor( 0x0d ) ;
            this._edSvc.CloseDropDown() ;
        }
        
        private void bottomRight_Click( object sender , EventArgs e )
        {
            this.SetBtnBgColor( 0x0e ) ;
            this._edSvc.CloseDropDown() ;
        }
        
        /// <summary>
        /// Set the button background which you choose
        /// </summary>
        /// <param name="value">Choose from designer</param>
        private void SetBtnBgColor( byte value )
        {
            // Repaints every existing button white before greening one, so at most one button is
            // highlighted. The left and right groups exist in both button layouts, so they need no
            // type check; the method relies on one of the two button builders having run.
            this.leftTop.BackColor = Color.White ;
            this.leftCenter.BackColor = Color.White ;
            this.leftBottom.BackColor = Color.White ;
            
            // The center buttons exist only for type 1, and the top and bottom buttons only for
            // type 2, so these guards skip the fields the other layout leaves null.
            if( _type == 1 )
            {
                this.centerTop.BackColor = Color.White ;
                this.centerCenter.BackColor = Color.White ;
                this.centerBottom.BackColor = Color.White ;
            }
            
            this.rightTop.BackColor = Color.White ;
            this.rightCenter.BackColor = Color.White ;
            this.rightBottom.BackColor = Color.White ;
            
            if ( _type == 2 )
            {
                this.topLeft.BackColor = Color.White ;
                this.topCenter.BackColor = Color.White ;
                this.topRight.BackColor = Color.White ;
                
                this.bottomLeft.BackColor = Color.White ;
                this.bottomCenter.BackColor = Color.White ;
                this.bottomRight.BackColor = Color.White ;
            }
            
            // Maps the code to its button: sets selectType to that position's label for the UI
            // culture, moves focus to the button and paints it green. Codes outside 0–14, such as
            // the 128 from an unknown label, hit the empty default and leave all buttons white.
            switch ( value )
            {
                case 0x00 :
                    // This compares the exact culture name. "zh-CN" and "zh-TW" get the Chinese
                    // text; any other name, including specific ones such as "en-US", gets the
                    // English text.
                    switch ( CultureInfo.CurrentUICulture.Name )
                    {
                        // "en" behaves exactly like default here: both give the English name.
                        case "en" :
                        default :
                            this.selectType = "LeftTop" ;
                            break ;
                            
                        case "zh-CN" :
                        case "zh-TW" :
                            this.selectType = "左上" ;
                            break ;
                    }
                    
                    // Select moves keyboard focus to the chosen button, in addition to the green
                    // colour set next.
                    this.leftTop.Select() ;
                    this.leftTop.BackColor = Color.Green ;
                    break ;
                    
                 case 0x01 :
                     switch ( CultureInfo.CurrentUICulture.Name )
                     {
                         case "en" :
                         default :
                             this.selectType = "LeftCenter" ;
                             break ;
                             
                         case "zh-CN" :
                         case "zh-TW" :
                             this.selectType = "左中" ;
                             break ;
                     }
                     
                    this.leftCenter.Select() ;
                    this.leftCenter.BackColor = Color.Green ;
                    break ;
                         
                 case 0x02 :
                         switch ( CultureInfo.CurrentUICulture.Name )
                         {
                            case "en" :
                            default :
                                this.selectType = "LeftBottom" ;
                                break ;
                             
                            case "zh-CN" :
                            case "zh-TW" :
                                this.selectType = "左下" ;
                                break ;
                         }
                         
                        this.leftBottom.Select() ;
                        this.leftBottom.BackColor = Color.Green ;
                        break ;
                         
                    case 0x03 :
                        switch ( CultureInfo.CurrentUICulture.Name )
                        {
                            case "en" :
                            default :
                                this.selectType = "CenterTop" ;
                                break ;

                            case "zh-CN" :
                            case "zh-TW" :
                                this.selectType = "中上" ;
                                break ;
                        }

                        this.centerTop.Select() ;
                        this.centerTop.BackColor = Color.Green ;
                        break ;
                         
                     case 0x04 :
                         switch ( CultureInfo.CurrentUICulture.Name )
                         {
                            case "en" :
                            default :
                                this.selectType = "CenterCenter" ;
                                break ;

                            case "zh-CN" :
                            case "zh-TW" :
                                this.selectType = "正中" ;
                                break ;
                         }

                        this.centerCenter.Select() ;
                        this.centerCenter.BackColor = Color.Green ;
                         break ;

                      case 0x05 :
                          switch ( CultureInfo.CurrentUICulture.Name )
                          {
                             case "en" :
                             default :
                                this.selectType = "CenterBottom" ;
                                break ;

                             case "zh-CN" :
                             case "zh-TW" :
                                this.selectType = "中下" ;
                                break ;
                          }

                         this.centerBottom.Select() ;
                         this.centerBottom.BackColor = Color.Green ;
                         break ;
                         
                 case 0x06 :
                         switch (CultureInfo.CurrentUICulture.Name)
                         {
                             case "en" :
                             default :
                                 this.selectType = "RightTop" ;
                                 break ;
                             
                             case "zh-CN" :
                             case "zh-TW" :
                                this.selectType = "右上" ;
                                break ;
                         }

                         this.rightTop.Select() ;
                         this.rightTop.BackColor = Color.Green ;
                         break ;
                         
                 case 0x07 :
                         switch (CultureInfo.CurrentUICulture.Name)
                         {
                             case "en" :
                             default :
                                 this.selectType = "RightCenter" ;
                                 break ;
                             
                             case "zh-CN" :
                             case "zh-TW" :
                                this.selectType = "右中" ;
                                break ;
                         }
                         
                         this.rightCenter.Select() ;
                         this.rightCenter.BackColor = Color.Green ;
                         break ;
                         
                 case 0x08 :
                     switch (CultureInfo.CurrentUICulture.Name)
                     {
                         case "en" :
                         default :
                             this.selectType = "RightBottom" ;
                             break ;
                         
                         case "zh-CN" :
                         case "zh-TW" :
                            this.selectType = "右下" ;
                            break ;
                     }
                     
                     this.rightBottom.Select() ;
                     this.rightBottom.BackColor = Color.Green ;
                     break ;
                     
                 case 0x09 :
                     switch (CultureInfo.CurrentUICulture.Name)
                     {
                         case "en" :
                         default :
                             this.selectType = "TopLeft" ;
                             break ;
                         
                         // For the three top codes zh-CN and zh-TW get different labels, and
                         // StrPositionToByte accepts both spellings.
                         case "zh-CN" :
                             this.selectType = "顶部居左" ;
                             break ;
                             
                         case "zh-TW" :
                             this.selectType = "頂部居左" ;
                             break ;
                     }
                     
                     this.topLeft.Select() ;
                     this.topLeft.BackColor = Color.Green ;
                     break ;
                     
                 case 0x0a :
                     switch (CultureInfo.CurrentUICulture.Name)
                     {
                         case "en" :
                         default :
                             this.selectType = "TopCenter" ;
                             break ;
                         
                         case "zh-CN" :
                             this.selectType = "顶部居中" ;
                             break ;
                             
                         case "zh-TW" :
                             this.selectType = "頂部居中" ;
                             break ;
                     }
                     
                     this.topCenter.Select() ;
                     this.topCenter.BackColor = Color.Green ;
                     break ;
                     
                 case 0x0b :
                     switch (CultureInfo.CurrentUICulture.Name)
                     {
                         case "en" :
                         default :
                             this.selectType = "TopRight" ;
                             break ;
                         
                         case "zh-CN" :
                             this.selectType = "顶部居右" ;
                             break ;
                             
                         case "zh-TW" :
                             this.selectType = "頂部居右" ;
                             break ;
                     }
                     
                     this.topRight.Select() ;
                     this.topRight.BackColor = Color.Green ;
                     break ;
                     
                 case 0x0c :
                     switch (CultureInfo.CurrentUICulture.Name)
                     {
                         case "en" :
                         default :
                             this.selectType = "BottomLeft" ;
                             break ;
                         
                         // For the bottom row both Chinese cultures share one label.
                         case "zh-CN" :
                         case "zh-TW" :
                            this.selectType = "底部居左" ;
                            break ;
                     }
                     
                     this.bottomLeft.Select() ;
                     this.bottomLeft.BackColor = Color.Green ;
                     break ;
                     
                 case 0x0d :
                    switch (CultureInfo.CurrentUICulture.Name)
                    {
                        case "en" :
                        default :
                            this.selectType = "BottomCenter" ;
                            break ;
                        
                        case "zh-CN" :
                        case "zh-TW" :
                            this.selectType = "底部居中" ;
                            break ;
                    }
                    
                    this.bottomCenter.Select() ;
                    this.bottomCenter.BackColor = Color.Green ;
                    break ;
                     
                 case 0x0e :
                    switch (CultureInfo.CurrentUICulture.Name)
                    {
                        case "en" :
                        default :
                            this.selectType = "BottomRight" ;
                            break ;
                        
                        case "zh-CN" :
                        case "zh-TW" :
                            this.selectType = "底部居右" ;
                            break ;
                    }
                         
                    this.bottomRight.Select() ;
                    this.bottomRight.BackColor = Color.Green ;
                    break ;
                     
                 // No button is greened and selectType is left as it was.
                 default :
                     break ;
            }
        }
    #endregion    
    }
}
