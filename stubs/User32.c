/* Stand-in for Windows' User32.dll under Mono, built with gcc as libUser32.so beside the program.
   X11 has no window-update lock, so LockWindowUpdate does nothing and reports success. */
int LockWindowUpdate(void *hWndLock)
{
    (void)hWndLock;
    return 1;
}
