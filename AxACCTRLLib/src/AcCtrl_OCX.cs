/*
 * Wraps a COM control as a Windows Forms AxHost so the rest of the program can call it like an
 * ordinary control. Each public method or property first checks that the COM interface has been
 * obtained and then forwards the call unchanged, returning whatever the control returns. Events go
 * the other way: the control calls AxAcCtrlEventMulticaster through a connection point, which
 * packs the arguments into an event object, raises the matching .NET event on AxAcCtrl, and copies
 * any handler changes back to the control. The interface is obtained in AttachInterfaces and the
 * event sink is connected in CreateSink, so that order must hold before calls or events can work.
 */
namespace AxACCTRLLib {
    using ACCTRLLib;
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    
    
    /// <summary>
    /// The class ID here must match the string passed to the base constructor; AxHost uses it to
    /// create the COM object that every forwarding member below talks to.
    /// </summary>
    [AxHost.ClsidAttribute("{6c7dc044-fb1e-4140-9223-052e5abe7d24}")]
    [DesignTimeVisibleAttribute(true)]
    public class AxAcCtrl : AxHost {
        /// <summary>
        /// Typed interface to the live control. It stays null until AttachInterfaces succeeds, and
        /// every member tests it first, so calls made before the control exists throw
        /// InvalidActiveXStateException instead of a null reference error.
        /// </summary>
        private IAcCtrl ocx;
        /// <summary>
        /// Sink object handed to the control's connection point; it keeps a back reference to this
        /// host so COM callbacks can become .NET events.
        /// </summary>
        private AxAcCtrlEventMulticaster eventMulticaster;
        /// <summary>
        /// Connection handle from CreateSink, kept so DetachSink can disconnect the same sink
        /// later.
        /// </summary>
        private ConnectionPointCookie cookie;
        /// <summary>
        /// Passes the class ID to AxHost, which creates the control later in its own lifecycle, not
        /// here.
        /// </summary>
        public AxAcCtrl() : 
                base("6c7dc044-fb1e-4140-9223-052e5abe7d24") {
        }
        
        /// <summary>
        /// The hidden serialization setting keeps the designer from writing this value into
        /// generated code, so it is only read or set at run time while the control exists. DispId
        /// 35 ties the property to the control's dispatch member.
        /// </summary>
        [DebuggerHidden()]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(35)]
        public virtual string ActiveSheet {
            // The getter and setter raise different invocation kinds so the exception says whether
            // a read or a write failed.
            get {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("ActiveSheet", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.ActiveSheet;
            }
            set {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("ActiveSheet", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.ActiveSheet = value;
            }
        }
        
        /// <summary>
        /// Raised when the control asks for a file path; a handler may set outFilename and eCode on
        /// the event object, and those values are sent back to the control.
        /// </summary>
        public event _IAcCtrlEvents_OnFileResolveEventHandler OnFileResolve;
        
        /// <summary>
        /// Same round trip as OnFileResolve, with its own event object type, for image requests
        /// from the control.
        /// </summary>
        public event _IAcCtrlEvents_OnImageResolveEventHandler OnImageResolve;
        
        /// <summary>
        /// The guard followed by a single forwarded call is the pattern every method below repeats;
        /// the string given to the exception is the member name reported to the caller.
        /// </summary>
        [DebuggerHidden()]
        public virtual void Options() {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("Options", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Options();
        }

        [DebuggerHidden()]
        public virtual void Help() {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("Help", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Help();
        }
        
        /// <summary>
        /// The result comes straight from the control; this wrapper adds no caching or checks of
        /// its own.
        /// </summary>
        [DebuggerHidden()]
        public virtual bool CheckAutocadActiveState() {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("CheckAutocadActiveState", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool returnValue = this.ocx.CheckAutocadActiveState();
            return returnValue;
        }
        
        /// <summary>
        /// A forwarded method like the others; the leading underscore is part of the control's
        /// member name and is kept as is.
        /// </summary>
        [DebuggerHidden()]
        public virtual void _Deactivate() {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("_Deactivate", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx._Deactivate();
        }
        
        /// <summary>
        /// The argument is passed by reference as an object, so the control may replace it, and the
        /// caller sees any replacement after the call. The int result is returned exactly as the
        /// control gives it.
        /// </summary>
        [DebuggerHidden()]
        public virtual int SilentPublish(ref object pArraybstrDWGFileFullPath) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("SilentPublish", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnValue = this.ocx.SilentPublish(ref pArraybstrDWGFileFullPath);
            return returnValue;
        }
        
        /// <summary>
        /// The visual style methods from here on take no arguments and return nothing, so any
        /// effect is entirely inside the control.
        /// </summary>
        [DebuggerHidden()]
        public virtual void VisualStyle_2D_Wireframe() {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("VisualStyle_2D_Wireframe", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.VisualStyle_2D_Wireframe();
        }
        
        [DebuggerHidden()]
        public virtual void VisualStyle_3D_Wireframe() {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("VisualStyle_3D_Wireframe", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.VisualStyle_3D_Wireframe();
        }
        
        [DebuggerHidden()]
        public virtual void VisualStyle_Hidden() {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("VisualStyle_Hidden", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.VisualStyle_Hidden();
        }
        
        [DebuggerHidden()]
        public virtual void VisualStyle_Realistic() {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("VisualStyle_Realistic", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.VisualStyle_Realistic();
        }
        
        [DebuggerHidden()]
        public virtual void VisualStyle_Conceptual() {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("VisualStyle_Conceptual", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.VisualStyle_Conceptual();
        }
        
        /// <summary>
        /// The string is passed through unvalidated; null or empty values reach the control as they
        /// are.
        /// </summary>
        [DebuggerHidden()]
        public virtual void SetPc3File(string pc3File) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("SetPc3File", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetPc3File(pc3File);
        }
        
        /// <summary>
        /// Returns the control's string without change; a null here comes from the control, not
        /// from this wrapper.
        /// </summary>
        [DebuggerHidden()]
        public virtual string GetSourcePath() {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("GetSourcePath", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string returnValue = this.ocx.GetSourcePath();
            return returnValue;
        }
        
        /// <summary>
        /// Forwards the path and returns the control's int status without interpreting it.
        /// </summary>
        [DebuggerHidden()]
        public virtual int PutSourcePath(string bstrDWGFileFullPath) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("PutSourcePath", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnValue = this.ocx.PutSourcePath(bstrDWGFileFullPath);
            return returnValue;
        }
        
        /// <summary>
        /// Plot, its preview and the plot details call each forward with no arguments and no return
        /// value.
        /// </summary>
        [DebuggerHidden()]
        public virtual void Plot() {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("Plot", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Plot();
        }
        
        [DebuggerHidden()]
        public virtual void Plot_Preview() {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("Plot_Preview", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Plot_Preview();
        }
        
        [DebuggerHidden()]
        public virtual void ViewPlotDetails() {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("ViewPlotDetails", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ViewPlotDetails();
        }
        
        /// <summary>
        /// Both arguments pass through unchanged, including the short value, and the control's int
        /// result is returned as is.
        /// </summary>
        [DebuggerHidden()]
        public virtual int PublishForMarkup(string bstrDWFFileFullPath, short nSpace) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("PublishForMarkup", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnValue = this.ocx.PublishForMarkup(bstrDWFFileFullPath, nSpace);
            return returnValue;
        }
        
        [DebuggerHidden()]
        public virtual void Publish() {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("Publish", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Publish();
        }
        
        [DebuggerHidden()]
        public virtual void ViewPublishDetails() {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("ViewPublishDetails", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ViewPublishDetails();
        }
        
        [DebuggerHidden()]
        public virtual void Drawing_Properties() {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("Drawing_Properties", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Drawing_Properties();
        }
        
        /// <summary>
        /// The zoom methods that follow are all forwarded with no arguments; any prompting or mouse
        /// interaction happens inside the control.
        /// </summary>
        [DebuggerHidden()]
        public virtual void Zoom_Realtime() {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("Zoom_Realtime", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Zoom_Realtime();
        }
        
        [DebuggerHidden()]
        public virtual void Zoom_Previous() {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("Zoom_Previous", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Zoom_Previous();
        }
        
        [DebuggerHidden()]
        public virtual void Zoom_Window() {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("Zoom_Window", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Zoom_Window();
        }
        
        [DebuggerHidden()]
        public virtual void Zoom_Dynamic() {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("Zoom_Dynamic", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Zoom_Dynamic();
        }
        
        [DebuggerHidden()]
        public virtual void Zoom_Center() {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("Zoom_Center", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Zoom_Center();
        }
        
        [DebuggerHidden()]
        public virtual void Zoom_In() {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("Zoom_In", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Zoom_In();
        }
        
        [DebuggerHidden()]
        public virtual void Zoom_Out() {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("Zoom_Out", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Zoom_Out();
        }
        
        [DebuggerHidden()]
        public virtual void Zoom_All() {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("Zoom_All", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Zoom_All();
        }
        
        [DebuggerHidden()]
        public virtual void Zoom_Extents() {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("Zoom_Extents", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Zoom_Extents();
        }
        
        /// <summary>
        /// The pan, named view and orbit methods follow the same argument-free forwarding pattern.
        /// </summary>
        [DebuggerHidden()]
        public virtual void Pan_Realtime() {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("Pan_Realtime", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Pan_Realtime();
        }
        
        [DebuggerHidden()]
        public virtual void Pan_Point() {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("Pan_Point", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Pan_Point();
        }
        
        [DebuggerHidden()]
        public virtual void Named_Views() {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("Named_Views", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Named_Views();
        }
        
        [DebuggerHidden()]
        public virtual void View_3D_Orbit() {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("View_3D_Orbit", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.View_3D_Orbit();
        }
        
        /// <summary>
        /// The shade methods each map one to one onto a control method of the same name, spelled as
        /// the control spells it.
        /// </summary>
        [DebuggerHidden()]
        public virtual void Shade_2D_Wireframe() {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("Shade_2D_Wireframe", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Shade_2D_Wireframe();
        }
        
        [DebuggerHidden()]
        public virtual void Shade_3D_Wireframe() {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("Shade_3D_Wireframe", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Shade_3D_Wireframe();
        }
        
        [DebuggerHidden()]
        public virtual void Shade_Hidden() {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("Shade_Hidden", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Shade_Hidden();
        }
        
        [DebuggerHidden()]
        public virtual void Shade_Flat_Shaded() {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("Shade_Flat_Shaded", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Shade_Flat_Shaded();
        }
        
        [DebuggerHidden()]
        public virtual void Shade_Gourand_Shaded() {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("Shade_Gourand_Shaded", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Shade_Gourand_Shaded();
        }
        
        [DebuggerHidden()]
        public virtual void Shade_Flat_Shaded_Edges_On() {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("Shade_Flat_Shaded_Edges_On", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Shade_Flat_Shaded_Edges_On();
        }
        
        [DebuggerHidden()]
        public virtual void Shade_Gourand_Shaded_Edges_On() {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("Shade_Gourand_Shaded_Edges_On", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Shade_Gourand_Shaded_Edges_On();
        }
        
        /// <summary>
        /// The out parameters are filled by the control. If the guard throws first, the caller
        /// receives no values, because the exception leaves the method before they are assigned.
        /// </summary>
        [DebuggerHidden()]
        public virtual void callBackImageResolve(string inParentFilename, string inEmbeddedName, out string outFilename, out int eCode) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("callBackImageResolve", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.callBackImageResolve(inParentFilename, inEmbeddedName, out outFilename, out eCode);
        }
        
        /// <summary>
        /// Same shape as callBackImageResolve, forwarding to the file variant of the control
        /// method.
        /// </summary>
        [DebuggerHidden()]
        public virtual void callBackFileResolve(string inParentFilename, string inEmbeddedName, out string outFilename, out int eCode) {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("callBackFileResolve", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.callBackFileResolve(inParentFilename, inEmbeddedName, out outFilename, out eCode);
        }
        
        [DebuggerHidden()]
        public virtual void Layer_Properties_Manager() {
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("Layer_Properties_Manager", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Layer_Properties_Manager();
        }
        
        /// <summary>
        /// AxHost calls this after the COM object is created. If ocx is still null, or the control
        /// rejects the sink, the exception is swallowed, no cookie is kept, and the two events are
        /// never raised.
        /// </summary>
        [DebuggerHidden()]
        protected override void CreateSink() {
            try {
                // The multicaster is created before the connection because the connection point
                // needs a live object implementing the event interface to call into.
                eventMulticaster = new AxAcCtrlEventMulticaster(this);
                // Advises the control's connection point for the event interface, so the control
                // starts calling the multicaster's methods from this point on.
                cookie = new ConnectionPointCookie(ocx, eventMulticaster, typeof(_IAcCtrlEvents));
            }
            catch (System.Exception) {
            }
        }

        /// <summary>
        /// AxHost calls this during teardown; any failure to disconnect, including a cookie that
        /// was never set, is caught and ignored.
        /// </summary>
        [DebuggerHidden()]
        protected override void DetachSink() {
            try {
                cookie.Disconnect();
            }
            catch (System.Exception) {
            }
        }
        
        /// <summary>
        /// AxHost calls this once the COM object exists; the cast gives the typed interface that
        /// all the forwarding members depend on.
        /// </summary>
        [DebuggerHidden()]
        protected override void AttachInterfaces() {
            try {
                // If the cast fails, the exception is swallowed and ocx stays null, so later
                // member calls throw InvalidActiveXStateException rather than failing here.
                this.ocx = ((IAcCtrl)(this.GetOcx()));
            }
            catch (System.Exception) {
            }
        }

        /// <summary>
        /// Called only by the multicaster. With no subscribers the event is skipped and the event
        /// object keeps the values the control supplied, which are then returned unchanged.
        /// </summary>
        internal void RaiseOnOnFileResolve(object sender, _IAcCtrlEvents_OnFileResolveEvent e) {
            if ((this.OnFileResolve != null)) {
                this.OnFileResolve(sender, e);
            }
        }
        
        /// <summary>
        /// Same as RaiseOnOnFileResolve but for image requests; every subscriber receives the same
        /// event object, so a later handler can overwrite an earlier one's outFilename or eCode.
        /// </summary>
        internal void RaiseOnOnImageResolve(object sender, _IAcCtrlEvents_OnImageResolveEvent e) {
            if ((this.OnImageResolve != null)) {
                this.OnImageResolve(sender, e);
            }
        }
    }
    
    /// <summary>
    /// Mutable argument object for a file request. The two in fields describe the request, and the
    /// other two fields are written back to the control after the handlers run.
    /// </summary>
    public class _IAcCtrlEvents_OnFileResolveEvent {
        public string inParentFilename;
        public string inEmbeddedName;
        /// <summary>
        /// Starts with the value the control passed in; if no handler changes it, that same value
        /// goes back to the control.
        /// </summary>
        public string outFilename;
        public int eCode;
        public _IAcCtrlEvents_OnFileResolveEvent(string inParentFilename, string inEmbeddedName, string outFilename, int eCode) {
            this.inParentFilename = inParentFilename;
            this.inEmbeddedName = inEmbeddedName;
            this.outFilename = outFilename;
            this.eCode = eCode;
        }
    }

    /// <summary>
    /// Same layout and round-trip rules as the file request object, kept as a separate type for
    /// image requests.
    /// </summary>
    public class _IAcCtrlEvents_OnImageResolveEvent {
        public string inParentFilename;
        public string inEmbeddedName;
        public string outFilename;
        public int eCode;
        public _IAcCtrlEvents_OnImageResolveEvent(string inParentFilename, string inEmbeddedName, string outFilename, int eCode) {
            this.inParentFilename = inParentFilename;
            this.inEmbeddedName = inEmbeddedName;
            this.outFilename = outFilename;
            this.eCode = eCode;
        }
    }

    /// <summary>
    /// Handler signature for OnFileResolve; the sender passed in is the AxAcCtrl host, not the
    /// multicaster.
    /// </summary>
    public delegate void _IAcCtrlEvents_OnFileResolveEventHandler(object sender, _IAcCtrlEvents_OnFileResolveEvent e);

    public delegate void _IAcCtrlEvents_OnImageResolveEventHandler(object sender, _IAcCtrlEvents_OnImageResolveEvent e);

    /// <summary>
    /// Implements the COM event interface directly. The ClassInterfaceType.None setting means COM
    /// sees only that interface on this object, not a generated class interface.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class AxAcCtrlEventMulticaster : _IAcCtrlEvents {
        
        /// <summary>
        /// Set once in the constructor; every callback routes through it, so the host must outlive
        /// the connection made in CreateSink.
        /// </summary>
        private AxAcCtrl parent;
        
        public AxAcCtrlEventMulticaster(AxAcCtrl parent) {
            this.parent = parent;
        }
        
        /// <summary>
        /// Wraps the ref arguments in an event object, raises the host event, and copies the
        /// possibly changed values back into the ref parameters so the control receives the
        /// handlers' answer.
        /// </summary>
        [DebuggerHidden()]
        public virtual void OnFileResolve(string inParentFilename, string inEmbeddedName, ref string outFilename, ref int eCode) {
            _IAcCtrlEvents_OnFileResolveEvent e = new _IAcCtrlEvents_OnFileResolveEvent(inParentFilename, inEmbeddedName, outFilename, eCode);
            // The host is passed as sender so subscribers see the control they attached to.
            this.parent.RaiseOnOnFileResolve(parent, e);
            // This copy back is what returns a handler's answer to the control; without it,
            // changes made by the handlers would be lost when the method returns.
            outFilename = e.outFilename;
            eCode = e.eCode;
        }
        
        /// <summary>
        /// Mirrors OnFileResolve for image requests, with the same wrapping, raising and copy back
        /// of outFilename and eCode.
        /// </summary>
        [DebuggerHidden()]
        public virtual void OnImageResolve(string inParentFilename, string inEmbeddedName, ref string outFilename, ref int eCode) {
            _IAcCtrlEvents_OnImageResolveEvent e = new _IAcCtrlEvents_OnImageResolveEvent(inParentFilename, inEmbeddedName, outFilename, eCode);
            this.parent.RaiseOnOnImageResolve(parent, e);
            outFilename = e.outFilename;
            eCode = e.eCode;
        }
    }
}
