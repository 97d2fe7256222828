/*
 * Collects beta sign-up emails: after a basic check, the address is appended as one
 * CRLF-terminated line to a text file chosen by the selected OS under the app's persistent data
 * folder.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class JoinBeta : MonoBehaviour
{
    public InputField emailField;
    public Dropdown OSDropdown;
    public Text messageText;

    static Dictionary<string, int> jp;

    public void SaveEmail()
    {
        messageText.text = null;

        if (!emailField.text.Contains("@") || !emailField.text.Contains("."))
        {
            messageText.text = "Insert a valid email";
            return;
        }

        string newLine = emailField.text + "\r\n";
        string fileName = string.Empty;

        // The folder is created before the OS check, so it exists even when the OS is rejected.
        if (!Directory.Exists(Application.persistentDataPath + "/BetaEmails"))
        {
            Directory.CreateDirectory(Application.persistentDataPath + "/BetaEmails");
        }

        // Only the exact captions Android, iOS and Windows map to files; any other caption, such
        // as an unselected dropdown, stops with a message.
        switch (OSDropdown.captionText.text)
        {
            case "Android":
                fileName = Application.persistentDataPath + "/BetaEmails/AndroidBetaEmails.txt";
                break;

            case "iOS":
                fileName = Application.persistentDataPath + "/BetaEmails/iOSBetaEmails.txt";
                break;

            case "Windows":
                fileName = Application.persistentDataPath + "/BetaEmails/WindowsBetaEmails.txt";
                break;

            default:
                messageText.text = "Please select OS";
                return;
        }

        // The first email creates the file and later ones append; a repeated address is stored
        // again.
        if (!File.Exists(fileName))
        {
            File.WriteAllText(fileName, newLine);
        }
        else
        {
            File.AppendAllText(fileName, newLine);
        }

        messageText.text = "Email sent. Thank you";
    }

    public void BackToLab()
    {
        SceneManager.LoadScene(GameObject.FindObjectOfType<CBLManager>().sceneDatabase.lab);
    }
}
