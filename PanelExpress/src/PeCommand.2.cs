/*
 * Carries a command's acceptance, run and auto flags plus a file name, packed to 2 bytes.
 */
using System;
using System.Runtime.InteropServices;

namespace PanelExpress
{
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    internal struct PeCommand
    {
        public bool accepted;
        public bool run;
        public String fileName;
        public bool autoNewData;
        public bool autoConnectDb;
    }
}
