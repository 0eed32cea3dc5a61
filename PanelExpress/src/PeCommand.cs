/*
 * Groups run flags and a file name into one value-type record copied on assignment.
 */
namespace PanelExpress
{
    struct PeCommand
    {
        public bool   accepted;
        public bool   run;
        public string fileName;
        public bool   autoNewData;
        public bool autoConnectDb;
    }
}
