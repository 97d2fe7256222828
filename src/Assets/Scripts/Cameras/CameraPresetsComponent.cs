/*
 * Holds an inspector-editable array of BattleCameraPreset settings. BattleCamera reads their
 * offsets, smoothing, hold time, time scale and look fraction.
 */
using UnityEngine;

public class CameraPresetsComponent : MonoBehaviour {

  public BattleCameraPreset[] BattleCameraPresets;

  public enum BattleCameraOrientation
  {
    Portrait,
    Landscape
  }

  [System.Serializable]
  public class BattleCameraPreset
  {
    public BattleCameraOrientation orientation;
    public bool enableClamping;
    public float smoothTime;
    public float b_MIN_Z_OFFSET, b_MAX_Z_OFFSET;
    public float b_MIN_Y_OFFSET, b_MAX_Y_OFFSET;
    public float t_MIN_Z_OFFSET, t_MAX_Z_OFFSET;
    public float t_MIN_Y_OFFSET, t_MAX_Y_OFFSET;
    /// <summary>
    /// BattleCamera treats a time of -1 as no timeout and a lookPercentage of 0 as use the computed
    /// value.
    /// </summary>
    public float time;
    public float timeScale;
    public float lookPercentage;
  }

}
