/*
 * Translates click actions and click positions between stored values and the text shown to users.
 * Each reverse dictionary is built from its forward one. The Normalize methods fold loosely
 * written input into one of the display strings, which are exactly the keys of the reverse
 * dictionaries.
 */
using System.Collections.Generic;
using System.Linq;

namespace ClickOnApp
{
    public static class ValueMappings
    {
        // Maps from raw stored value (e.g., "MouseHover") to display value (e.g., "Mouse Hover")
        public static readonly Dictionary<string, string> ActionValueToDisplay = new()
        {
            { "Click", "Click" },
            { "MouseHover", "Mouse Hover" },
            { "DoubleClick", "Double Click" },
            { "LongPush", "Long Push" }
        };

        /// <summary>
        /// Built by swapping keys and values, so display strings must stay unique or ToDictionary
        /// throws during type initialization.
        /// </summary>
        public static readonly Dictionary<string, string> ActionDisplayToValue =
            ActionValueToDisplay.ToDictionary(kv => kv.Value, kv => kv.Key);

        public static readonly Dictionary<string, string> PositionValueToDisplay = new()
        {
            { "CenterWindow", "Center (Window)" },
            { "CustomWindow-XY", "Custom (Window-XY)" },
            { "CustomScreen-XY", "Custom (Screen-XY)" }
        };

        public static readonly Dictionary<string, string> PositionDisplayToValue =
            PositionValueToDisplay.ToDictionary(kv => kv.Value, kv => kv.Key);

        // Normalization function: map any string into one of the valid display forms.
        public static string NormalizeAction(string raw)
        {
            // Empty or whitespace input falls back to Click, as does any unrecognized text below.
            if (string.IsNullOrWhiteSpace(raw))
                return "Click"; // default

            // Lowercase and remove dashes/spaces for robust matching
            var lower = raw.Trim().Replace("-", "").Replace(" ", "").ToLowerInvariant();

            // Matching ignores case, dashes and spaces, e.g. Mouse-Hover and mouse hover both
            // reduce to mousehover and give Mouse Hover.
            switch (lower)
            {
                case "click":
                    return "Click";
                case "mousehover":
                    return "Mouse Hover";
                case "doubleclick":
                    return "Double Click";
                case "longpush":
                    return "Long Push";
                default:
                    return "Click";
            }
        }

        public static string NormalizePosition(string raw)
        {
            if (string.IsNullOrWhiteSpace(raw))
                return "Center (Window)";

            // Parentheses are stripped as well, so the display form Custom (Window-XY) and the
            // stored form CustomWindow-XY both reduce to customwindowxy.
            var lower = raw.Trim()
                           .Replace("-", "")
                           .Replace(" ", "")
                           .Replace("(", "")
                           .Replace(")", "")
                           .ToLowerInvariant();

            switch (lower)
            {
                // Both plain center and the stored CenterWindow map to the centered display value,
                // which is also the fallback for empty or unknown input.
                case "center":
                case "centerwindow":
                    return "Center (Window)";
                case "customwindowxy":
                    return "Custom (Window-XY)";
                case "customscreenxy":
                    return "Custom (Screen-XY)";
                default:
                    return "Center (Window)";
            }
        }
    }
}
