/*
 * Mirrors a slider's value into a Text label with a set number of decimals and a unit. It
 * subscribes on enable and shows the current value at once.
 */
using UnityEngine;

using UnityEngine.UI;

public class UI_Slider_To_Text : MonoBehaviour
{
    public Slider slider;
    public Text text;
    public string unit;
    public byte decimals;

    private void OnEnable()
    {
        slider.onValueChanged.AddListener(ChangeValue);
        ChangeValue(slider.value);
    }

    private void OnDisable()
    {
        slider.onValueChanged.RemoveAllListeners();
    }

    private void ChangeValue(float value)
    {
        // Uses the "n" format in the current culture: 12.345 with decimals 1 and unit "s" reads
        // "12.3 s".
        text.text = value.ToString("n" + decimals) + " " + unit;

		// Values strictly between 0 and 1 show as "1" with no unit, so 0.3 reads "1".
		if(value > 0 &&value < 1)
		{
			text.text = "1";
		}
    }
}
