/*
 * Stand-in for the Windows user32.dll calls the program makes (this machine has no user32):
 * DesktopForm's SetWindowPos and GlobalHotkeys' RegisterHotKey/UnregisterHotKey.
 * Built as libuser32.so beside the program; each call is accepted and does nothing, so no
 * window changes its z-order and no system wide hot key is registered.
 */
int SetWindowPos(int hwnd, int hWndInsertAfter, int x, int y, int cx, int cy, int wFlags)
{
    return 1;
}

int RegisterHotKey(void *hWnd, int id, unsigned int fsModifiers, unsigned int vk)
{
    return 1;
}

int UnregisterHotKey(void *hWnd, int id)
{
    return 1;
}
