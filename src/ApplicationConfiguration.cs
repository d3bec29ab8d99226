using System.Windows.Forms;

namespace ClickOnApp;

internal static class ApplicationConfiguration
{
    public static void Initialize()
    {
        Application.EnableVisualStyles();
        // Must run before the first window is created, or WinForms throws; controls draw text with
        // GDI.
        Application.SetCompatibleTextRenderingDefault(false);
    }
}
