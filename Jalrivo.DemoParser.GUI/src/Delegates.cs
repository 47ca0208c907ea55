/*
 * Delegate signatures the GUI uses for callbacks: a received query string, a changed directory,
 * and setting a ListViewGroup's state or string value.
 */
namespace Jalrivo.DemoParser.GUI
{
    public delegate void ReceivedQueryString(string query);

    public delegate void DirectoryChangedHandler(System.IO.DirectoryInfo directory);

    public delegate void CallBackSetGroupState(System.Windows.Forms.ListViewGroup lstvwgrp, ListViewGroupState state);

    public delegate void CallbackSetGroupString(System.Windows.Forms.ListViewGroup lstvwgrp, string value);
}
