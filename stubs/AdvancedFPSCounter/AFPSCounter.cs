// Stands in for CodeStage's Advanced FPS Counter: averages the frame loop's frame rate and, like the counter, keeps itself across
// scene loads (FPSLevel, OperationMode and LabelAnchor are in src/).
using System;
using UnityEngine;

namespace CodeStage.AdvancedFPSCounter
{
    public class AFPSCounter : MonoBehaviour
    {
        static AFPSCounter instance;
        public FPSCounterData fpsCounter = new FPSCounterData();
        // Typed as Enum because src/ declares the OperationMode enum; its value 0 (Disabled) stops the counting.
        public Enum OperationMode;

        public static AFPSCounter Instance
        {
            get
            {
                if (instance == null)
                {
                    var go = new GameObject("~AFPSCounter");
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<AFPSCounter>();
                }
                return instance;
            }
        }

        void Awake() { if (instance == null) { instance = this; DontDestroyOnLoad(gameObject); } }

        void Update()
        {
            if (OperationMode != null && Convert.ToInt32(OperationMode) == 0) return;
            if (Time.unscaledDeltaTime > 0f) fpsCounter.AddSample(1f / Time.unscaledDeltaTime);
        }
    }

    [Serializable]
    public class FPSCounterData
    {
        float sum;
        int samples;
        public float LastAverageValue { get; private set; }

        public void ResetAverage() { sum = 0f; samples = 0; LastAverageValue = 0f; }

        internal void AddSample(float fps)
        {
            sum += fps;
            samples++;
            LastAverageValue = sum / samples;
        }
    }
}
