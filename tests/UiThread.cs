using System.Collections.Concurrent;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;

namespace ClickOnApp.Tests;

// Mono posts every WinForms continuation to the thread that first made its
// synchronization context, so all tests that touch forms run on this one thread.
internal static class UiThread
{
    private static readonly BlockingCollection<Action> Work = new();

    static UiThread()
    {
        var thread = new Thread(() =>
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            foreach (var body in Work.GetConsumingEnumerable())
                body();
        }) { IsBackground = true };
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
    }

    public static void Run(Action body)
    {
        Exception error = null;
        using var done = new ManualResetEventSlim();
        Work.Add(() =>
        {
            try { body(); }
            catch (Exception e) { error = e; }
            finally { done.Set(); }
        });
        done.Wait();
        if (error != null)
            ExceptionDispatchInfo.Capture(error).Throw();
    }
}
