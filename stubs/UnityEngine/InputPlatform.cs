// Stands in for UnityEngine's Screen, Resolution, SleepTimeout, QualitySettings and ShadowQuality: a fixed 1920x1080 display that keeps what it is told.
namespace UnityEngine
{
    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public int refreshRate { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        static readonly Resolution display = new Resolution { width = 1920, height = 1080, refreshRate = 60 };

        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static bool fullScreen { get; set; } = true;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static Resolution currentResolution { get { return display; } }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            // Takes effect at once here; Unity switches the resolution only when the current frame
            // ends.
            Screen.width = width; Screen.height = height; fullScreen = fullscreen;
        }
    }

    public enum ShadowQuality { Disable, HardOnly, All }

    public static class QualitySettings
    {
        static int level = 5;

        public static ShadowQuality shadows { get; set; } = ShadowQuality.All;

        public static int GetQualityLevel() { return level; }
        public static void SetQualityLevel(int index) { level = index; }
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
    }
}
