/*
 * Windows shell and kernel declarations for the drive list and file icons: SHGetFileInfo with its
 * structure and flags, DestroyIcon and GetDriveType. Under Mono they are mapped to the stand-in
 * in stubs/WinApi by the program's .config.
 */
using System;
using System.Runtime.InteropServices;

namespace Jalrivo.DemoParser.GUI
{
    public static class ShellAPI
    {
        public const uint FILE_ATTRIBUTE_NORMAL = 0x80;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct SHFILEINFO
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }

        [Flags]
        public enum SHGFI : uint
        {
            SHGFI_SMALLICON = 0x000001,
            SHGFI_ICON = 0x000100,
            SHGFI_DISPLAYNAME = 0x000200,
            SHGFI_SYSICONINDEX = 0x004000
        }

        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, SHGFI uFlags);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool DestroyIcon(IntPtr hIcon);

        [DllImport("kernel32.dll")]
        public static extern uint GetDriveType(string lpRootPathName);
    }
}
