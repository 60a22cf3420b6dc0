/*
 * Stand-in for user32 (the Windows window manager), for the calls the program makes through
 * DllImport("user32.dll") and DllImport("User32.dll"). There are no Windows windows here:
 * FindWindow finds none (0), PostMessage fails (0), SetForegroundWindow fails (0).
 */
int FindWindow(const char *class_name, const char *window_name) { return 0; }
int PostMessage(int hwnd, unsigned msg, int wparam, void *lparam) { return 0; }
int SetForegroundWindow(void *hwnd) { return 0; }
