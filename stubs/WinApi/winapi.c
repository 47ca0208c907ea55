/*
 * STAND-IN: a plain native stand-in for the few Windows-API entry points that Mono lacks and
 * that the browser calls. It is not Windows: it has no theme, no shell icon, no desktop
 * composition, a fixed drive type and finds no foreign window. It is built by gcc from
 * Jalrivo.DemoParser.GUI/Jalrivo.DemoParser.GUI.csproj into the program's folder as
 * libWinApi.so and mapped, for os="!windows" only, by dllmap/dllentry in the program's
 * .config (Jalrivo.DemoParser.GUI/app.config). On Windows the real DLLs are used.
 */
#include <stdint.h>
#include <stddef.h>

typedef intptr_t HWND;
typedef intptr_t LRESULT;
typedef int BOOL;
typedef int32_t HRESULT;
typedef uint16_t WCHAR;

#define S_OK 0
#define DWM_E_COMPOSITIONDISABLED ((HRESULT)0x80263001)
#define DRIVE_FIXED 3

/* user32: no foreign window is ever found. */
HWND FindWindowA(const char *className, const char *windowName)
{
    return 0;
}

HWND FindWindowExA(HWND parent, HWND childAfter, const char *className, const char *windowName)
{
    return 0;
}

HWND SetFocus(HWND hwnd)
{
    return 0;
}

BOOL SetForegroundWindow(HWND hwnd)
{
    return 0;
}

BOOL DestroyIcon(intptr_t icon)
{
    return 1;
}

/* user32: the Unicode SendMessage (cue banners, list-view groups) reaches no native control. */
LRESULT SendMessageW(HWND hwnd, uint32_t msg, intptr_t wParam, intptr_t lParam)
{
    return 0;
}

/* kernel32: every drive is a fixed drive. */
uint32_t GetDriveTypeA(const char *rootPathName)
{
    return DRIVE_FIXED;
}

/* shell32: no shell icon or display name. */
intptr_t SHGetFileInfoA(const char *path, uint32_t fileAttributes, void *fileInfo, uint32_t fileInfoSize, uint32_t flags)
{
    return 0;
}

/* uxtheme: no visual theme to apply. */
HRESULT SetWindowTheme(HWND hwnd, const WCHAR *subAppName, const WCHAR *subIdList)
{
    return S_OK;
}

/* dwmapi: desktop composition is off. */
HRESULT DwmIsCompositionEnabled(BOOL *enabled)
{
    if (enabled != NULL)
    {
        *enabled = 0;
    }
    return S_OK;
}

HRESULT DwmExtendFrameIntoClientArea(HWND hwnd, const void *margins)
{
    return DWM_E_COMPOSITIONDISABLED;
}
