/*
 * Windows API declarations used by the cue-text boxes, the themed list view and the main frame's
 * glass: SendMessage, SetWindowTheme (uxtheme), the DWM calls, and the list-view messages, group
 * structure and window messages they need. Under Mono the entry points it lacks are mapped to the
 * stand-in in stubs/WinApi by the program's .config.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Jalrivo.DemoParser.GUI
{
    public static class WinAPI
    {
        private const int EM_SETCUEBANNER = 0x1501;
        private const int CB_SETCUEBANNER = 0x1703;

        [StructLayout(LayoutKind.Sequential)]
        public struct Margins
        {
            public int Left;
            public int Right;
            public int Top;
            public int Bottom;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct NMHDR
        {
            public IntPtr hwndFrom;
            public IntPtr idFrom;
            public int code;
        }

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

        [DllImport("user32.dll", EntryPoint = "SendMessageW", CharSet = CharSet.Unicode)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, ref LVGROUP lParam);

        [DllImport("user32.dll", EntryPoint = "SendMessageW", CharSet = CharSet.Unicode)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, string lParam);

        [DllImport("uxtheme.dll", CharSet = CharSet.Unicode)]
        public static extern int SetWindowTheme(IntPtr hWnd, string pszSubAppName, string pszSubIdList);

        [DllImport("dwmapi.dll")]
        public static extern int DwmIsCompositionEnabled(ref bool enabled);

        [DllImport("dwmapi.dll")]
        public static extern int DwmExtendFrameIntoClientArea(IntPtr hWnd, ref Margins margins);

        /// <summary>
        /// Sets the grey hint text of a text box or combo box.
        /// </summary>
        public static void SetCueText(Control control, string text)
        {
            SendMessage(control.Handle, control is ComboBox ? CB_SETCUEBANNER : EM_SETCUEBANNER, 0, text);
        }
    }

    public enum WM
    {
        SETCURSOR = 0x0020,
        NOTIFY = 0x004E,
        LBUTTONUP = 0x0202,
        LBUTTONDBLCLK = 0x0203
    }

    public static class ListViewMessages
    {
        public const int LVM_GETHEADER = 0x101F;
        public const int LVM_SETEXTENDEDLISTVIEWSTYLE = 0x1036;
        public const int LVM_GETEXTENDEDLISTVIEWSTYLE = 0x1037;
        public const int LVM_SETGROUPINFO = 0x1093;
    }

    [Flags]
    public enum ListViewGroupMask
    {
        Footer = 0x0002,
        State = 0x0004,
        SubTitle = 0x0100
    }

    [Flags]
    public enum ListViewGroupState
    {
        Normal = 0x0000,
        Collapsed = 0x0001
    }

    /// <summary>
    /// LVGROUP in its Vista layout; setting State also sets the state mask, so that Normal expands
    /// a collapsed group.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct LVGROUP
    {
        public int CbSize;
        public ListViewGroupMask Mask;
        public string PszHeader;
        public int CchHeader;
        public string PszFooter;
        public int CchFooter;
        public int IGroupId;
        private ListViewGroupState stateMask;
        private ListViewGroupState state;
        public uint UAlign;
        public IntPtr PszSubtitle;
        public uint CchSubtitle;
        public string PszTask;
        public uint CchTask;
        public string PszDescriptionTop;
        public uint CchDescriptionTop;
        public string PszDescriptionBottom;
        public uint CchDescriptionBottom;
        public int ITitleImage;
        public int IExtendedImage;
        public int IFirstItem;
        public uint CItems;
        public IntPtr PszSubsetTitle;
        public uint CchSubsetTitle;

        public ListViewGroupState State
        {
            get { return state; }
            set
            {
                state = value;
                stateMask = value | ListViewGroupState.Collapsed;
            }
        }
    }
}
