using System.Management;
using System.Threading;
using System.Windows.Forms;
using ObriNix;

namespace PanelExpress
{
    /// <summary>
    /// Hosts the DWG TrueView ActiveX viewer. The viewer is created only when the product is found
    /// installed. Otherwise axAcCtrls stays null: the CADFilePath setter and ControlsMethod
    /// check the flag, and the pan and zoom methods and the getter do nothing (the getter gives null).
    /// </summary>
    public class ECtrl_AutoCAD : UserControlEx
    {
        public static string SoftWareName = "Autodesk DWG TrueView 2014";
        public static string SubKeyName = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\DWG TrueView 2014";
        public static bool IsDwgTrueViewer2014Installed = false;
        
        private delegate void SetCADFileDelegate(string filePath);

        private System.ComponentModel.IContainer components;
        private AxACCTRLLib.AxAcCtrl axAcCtrls;

        /// <summary>
        /// Detection runs before InitializeComponent, which reads the static flag. On a 64-bit
        /// system the 64-bit registry view is checked first, then the 32-bit one; on a 32-bit
        /// system only the 32-bit view is checked. All instances share the flag, and each
        /// constructor rewrites it.
        /// </summary>
        public ECtrl_AutoCAD()
        {
            RegistryWOW6432.SoftwareName = ECtrl_AutoCAD.SoftWareName;
            RegistryWOW6432.SubKeyName = ECtrl_AutoCAD.SubKeyName;
            if (this.DetectSystem32or64() == "64")
            {
                ECtrl_AutoCAD.IsDwgTrueViewer2014Installed = RegistryWOW6432.CheckIsSoftWareInstalled(RegHive.HKEY_LOCAL_MACHINE, RegSAM.WOW64_64Key, "DisplayName");
                if (!ECtrl_AutoCAD.IsDwgTrueViewer2014Installed)
                {
                    ECtrl_AutoCAD.IsDwgTrueViewer2014Installed = RegistryWOW6432.CheckIsSoftWareInstalled(RegHive.HKEY_LOCAL_MACHINE, RegSAM.WOW64_32Key, "DisplayName");
                }
            }
            else
            {
                ECtrl_AutoCAD.IsDwgTrueViewer2014Installed = RegistryWOW6432.CheckIsSoftWareInstalled(RegHive.HKEY_LOCAL_MACHINE, RegSAM.WOW64_32Key, "DisplayName");
            }

            this.InitializeComponent();
        }

        public string CADFilePath
        {
            set
            {
                if (!ECtrl_AutoCAD.IsDwgTrueViewer2014Installed)
                {
                       MessageBox.Show("To use DWG Viewer, Please Install " + ECtrl_AutoCAD.SoftWareName);
                       return;
                }

                // The setter returns before the file is loaded. The worker thread only passes the
                // load back to the UI thread.
                System.Threading.Thread loadCADFileThread = new Thread(new ParameterizedThreadStart(ThreadLoadFile));
                loadCADFileThread.IsBackground = true;
                loadCADFileThread.Start(value);
            }
            get
            {
                return axAcCtrls?.GetSourcePath();
            }
        }

        /// <summary>
        /// call this to avoiding cross-thread operation not valid error message
        /// </summary>
        /// <param name="filePath"></param>
        private void ThreadLoadFile(object filePath)
        {
            SetFilePath(filePath);
        }

        /// <summary>
        /// Called from the worker thread, where InvokeRequired is true, so the method calls itself
        /// again on the UI thread and PutSourcePath runs there.
        /// </summary>
        private void SetFilePath(object filePath)
        {
            Application.DoEvents();
            if (this.axAcCtrls.InvokeRequired)
            {
                SetCADFileDelegate filePathDelegate = new SetCADFileDelegate(this.SetFilePath);
                this.axAcCtrls.Invoke(filePathDelegate, new object[] { filePath });
            }
            else
            {
                this.axAcCtrls.PutSourcePath((string)filePath);
            }
        }

        #region Events
        /// <summary>
        /// Pan the drawing window within a view
        /// </summary>
        /// <param name="realTime">true for realtime pan</param>
        public void Pan(bool realTime)
        {
            if (realTime)
                axAcCtrls?.Pan_Realtime();
            else
                axAcCtrls?.Pan_Point();
        }
        /// <summary>
        /// Zoom in on a view
        /// </summary>
        public void ZoomIn()
        {
            axAcCtrls?.Zoom_In();
        }
        
        /// <summary>
        /// Zoom out from a view
        /// </summary>
        public void ZoomOut()
        {
            axAcCtrls?.Zoom_Out();
        }

        /// <summary>
        /// Zoom to a window within a view
        /// </summary>
        public void ZoomWindow()
        {
            axAcCtrls?.Zoom_Window();
        }

        /// <summary>
        /// Zoom to the center of a drawing
        /// </summary>
        public void ZoomCenter()
        {
            axAcCtrls?.Zoom_Center();
        }
        
        /// <summary>
        /// Zooms to the limits of the current layout. If no paperspace entities draws, objects in model space will be used.
        /// </summary>
        public void ZoomAll()
        {
            axAcCtrls?.Zoom_All();
        }
        
        /// <summary>
        /// Zooms the current layout to the extents of objects. If the extents are smaller than a sheet size (currently 12 x 9 Inches) then the zoom is set to show at least the whole sheet
        /// </summary>
        public void ZoomExtents()
        {
            axAcCtrls?.Zoom_Extents();
        }
		
        public void OpenFile()
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "DWG File(*.dwg)|*.dwg|DXF File(*.dxf)|*.dxf";
            string filePathName= "";
            if (dlg.ShowDialog() == DialogResult.OK) {
                filePathName = dlg.FileName;
                //set file path to view
                this.CADFilePath = filePathName;
            }
        }

        #endregion

        /// <summary>
        /// Returns the system's address width as text, "64" or "32" (WMI's Win32_Processor is not
        /// available under Mono).
        /// </summary>
        public string DetectSystem32or64() {
            return System.Environment.Is64BitOperatingSystem ? "64" : "32";
        }


        private ushort ParamCopy;//for Controls using ,copy the last para of control;
        private bool paramInited;     
        /// <summary>
        /// pan;
        /// zoomin;
        /// zoomextends
        /// </summary>
        /// <param name="para"> 0 functions</param>
        public void ControlsMethod(ushort para)
        {
            // Bit 1 picks realtime or point pan, bit 2 picks zoom in or zoom out, and bit 4
            // triggers zoom extents. Only bits that changed since the last call are acted on, but
            // the first call applies all of them. E.g. from 1 to 3 only bit 2 changed, so only
            // ZoomIn runs. Clearing bit 4 does nothing.
            if (!ECtrl_AutoCAD.IsDwgTrueViewer2014Installed)
            {
                return;
            }

            if (((ParamCopy & 1) != (para & 1)) || paramInited == false)//pan 
            {
                if ((para & 1) == 1)
                {
                    this.Pan(true);
                }
                else
                {
                    this.Pan(false);
                }
            }
            if (((ParamCopy & 2) != (para & 2)) || paramInited == false)//zoomin 
            {
                if ((para & 2) == 2)
                {
                    this.ZoomIn();
                }
                else
                {
                    this.ZoomOut();
                }
            }
            if (((ParamCopy & 4) != (para & 4)) || paramInited == false)//zoomextends 
            {
                if ((para & 4) == 4)
                {
                    this.ZoomExtents();
                }
            }
            
            // Stored only after the actions above, so the next call compares against this value.
            ParamCopy = para;
            paramInited = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ECtrl_AutoCAD));
            if (ECtrl_AutoCAD.IsDwgTrueViewer2014Installed)
            {
                this.axAcCtrls = new AxACCTRLLib.AxAcCtrl();
                ((System.ComponentModel.ISupportInitialize)(this.axAcCtrls)).BeginInit();
            }
            this.SuspendLayout();
            // 
            // axAcCtrls
            // 
            if (ECtrl_AutoCAD.IsDwgTrueViewer2014Installed)
            {
                this.axAcCtrls.Dock = System.Windows.Forms.DockStyle.Fill;
                this.axAcCtrls.Enabled = true;
                this.axAcCtrls.Location = new System.Drawing.Point(0, 0);
                this.axAcCtrls.Name = "axAcCtrls";
                this.axAcCtrls.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axAcCtrls.OcxState")));
                this.axAcCtrls.Size = new System.Drawing.Size(614, 509);
                this.axAcCtrls.TabIndex = 0;
            }
            // 
            // ECtrl_AutoCAD
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            if (ECtrl_AutoCAD.IsDwgTrueViewer2014Installed)
            {
                this.Controls.Add(this.axAcCtrls);
            }
            this.Name = "ECtrl_AutoCAD";
            this.Size = new System.Drawing.Size(614, 509);
            if (ECtrl_AutoCAD.IsDwgTrueViewer2014Installed)
            {
                ((System.ComponentModel.ISupportInitialize)(this.axAcCtrls)).EndInit();
            }
            this.ResumeLayout(false);
        }
    }
}
