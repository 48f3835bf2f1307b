// Stand-in for the Windows taskbar API that Program.cs uses: this machine has no Windows
// taskbar, so the stand-in is the taskbar here, and it is supported.
namespace Microsoft.WindowsAPICodePack.Taskbar
{
    static class TaskbarManager
    {
        public static bool IsPlatformSupported => true;
    }
}
