// Stand-in for the virtual-drive library LTR.IO. The real library mounts disc images on a virtual
// CD device, which is not rebuilt here: a "mount" maps the image to the folder that holds it, whose
// start.exe stands for the disc's. Only the members the program calls are present.
using System;
using System.IO;

namespace LTR.IO
{
    public class DriveLetterMapping
    {
        public string FileType { get; set; }
        public string MountPoint { get; set; }
        public string StartFilePath { get; set; }
    }

    public class DriveUtilsEventArgs : EventArgs
    {
        public DriveUtils.DriveUtilsEventCode eventCode;
        public string message;
        public object data;
    }

    public static class DriveUtils
    {
        public enum DriveUtilsEventCode { MOUNT_SUCCESS, DISC_IS_MOUNTED, ERROR_MESSAGE, INFO_MESSAGE }

        public static event EventHandler<DriveUtilsEventArgs> OnDriveUtilsEvent;

        private static DriveLetterMapping mounted;

        public static void Init()
        {
            mounted = null;
        }

        public static void Free()
        {
            mounted = null;
        }

        public static void UnMountLastDisc()
        {
            mounted = null;
        }

        public static void MountDisc(string titleId, string file, object options)
        {
            DriveUtilsEventArgs args = new DriveUtilsEventArgs();
            if (!File.Exists(file))
            {
                args.eventCode = DriveUtilsEventCode.ERROR_MESSAGE;
                args.message = "The disc image of " + titleId + " was not found: " + file;
            }
            else
            {
                string folder = Path.GetDirectoryName(Path.GetFullPath(file));
                mounted = new DriveLetterMapping
                {
                    FileType = Path.GetExtension(file),
                    MountPoint = folder,
                    StartFilePath = Path.Combine(folder, "start.exe")
                };
                args.eventCode = DriveUtilsEventCode.MOUNT_SUCCESS;
                args.data = mounted;
            }
            if (OnDriveUtilsEvent != null)
                OnDriveUtilsEvent(null, args);
        }
    }
}
