namespace PanelExpress.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    // 此类是由 StronglyTypedResourceBuilder
    // 类通过类似于 ResGen 或 Visual Studio 的工具自动生成的。
    // 若要添加或移除成员，请编辑 .ResX 文件，然后重新运行 ResGen
    // (以 /str 作为命令选项)，或重新生成 VS 项目。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PanelExpress.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Close {
            get {
                object obj = ResourceManager.GetObject("Close", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Close_CAST {
            get {
                object obj = ResourceManager.GetObject("Close_CAST", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Close_Single {
            get {
                object obj = ResourceManager.GetObject("Close_Single", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Close_Single_CAST {
            get {
                object obj = ResourceManager.GetObject("Close_Single_CAST", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap FullScreen {
            get {
                object obj = ResourceManager.GetObject("FullScreen", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap FullScreen_CAST {
            get {
                object obj = ResourceManager.GetObject("FullScreen_CAST", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Help {
            get {
                object obj = ResourceManager.GetObject("Help", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Help_CAST {
            get {
                object obj = ResourceManager.GetObject("Help_CAST", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon similar to (Icon).
        /// </summary>
        internal static System.Drawing.Icon icon {
            get {
                object obj = ResourceManager.GetObject("icon", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon similar to (Icon).
        /// </summary>
        internal static System.Drawing.Icon icon_CAST {
            get {
                object obj = ResourceManager.GetObject("icon_CAST", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string IDS_COMPANY_NAME_OEM00 {
            get {
                return ResourceManager.GetString("IDS_COMPANY_NAME_OEM00", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Links {
            get {
                object obj = ResourceManager.GetObject("Links", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Links_CAST {
            get {
                object obj = ResourceManager.GetObject("Links_CAST", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap logo {
            get {
                object obj = ResourceManager.GetObject("logo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap logo_CAST {
            get {
                object obj = ResourceManager.GetObject("logo_CAST", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap MainFormBar {
            get {
                object obj = ResourceManager.GetObject("MainFormBar", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap MainFormBar_CAST {
            get {
                object obj = ResourceManager.GetObject("MainFormBar_CAST", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Minimize {
            get {
                object obj = ResourceManager.GetObject("Minimize", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Minimize_CAST {
            get {
                object obj = ResourceManager.GetObject("Minimize_CAST", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Notify {
            get {
                object obj = ResourceManager.GetObject("Notify", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Notify_CAST {
            get {
                object obj = ResourceManager.GetObject("Notify_CAST", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Open {
            get {
                object obj = ResourceManager.GetObject("Open", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Open_CAST {
            get {
                object obj = ResourceManager.GetObject("Open_CAST", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap PanelSimBK {
            get {
                object obj = ResourceManager.GetObject("PanelSimBK", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap PanelSimBK_Velritia {
            get {
                object obj = ResourceManager.GetObject("PanelSimBK_Velritia", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap PanelSimBK_MELLAVIK {
            get {
                object obj = ResourceManager.GetObject("PanelSimBK_MELLAVIK", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap PanelSimBK_CAST {
            get {
                object obj = ResourceManager.GetObject("PanelSimBK_CAST", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap PanelSimBK_OBROVAN {
            get {
                object obj = ResourceManager.GetObject("PanelSimBK_OBROVAN", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap PanelSimBK_HMIRuntime {
            get {
                object obj = ResourceManager.GetObject("PanelSimBK_HMIRuntime", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap PanelSimBK_Honeywell {
            get {
                object obj = ResourceManager.GetObject("PanelSimBK_Honeywell", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap PanelSimBK_LORRIMEX {
            get {
                object obj = ResourceManager.GetObject("PanelSimBK_LORRIMEX", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap PanelSimBK_IxlaRio {
            get {
                object obj = ResourceManager.GetObject("PanelSimBK_IxlaRio", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap PanelSimBK_EVLENO {
            get {
                object obj = ResourceManager.GetObject("PanelSimBK_EVLENO", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap PanelSimBK_VM {
            get {
                object obj = ResourceManager.GetObject("PanelSimBK_VM", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap PanelSimBK_VP {
            get {
                object obj = ResourceManager.GetObject("PanelSimBK_VP", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The system has no sufficient privilege to support full screen display..
        /// </summary>
        internal static string PE_IDS_1228 {
            get {
                return ResourceManager.GetString("PE_IDS_1228", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The full screen display is enabled at start..
        /// </summary>
        internal static string PE_IDS_1229 {
            get {
                return ResourceManager.GetString("PE_IDS_1229", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not resize.
        /// </summary>
        internal static string PE_IDS_1230 {
            get {
                return ResourceManager.GetString("PE_IDS_1230", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The title bar is disabled..
        /// </summary>
        internal static string PE_IDS_1231 {
            get {
                return ResourceManager.GetString("PE_IDS_1231", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The loading operation is already finished..
        /// </summary>
        internal static string PE_IDS_1232 {
            get {
                return ResourceManager.GetString("PE_IDS_1232", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The stop password does not match. Please input again..
        /// </summary>
        internal static string PE_IDS_1233 {
            get {
                return ResourceManager.GetString("PE_IDS_1233", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not run the following command before the application is stopped..
        /// </summary>
        internal static string PE_IDS_1234 {
            get {
                return ResourceManager.GetString("PE_IDS_1234", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The system will exit immediately if the stop command is specified..
        /// </summary>
        internal static string PE_IDS_1235 {
            get {
                return ResourceManager.GetString("PE_IDS_1235", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The hot key is disabled..
        /// </summary>
        internal static string PE_IDS_1236 {
            get {
                return ResourceManager.GetString("PE_IDS_1236", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ENU.
        /// </summary>
        internal static string PE_LANGUAGE {
            get {
                return ResourceManager.GetString("PE_LANGUAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to AfterStopApp.
        /// </summary>
        internal static string PE_REG_KEY_AFTER_STOP_APP {
            get {
                return ResourceManager.GetString("PE_REG_KEY_AFTER_STOP_APP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to AlwaysFullScreen.
        /// </summary>
        internal static string PE_REG_KEY_ALWAYS_FULL_SCREEN {
            get {
                return ResourceManager.GetString("PE_REG_KEY_ALWAYS_FULL_SCREEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to AutoFullScreen.
        /// </summary>
        internal static string PE_REG_KEY_AUTO_FULL_SCREEN {
            get {
                return ResourceManager.GetString("PE_REG_KEY_AUTO_FULL_SCREEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CaptionBar.
        /// </summary>
        internal static string PE_REG_KEY_CAPTIONBAR {
            get {
                return ResourceManager.GetString("PE_REG_KEY_CAPTIONBAR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CommandAccepted.
        /// </summary>
        internal static string PE_REG_KEY_CMD_ACCEPTED {
            get {
                return ResourceManager.GetString("PE_REG_KEY_CMD_ACCEPTED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ConnectDatabase.
        /// </summary>
        internal static string PE_REG_KEY_CONNECT_DB {
            get {
                return ResourceManager.GetString("PE_REG_KEY_CONNECT_DB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ConnectDatabaseAutomatically.
        /// </summary>
        internal static string PE_REG_KEY_CONNECT_DB_AUTO {
            get {
                return ResourceManager.GetString("PE_REG_KEY_CONNECT_DB_AUTO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ConnectDatabaseInterval.
        /// </summary>
        internal static string PE_REG_KEY_CONNECT_DB_INTERVAL {
            get {
                return ResourceManager.GetString("PE_REG_KEY_CONNECT_DB_INTERVAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DirectRun.
        /// </summary>
        internal static string PE_REG_KEY_DIRECT_RUN {
            get {
                return ResourceManager.GetString("PE_REG_KEY_DIRECT_RUN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DisableHotKey.
        /// </summary>
        internal static string PE_REG_KEY_DISABLE_HOT_KEY {
            get {
                return ResourceManager.GetString("PE_REG_KEY_DISABLE_HOT_KEY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DisableSystemHotKey.
        /// </summary>
        internal static string PE_REG_KEY_DISABLE_SYSTEM_HOT_KEY {
            get {
                return ResourceManager.GetString("PE_REG_KEY_DISABLE_SYSTEM_HOT_KEY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DisplayDelay.
        /// </summary>
        internal static string PE_REG_KEY_DISPLAY_DELAY {
            get {
                return ResourceManager.GetString("PE_REG_KEY_DISPLAY_DELAY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DisplayDelayMs.
        /// </summary>
        internal static string PE_REG_KEY_DISPLAY_DELAY_MS {
            get {
                return ResourceManager.GetString("PE_REG_KEY_DISPLAY_DELAY_MS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ErrorMsg.
        /// </summary>
        internal static string PE_REG_KEY_ERR_MSG {
            get {
                return ResourceManager.GetString("PE_REG_KEY_ERR_MSG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ForceClose.
        /// </summary>
        internal static string PE_REG_KEY_FORCE_CLOSE {
            get {
                return ResourceManager.GetString("PE_REG_KEY_FORCE_CLOSE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Keyboard.
        /// </summary>
        internal static string PE_REG_KEY_KEYBOARD {
            get {
                return ResourceManager.GetString("PE_REG_KEY_KEYBOARD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OnTop.
        /// </summary>
        internal static string PE_REG_KEY_ON_TOP {
            get {
                return ResourceManager.GetString("PE_REG_KEY_ON_TOP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PreviousFile.
        /// </summary>
        internal static string PE_REG_KEY_PREV_FILE {
            get {
                return ResourceManager.GetString("PE_REG_KEY_PREV_FILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ProductKey.
        /// </summary>
        internal static string PE_REG_KEY_PRODUCT_KEY {
            get {
                return ResourceManager.GetString("PE_REG_KEY_PRODUCT_KEY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Simulator.
        /// </summary>
        internal static string PE_REG_KEY_SIMULATOR {
            get {
                return ResourceManager.GetString("PE_REG_KEY_SIMULATOR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ThemeColorNumber.
        /// </summary>
        internal static string PE_REG_KEY_THEME_COLOR_NUM {
            get {
                return ResourceManager.GetString("PE_REG_KEY_THEME_COLOR_NUM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UnResizable.
        /// </summary>
        internal static string PE_REG_KEY_UNRESIZABLE {
            get {
                return ResourceManager.GetString("PE_REG_KEY_UNRESIZABLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string PE_REG_PATH {
            get {
                return ResourceManager.GetString("PE_REG_PATH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to StopPassword.
        /// </summary>
        internal static string PE_REG_PSW_2_STOP {
            get {
                return ResourceManager.GetString("PE_REG_PSW_2_STOP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap PEVistaFrame {
            get {
                object obj = ResourceManager.GetObject("PEVistaFrame", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap PEVistaFrame_CAST {
            get {
                object obj = ResourceManager.GetObject("PEVistaFrame_CAST", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ReOpen {
            get {
                object obj = ResourceManager.GetObject("ReOpen", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ReOpen_CAST {
            get {
                object obj = ResourceManager.GetObject("ReOpen_CAST", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Report {
            get {
                object obj = ResourceManager.GetObject("Report", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Run {
            get {
                object obj = ResourceManager.GetObject("Run", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Run_CAST {
            get {
                object obj = ResourceManager.GetObject("Run_CAST", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Stop {
            get {
                object obj = ResourceManager.GetObject("Stop", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Stop_CAST {
            get {
                object obj = ResourceManager.GetObject("Stop_CAST", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to disable Task Manager. Error code:.
        /// </summary>
        internal static string SYS_FAIL_TO_DISABLE {
            get {
                return ResourceManager.GetString("SYS_FAIL_TO_DISABLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to enable Task Manager. Error code:.
        /// </summary>
        internal static string SYS_FAIL_TO_ENABLE {
            get {
                return ResourceManager.GetString("SYS_FAIL_TO_ENABLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SOFTWARE\Microsoft\Windows\CurrentVersion.
        /// </summary>
        internal static string SYS_LKP_VERSION {
            get {
                return ResourceManager.GetString("SYS_LKP_VERSION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\App Paths\\.
        /// </summary>
        internal static string SYS_REG_APP_PATH {
            get {
                return ResourceManager.GetString("SYS_REG_APP_PATH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run.
        /// </summary>
        internal static string SYS_REG_AUTO_RUN_PATH {
            get {
                return ResourceManager.GetString("SYS_REG_AUTO_RUN_PATH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall.
        /// </summary>
        internal static string SYS_REG_UNINSTALL_PATH {
            get {
                return ResourceManager.GetString("SYS_REG_UNINSTALL_PATH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Tools {
            get {
                object obj = ResourceManager.GetObject("Tools", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Tools_CAST {
            get {
                object obj = ResourceManager.GetObject("Tools_CAST", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
