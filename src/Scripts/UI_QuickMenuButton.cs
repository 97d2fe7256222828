/*
 * Handles a click on a quick-menu button. It plays a positive sound, then, only if the button is
 * interactable, picks a camera transition from the name of the panel the player is leaving and
 * hands this button's panel to the main lab controller as the next panel. From the main menu, the
 * camera name joins a prefix chosen by the highlighted main-menu element with this button's type
 * name. Customiser, quick-battle and shop or options panels cross-fade to a camera named after the
 * button type. Leaving the customiser for another type closes the splice-o-matic, and leaving
 * quick-battle panels can stop the career music.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Fabric;

public class UI_QuickMenuButton : MonoBehaviour, IPointerClickHandler {

	public enum QuickMenuButtonType
	{
		Shop,
		Customiser,
		Career,
		QuickBattle_MatchType,
		Options,
		Community,
		Social,
		RealQuickBattle

	}

	public UI_Panel_QuickMenu quickMenuPanel;

	private string _previousPanelName;

	private Button _button;
	public QuickMenuButtonType quickMenuButtonType;

	public UI_Panel buttonPanel;
	
	// Use this for initialization
	void Awake () 
	{
		_button = GetComponent<Button>();
	}
	
	
	public void OnPointerClick(PointerEventData eventData)
	{
		quickMenuPanel.mainLabController.cblManager.audioController.PlayButtonPositive();

		if (_button.interactable)
		{

		
			// Substring(6) drops the first six characters, so a name such as "Panel_MainMenu"
			// gives "MainMenu"; a name shorter than six characters throws.
			_previousPanelName = quickMenuPanel.mainLabController.previousPanel.name.Substring(6);
			switch (_previousPanelName)
			{
				case "MainMenu":
				// Elements 0 to 6 choose the prefix and the enum name is appended: element 2 with
				// the Shop type plays "QM_Main_Customiser_Shop". Any other index plays no camera.
				switch (quickMenuPanel.scrollViewMainMenu.highlightedElement)
				{
				case 0:
					quickMenuPanel.mainLabController.PlayNextCamera("QM_Main_RealQuickBattle_" + quickMenuButtonType);
					break;
				case 1: 
					quickMenuPanel.mainLabController.PlayNextCamera("QM_Main_QuickBattle_" + quickMenuButtonType);
					break;
				case 2:
					quickMenuPanel.mainLabController.PlayNextCamera("QM_Main_Customiser_" + quickMenuButtonType);
					break;
				case 3:
					quickMenuPanel.mainLabController.PlayNextCamera("QM_Main_Shop_" + quickMenuButtonType);
					break;
				case 4:
					quickMenuPanel.mainLabController.PlayNextCamera("QM_Main_Career_" + quickMenuButtonType);
					break;
				case 5:
					quickMenuPanel.mainLabController.PlayNextCamera("QM_Main_Community_" + quickMenuButtonType);
					break;
				case 6:
					quickMenuPanel.mainLabController.PlayNextCamera("QM_Main_Options_" + quickMenuButtonType);
					break;

				default:
					break;
				}
				break;	
				
				case "CreatureOverview":
				case "EditCreature":
				case "Skills":
				case "SkillDescription":
				case "SkillsOverview":
				case "LevelUp":
				case "Appearance":
				case "Shape":
				case "Pattern":
				case "PatternTweak":
				case "Nose":
				case "Ears":
				case "Arms":
				case "Tail":
				case "Eyes":
				case "Mouth":
				case "Random":
				case "Legs":
				case "Back":
				case "Tweak":
				case "Colour":
				case "SaveChanges":
				if (quickMenuButtonType != QuickMenuButtonType.Customiser) quickMenuPanel.customiserScrollview.CloseSpliceOmatic();
					quickMenuPanel.mainLabController.CameraCrossFade(this.quickMenuButtonType.ToString());	
				break;


				case "QuickBattleMatchType":
				case "QuickBattleDifficulty":
				case "ArenaSelect":
				case "CreatureSelect":
				case "BattleOverview":
					quickMenuPanel.mainLabController.CameraCrossFade(this.quickMenuButtonType.ToString());	
					CheckToFadeOutQuickBattleCareerMusic();

				break;

				case "ShopMenu":
				case "CBLclub":
				case "DnaShop":
				case "NewCreatures":
				case "OptionsMenu":
				case "OptionsSound":
				case "OptionsGraphics":
				case "OptionsTutorial":
				case "OptionsGuide":
				case "OptionsCredits":
				case "Community":
					quickMenuPanel.mainLabController.CameraCrossFade(this.quickMenuButtonType.ToString());	
				break;

				// Unlisted panel names play no transition, but the next panel is still received
				// below.
				default:
				break;	
				
			}
			quickMenuPanel.mainLabController.ReceiveNextPanel(buttonPanel);
		}

	}

	public void CheckToFadeOutQuickBattleCareerMusic()
	{
		// The music change happens for every button type except the quick-battle match type, which
		// leaves the music as it is.
		if (quickMenuButtonType != QuickMenuButtonType.QuickBattle_MatchType)
		{
		EventManager.Instance.PostEvent("LabMusicQuickBattleCareer", EventAction.StopAll, quickMenuPanel.mainLabController.cblManager.audioManager);
		EventManager.Instance.PostEvent("LabMusicMainTheme", EventAction.UnpauseSound, quickMenuPanel.mainLabController.cblManager.audioManager);
		}
	}



}
