// The feedback scene (SceneDatabase.feedback), reached from the lab's community panel: the Feedback form, each field
// wired as its inspector would. The form's buttons call Feedback.SendFeedback and Feedback.BackToLab.
using UnityEngine;
using UnityEngine.UI;

public static class FeedbackScene
{
    public static Feedback Build()
    {
        GameObject root = Scenes.Root("Feedback");
        Feedback feedback = root.AddComponent<Feedback>();
        Scenes.Leaves(feedback);
        Placeholder(feedback.emailField, "Enter your email");
        Placeholder(feedback.feedbackField, "Write your feedback");
        Placeholder(feedback.deviceField, "Enter your device");
        OSOptions(feedback.OSDropdown);
        Scenes.Wake(root);
        return feedback;
    }

    // The InputField's grey hint, shown while it is empty.
    public static void Placeholder(InputField field, string hint)
    {
        Text text = Scenes.Child<Text>("Placeholder", field.gameObject);
        text.text = hint;
        field.placeholder = text;
    }

    // The OS list: the caption shows option 0, "Select OS", until the player picks another (what both forms test for).
    public static void OSOptions(Dropdown dropdown)
    {
        dropdown.captionText = Scenes.Child<Text>("Label", dropdown.gameObject);
        foreach (string os in new[] { "Select OS", "Android", "iOS", "Windows" }) dropdown.options.Add(new Dropdown.OptionData(os));
        dropdown.captionText.text = dropdown.options[dropdown.value].text;
    }
}
