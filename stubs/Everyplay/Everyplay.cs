// Stands in for Everyplay (gameplay recording and sharing): recording is not supported, so thumbnails are not taken and nothing is shared.
using UnityEngine;

public static class Everyplay
{
    public static void SetThumbnailTargetTexture(Texture2D texture) { }
    public static void SetThumbnailTargetTextureWidth(int width) { }
    public static void SetThumbnailTargetTextureHeight(int height) { }
    public static void SetMetadata(string key, object value) { }
    public static void TakeThumbnail() { }
    public static void ShowSharingModal() { }
}
