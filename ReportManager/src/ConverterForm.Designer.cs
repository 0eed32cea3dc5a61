using System.Windows.Forms ;

namespace ReportManager
{
    partial class ConverterForm
    {
    
        #region Component Designer Generated Code

        /// <summary> 
        /// Dispose of the memory
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose() ;
            }
            base.Dispose( disposing ) ;
        }

        /// <summary> 
        /// Initialize the control layout and events .
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout() ;
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F , 12F ) ;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font ;
            this.Name = "ConverterForm";
            this.Size = new System.Drawing.Size( 224 , 118 ) ;
            this.Load += new System.EventHandler( this.ConverterForm_Load ) ;
            this.ClientSizeChanged += new System.EventHandler( this.ConverterForm_ClientSizeChanged ) ;
            this.ResumeLayout( false ) ;
        }
        #endregion
    
    }
}
