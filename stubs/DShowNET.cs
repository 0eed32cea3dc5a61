// Stand-in for DShowNET (the DirectShow.NET camera wrapper MainForm.DatabaseAndCamera.cs uses for the PC camera view).
// There is no DirectShow on Linux: the device enumeration finds no camera, so no Camera is ever started.
using System;
using System.Collections;
using System.Drawing;

namespace DShowNET
{
    public enum CameraState { ls_ready, ls_running, ls_capturing, ls_finished }

    public static class FilterCategory
    {
        public static readonly Guid VideoInputDevice = new Guid("860BB310-5D01-11d0-BD3B-00A0C911CE86");
    }

    public class DsDevice
    {
        public string Name;
        public object Mon;
        public int ID;
        public bool isUsed;
    }

    public static class DsDev
    {
        /// <summary>Lists the devices of a category: here always none (an empty list, false).</summary>
        public static bool GetDevicesOfCat(Guid cat, out ArrayList devs)
        {
            devs = new ArrayList();
            return false;
        }
    }

    public class Camera
    {
        public Bitmap LastFrame;
        public CameraState State = CameraState.ls_ready;
        public string ImageFilePath;
        public string AviFileName;
        public int CameraID;

        /// <summary>No capture graph can be built here: returns a failure HRESULT (E_FAIL).</summary>
        public int InitCamera(object mon, int id) { CameraID = id; return unchecked((int)0x80004005); }
        public void Run() { State = CameraState.ls_running; }
        public void Stop() { State = CameraState.ls_ready; }
        public void Lock() { System.Threading.Monitor.Enter(this); }
        public void Unlock() { System.Threading.Monitor.Exit(this); }
    }

    public class AVIWriter
    {
        public Bitmap Create(string fileName, int frameRate, int width, int height) { return new Bitmap(width, height); }
        public void LoadFrame(Bitmap image) { }
        public void AddFrame() { }
        public void Close() { }
    }
}
