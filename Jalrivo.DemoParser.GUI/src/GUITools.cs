/*
 * Looks up a file's small shell icon and display name through SHGetFileInfo and caches the icon in
 * a caller-supplied ImageList, returning the icon's index for list views. Icons are keyed by the
 * shell's system icon index, so files that share an icon share one list entry. The second overload
 * does the same without returning the display name.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Jalrivo.DemoParser.GUI {
    public static class GUITools {
        public static int GetIconInfo(string path, ImageList list, out string displayName) {
            ShellAPI.SHFILEINFO shInfo = new ShellAPI.SHFILEINFO();

            ShellAPI.SHGFI fileInfoFlags = ShellAPI.SHGFI.SHGFI_ICON | 
                                           ShellAPI.SHGFI.SHGFI_DISPLAYNAME |
                                           ShellAPI.SHGFI.SHGFI_SYSICONINDEX |
                                           ShellAPI.SHGFI.SHGFI_SMALLICON;
            string key = "unknown";
            // The out parameter stays empty when the shell call fails.
            displayName = "";
                
            IntPtr h = ShellAPI.SHGetFileInfo(path, 
                                           ShellAPI.FILE_ATTRIBUTE_NORMAL, 
                                           ref shInfo, 
                                           (uint)Marshal.SizeOf(shInfo), 
                                           fileInfoFlags);

            if (!h.Equals(IntPtr.Zero)) {

                // Get the small icon from the handle
                Icon smallIcon = Icon.FromHandle(shInfo.hIcon).Clone() as Icon;

                // The clone holds its own copy of the icon, so the native handle the shell handed
                // back can be destroyed here without invalidating the image added below.
                ShellAPI.DestroyIcon(shInfo.hIcon);

                displayName = shInfo.szDisplayName;
                // For example, two files with the same extension usually get the same iIcon, so
                // the second call finds the key and disposes its clone.
                key = shInfo.iIcon.ToString();
                if (!list.Images.ContainsKey(key)) 
                    list.Images.Add(key, smallIcon);    
                else
                    smallIcon.Dispose();
            }

            // On failure the key is still "unknown", which matches only if the caller added such
            // an image; otherwise index 0 is returned as the fallback.
            if (list.Images.ContainsKey(key))
                return list.Images.IndexOfKey(key);
            else
                return 0;
        }
        /// <summary>
        /// Same lookup and caching as the overload above, with the display name discarded.
        /// </summary>
        public static int GetIconInfo(string path, ImageList list) {
            ShellAPI.SHFILEINFO shInfo = new ShellAPI.SHFILEINFO();

            ShellAPI.SHGFI fileInfoFlags =  ShellAPI.SHGFI.SHGFI_ICON |
                                            ShellAPI.SHGFI.SHGFI_DISPLAYNAME |
                                            ShellAPI.SHGFI.SHGFI_SYSICONINDEX |
                                            ShellAPI.SHGFI.SHGFI_SMALLICON;
            string key = "unknown";

            IntPtr h = ShellAPI.SHGetFileInfo(path,
                                           ShellAPI.FILE_ATTRIBUTE_NORMAL,
                                           ref shInfo,
                                           (uint)Marshal.SizeOf(shInfo),
                                           fileInfoFlags);

            if (!h.Equals(IntPtr.Zero)) {

                // Get the small icon from the handle
                Icon smallIcon = Icon.FromHandle(shInfo.hIcon).Clone() as Icon;

                ShellAPI.DestroyIcon(shInfo.hIcon);

                key = shInfo.iIcon.ToString();
                if (!list.Images.ContainsKey(key))
                    list.Images.Add(key, smallIcon);
                else
                    smallIcon.Dispose();
            }

            if (list.Images.ContainsKey(key))
                return list.Images.IndexOfKey(key);
            else
                return 0;
        }
    }      
}
