/*
 * Thin wrapper over the Everyplay API that sets an availability flag, sets and takes share
 * thumbnails, opens the sharing dialog and copies a texture into a render texture.
 */
using UnityEngine;
using CielaSpike;

public class CustomEveryplay : MonoBehaviour {
	public bool everyplayAvailable;
	public Texture2D myThumbnailTexture;
	public GameObject thumbnail;

	public void ConfigureEveryplay() {
		everyplayAvailable = true;
	}

	public void StartRecordingBattle() {

	}

	public void StopRecordingBattle() {

	}

	public void TakeThumbnail(Sprite mainSprite) {
		Everyplay.SetThumbnailTargetTexture(mainSprite.texture);
		Everyplay.TakeThumbnail();
	}

	public void GetShare() {
		Everyplay.ShowSharingModal();
	}

	/// <summary>
	/// Returns null for a null texture; otherwise a same-size ARGB32 render texture with no depth
	/// buffer.
	/// </summary>
	public RenderTexture EveryplayThumbnailToRenderTexture(Texture2D texture) {
		RenderTexture rt = null;
		if(texture != null) {
			rt = new RenderTexture (texture.width, texture.height, 0, RenderTextureFormat.ARGB32);
			Graphics.Blit (texture, rt);
		}
		return rt;
	}
}
