/*
 * Holds the references for the skill description popup. UI_Panel_Skills.ShowSkillDescription fills
 * its icons, texts and price and chooses which of the try-or-buy and try-if-unlocked windows and
 * unlock buttons are shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Panel_SkillDescription : UI_Panel
{
    public Image skillIconImage;
    public Image skillTypeImage;
    public Image meleeImage;
    public Image projectileImage;
    public Image AOEImage;
    public Image shieldImage;
    public Image wallImage;
    public Image evadeImage;
    public Image buffImage;
    public Image debuffImage;
    public Text skillNameText;
    public Text skillDescriptionText;
    public Text skillPrice; 
    public GameObject tryOrBuyWindow;
    public GameObject tryIfUnlockedWindow;
    public GameObject unlockSkillWindow;
    public GameObject unlockConfirmButton;
    public GameObject unlockCancelButton;
    public Text unlockSkillNameText;
    public Text youNeedMoreDNAtext;
    public Text earnMoreDNAtext;

}
