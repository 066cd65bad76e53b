/* Stand-in for the Windows display calls that LCDTest makes through user32.dll and gdi32.dll.
 * There is no taskbar and no real display: the gamma ramp is one 3 x 256 table kept in memory,
 * starting as the identity ramp. Built into libwin32.so, which LCDTest.exe.config maps both DLLs
 * to under Mono. */
#include <stdint.h>
#include <string.h>

static uint16_t ramp[3 * 256];
static int ramp_ready;

static void init_ramp(void)
{
    if (!ramp_ready) {
        for (int i = 0; i < 3 * 256; i++) {
            ramp[i] = (uint16_t)((i % 256) * 257);
        }
        ramp_ready = 1;
    }
}

intptr_t FindWindowEx(int hwndParent, int hwndChildAfter, const char *lpsz1, const char *lpsz2)
{
    return 0;
}

int SetWindowPos(intptr_t hwnd, int hWndInsertAfter, int x, int y, int cx, int cy, int wFlags)
{
    return 1;
}

intptr_t GetDC(intptr_t hWnd)
{
    return 1;
}

int ReleaseDC(intptr_t hWnd, intptr_t hDC)
{
    return 1;
}

int GetDeviceGammaRamp(intptr_t hDC, uint16_t *lpRamp)
{
    init_ramp();
    memcpy(lpRamp, ramp, sizeof(ramp));
    return 1;
}

int SetDeviceGammaRamp(intptr_t hDC, const uint16_t *lpRamp)
{
    ramp_ready = 1;
    memcpy(ramp, lpRamp, sizeof(ramp));
    return 1;
}
