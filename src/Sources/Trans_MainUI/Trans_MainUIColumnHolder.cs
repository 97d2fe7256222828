/*
 * Holds the main-menu text table as an in-memory list of Trans_MainUIRow objects and returns rows
 * by position. AddRowGeneric loads one row per call by appending it, so a row's index equals the
 * number of rows added before it. Clear empties the list so it can be reloaded. Every lookup turns
 * a rowIds member, or a name parsed into one, into an int and indexes Rows with it, so rows must
 * be added in the order of the rowIds values 0 to 232. String lookups that do not parse log an
 * error and return null instead of throwing.
 */
using System;
using System.Collections.Generic;

namespace Google2u
{
	/// <summary>
	/// Rows is the only changing state. rowIds and rowNames are fixed tables that give the index of
	/// each entry.
	/// </summary>
	public class Trans_MainUI : Google2uComponentBase , IGoogle2uDB
	{
		/// <summary>
		/// 233 members numbered 0 to 232 with no gaps. Each value is used directly as a list index,
		/// so ID_TitleShop = 5 reads the sixth row added, and ID_Community07 = 232 needs at least
		/// 233 rows loaded.
		/// </summary>
		public enum rowIds {ID_Start=0, ID_TitleMainMenu=1, ID_TitleQuickBattle=2, ID_TitleBattle=3, ID_TitleCustomiser=4, ID_TitleShop=5, ID_TitleCareer=6, ID_TitleCommunity=7, ID_TitleOptions=8, ID_ButtonLeagues=9, ID_ButtonTournaments=10, ID_ButtonCreatures=11, ID_ButtonOverview=12, ID_ButtonCalendar=13, ID_ButtonTrophies=14, ID_ButtonMessages=15, ID_WindowHeaderLeagues=16, ID_ButtonGene=17, ID_ButtonHelix=18, ID_ButtonProton=19, ID_LeagueTitlePos=20, ID_LeagueTitleName=21, ID_LeagueTitleW=22, ID_LeagueTitleL=23, ID_LeagueTitlePts=24, ID_WindowHeaderCreatures=25, ID_CreaturesTitleName=26, ID_CreaturesTitleHealth=27, ID_CreaturesTitleLvl=28, ID_WindowHeaderCalendar=29, ID_Year=30, ID_Month=31, ID_WindowHeaderTrophies=32, ID_TitleCreatureOverview=33, ID_TitleEditCreature=34, ID_WindowEdit=35, ID_ButtonAppearance=36, ID_ButtonShape=37, ID_ButtonRandom=38, ID_ButtonPattern=39, ID_ButtonEyes=40, ID_ButtonMouth=41, ID_ButtonNose=42, ID_ButtonEars=43, ID_ButtonArms=44, ID_ButtonLegs=45, ID_ButtonBack=46, ID_ButtonTail=47, ID_RandomAll=48, ID_RandomShape=49, ID_RandomPattern=50, ID_RandomEyes=51, ID_RandomMouth=52, ID_RandomNose=53, ID_RandomEars=54, ID_RandomArms=55, ID_RandomLegs=56, ID_RandomBack=57, ID_RandomTail=58, ID_TitleLevelUp=59, ID_WindowUpgradeCreature=60, ID_WindowDnaForNextUpgrade=61, ID_Eyes=62, ID_Mouth=63, ID_Nose=64, ID_Ears=65, ID_Arms=66, ID_Legs=67, ID_Back=68, ID_Tail=69, ID_WindowHeaderCost=70, ID_YourDNA=71, ID_AttachmentAmount=72, ID_WindowHeaderStats=73, ID_Stat1=74, ID_Stat2=75, ID_WindowHeaderConfirmPurchase=76, ID_WindowHeaderConfirmUpgrade=77, ID_WindowTextConfirmPurchase=78, ID_WindowTextConfirmUpgrade=79, ID_YDNA=80, ID_WindowHeaderOhNo=81, ID_WindowText01=82, ID_WindowText02=83, ID_TitleColour=84, ID_WindowHeaderTweak=85, ID_WindowHeaderSize=86, ID_WindowHeaderDepth=87, ID_WindowHeaderRotation=88, ID_WindowHeaderPosition=89, ID_TitleSkills=90, ID_TitleSkillsOverview=91, ID_SkillsDragHere=92, ID_SkillsAcquired=93, ID_SkillsAllSkills=94, ID_SkillsStarterSkills=95, ID_XDNA=96, ID_WindowHeaderConfirmation=97, ID_WindowTextConfirmation01=98, ID_WindowTextConfirmation02=99, ID_TryOrBuy=100, ID_Try=101, ID_TrySkill=102, ID_TryInPracticeArena=103, ID_TryInPracticeArenaUnlocked=104, ID_BuyOrTryInArena=105, ID_TitleSound=106, ID_WindowHeaderMasterVolume=107, ID_WindowHeaderMusicVolume=108, ID_WindowHeaderSfxVolume=109, ID_TitleGraphics=110, ID_WindowHeaderGraphicsQuality=111, ID_VeryLowGraphics=112, ID_LowGraphics=113, ID_MediumGraphics=114, ID_HighGrahpics=115, ID_VeryHighGraphics=116, ID_OtherGraphics=117, ID_WindowTextBattery=118, ID_WindowTextShadows=119, ID_TitleReplayTutorial=120, ID_WindowTextReplayTutorial=121, ID_TitleGuide=122, ID_WindowHeaderGuideCreatureTypes=123, ID_WindowHeaderGuideSkillTypes=124, ID_TitleCredits=125, ID_VideoRecording=126, ID_LiveCommentary=127, ID_RecordCommentary=128, ID_Off=129, ID_Audio=130, ID_FaceCam=131, ID_StartQuickBattle=132, ID_Arena=133, ID_TitleMatchType=134, ID_Single=135, ID_Double=136, ID_Team=137, ID_TitleDifficulty=138, ID_Easy=139, ID_Medium=140, ID_Hard=141, ID_TitleArenaSelect=142, ID_TitleCreatureSelect=143, ID_TitleSearchingNetworkForOpponent=144, ID_WindowHeaderOpponent=145, ID_WindowHeaderOpponentFound=146, ID_Loading=147, ID_Health=148, ID_Attack=149, ID_Defence=150, ID_Speed=151, ID_Vs=152, ID_SelectCreature=153, ID_Select1stCreature=154, ID_Select2ndCreature=155, ID_Select3rdCreature=156, ID_TitleBattleOverview=157, ID_WindowHeaderOpponentTeam=158, ID_WindowHeaderYourTeam=159, ID_TitleQuickMenu=160, ID_ButtonCblClub=161, ID_ButtonDnaShop=162, ID_ButtonNewCreatures=163, ID_WindowCblClub=164, ID_WindowDnaShop=165, ID_WindowNewCreatures=166, ID_TitleCblClub=167, ID_WindowHeaderCblClub=168, ID_CBLClubDescription=169, ID_WindowTextCblClub=170, ID_WindowTextInTheClub=171, ID_TitleDnaShop=172, ID_PriceTier1YDNA=173, ID_PriceTier2YDNA=174, ID_PriceTier3YDNA=175, ID_ButtonRestorePurchases=176, ID_WindowHeaderNewCreature=177, ID_WindowTextBaseCreature01=178, ID_WindowTextBaseCreature02=179, ID_WindowPriceBaseCreature=180, ID_ButtonPremadeCreature01=181, ID_ButtonPremadeCreature02=182, ID_ButtonPremadeCreature03=183, ID_WindowThisCreatureIs=184, ID_Creature=185, ID_MessageCreatureError=186, ID_MessageDnaDeficit=187, ID_MessageCreatureHasNoSkills=188, ID_MessageUnlockMoreCreatures=189, ID_MessageCreatureNotEnoughtSkills=190, ID_MessageConfirm=191, ID_MessageReadyToNameCreature=192, ID_MessageNameCreature=193, ID_MessageWonderfulSpecimen=194, ID_MessageWhatName=195, ID_MessageEnterName=196, ID_MessageConfirmCreatureName=197, ID_MessageAboutToName=198, ID_MessageAreYouSure=199, ID_MessageWontBeAbleToChangeIt=200, ID_MessageNotEnoughDna=201, ID_MessageNotEnoughXDna=202, ID_MessageDNA=203, ID_MessageEarnDna=204, ID_MessageWouldYouLikeToBuyDna=205, ID_MessagePurchase=206, ID_MessagePurchaseSkill=207, ID_MessageTheChangesToYourCreature=208, ID_MessageYouWillNeedMoreDNA=209, ID_MessageYouWillNeedMoreXDNA=210, ID_MessageEarnXDNA=211, ID_MessageDoYouWishToContinue=212, ID_MessageCreatureCosmetics=213, ID_MessageDoYouWantToUnlockArena=214, ID_MessageSaveChanges=215, ID_VidAdTitle=216, ID_VidAdText=217, ID_VidAdTextX=218, ID_VidAdTextY=219, ID_VidAdTextZ=220, ID_VidAdYes=221, ID_VidAdNo=222, ID_Share=223, ID_Record=224, ID_Community00=225, ID_Community01=226, ID_Community02=227, ID_Community03=228, ID_Community04=229, ID_Community05=230, ID_Community06=231, ID_Community07=232};
		/// <summary>
		/// Entry i spells the rowIds member whose value is i; for example, rowNames[5] is
		/// "ID_TitleShop". Adding, removing or reordering a row ID means changing both tables
		/// together so they stay aligned.
		/// </summary>
		public string[] rowNames = new string[] {"ID_Start", "ID_TitleMainMenu", "ID_TitleQuickBattle", "ID_TitleBattle", "ID_TitleCustomiser", "ID_TitleShop", "ID_TitleCareer", "ID_TitleCommunity", "ID_TitleOptions", "ID_ButtonLeagues", "ID_ButtonTournaments", "ID_ButtonCreatures", "ID_ButtonOverview", "ID_ButtonCalendar", "ID_ButtonTrophies", "ID_ButtonMessages", "ID_WindowHeaderLeagues", "ID_ButtonGene", "ID_ButtonHelix", "ID_ButtonProton", "ID_LeagueTitlePos", "ID_LeagueTitleName", "ID_LeagueTitleW", "ID_LeagueTitleL", "ID_LeagueTitlePts", "ID_WindowHeaderCreatures", "ID_CreaturesTitleName", "ID_CreaturesTitleHealth", "ID_CreaturesTitleLvl", "ID_WindowHeaderCalendar", "ID_Year", "ID_Month", "ID_WindowHeaderTrophies", "ID_TitleCreatureOverview", "ID_TitleEditCreature", "ID_WindowEdit", "ID_ButtonAppearance", "ID_ButtonShape", "ID_ButtonRandom", "ID_ButtonPattern", "ID_ButtonEyes", "ID_ButtonMouth", "ID_ButtonNose", "ID_ButtonEars", "ID_ButtonArms", "ID_ButtonLegs", "ID_ButtonBack", "ID_ButtonTail", "ID_RandomAll", "ID_RandomShape", "ID_RandomPattern", "ID_RandomEyes", "ID_RandomMouth", "ID_RandomNose", "ID_RandomEars", "ID_RandomArms", "ID_RandomLegs", "ID_RandomBack", "ID_RandomTail", "ID_TitleLevelUp", "ID_WindowUpgradeCreature", "ID_WindowDnaForNextUpgrade", "ID_Eyes", "ID_Mouth", "ID_Nose", "ID_Ears", "ID_Arms", "ID_Legs", "ID_Back", "ID_Tail", "ID_WindowHeaderCost", "ID_YourDNA", "ID_AttachmentAmount", "ID_WindowHeaderStats", "ID_Stat1", "ID_Stat2", "ID_WindowHeaderConfirmPurchase", "ID_WindowHeaderConfirmUpgrade", "ID_WindowTextConfirmPurchase", "ID_WindowTextConfirmUpgrade", "ID_YDNA", "ID_WindowHeaderOhNo", "ID_WindowText01", "ID_WindowText02", "ID_TitleColour", "ID_WindowHeaderTweak", "ID_WindowHeaderSize", "ID_WindowHeaderDepth", "ID_WindowHeaderRotation", "ID_WindowHeaderPosition", "ID_TitleSkills", "ID_TitleSkillsOverview", "ID_SkillsDragHere", "ID_SkillsAcquired", "ID_SkillsAllSkills", "ID_SkillsStarterSkills", "ID_XDNA", "ID_WindowHeaderConfirmation", "ID_WindowTextConfirmation01", "ID_WindowTextConfirmation02", "ID_TryOrBuy", "ID_Try", "ID_TrySkill", "ID_TryInPracticeArena", "ID_TryInPracticeArenaUnlocked", "ID_BuyOrTryInArena", "ID_TitleSound", "ID_WindowHeaderMasterVolume", "ID_WindowHeaderMusicVolume", "ID_WindowHeaderSfxVolume", "ID_TitleGraphics", "ID_WindowHeaderGraphicsQuality", "ID_VeryLowGraphics", "ID_LowGraphics", "ID_MediumGraphics", "ID_HighGrahpics", "ID_VeryHighGraphics", "ID_OtherGraphics", "ID_WindowTextBattery", "ID_WindowTextShadows", "ID_TitleReplayTutorial", "ID_WindowTextReplayTutorial", "ID_TitleGuide", "ID_WindowHeaderGuideCreatureTypes", "ID_WindowHeaderGuideSkillTypes", "ID_TitleCredits", "ID_VideoRecording", "ID_LiveCommentary", "ID_RecordCommentary", "ID_Off", "ID_Audio", "ID_FaceCam", "ID_StartQuickBattle", "ID_Arena", "ID_TitleMatchType", "ID_Single", "ID_Double", "ID_Team", "ID_TitleDifficulty", "ID_Easy", "ID_Medium", "ID_Hard", "ID_TitleArenaSelect", "ID_TitleCreatureSelect", "ID_TitleSearchingNetworkForOpponent", "ID_WindowHeaderOpponent", "ID_WindowHeaderOpponentFound", "ID_Loading", "ID_Health", "ID_Attack", "ID_Defence", "ID_Speed", "ID_Vs", "ID_SelectCreature", "ID_Select1stCreature", "ID_Select2ndCreature", "ID_Select3rdCreature", "ID_TitleBattleOverview", "ID_WindowHeaderOpponentTeam", "ID_WindowHeaderYourTeam", "ID_TitleQuickMenu", "ID_ButtonCblClub", "ID_ButtonDnaShop", "ID_ButtonNewCreatures", "ID_WindowCblClub", "ID_WindowDnaShop", "ID_WindowNewCreatures", "ID_TitleCblClub", "ID_WindowHeaderCblClub", "ID_CBLClubDescription", "ID_WindowTextCblClub", "ID_WindowTextInTheClub", "ID_TitleDnaShop", "ID_PriceTier1YDNA", "ID_PriceTier2YDNA", "ID_PriceTier3YDNA", "ID_ButtonRestorePurchases", "ID_WindowHeaderNewCreature", "ID_WindowTextBaseCreature01", "ID_WindowTextBaseCreature02", "ID_WindowPriceBaseCreature", "ID_ButtonPremadeCreature01", "ID_ButtonPremadeCreature02", "ID_ButtonPremadeCreature03", "ID_WindowThisCreatureIs", "ID_Creature", "ID_MessageCreatureError", "ID_MessageDnaDeficit", "ID_MessageCreatureHasNoSkills", "ID_MessageUnlockMoreCreatures", "ID_MessageCreatureNotEnoughtSkills", "ID_MessageConfirm", "ID_MessageReadyToNameCreature", "ID_MessageNameCreature", "ID_MessageWonderfulSpecimen", "ID_MessageWhatName", "ID_MessageEnterName", "ID_MessageConfirmCreatureName", "ID_MessageAboutToName", "ID_MessageAreYouSure", "ID_MessageWontBeAbleToChangeIt", "ID_MessageNotEnoughDna", "ID_MessageNotEnoughXDna", "ID_MessageDNA", "ID_MessageEarnDna", "ID_MessageWouldYouLikeToBuyDna", "ID_MessagePurchase", "ID_MessagePurchaseSkill", "ID_MessageTheChangesToYourCreature", "ID_MessageYouWillNeedMoreDNA", "ID_MessageYouWillNeedMoreXDNA", "ID_MessageEarnXDNA", "ID_MessageDoYouWishToContinue", "ID_MessageCreatureCosmetics", "ID_MessageDoYouWantToUnlockArena", "ID_MessageSaveChanges", "ID_VidAdTitle", "ID_VidAdText", "ID_VidAdTextX", "ID_VidAdTextY", "ID_VidAdTextZ", "ID_VidAdYes", "ID_VidAdNo", "ID_Share", "ID_Record", "ID_Community00", "ID_Community01", "ID_Community02", "ID_Community03", "ID_Community04", "ID_Community05", "ID_Community06", "ID_Community07"};
		/// <summary>
		/// AddRowGeneric appends to this list and Clear empties it. Because it is a public field,
		/// inserting or removing elements from other code shifts the rows that the rowIds values
		/// point at.
		/// </summary>
		public List<Trans_MainUIRow> Rows = new List<Trans_MainUIRow>();
		
		/// <summary>
		/// Rows starts as an empty list from its field initializer, so nothing can be looked up
		/// until AddRowGeneric has been called.
		/// </summary>
		public Trans_MainUI(){}
		
		/// <summary>
		/// Expects one table row as a list of at least 15 strings. A shorter list throws
		/// ArgumentOutOfRangeException from the list indexer before anything is added.
		/// </summary>
		public override void AddRowGeneric(List<string> input){
			// Cell 0 goes to the constructor's __STRING_ID parameter, which is not stored, and
			// cells 1 to 14 become _EN through _HI in that order. Each cell is trimmed, so a null
			// cell throws NullReferenceException and no row is added.
			Rows.Add(new Trans_MainUIRow(input[0],input[1],input[2],input[3],input[4],input[5],input[6],input[7],input[8],input[9],input[10],input[11],input[12],input[13],input[14]));
		}
		
		/// <summary>
		/// After this the next AddRowGeneric fills index 0 again. Until rows are reloaded, no
		/// rowIds value has a row at its index.
		/// </summary>
		public override void Clear(){

			Rows.Clear();
		}
		
		/// <summary>
		/// Runs the same lookup as GetRow(string) but returns the element typed as IGoogle2uRow.
		/// </summary>
		public IGoogle2uRow
			GetGenRow(string in_RowString)
		{
			IGoogle2uRow row = null;
			try
			{
				// Enum.Parse is case-sensitive here, so "ID_Start" gives 0 and reads Rows[0], but
				// "id_start" fails. It also accepts a numeric string, so "5" reads Rows[5], the
				// same row as ID_TitleShop.
				row = Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
			}
			catch(ArgumentException )
			{
				// Reached for a name outside rowIds and also for a null name, because
				// ArgumentNullException derives from ArgumentException. In both cases row stays
				// null.
				UnityEngine.Debug.LogError(in_RowString+" is not a member of the rowIds enumeration.");
			}
			// Callers must check for null, which is the result whenever the name was rejected
			// above.
			return row;
		}
		
		/// <summary>
		/// Casts the member straight to an int index and skips name parsing. An int cast to rowIds
		/// is accepted as an argument even when it names no member, and it simply indexes that
		/// position.
		/// </summary>
		public IGoogle2uRow
			GetGenRow(rowIds in_RowID)
		{
			IGoogle2uRow row = null;
			try
			{
				row = Rows[(int)in_RowID];
			}
			catch(KeyNotFoundException err)
			{
				UnityEngine.Debug.LogError(in_RowID+" not found: "+ err.Message);
			}
			return row;
		}
		
		/// <summary>
		/// Works like GetGenRow(rowIds) but returns the element as Trans_MainUIRow, so its column
		/// fields can be read without a cast.
		/// </summary>
		public Trans_MainUIRow
			GetRow(rowIds in_RowID)
		{
			Trans_MainUIRow row = null;
			try
			{
				// For example, ID_Health = 148 returns the 149th row added.
				row = Rows[(int)in_RowID];
			}
			catch(KeyNotFoundException err)
			{
				UnityEngine.Debug.LogError(in_RowID+" not found: "+ err.Message);
			}
			return row;
		}
		
		/// <summary>
		/// Works like GetGenRow(string), combining Enum.Parse with the same positional index, but
		/// returns the typed row.
		/// </summary>
		public Trans_MainUIRow
			GetRow(string in_RowString)
		{
			Trans_MainUIRow row = null;
			try
			{
				// "ID_Attack" parses to 149 and reads Rows[149]. The name must match a member
				// exactly, including the ID_ prefix.
				row = Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
			}
			catch(ArgumentException )
			{
				// Logs the rejected name and falls through to return null, so a misspelt ID
				// appears as an error message and a null row instead of an exception.
				UnityEngine.Debug.LogError(in_RowString+" is not a member of the rowIds enumeration.");
			}
			return row;
		}
	}
}
