// Indices into the ColourDatabase's colours for one attachment (or the base shape)
[System.Serializable]
public class AttachmentColours {
    public int primaryColourIndex;
    public int secondaryColourIndex;

    public AttachmentColours () {
    }

    public AttachmentColours (AttachmentColours other) {
        // A null source leaves both indices at 0.
        if(other == null)
            return;
        primaryColourIndex = other.primaryColourIndex;
        secondaryColourIndex = other.secondaryColourIndex;
    }
}
