using UnityEngine;
using UnityEngine.UI;
using Google2u;

//sets the Text it sits on to the string stringID of a Google2u translation table, in the player's language
[RequireComponent(typeof(Text))]
public class UI_Translator : MonoBehaviour
{
	public enum TranslationTable
	{
		MainUI,
		BattleUI,
		Tutorial,
		TutorialCust,
		ToolTip,
		Skills,
		Shapes,
		Attachments,
	}

	public CBLManager cblManager;
	public TranslationTable table;
	public string stringID;

	//translated once when first shown, and again whenever the player changes language
	void Start()
	{
		// When none is assigned in the inspector, any CBLManager in the scene is used; if there is
		// none, Translate does nothing.
		if (cblManager == null)
		{
			cblManager = FindObjectOfType<CBLManager>();
		}
		PlayerInfo.onLanguageChange += Translate;
		Translate();
	}

	void OnDestroy()
	{
		// The event is static, so this unsubscribe keeps language changes from reaching a
		// destroyed label.
		PlayerInfo.onLanguageChange -= Translate;
	}

	void Translate()
	{
		if (cblManager == null || string.IsNullOrEmpty(stringID))
			return;

		IGoogle2uDB database = GetTable();
		IGoogle2uRow row = database != null ? database.GetGenRow(stringID) : null;
		if (row != null)
		{
			// The column is looked up by the language enum value's name; a row not found leaves
			// the text as it was.
			GetComponent<Text>().text = row.GetStringData(cblManager.playerInfo.language.ToString());
		}
	}

	IGoogle2uDB GetTable()
	{
		switch (table)
		{
			case TranslationTable.BattleUI: return cblManager.transBattleUI;
			case TranslationTable.Tutorial: return cblManager.transTutorial;
			case TranslationTable.TutorialCust: return cblManager.transTutorialCust;
			case TranslationTable.ToolTip: return cblManager.transToolTip;
			case TranslationTable.Skills: return cblManager.transSkills;
			case TranslationTable.Shapes: return cblManager.transShapes;
			case TranslationTable.Attachments: return cblManager.transAttachments;
			// MainUI and any value without its own case use the main UI table.
			default: return cblManager.transMainUI;
		}
	}
}
