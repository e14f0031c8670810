/*
 * Stand-in for the Windows host's user32.dll, which does not exist on Linux. It holds only the
 * functions that ScreenshotOverlayForm imports: each reports success, and FindWindow finds no
 * window (0). It registers no hotkey and delivers no WM_HOTKEY message.
 */
#include <stdint.h>

int RegisterHotKey(void *hWnd, int id, int fsModifiers, int vk)
{
	return 1;
}

int UnregisterHotKey(void *hWnd, int id)
{
	return 1;
}

intptr_t FindWindow(const char *lpClassName, const char *lpWindowName)
{
	return 0;
}

int SetForegroundWindow(void *hWnd)
{
	return 1;
}

int MoveWindow(void *hWnd, int X, int Y, int nWidth, int nHeight, int bRepaint)
{
	return 1;
}
