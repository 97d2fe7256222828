/*
 * Checks a feedback form and, when every check passes, opens the device's mail client with a
 * prefilled mailto link to a fixed support address; BackToLab and LeaveFeedback switch scenes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Feedback : MonoBehaviour
{
    public InputField emailField;
    public InputField feedbackField;
    public InputField deviceField;
    public Dropdown OSDropdown;
    public Text messageText;

    private string _receiver = "support@studio.example";

    public void SendFeedback()
    {
        messageText.text = null;

        // Checks run in order and stop at the first failure, showing one message; the email test
        // only requires an '@' and a '.' somewhere in the text.
        if (!emailField.text.Contains("@") || !emailField.text.Contains("."))
        {
            messageText.text = "Insert a valid email";
            return;
        }
        else if (feedbackField.placeholder.IsActive())
        {
            // A visible placeholder means the field's text is empty, so these checks catch blank
            // fields.
            messageText.text = "Please write a feedback";
            return;
        }
        else if (deviceField.placeholder.IsActive())
        {
            messageText.text = "Please state your device";
            return;
        }
        else if (OSDropdown.captionText.text == "Select OS")
        {
            messageText.text = "Please select OS";
            return;
        }

        // The MailMessage only holds the fields; nothing is sent through it, as the message leaves
        // via the mailto URL.
        System.Net.Mail.MailMessage mail = new System.Net.Mail.MailMessage();

        mail.From = new System.Net.Mail.MailAddress(emailField.text);
        mail.To.Add(_receiver);
        mail.Subject = MyEscapeURL("CBL Beta Feedback");
        mail.Body = "Device: " + deviceField.text + "\n\nOS: " + OSDropdown.captionText.text + "\n\nFeedback : " + feedbackField.text + "\n\nSent by: " + emailField.text;
        mail.Body = MyEscapeURL(mail.Body);

        Application.OpenURL("mailto:" + _receiver + "?subject=" + mail.Subject + "&body=" + mail.Body);
    }

    string MyEscapeURL(string url)
    {
        // EscapeURL encodes spaces as '+', which mailto links show literally, so they become %20.
        return WWW.EscapeURL(url).Replace("+", "%20");
    }

    public void BackToLab()
    {
        SceneManager.LoadScene(GameObject.FindObjectOfType<CBLManager>().sceneDatabase.lab);
    }

    public void LeaveFeedback()
    {
        SceneManager.LoadScene("FeedbackScene");
    }
}
