using Xunit;

namespace ClickOnApp.Tests;

public class SettingsTests
{
    private static string ReadFile() => File.ReadAllText(AppSettings.SettingsFilePath);

    [Fact]
    public void SavedSettingsUseStoredNamesAndLoadBackAsDisplayNames()
    {
        var settings = new AppSettings { RepeatClicks = false, IdleSeconds = 5 };
        settings.ClickActions.Add(new MouseAction { WindowTitle = "Target", Action = "Mouse Hover", PositionType = "Custom (Screen-XY)", MouseX = 7 });
        settings.Save();

        // Stored names differ from display names, and Load maps them back.
        Assert.Contains("\"MouseHover\"", ReadFile());
        Assert.Contains("\"CustomScreen-XY\"", ReadFile());
        var loaded = AppSettings.Load();
        var action = Assert.Single(loaded.ClickActions);
        Assert.Equal(("Target", "Mouse Hover", "Custom (Screen-XY)", 7), (action.WindowTitle, action.Action, action.PositionType, action.MouseX));
        Assert.Equal((false, 5), (loaded.RepeatClicks, loaded.IdleSeconds));
    }

    [Fact]
    public void UnknownStoredValueGivesDefaultSettings()
    {
        new AppSettings().Save();
        // "Tap" is not a known action, so Load falls back to defaults, rewrites the file and keeps
        // the rejected one as .bak.
        var userFile = "{\"ClickActions\":[{\"Action\":\"Tap\",\"PositionType\":\"CenterWindow\"}],\"RepeatClicks\":false}";
        File.WriteAllText(AppSettings.SettingsFilePath, userFile);

        var loaded = AppSettings.Load();

        // True is the default, proving the file's false was discarded.
        Assert.True(loaded.RepeatClicks);
        Assert.Equal("Click", Assert.Single(loaded.ClickActions).Action);
        Assert.Contains("\"RepeatClicks\": true", ReadFile());
        Assert.Equal(userFile, File.ReadAllText(AppSettings.SettingsFilePath + ".bak"));
    }

    [Fact]
    public void GridRowsAreNormalizedBeforeSaving()
    {
        UiThread.Run(() =>
        {
            using var form = new ClickOnForm();
            // Blank values become "Click" and "Center (Window)", and "long-push" becomes "Long
            // Push".
            form.ShowSettings(new AppSettings
            {
                ClickActions =
                {
                    new MouseAction { Action = "", PositionType = "" },
                    new MouseAction { Action = "long-push", PositionType = "Custom (Window-XY)" }
                }
            });

            // Normalization happens in ReadSettings, before saving.
            form.ReadSettings().Save();
        });

        var actions = AppSettings.Load().ClickActions;
        Assert.Equal(new[] { "Click", "Long Push" }, actions.Select(a => a.Action));
        Assert.Equal(new[] { "Center (Window)", "Custom (Window-XY)" }, actions.Select(a => a.PositionType));
        Assert.Contains("\"CenterWindow\"", ReadFile());
    }
}
