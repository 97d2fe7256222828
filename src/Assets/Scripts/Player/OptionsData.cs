/// <summary>
/// Saved player settings: volumes default to 1 and every flag to false.
/// </summary>
[System.Serializable]
public class OptionsData
{
	public float musicVolume = 1f;
	public float sfxVolume = 1f;
	public GraphicsQuailtySetting graphicsQualitySetting;
	public bool batterySavingMode;
	public bool disableShadows;
	public bool autoRecordEveryplayBattles;
}
