using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace ClickOnApp.Tests;

// Runs the actions on a real window of this process under Xvfb, through stubs/libuser32.so.
public class RunnerTests : IDisposable
{
    /// <summary>
    /// Presses and releases share one stopwatch, so hold durations can be measured.
    /// </summary>
    private readonly List<(MouseEventArgs Args, long Time)> presses = new();
    private readonly List<long> releases = new();
    private readonly Stopwatch clock = Stopwatch.StartNew();
    private Form target;
    private ClickOnForm form;

    /// <summary>
    /// The 500 ms pump lets both windows appear before any test runs.
    /// </summary>
    public RunnerTests() => UiThread.Run(() =>
    {
        target = new Form { Text = "Target", StartPosition = FormStartPosition.Manual, Location = new Point(300, 300), Size = new Size(200, 150) };
        target.MouseDown += (_, e) => presses.Add((e, clock.ElapsedMilliseconds));
        target.MouseUp += (_, _) => releases.Add(clock.ElapsedMilliseconds);
        target.Show();
        form = new ClickOnForm();
        Pump(() => false, 500);
    });

    public void Dispose() => UiThread.Run(() =>
    {
        target.Dispose();
        form.Dispose();
    });

    /// <summary>
    /// The tests block the UI thread, so await continuations and mouse messages only run inside
    /// this loop. It returns on timeout without throwing, leaving callers to check completion.
    /// </summary>
    private static void Pump(Func<bool> done, int milliseconds = 10000)
    {
        var waited = Stopwatch.StartNew();
        while (!done() && waited.ElapsedMilliseconds < milliseconds)
        {
            Application.DoEvents();
            Thread.Sleep(10);
        }
    }

    private Task Run(AppSettings settings, CancellationToken token = default)
    {
        form.ShowSettings(settings);
        // Round-trips through the grid, so ShowSettings and ReadSettings normalization apply.
        var run = form.RunActionsAsync(form.ReadSettings(), token);
        Pump(() => run.IsCompleted);
        // Extra pumping delivers the last mouse messages to the target.
        Pump(() => false, 200);
        return run;
    }

    private static AppSettings Settings(params MouseAction[] actions)
    {
        // Without repeat the run ends. With skipping off, idle time does not matter.
        var settings = new AppSettings { RepeatClicks = false, SkipIfUserActive = false };
        settings.ClickActions.AddRange(actions);
        return settings;
    }

    private static MouseAction Action(string action, string position, int occurrences = 1, string title = "Target") =>
        new() { WindowTitle = title, Action = action, PositionType = position, DelayInterval = 0, DelayUnit = "Milliseconds", Occurrences = occurrences };

    private string[] Logs() => ((ListBox)form.Controls["lbLogs"]).Items.Cast<string>().ToArray();

    [Fact]
    public void ClickAtWindowCentreRunsEachOccurrence()
    {
        UiThread.Run(() =>
        {
            var run = Run(Settings(Action("Click", "Center (Window)", occurrences: 2)));

            Assert.True(run.IsCompleted);
            Assert.Equal(2, presses.Count);
            Assert.Equal(2, releases.Count);
            // Without a window manager, the titled X window is the form's client area.
            Assert.All(presses, p => Assert.Equal(new Point(target.ClientSize.Width / 2, target.ClientSize.Height / 2), p.Args.Location));
            Assert.Equal(2, Logs().Length);
        });
    }

    [Fact]
    public void CustomPositionsActAtTheGivenCoordinates()
    {
        UiThread.Run(() =>
        {
            // Window-XY 30,40 lands at client point 30,40, and the screen point at Left+150,
            // Top+100 lands at client 150,100.
            var windowXY = Action("Click", "Custom (Window-XY)");
            (windowXY.MouseX, windowXY.MouseY) = (30, 40);
            var screenXY = Action("Click", "Custom (Screen-XY)", title: "");
            (screenXY.MouseX, screenXY.MouseY) = (target.Left + 150, target.Top + 100);

            Run(Settings(windowXY, screenXY));

            Assert.Equal(new[] { new Point(30, 40), new Point(150, 100) }, presses.Select(p => p.Args.Location));
        });
    }

    [Fact]
    public void ActionKindsPressTheButtonAsNamed()
    {
        UiThread.Run(() =>
        {
            // Hover presses nothing. Double Click gives presses 0 and 1, Long Push gives press 2.
            Run(Settings(Action("Mouse Hover", "Center (Window)"), Action("Double Click", "Center (Window)"), Action("Long Push", "Center (Window)")));

            Assert.Equal(3, presses.Count);
            Assert.Equal(2, presses[1].Args.Clicks);
            // Allows scheduling slack around the 1000 ms hold.
            Assert.InRange(releases[2] - presses[2].Time, 900, 1500);
        });
    }

    [Fact]
    public void MissingWindowIsLoggedOnlyWhileLogsAreOn()
    {
        UiThread.Run(() =>
        {
            var settings = Settings(Action("Click", "Center (Window)", title: "No such window"));
            Run(settings);
            Assert.Contains(Logs(), line => line.EndsWith("Window not found: No such window"));

            // Run applies this through ShowSettings to the checkbox that Log reads.
            settings.EnableLogs = false;
            ((ListBox)form.Controls["lbLogs"]).Items.Clear();
            Run(settings);
            Assert.Empty(Logs());
            Assert.Empty(presses);
        });
    }

    [Fact]
    public void UserInputSkipsTheNextOccurrenceButOwnClicksDoNot()
    {
        UiThread.Run(() =>
        {
            var settings = Settings(Action("Click", "Center (Window)", occurrences: 2));
            settings.SkipIfUserActive = true;
            Run(settings);
            // The program's own clicks are not user activity, so both occurrences ran.
            Assert.Equal(2, presses.Count);

            // This synthesized move comes more than OwnInputMargin after the last own click, so it
            // counts as user input.
            WindowsHelper.SetCursorPos(10, 10);
            Pump(() => false, 50);
            Run(settings);
            // Both occurrences were skipped, so the count is unchanged.
            Assert.Equal(2, presses.Count);
            Assert.Contains(Logs(), line => line.Contains("User active"));
        });
    }

    [Fact]
    public void StopEndsARepeatingRunDuringItsWait()
    {
        UiThread.Run(() =>
        {
            var settings = Settings(Action("Click", "Center (Window)"));
            settings.RepeatClicks = true;
            settings.ClickActions[0].DelayUnit = "Minutes";
            settings.ClickActions[0].DelayInterval = 1;
            // Cancels at 300 ms, well inside the one-minute wait, so no press ever happens.
            using var stop = new CancellationTokenSource(300);

            var run = Run(settings, stop.Token);

            Assert.True(run.IsCanceled);
            Assert.Empty(presses);
        });
    }
}
