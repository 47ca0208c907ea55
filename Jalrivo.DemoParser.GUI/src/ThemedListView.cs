/*
 * A Windows Forms list view that applies the Explorer theme and extra extended styles, can block
 * users from resizing columns, and can set a group's collapsed state, footer or subtitle. Layout
 * setup runs from InitLayout and can be repeated through RefreshLayout. Once the control's handle
 * exists, OnCreateControl attaches a HeaderControl to the column header window. When
 * LockColumnSize is true, the header wrapper, the list's own WndProc and OnKeyDown each swallow
 * one route to resizing. The group setters find a group's native identifier by reflection, fall
 * back to its collection index, and send LVM_SETGROUPINFO on the UI thread.
 */
#region

using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;

#endregion

namespace Jalrivo.DemoParser.GUI
{
    /// <summary>
    ///   ListView with the Explorer theme and the ability to lock column sizes.
    /// </summary>
    [ToolboxBitmap(typeof (ListView))]
    public class ThemedListView : ListView
    {
        /// <summary>
        /// Header begin-track notifications in their ANSI and Unicode forms; both are matched in
        /// WndProc so either one can be blocked.
        /// </summary>
        private const int HDN_BEGINTRACKA = -306;
        private const int HDN_BEGINTRACKW = -326;

        /// <summary>
        /// Extended style bits as last written by SetExStyles.
        /// </summary>
        private LVS_EX styles;

        /// <summary>
        /// The header window wrapper; it stays null until OnCreateControl runs.
        /// </summary>
        private HeaderControl hdrCtrl;

        public ThemedListView()
        {
        }

        #region Properties

        public int MainColumn { get; set; }

        /// <summary>
        /// Read on every relevant message and key press, so changing it takes effect at once
        /// without rebuilding the header wrapper.
        /// </summary>
        public bool LockColumnSize { get; set; }

        #endregion

        protected override void InitLayout()
        {
            base.InitLayout();
            // Reading Handle inside RefreshLayout creates the native window if needed, so the
            // theme and styles are set as the control is laid out.
            RefreshLayout();
        }

        public void SetExStyles()
        {
            // Reads the current extended styles first so that only three bits are added and any
            // other flags already set are kept.
            styles = (LVS_EX) (int) WinAPI.SendMessage(Handle, ListViewMessages.LVM_GETEXTENDEDLISTVIEWSTYLE, 0, 0);
            styles |= LVS_EX.LVS_EX_DOUBLEBUFFER | LVS_EX.LVS_EX_BORDERSELECT | LVS_EX.LVS_EX_FULLROWSELECT;
            WinAPI.SendMessage(Handle, ListViewMessages.LVM_SETEXTENDEDLISTVIEWSTYLE, 0, (int) styles);
        }

        /// <summary>
        ///   Returns a nullable integer, null if not present.
        /// </summary>
        private int? GetGroupID(ListViewGroup lstvwgrp)
        {
            // Stays null unless the group exposes a non-public instance property named ID that
            // holds an int, so callers can fall back to the group's index.
            int? identifier = default(int?);

            //Get Type
            Type type = lstvwgrp.GetType();
            if (type != null)
            {
                //Get the property info
                PropertyInfo pi = type.GetProperty("ID", BindingFlags.Instance | BindingFlags.NonPublic);
                if (pi != null)
                {
                    //Get value
                    object value = pi.GetValue(lstvwgrp, null);
                    if (value != null)
                    {
                        identifier = value as int?;
                    }
                }
            }

            return identifier;
        }

        #region Group Functions

        private void SetGrpState(ListViewGroup lstvwgrp, ListViewGroupState state)
        {
            // Group state, footer and subtitle are only sent on Windows major version 6 or later;
            // on earlier systems the call does nothing.
            if (Environment.OSVersion.Version.Major < 6)
            {
                return;
            }

            //validity checks
            if (lstvwgrp == null || lstvwgrp.ListView == null)
            {
                //nothing to set
                return;
            }

            //thread safe
            if (lstvwgrp.ListView.InvokeRequired)
            {
                // Called from a worker thread, the same method is marshalled to the thread that
                // owns the list view's handle and runs again there with the same arguments.
                lstvwgrp.ListView.Invoke(new CallBackSetGroupState(SetGrpState), new object[] {lstvwgrp, state});
            }
            else
            {
                int? grpID = GetGroupID(lstvwgrp);
                // IndexOf gives the group's position in the owning list view, used as the
                // identifier only when reflection found no ID.
                int groupIndex = lstvwgrp.ListView.Groups.IndexOf(lstvwgrp);

                //set the attributes
                LVGROUP group = new LVGROUP();
                // The control reads CbSize to know the structure's layout, and Mask says that only
                // the State field is applied.
                group.CbSize = Marshal.SizeOf(group);
                group.State = state;
                group.Mask = ListViewGroupMask.State;

                if (grpID.HasValue)
                {
                    group.IGroupId = grpID.Value;
                    WinAPI.SendMessage(lstvwgrp.ListView.Handle, ListViewMessages.LVM_SETGROUPINFO, grpID.Value,
                        ref group);
                }
                else
                {
                    group.IGroupId = groupIndex;
                    WinAPI.SendMessage(lstvwgrp.ListView.Handle, ListViewMessages.LVM_SETGROUPINFO, groupIndex, ref group);
                }
                // Repaints so that a collapse or expand shows at once; the footer and subtitle
                // setters do not repaint.
                lstvwgrp.ListView.Refresh();
            }
        }

        public void SetGrpFooter(ListViewGroup lstvwgrp, string footer)
        {
            if (Environment.OSVersion.Version.Major < 6)
            {
                return;
            }
            //validity checks
            if (lstvwgrp == null || lstvwgrp.ListView == null)
            {
                //nothing to set
                return;
            }

            //thread safe
            if (lstvwgrp.ListView.InvokeRequired)
            {
                lstvwgrp.ListView.Invoke(new CallbackSetGroupString(SetGrpFooter), new object[] {lstvwgrp, footer});
            }
            else
            {
                int? grpID = GetGroupID(lstvwgrp);
                int groupIndex = lstvwgrp.ListView.Groups.IndexOf(lstvwgrp);

                //set the attributes
                LVGROUP group = new LVGROUP();
                group.CbSize = Marshal.SizeOf(group);
                group.PszFooter = footer;
                group.Mask = ListViewGroupMask.Footer;
                if (grpID.HasValue)
                {
                    group.IGroupId = grpID.Value;
                    WinAPI.SendMessage(lstvwgrp.ListView.Handle, ListViewMessages.LVM_SETGROUPINFO, grpID.Value,
                        ref group);
                }
                else
                {
                    group.IGroupId = groupIndex;
                    WinAPI.SendMessage(lstvwgrp.ListView.Handle, ListViewMessages.LVM_SETGROUPINFO, groupIndex, ref group);
                }
            }
        }

        public void SetSubTitle(ListViewGroup lstvwgrp, string title)
        {
            if (Environment.OSVersion.Version.Major < 6)
            {
                return;
            }
            //validity checks
            if (lstvwgrp == null || lstvwgrp.ListView == null)
            {
                //nothing to set
                return;
            }

            //thread safe
            if (lstvwgrp.ListView.InvokeRequired)
            {
                lstvwgrp.ListView.Invoke(new CallbackSetGroupString(SetSubTitle), new object[] {lstvwgrp, title});
            }
            else
            {
                int? grpID = GetGroupID(lstvwgrp);
                int groupIndex = lstvwgrp.ListView.Groups.IndexOf(lstvwgrp);


                //set the attributes
                LVGROUP group = new LVGROUP();
                group.CbSize = Marshal.SizeOf(group);
                // The subtitle goes to the control as an unmanaged string pointer with a character
                // count, so title must not be null because its Length is read.
                group.PszSubtitle = Marshal.StringToHGlobalAuto(title);
                group.CchSubtitle = (uint) title.Length;
                group.Mask = ListViewGroupMask.SubTitle;

                if (grpID.HasValue)
                {
                    group.IGroupId = grpID.Value;
                    WinAPI.SendMessage(lstvwgrp.ListView.Handle, ListViewMessages.LVM_SETGROUPINFO, grpID.Value,
                        ref group);
                }
                else
                {
                    group.IGroupId = groupIndex;
                    WinAPI.SendMessage(lstvwgrp.ListView.Handle, ListViewMessages.LVM_SETGROUPINFO, groupIndex, ref group);
                }
                // Frees the unmanaged copy after the message returns, so each call leaves no
                // allocation behind.
                Marshal.FreeHGlobal(group.PszSubtitle);
            }
        }

        public void SetGroupState(ListViewGroupState state)
        {
            // Applies one state to every group, each through the same OS check and thread
            // marshalling as a single call.
            foreach (ListViewGroup grp in Groups)
                SetGrpState(grp, state);
        }

        public void SetGroupState(ListViewGroup lvg, ListViewGroupState state)
        {
            SetGrpState(lvg, state);
        }

        public void SetGroupFooter(ListViewGroup lvg, string footerText)
        {
            SetGrpFooter(lvg, footerText);
        }

        #endregion

        public void RefreshLayout()
        {
            // Explorer theming is applied before the styles; RefreshLayout can be called again to
            // reapply both.
            WinAPI.SetWindowTheme(Handle, "Explorer", null);
            SetExStyles();
        }

        protected override void OnCreateControl()
        {
            //This creates the header control for the first time so it can be modified.
            base.OnCreateControl();
            // Built after the base call because the header window exists only once the list view's
            // handle has been created.
            hdrCtrl = new HeaderControl(this);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // With LockColumnSize on, Control plus key value 107 is marked handled and never
            // reaches the base handler.
            if (e.KeyCode == Keys.Add && e.Modifiers == Keys.Control && LockColumnSize)
            {
                e.Handled = true;
                return;
            }
            base.OnKeyDown(e);
        }

        /// <summary>
        ///   Prevent column resize and auto-resize.
        /// </summary>
        /// <param name="message"> </param>
        protected override void WndProc(ref Message message)
        {
            bool DoBaseProc = true;

            // A left button release is first passed to the default window procedure and then
            // continues to base.WndProc below.
            if (message.Msg == (int) WM.LBUTTONUP)
            {
                base.DefWndProc(ref message);
            }

            switch (message.Msg)
            {
                    #region WM_NOTIFY

                case (int) WM.NOTIFY:
                    // WM_NOTIFY carries an NMHDR in LParam; its code tells which notification the
                    // header sent.
                    WinAPI.NMHDR nmhead = (WinAPI.NMHDR) message.GetLParam(typeof (WinAPI.NMHDR));
                    switch (nmhead.code)
                    {
                        case HDN_BEGINTRACKA:
                        case HDN_BEGINTRACKW:
                            if (LockColumnSize == true)
                            {
                                // A nonzero result refuses the column drag, and skipping
                                // base.WndProc keeps that result from being overwritten.
                                message.Result = (IntPtr) 1;
                                DoBaseProc = false;
                            }
                            break;
                    }
                    break;

                    #endregion
            }
            if (DoBaseProc == true)
            {
                base.WndProc(ref message);
            }
        }

        #region Nested type: HeaderControl

        private class HeaderControl : NativeWindow
        {
            private ThemedListView parentListView;

            #region Constructor

            public HeaderControl(ThemedListView m)
            {
                parentListView = m;
                // LVM_GETHEADER returns the handle of the list view's header child window, and
                // AssignHandle subclasses it so its messages pass through WndProc below.
                IntPtr hdrHandle = SendMessage(m.Handle, ListViewMessages.LVM_GETHEADER, IntPtr.Zero, IntPtr.Zero);
                AssignHandle(hdrHandle);
            }

            #endregion

            protected override void WndProc(ref Message message)
            {
                bool DoBaseProc = true;
                switch (message.Msg)
                {
                    case (int) WM.SETCURSOR:
                    case (int) WM.LBUTTONDBLCLK:
                        //disable SETCURSOR and LBUTTONDBLCLK in the header to try and disable resize/double click on divider.
                        if (parentListView.LockColumnSize == true)
                        {
                            // With the lock on, these messages never reach the header's own
                            // handler and the result is set to 1.
                            message.Result = (IntPtr) 1;
                            DoBaseProc = false;
                        }
                        break;
                }

                if (DoBaseProc == true)
                {
                    base.WndProc(ref message);
                }
            }

            /// <summary>
            /// Uses IntPtr for both parameters so the header handle can be fetched without the
            /// list's WinAPI wrapper.
            /// </summary>
            [DllImport("User32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto, SetLastError = true)]
            public static extern
                IntPtr SendMessage(
                IntPtr hWnd,
                Int32 msg,
                IntPtr wParam,
                IntPtr lParam
                );
        }

        #endregion
    }
}
