/*
 * DNA shop panel that logs a menu-entry event on enable and, when a pack is chosen, starts the
 * matching in-app purchase for the amount on the highlighted element. The purchaser is looked up
 * once in Awake. Each known amount first reapplies the saved volumes to the audio channels and
 * posts the purchase sound, then calls the purchaser.
 */
using UnityEngine;

public class UI_Panel_ShopDNA : UI_Panel
{
    public UI_Panel_RealMoneyPurchase realMoneyPurchasePanel;

    /// <summary>
    /// Found once in Awake with FindObjectOfType, which returns null when no active InAppPurchaser
    /// is in the scene; the buy calls below use it without a check.
    /// </summary>
    private InAppPurchaser purchaser;

    void Awake()
    {
        purchaser = GameObject.FindObjectOfType<InAppPurchaser>();
    }

    public override bool IsEnabled
    {
        get
        {
            return base.IsEnabled;
        }
        set
        {
            base.IsEnabled = value;
            if (_isEnabled)
            {
                TrackActivity.Track("Menu_Entered", "menu", "shop_dna");
            }
        }
    }

    /// <summary>
    /// Forwards straight to DNApurchased.
    /// </summary>
    public void DNArequested()
    {
        DNApurchased();
    }

    /// <summary>
    /// Only the amounts 8000, 20000 and 40000 are handled, mapping to the small, medium and big
    /// consumable purchases in that order; any other YdnaAmount leaves the switch without doing
    /// anything. The music channel takes the music volume, while the SFX and ambience channels both
    /// take the SFX volume.
    /// </summary>
    public void DNApurchased()
    {
        switch (scrollViews[0].elements[scrollViews[0].highlightedElement].GetComponent<UI_Element_ShopDna>().YdnaAmount)
        {
            case 8000:
                Fabric.FabricManager.Instance.GetComponentByName("AudioManager_Channel : Music").Volume = mainLabController.cblManager.playerInfo.optionsData.musicVolume;
                Fabric.FabricManager.Instance.GetComponentByName("AudioManager_Channel : SFX").Volume = mainLabController.cblManager.playerInfo.optionsData.sfxVolume;
                Fabric.FabricManager.Instance.GetComponentByName("AudioManager_Channel : Ambience").Volume = mainLabController.cblManager.playerInfo.optionsData.sfxVolume;
                Fabric.EventManager.Instance.PostEvent("DnaPurchase", Fabric.EventAction.PlaySound, mainLabController.cblManager.audioManager);
                Fabric.EventManager.Instance.PostEvent("DnaPurchase", Fabric.EventAction.StopSound, mainLabController.cblManager.audioManager);
                purchaser.BuySmallConsumable();
                break;
            case 20000:
                Fabric.FabricManager.Instance.GetComponentByName("AudioManager_Channel : Music").Volume = mainLabController.cblManager.playerInfo.optionsData.musicVolume;
                Fabric.FabricManager.Instance.GetComponentByName("AudioManager_Channel : SFX").Volume = mainLabController.cblManager.playerInfo.optionsData.sfxVolume;
                Fabric.FabricManager.Instance.GetComponentByName("AudioManager_Channel : Ambience").Volume = mainLabController.cblManager.playerInfo.optionsData.sfxVolume;
                Fabric.EventManager.Instance.PostEvent("DnaPurchase", Fabric.EventAction.PlaySound, mainLabController.cblManager.audioManager);
                Fabric.EventManager.Instance.PostEvent("DnaPurchase", Fabric.EventAction.StopSound, mainLabController.cblManager.audioManager);
                purchaser.BuyMediumConsumable();
                break;
            case 40000:
                Fabric.FabricManager.Instance.GetComponentByName("AudioManager_Channel : Music").Volume = mainLabController.cblManager.playerInfo.optionsData.musicVolume;
                Fabric.FabricManager.Instance.GetComponentByName("AudioManager_Channel : SFX").Volume = mainLabController.cblManager.playerInfo.optionsData.sfxVolume;
                Fabric.FabricManager.Instance.GetComponentByName("AudioManager_Channel : Ambience").Volume = mainLabController.cblManager.playerInfo.optionsData.sfxVolume;
                Fabric.EventManager.Instance.PostEvent("DnaPurchase", Fabric.EventAction.PlaySound, mainLabController.cblManager.audioManager);
                Fabric.EventManager.Instance.PostEvent("DnaPurchase", Fabric.EventAction.StopSound, mainLabController.cblManager.audioManager);
                purchaser.BuyBigConsumable();
                break;
        }
    }
}
