// The lab's community scenes, FeedbackScene and BetaScene, reached as the game reaches them, filled in with the player's clicks.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Reaches the lab's feedback and beta scenes through their buttons after a relaunch, then fills
/// the forms with typed fields, dropdown indexes and method-call lines. A feedback send is checked
/// by the mailto URL logged as opened, and each refused field by the message text it sets. A beta
/// sign-up is checked by the lines appended to a file for each OS under the save folder, and a
/// refusal by which files exist afterwards.
/// </summary>
public class FeedbackBetaTests : GameTest
{
    /// <summary>
    /// Kept so that each test can check that going back lands in the lab scene.
    /// </summary>
    SceneDatabase scenes;

    // A save past the tutorials, relaunched into the lab; then the community panel's button for the form.
    T Open<T>(bool feedback) where T : Component
    {
        // The save is left unchanged.
        LaunchPastTutorials(player => { });
        scenes = Object.FindObjectOfType<CBLManager>().sceneDatabase;
        Clicks.Run("GameIntro.LoadCurrentLabScene");
        Assert.Equal(scenes.lab, SceneManager.GetActiveScene().name);
        // The flag picks both the button and the scene that must then be active.
        Clicks.Run(feedback ? "MainLabController_v2.OnClickFeedbackButton" : "MainLabController_v2.OnClickBetaButton");
        Assert.Equal(feedback ? "FeedbackScene" : "BetaScene", SceneManager.GetActiveScene().name);
        // The form component is taken from the newly loaded scene.
        return Object.FindObjectOfType<T>();
    }

    void Play(params string[] lines)
    {
        foreach (string line in lines) Clicks.Run(line);
        Assert.DoesNotContain("Exception", log.ToString());
    }

    /// <summary>
    /// One file for each OS name: "Android" gives BetaEmails/AndroidBetaEmails.txt under the save
    /// folder.
    /// </summary>
    string BetaFile(string os) { return Path.Combine(folder, "BetaEmails", os + "BetaEmails.txt"); }

    [Fact]
    public void FeedbackSentOpensTheMailtoAddressCarryingTheMessageThenBackGoesToTheLab()
    {
        Feedback form = Open<Feedback>(true);
        // Dropdown index 1 puts Android into the mail body.
        Play("type emailField ann@example.com", "type feedbackField \"Love the arenas & more\"", "type deviceField Pixel 7", "set OSDropdown 1", "Feedback.SendFeedback");
        // The fields are joined by blank lines and URL-escaped: spaces as %20, line breaks as %0A,
        // & as %26 and @ as %40.
        Assert.Contains("OpenURL: mailto:support@studio.example?subject=CBL%20Beta%20Feedback&body=Device%3A%20Pixel%207%0A%0AOS%3A%20Android"
            + "%0A%0AFeedback%20%3A%20Love%20the%20arenas%20%26%20more%0A%0ASent%20by%3A%20ann%40example.com\n", log.ToString());
        // A send that is accepted leaves no message.
        Assert.Equal("", form.messageText.text);
        Play("Feedback.BackToLab");
        Assert.Equal(scenes.lab, SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void FeedbackRefusedSaysWhatIsWrongAndOpensNothing()
    {
        Feedback form = Open<Feedback>(true);
        // The fields are checked in order: email, feedback, device, then OS; the first that fails
        // sets the message.
        Play("Feedback.SendFeedback");
        Assert.Equal("Insert a valid email", form.messageText.text);
        Play("type emailField ann@example.com", "Feedback.SendFeedback");
        Assert.Equal("Please write a feedback", form.messageText.text);
        Play("type feedbackField hi", "Feedback.SendFeedback");
        Assert.Equal("Please state your device", form.messageText.text);
        Play("type deviceField Pixel", "set OSDropdown 0", "Feedback.SendFeedback");    // the index the caption already shows
        Assert.Equal("Please select OS", form.messageText.text);
        // An address with no dot after the @ is refused even when every other field is valid.
        Play("set OSDropdown 3", "type emailField ann@example", "Feedback.SendFeedback");
        Assert.Equal("Insert a valid email", form.messageText.text);
        // No URL is opened for any refused send.
        Assert.DoesNotContain("OpenURL", log.ToString());
    }

    [Fact]
    public void BetaSignUpAppendsEachAddressToItsOSFileThenBackGoesToTheLab()
    {
        JoinBeta form = Open<JoinBeta>(false);
        // Both addresses go to the same OS file in the order sent, each on its own CRLF-ended
        // line.
        Play("type emailField ann@example.com", "set OSDropdown 1", "JoinBeta.SaveEmail", "type emailField bob@example.org", "set OSDropdown 1", "JoinBeta.SaveEmail");
        Assert.Equal("Email sent. Thank you", form.messageText.text);
        Assert.Equal("ann@example.com\r\nbob@example.org\r\n", File.ReadAllText(BetaFile("Android")));
        // Index 3 is Windows, and the address still in the field is written there.
        Play("set OSDropdown 3", "JoinBeta.SaveEmail");
        Assert.Equal("bob@example.org\r\n", File.ReadAllText(BetaFile("Windows")));
        Play("JoinBeta.BackToLab");
        Assert.Equal(scenes.lab, SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void BetaSignUpRefusedWritesNothing()
    {
        JoinBeta form = Open<JoinBeta>(false);
        // Index 2 is iOS, whose file must not appear after this refusal.
        Play("type emailField ann-at-example", "set OSDropdown 2", "JoinBeta.SaveEmail");
        Assert.Equal("Insert a valid email", form.messageText.text);
        // Index 0 is refused as no OS chosen.
        Play("type emailField ann@example.com", "set OSDropdown 0", "JoinBeta.SaveEmail");
        Assert.Equal("Please select OS", form.messageText.text);
        Assert.False(File.Exists(BetaFile("iOS")) || File.Exists(BetaFile("Android")));
    }
}
