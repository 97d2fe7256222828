/*
 * Pairs message data (title, sender, image, body, read flag) with the serializable UI references
 * used to show one.
 */
using UnityEngine.UI;
using UnityEngine;


public struct Message
{
    public string title;
    public string from;
    public Sprite image;
    public string text;
    public bool read;
}

[System.Serializable]
public struct MessageObject
{
    public Text title;
    public Text from;
    public Image letter;
}
