using UnityEngine;

/// <summary>
/// Lays out the developer test buttons in columns, top to bottom. A disabled button is drawn but
/// can't be pressed.
/// </summary>
public static class TheButtons
{
    public const float BUTTON_WIDTH = 120;
    public const float BUTTON_HEIGHT = 50;
    public const float SPACING = 5;

    private static float x;
    private static float y;
    private static bool guiEnabled;

    public static void Begin()
    {
        x = SPACING;
        y = SPACING;
        guiEnabled = GUI.enabled;
    }

    public static void NextColumn()
    {
        x += BUTTON_WIDTH + SPACING;
        y = SPACING;
    }

    public static bool Button(string label, bool enabled = true)
    {
        GUI.enabled = enabled;
        bool pressed = GUI.Button(new Rect(x, y, BUTTON_WIDTH, BUTTON_HEIGHT), label);
        GUI.enabled = guiEnabled;
        y += BUTTON_HEIGHT + SPACING;
        return pressed;
    }

    public static void End()
    {
        GUI.enabled = guiEnabled;
    }
}
