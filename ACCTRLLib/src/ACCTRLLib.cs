/*
 * Lets managed code drive an embedded COM drawing control and receive its file- and image-resolve
 * callbacks. AcCtrlClass and AcCtrlApplicationClass are imported COM classes whose extern methods
 * are dispatched by the runtime to the native object by DispId. Events flow the other way:
 * _IAcCtrlEvents_EventProvider finds the control's connection point on the first subscription. For
 * each handler added, it advises a new _IAcCtrlEvents_SinkHelper, which forwards the native
 * callback to that one delegate. The provider keeps the helpers and cookies in a shared list under
 * a lock, and releases the connection point when the last helper is removed.
 */
using System;
using Microsoft.Win32;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace ACCTRLLib
{
	/// <summary>
	/// Sink object handed to the native connection point; the native side calls OnFileResolve or
	/// OnImageResolve on it, and each instance carries at most one meaningful delegate, set by the
	/// provider right after Advise.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
	public sealed class _IAcCtrlEvents_SinkHelper : _IAcCtrlEvents
	{
		/// <summary>
		/// Cookie returned by IConnectionPoint.Advise for this helper; remove passes it to
		/// Unadvise, so it must match the value from the same connection point. It stays 0 until
		/// Advise succeeds.
		/// </summary>
		public int m_dwCookie;
		/// <summary>
		/// Set only when the helper was created by adding an OnFileResolve handler; helpers created
		/// for OnImageResolve leave it null, which is how remove tells the two kinds apart.
		/// </summary>
		public _IAcCtrlEvents_OnFileResolveEventHandler m_OnFileResolveDelegate;
		public _IAcCtrlEvents_OnImageResolveEventHandler m_OnImageResolveDelegate;

		/// <summary>
		/// The last two arguments are passed by reference so the handler can write a resolved name
		/// and a result code back to the native caller; with no delegate attached, both come back
		/// unchanged.
		/// </summary>
		public void OnFileResolve(string a, string b, ref string c, ref int d)
		{
			if ((this.m_OnFileResolveDelegate != null))
			{
				this.m_OnFileResolveDelegate(a, b, ref c, ref d);
			}
		}

		/// <summary>
		/// Same pass-through as OnFileResolve, but for the image delegate; a helper advised for
		/// file events ignores this call because its image delegate is null.
		/// </summary>
		public void OnImageResolve(string a, string b, ref string c, ref int d)
		{
			if ((this.m_OnImageResolveDelegate != null))
			{
				this.m_OnImageResolveDelegate(a, b, ref c, ref d);
			}
		}

		/// <summary>
		/// Internal constructor, so only this assembly's provider creates helpers; fields start
		/// empty until the provider advises and fills them.
		/// </summary>
		internal _IAcCtrlEvents_SinkHelper()
		{
			this.m_dwCookie = 0;
			this.m_OnFileResolveDelegate = null;
			this.m_OnImageResolveDelegate = null;
		}
	}

	/// <summary>
	/// Manages COM event subscriptions for one source object: one Advise per added handler, one
	/// Unadvise per removed handler, with the connection point obtained lazily and released when no
	/// helpers remain.
	/// </summary>
	internal sealed class _IAcCtrlEvents_EventProvider : _IAcCtrlEvents_Event, IDisposable
	{
		/// <summary>
		/// Source object cast in the constructor; used only by Init to look up the event connection
		/// point.
		/// </summary>
		private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
		/// <summary>
		/// One entry per subscribed handler, in subscription order. Null both before the first add
		/// and after the last remove, and add re-creates it through Init.
		/// </summary>
		private System.Collections.ArrayList m_aEventSinkHelpers;
		/// <summary>
		/// Null means "not connected"; both add accessors test it to decide whether Init must run
		/// first.
		/// </summary>
		private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

		/// <summary>
		/// Looks up the connection point for the event interface identified by the GUID below and
		/// starts an empty helper list. It is called from add while holding the lock, and again
		/// after a full teardown.
		/// </summary>
		private void Init()
		{
			System.Runtime.InteropServices.ComTypes.IConnectionPoint tempConnectionPoint = null;

			Guid tmpGuid = new Guid(new byte[] { 0x78, 0x4b, 0x28, 0x89, 0x95, 0xf9, 0xd5, 0x43, 0xb5, 0x2d, 0x05, 0x86, 0x15, 0xd6, 0xc8, 0x33 });

			// If the source does not expose this interface, FindConnectionPoint fails and the
			// exception leaves add before anything is advised.
			this.m_ConnectionPointContainer.FindConnectionPoint(ref tmpGuid, out tempConnectionPoint);
			this.m_ConnectionPoint = ((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(tempConnectionPoint));
			this.m_aEventSinkHelpers = new System.Collections.ArrayList();
		}

		/// <summary>
		/// Each add creates a separate sink and a separate native connection, so subscribing the
		/// same delegate twice produces two helpers and two callbacks per event.
		/// </summary>
		public event _IAcCtrlEvents_OnFileResolveEventHandler OnFileResolve
		{
			add
			{
				// Locking on this serializes add and remove for both events, because they share
				// the connection point and helper list.
				System.Threading.Monitor.Enter(this);
				try
				{
					if ((this.m_ConnectionPoint == null))
					{
						this.Init();
					}
					_IAcCtrlEvents_SinkHelper helper = new _IAcCtrlEvents_SinkHelper();
					int dwCookie = 0;
					// Advise must succeed before the helper is stored; if it throws, nothing is
					// added to the list, and the cookie stays unknown.
					this.m_ConnectionPoint.Advise(helper, out dwCookie);
					helper.m_dwCookie = dwCookie;
					helper.m_OnFileResolveDelegate = value;
					this.m_aEventSinkHelpers.Add(helper);
				}
				finally
				{
					System.Threading.Monitor.Exit(this);
				}
			}
			// Removes only the first helper whose file delegate equals value; a delegate
			// subscribed twice needs two removes. Removing a delegate that was never added is a
			// no-op.
			remove
			{
				System.Threading.Monitor.Enter(this);
				try
				{
					if ((this.m_aEventSinkHelpers != null))
					{
						// Count is read before RemoveAt; the loop breaks right after the removal,
						// so the stale bound is never used to index the shrunk list.
						int count = m_aEventSinkHelpers.Count;
						for (int i = 0; (i < count); i = (i + 1))
						{
							_IAcCtrlEvents_SinkHelper helper = ((_IAcCtrlEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
							// Delegate equality compares target and method, so a new delegate
							// wrapping the same method on the same instance still matches.
							if (((helper.m_OnFileResolveDelegate != null) && ((helper.m_OnFileResolveDelegate.Equals(value) == true))))
							{
								this.m_aEventSinkHelpers.RemoveAt(i);
								this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
								// count was the size before removal, so 1 means the list is now
								// empty. For example, with one file helper and one image helper,
								// removing the file handler leaves the connection open for the
								// image helper.
								if ((count == 1))
								{
									// Releasing and nulling the connection point and list makes
									// the next add call Init again and re-find the connection
									// point.
									System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
									this.m_ConnectionPoint = null;
									this.m_aEventSinkHelpers = null;
								}
								break;
							}
						}
					}
				}
				finally
				{
					System.Threading.Monitor.Exit(this);
				}
			}
		}

		/// <summary>
		/// Mirrors OnFileResolve but stores the delegate in the image slot; both events share one
		/// connection point and one helper list.
		/// </summary>
		public event _IAcCtrlEvents_OnImageResolveEventHandler OnImageResolve
		{
			add
			{
				System.Threading.Monitor.Enter(this);
				try
				{
					if ((this.m_ConnectionPoint == null))
					{
						this.Init();
					}
					_IAcCtrlEvents_SinkHelper helper = new _IAcCtrlEvents_SinkHelper();
					int dwCookie = 0;
					this.m_ConnectionPoint.Advise(helper, out dwCookie);
					helper.m_dwCookie = dwCookie;
					helper.m_OnImageResolveDelegate = value;
					this.m_aEventSinkHelpers.Add(helper);
				}
				finally
				{
					System.Threading.Monitor.Exit(this);
				}
			}
			// Matches only helpers whose image delegate equals value, so file-event helpers in the
			// same list are skipped.
			remove
			{
				System.Threading.Monitor.Enter(this);
				try
				{
					if ((this.m_aEventSinkHelpers != null))
					{
						int count = m_aEventSinkHelpers.Count;
						for (int i = 0; (i < count); i = (i + 1))
						{
							_IAcCtrlEvents_SinkHelper helper = ((_IAcCtrlEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
							if (((helper.m_OnImageResolveDelegate != null) && ((helper.m_OnImageResolveDelegate.Equals(value) == true))))
							{
								this.m_aEventSinkHelpers.RemoveAt(i);
								this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
								// Same teardown rule as for file events: it applies when this
								// removal empties the shared list, whatever event the other
								// helpers served.
								if ((count == 1))
								{
									System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
									this.m_ConnectionPoint = null;
									this.m_aEventSinkHelpers = null;
								}
								break;
							}
						}
					}
				}
				finally
				{
					System.Threading.Monitor.Exit(this);
				}
			}
		}

		/// <summary>
		/// objSource must support IConnectionPointContainer or the cast throws here. No connection
		/// work happens until the first handler is added.
		/// </summary>
		public _IAcCtrlEvents_EventProvider(Object objSource)
		{
			this.m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(objSource));
		}

		/// <summary>
		/// Dispose only suppresses finalization; it does not unadvise helpers or release the
		/// connection point, which happens only by removing every handler.
		/// </summary>
		public void Dispose()
		{
			System.GC.SuppressFinalize(this);
		}
	}

	/// <summary>
	/// Imported creatable COM class; instantiating it with new asks COM to create the class with
	/// this GUID. Each extern method is forwarded by the runtime to the native object.
	/// </summary>
	[ComImport, ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("AEB756EB-BE0C-4BF7-9462-4DD247706020")]
	public class AcCtrlApplicationClass : IAcCtrlApplication, AcCtrlApplication
	{
		/// <summary>
		/// Takes the class id as a BSTR string and returns the created object as an IDispatch
		/// reference, typed object here for late-bound use.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		public extern virtual object CreateInstanceOnServer([In, MarshalAs(UnmanagedType.BStr)] string rclsid);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
		public extern virtual void SetMultiUse();
	}

	/// <summary>
	/// Imported control class; ComSourceInterfaces names the outgoing event interface, with the
	/// double null ending the list of names.
	/// </summary>
	[ComImport, Guid("6C7DC044-FB1E-4140-9223-052E5ABE7D24"), TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FControl), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("ACCTRLLib._IAcCtrlEvents\0\0")]
	public class AcCtrlClass : IAcCtrl, AcCtrl, _IAcCtrlEvents_Event
	{
		[MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public extern virtual string GetSourcePath();
		/// <summary>
		/// Returns an int status from the native side; the code here does not interpret it, so
		/// callers must check it themselves.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
		public extern virtual int PutSourcePath([In, MarshalAs(UnmanagedType.BStr)] string bstrDWGFileFullPath);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
		public extern virtual void Plot();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
		public extern virtual void Plot_Preview();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(5)]
		public extern virtual void ViewPlotDetails();
		/// <summary>
		/// nSpace is marshaled as a 16-bit short to match the native signature; widening it to int
		/// would break the call.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(6)]
		public extern virtual int PublishForMarkup([In, MarshalAs(UnmanagedType.BStr)] string bstrDWFFileFullPath, [In] short nSpace);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(7)]
		public extern virtual void Publish();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(8)]
		public extern virtual void ViewPublishDetails();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(9)]
		public extern virtual void Drawing_Properties();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(10)]
		public extern virtual void Zoom_Realtime();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(11)]
		public extern virtual void Zoom_Previous();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(12)]
		public extern virtual void Zoom_Window();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(13)]
		public extern virtual void Zoom_Dynamic();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(14)]
		public extern virtual void Zoom_Center();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(15)]
		public extern virtual void Zoom_In();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(16)]
		public extern virtual void Zoom_Out();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(17)]
		public extern virtual void Zoom_All();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(18)]
		public extern virtual void Zoom_Extents();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(19)]
		public extern virtual void Pan_Realtime();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(20)]
		public extern virtual void Pan_Point();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(21)]
		public extern virtual void Named_Views();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(22)]
		public extern virtual void View_3D_Orbit();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(23)]
		public extern virtual void Shade_2D_Wireframe();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(24)]
		public extern virtual void Shade_3D_Wireframe();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(25)]
		public extern virtual void Shade_Hidden();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(26)]
		public extern virtual void Shade_Flat_Shaded();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(27)]
		public extern virtual void Shade_Gourand_Shaded();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(28)]
		public extern virtual void Shade_Flat_Shaded_Edges_On();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(29)]
		public extern virtual void Shade_Gourand_Shaded_Edges_On();
		/// <summary>
		/// OutFilename and eCode are out-only, the same shape as the ref parameters that the sink
		/// helper passes to event handlers.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(30)]
		public extern virtual void callBackImageResolve([In, MarshalAs(UnmanagedType.BStr)] string InParentFilename, [In, MarshalAs(UnmanagedType.BStr)] string InEmbeddedName, [Out, MarshalAs(UnmanagedType.BStr)] out string OutFilename, out int eCode);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(31)]
		public extern virtual void callBackFileResolve([In, MarshalAs(UnmanagedType.BStr)] string InParentFilename, [In, MarshalAs(UnmanagedType.BStr)] string InEmbeddedName, [Out, MarshalAs(UnmanagedType.BStr)] out string OutFilename, out int eCode);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(32)]
		public extern virtual void Layer_Properties_Manager();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(33)]
		public extern virtual void Options();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(34)]
		public extern virtual void Help();
		/// <summary>
		/// Getter and setter share DispId 35, as a dispatch property does; the string crosses as a
		/// BSTR both ways.
		/// </summary>
		[DispId(35)]
		public extern virtual string ActiveSheet { [MethodImpl(MethodImplOptions.InternalCall), DispId(35)][return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(35)][param: In, MarshalAs(UnmanagedType.BStr)] set; }
		[MethodImpl(MethodImplOptions.InternalCall), DispId(36)]
		public extern virtual bool CheckAutocadActiveState();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(37)]
		public extern virtual void _Deactivate();
		/// <summary>
		/// The argument is marshaled as a VARIANT in both directions, so the callee may replace the
		/// object the caller passed in.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(38)]
		public extern virtual int SilentPublish([In, Out, MarshalAs(UnmanagedType.Struct)] ref object pArraybstrDWGFileFullPath);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(39)]
		public extern virtual void VisualStyle_2D_Wireframe();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(40)]
		public extern virtual void VisualStyle_3D_Wireframe();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(41)]
		public extern virtual void VisualStyle_Hidden();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(42)]
		public extern virtual void VisualStyle_Realistic();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(43)]
		public extern virtual void VisualStyle_Conceptual();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(44)]
		public extern virtual void SetPc3File([In, MarshalAs(UnmanagedType.BStr)] string pc3File);
		/// <summary>
		/// Extern events: subscriptions to these are wired by the runtime's COM interop to the
		/// event interface named in ComSourceInterfaces, not by code in this class.
		/// </summary>
		public virtual extern event _IAcCtrlEvents_OnFileResolveEventHandler OnFileResolve;
		public virtual extern event _IAcCtrlEvents_OnImageResolveEventHandler OnImageResolve;
	}

	/// <summary>
	/// Dual interface, callable through its vtable or through IDispatch. Because it is imported,
	/// declaration order defines the vtable slots, so members must not be reordered, inserted or
	/// removed, and DispIds must stay as they are.
	/// </summary>
	[ComImport, Guid("FA08CFC7-B95C-4195-A3B2-B505DE4F1724"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	public interface IAcCtrl
	{
		[MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetSourcePath();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
		int PutSourcePath([In, MarshalAs(UnmanagedType.BStr)] string bstrDWGFileFullPath);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
		void Plot();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
		void Plot_Preview();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(5)]
		void ViewPlotDetails();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(6)]
		int PublishForMarkup([In, MarshalAs(UnmanagedType.BStr)] string bstrDWFFileFullPath, [In] short nSpace);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(7)]
		void Publish();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(8)]
		void ViewPublishDetails();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(9)]
		void Drawing_Properties();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(10)]
		void Zoom_Realtime();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(11)]
		void Zoom_Previous();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(12)]
		void Zoom_Window();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(13)]
		void Zoom_Dynamic();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(14)]
		void Zoom_Center();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(15)]
		void Zoom_In();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(16)]
		void Zoom_Out();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(17)]
		void Zoom_All();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(18)]
		void Zoom_Extents();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(19)]
		void Pan_Realtime();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(20)]
		void Pan_Point();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(21)]
		void Named_Views();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(22)]
		void View_3D_Orbit();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(23)]
		void Shade_2D_Wireframe();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(24)]
		void Shade_3D_Wireframe();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(25)]
		void Shade_Hidden();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(26)]
		void Shade_Flat_Shaded();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(27)]
		void Shade_Gourand_Shaded();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(28)]
		void Shade_Flat_Shaded_Edges_On();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(29)]
		void Shade_Gourand_Shaded_Edges_On();
		/// <summary>
		/// Listed before Layer_Properties_Manager to keep slot order; the out parameters receive a
		/// file name and code from the native side.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(30)]
		void callBackImageResolve([In, MarshalAs(UnmanagedType.BStr)] string InParentFilename, [In, MarshalAs(UnmanagedType.BStr)] string InEmbeddedName, [Out, MarshalAs(UnmanagedType.BStr)] out string OutFilename, out int eCode);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(31)]
		void callBackFileResolve([In, MarshalAs(UnmanagedType.BStr)] string InParentFilename, [In, MarshalAs(UnmanagedType.BStr)] string InEmbeddedName, [Out, MarshalAs(UnmanagedType.BStr)] out string OutFilename, out int eCode);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(32)]
		void Layer_Properties_Manager();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(33)]
		void Options();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(34)]
		void Help();
		[DispId(35)]
		string ActiveSheet { [MethodImpl(MethodImplOptions.InternalCall), DispId(35)][return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(35)][param: In, MarshalAs(UnmanagedType.BStr)] set; }
		[MethodImpl(MethodImplOptions.InternalCall), DispId(36)]
		bool CheckAutocadActiveState();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(37)]
		void _Deactivate();
		/// <summary>
		/// The VARIANT parameter is passed by reference in and out, matching the same member on
		/// AcCtrlClass.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(38)]
		int SilentPublish([In, Out, MarshalAs(UnmanagedType.Struct)] ref object pArraybstrDWGFileFullPath);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(39)]
		void VisualStyle_2D_Wireframe();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(40)]
		void VisualStyle_3D_Wireframe();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(41)]
		void VisualStyle_Hidden();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(42)]
		void VisualStyle_Realistic();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(43)]
		void VisualStyle_Conceptual();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(44)]
		void SetPc3File([In, MarshalAs(UnmanagedType.BStr)] string pc3File);
	}
}
