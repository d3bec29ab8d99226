using System.Text.Json;

namespace ClickOnApp;

public class AppSettings
{
    public List<MouseAction> ClickActions { get; set; } = new();
    public bool MinimizeToTray { get; set; } = false;
    public bool RepeatClicks { get; set; } = true;
    public bool EnableLogs { get; set; } = true;
    public bool SkipIfUserActive { get; set; } = true;
    public int IdleSeconds { get; set; } = 30; // Default idle time in seconds

    internal static string SettingsFilePath => Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
        "ClickOn.App",
        "settings.json"
    );

    public static AppSettings Load()
    {
        try
        {
            if (File.Exists(SettingsFilePath))
            {
                var json = File.ReadAllText(SettingsFilePath);
                var settings = JsonSerializer.Deserialize<AppSettings>(json);
                if (settings != null)
                {
                    foreach (var action in settings.ClickActions)
                    {
                        if (!ValueMappings.ActionValueToDisplay.TryGetValue(action.Action, out string? actionDisplay))
                            throw new Exception("Unknown ActionType value in settings file.");

                        if (!ValueMappings.PositionValueToDisplay.TryGetValue(action.PositionType, out string? positionDisplay))
                            throw new Exception("Unknown PositionType value in settings file.");

                        action.Action = actionDisplay;
                        action.PositionType = positionDisplay;
                    }

                    return settings;
                }
            }
        }
        catch (Exception)
        {
            File.Copy(SettingsFilePath, SettingsFilePath + ".bak", true); // keep the unreadable file
        }

        var defaultSettings = new AppSettings
        {
            ClickActions = { new MouseAction() } // share default values when no json file
        };
        defaultSettings.Save();
        return defaultSettings;
    }

    public void Save()
    {
        var folder = Path.GetDirectoryName(SettingsFilePath)!;
        if (!Directory.Exists(folder))
            Directory.CreateDirectory(folder);

        var modifiedAppSettings = new AppSettings();
        foreach (MouseAction mouseAction in ClickActions)
        {
            if (!ValueMappings.ActionDisplayToValue.TryGetValue(mouseAction.Action, out string? actionValue))
                throw new Exception("Unknown ActionType in UI selection.");
            if (!ValueMappings.PositionDisplayToValue.TryGetValue(mouseAction.PositionType, out string? positionValue))
                throw new Exception("Unknown PositionType in UI selection.");

            modifiedAppSettings.ClickActions.Add(new MouseAction
            {
                WindowTitle = mouseAction.WindowTitle,
                Action = actionValue,
                PositionType = positionValue,
                MouseX = mouseAction.MouseX,
                MouseY = mouseAction.MouseY,
                DelayInterval = mouseAction.DelayInterval,
                DelayUnit = mouseAction.DelayUnit,
                Occurrences = mouseAction.Occurrences
            });
        }

        modifiedAppSettings.MinimizeToTray = MinimizeToTray;
        modifiedAppSettings.RepeatClicks = this.RepeatClicks;
        modifiedAppSettings.EnableLogs = this.EnableLogs;
        modifiedAppSettings.IdleSeconds = IdleSeconds;
        modifiedAppSettings.SkipIfUserActive = SkipIfUserActive;
        var json = JsonSerializer.Serialize(modifiedAppSettings, new JsonSerializerOptions { WriteIndented = true });
        File.WriteAllText(SettingsFilePath, json);
    }
}
