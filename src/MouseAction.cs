namespace ClickOnApp;

public class MouseAction
{
    public string WindowTitle { get; set; } = "";
    public int DelayInterval { get; set; } = 30;
    public string DelayUnit { get; set; } = "Seconds";
    public string PositionType { get; set; } = "Center (Window)";
    public int MouseX { get; set; } = 100;
    public int MouseY { get; set; } = 100;
    public string Action { get; set; } = "Click";
    public int Occurrences { get; set; } = 1;
}
