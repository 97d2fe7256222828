/*
 * Static helpers for frame rate, quality level, shadows and screen resolution.
 * InitialiseGraphicsSettings sets 60 FPS and the Ultra quality level. DetectResolution lowers the
 * render resolution for a fixed list of portrait screen sizes and leaves any other size unchanged.
 */
using UnityEngine;

public static class GraphicsQuality
{

    /*
     * GRAPICS SETTINGS
     */
    public static void InitialiseGraphicsSettings()
    {
        // The enum value is cast to an int and used directly as a QualitySettings level index, so
        // Ultra's value must match the position of the wanted level in the project's quality list.
        GraphicsQuailtySetting graphicsQuality = GraphicsQuailtySetting.Ultra;

        // SET CONFIG
        SetBatterySavingMode(false);
        ChangeGraphicsQuality((int)graphicsQuality);

        // DEBUG
        if (Debug.isDebugBuild)
            Debug.Log(graphicsQuality);
    }

    public static void ChangeGraphicsQuality(int index)
    {
        // LOGIC
        if (Debug.isDebugBuild)
            Debug.Log("Changing Graphics Quality " + (GraphicsQuailtySetting)index);

        // The level is set only when it differs, so the same quality settings are not applied
        // again.
        if (QualitySettings.GetQualityLevel() != index)
            QualitySettings.SetQualityLevel(index);

        // Every quality change also stops the screen from dimming or sleeping while the game runs.
        Screen.sleepTimeout = (int)SleepTimeout.NeverSleep;
    }

    public static void SetBatterySavingMode(bool batterySavingMode)
    {
        //LOGIC
        if (batterySavingMode)
        {
            Application.targetFrameRate = 30;
        }
        else
        {
            if (Debug.isDebugBuild)
                Debug.Log("Set to 60FPS");

            Application.targetFrameRate = 60;
        }
    }

    public static void ToggleShadows(bool disableShadows)
    {
        // The parameter is inverted: true turns shadows off, and false turns on both hard and soft
        // shadows.
        QualitySettings.shadows = disableShadows ? ShadowQuality.Disable : ShadowQuality.All;
    }


    /*
     * DETECT REOLUTION
     */
    public static void DetectResolution()
    {
        // The display's current resolution is compared as portrait width by height. For example, a
        // 1440 x 2560 screen matches the first group and is set to 720 x 1280.
        Resolution currentResolution = Screen.currentResolution;

        //720p
        if (currentResolution.width == 1080 && currentResolution.height == 1920)
        {
            SetResolution720p();
        }
        else if (currentResolution.width == 1080 && currentResolution.height == 2048)
        {
            SetResolution720p();
        }
        else if (currentResolution.width == 1440 && currentResolution.height == 2560)
        {
            SetResolution720p();
        }
        else if (currentResolution.width == 2160 && currentResolution.height == 3840)
        {
            SetResolution720p();
        }
        

        //WXGA
        if (currentResolution.width == 900 && currentResolution.height == 1440)
        {
            SetResolutionWXGA();
        }
        else if (currentResolution.width == 1050 && currentResolution.height == 1680)
        {
            SetResolutionWXGA();
        }
        else if (currentResolution.width == 1200 && currentResolution.height == 1920)
        {
            SetResolutionWXGA();
        }
        else if (currentResolution.width == 1600 && currentResolution.height == 2560)
        {
            SetResolutionWXGA();
        }

        //XGA
        if (currentResolution.width == 1536 && currentResolution.height == 2048)
        {
            SetResolutionXGA();
        }
        else if (currentResolution.width == 2048 && currentResolution.height == 2732)
        {
            SetResolutionXGA();
        }

     }

    private static void SetResolution720p()
    {
        // The third argument asks for full-screen mode.
        Screen.SetResolution(720, 1280, true);
    }

    private static void SetResolutionWXGA()
    {
        Screen.SetResolution(800, 1280, true);
    }

    private static void SetResolutionXGA()
    {
        Screen.SetResolution(768, 1024, true);
    }

}
