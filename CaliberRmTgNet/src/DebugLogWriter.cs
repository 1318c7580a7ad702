/*
 * Log writer that sends each message, plus a newline, to the Windows debug output through
 * OutputDebugString.
 */
using System.Runtime.InteropServices;

class DebugLogWriter : CaliberRmTgNet.ILogWriter
{
    public DebugLogWriter()
    {
    }

    public void Write(string Message)
    {
        OutputDebugString(Message + "\n");
    }

    [DllImport("kernel32.dll")]
    private static extern bool OutputDebugString(string message);
}
