/*
 * Holds the battle-screen text table as a list of row objects and looks rows up by position.
 * AddRowGeneric appends one row per call and Clear drops them all. Each GetRow and GetGenRow
 * overload turns a rowIds member, or a name parsed with Enum.Parse, into its integer value and
 * uses that value as the list index. Lookups return the intended row only when rows were added in
 * rowIds order, 0 through 54. A name that does not parse is logged and the lookup returns null.
 */
using System;
using System.Collections.Generic;

namespace Google2u
{
	/// <summary>
	/// The GetRow overloads return the element as Trans_BattleUIRow, and the GetGenRow overloads
	/// return the same element typed as IGoogle2uRow.
	/// </summary>
	public class Trans_BattleUI : Google2uComponentBase , IGoogle2uDB
	{
		/// <summary>
		/// Each member's value is its row's index in Rows, so ID_ButtonResume = 20 reads Rows[20].
		/// The 55 members need at least 55 rows loaded.
		/// </summary>
		public enum rowIds {ID_ToastAttackPlus=0, ID_ToastAttackMinus=1, ID_ToastDefencePlus=2, ID_ToastDefenceMinus=3, ID_ToastSpeedPlus=4, ID_ToastSpeedMinus=5, ID_ToastAccelerationPlus=6, ID_ToastAccelerationMinus=7, ID_ToastCooldownPlus=8, ID_ToastCooldownMinus=9, ID_ToastAgilityPlus=10, ID_ToastAgilityMinus=11, ID_ToastCamouflague=12, ID_ToastSilenced=13, ID_ToastExhausted=14, ID_ToastBurning=15, ID_ToastFrying=16, ID_ToastFrozen=17, ID_ToastConfused=18, ID_WindowHeaderPauseMenu=19, ID_ButtonResume=20, ID_ButtonRestart=21, ID_ButtonSound=22, ID_ButtonGraphics=23, ID_ButtonBackToLab=24, ID_ButtonSkip=25, ID_WindowHeaderDnaBonus=26, ID_ResultBonus=27, ID_DifficultyBonus=28, ID_TimeBonus=29, ID_HealthBonus=30, ID_KOBonus=31, ID_RoundBonus=32, ID_WindowHeaderTotalDna=33, ID_TotalDnaBonus=34, ID_XDna=35, ID_YDna=36, ID_ZDna=37, ID_WindowHeaderLevelUp=38, ID_WindowTextLevelUp=39, ID_Health=40, ID_Attack=41, ID_Defence=42, ID_Speed=43, ID_VideoAdTitle=44, ID_VideoAdText=45, ID_VideoAdYes=46, ID_VideoAdNo=47, ID_ShareBattle=48, ID_WhereTo=49, ID_RestartBattle=50, ID_NextBattle=51, ID_XInfo=52, ID_YInfo=53, ID_ZInfo=54};
		public string[] rowNames = new string[] {"ID_ToastAttackPlus", "ID_ToastAttackMinus", "ID_ToastDefencePlus", "ID_ToastDefenceMinus", "ID_ToastSpeedPlus", "ID_ToastSpeedMinus", "ID_ToastAccelerationPlus", "ID_ToastAccelerationMinus", "ID_ToastCooldownPlus", "ID_ToastCooldownMinus", "ID_ToastAgilityPlus", "ID_ToastAgilityMinus", "ID_ToastCamouflague", "ID_ToastSilenced", "ID_ToastExhausted", "ID_ToastBurning", "ID_ToastFrying", "ID_ToastFrozen", "ID_ToastConfused", "ID_WindowHeaderPauseMenu", "ID_ButtonResume", "ID_ButtonRestart", "ID_ButtonSound", "ID_ButtonGraphics", "ID_ButtonBackToLab", "ID_ButtonSkip", "ID_WindowHeaderDnaBonus", "ID_ResultBonus", "ID_DifficultyBonus", "ID_TimeBonus", "ID_HealthBonus", "ID_KOBonus", "ID_RoundBonus", "ID_WindowHeaderTotalDna", "ID_TotalDnaBonus", "ID_XDna", "ID_YDna", "ID_ZDna", "ID_WindowHeaderLevelUp", "ID_WindowTextLevelUp", "ID_Health", "ID_Attack", "ID_Defence", "ID_Speed", "ID_VideoAdTitle", "ID_VideoAdText", "ID_VideoAdYes", "ID_VideoAdNo", "ID_ShareBattle", "ID_WhereTo", "ID_RestartBattle", "ID_NextBattle", "ID_XInfo", "ID_YInfo", "ID_ZInfo"};
		public List<Trans_BattleUIRow> Rows = new List<Trans_BattleUIRow>();
		
		public Trans_BattleUI(){}
		
		public override void AddRowGeneric(List<string> input){
			// Passes cells 0 to 14 to the row constructor, so input needs at least 15 entries. The
			// new row's list position, and so the rowIds value that finds it, equals the number of
			// rows added before it.
			Rows.Add(new Trans_BattleUIRow(input[0],input[1],input[2],input[3],input[4],input[5],input[6],input[7],input[8],input[9],input[10],input[11],input[12],input[13],input[14]));
		}
		
		public override void Clear(){

			Rows.Clear();
		}
		
		public IGoogle2uRow
			GetGenRow(string in_RowString)
		{
			IGoogle2uRow row = null;
			try
			{
				// Enum.Parse maps the name to its value, so "ID_ToastFrozen" gives 17 and reads
				// Rows[17]. A name outside rowIds throws ArgumentException, which is logged below
				// and leaves row null.
				row = Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
			}
			catch(ArgumentException )
			{
				UnityEngine.Debug.LogError(in_RowString+" is not a member of the rowIds enumeration.");
			}
			return row;
		}
		
		public IGoogle2uRow
			GetGenRow(rowIds in_RowID)
		{
			IGoogle2uRow row = null;
			try
			{
				// Casts the member straight to a list index without any name parsing, so the
				// result is whichever row was added at that position.
				row = Rows[(int)in_RowID];
			}
			catch(KeyNotFoundException err)
			{
				UnityEngine.Debug.LogError(in_RowID+" not found: "+ err.Message);
			}
			return row;
		}
		
		public Trans_BattleUIRow
			GetRow(rowIds in_RowID)
		{
			Trans_BattleUIRow row = null;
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
		
		public Trans_BattleUIRow
			GetRow(string in_RowString)
		{
			Trans_BattleUIRow row = null;
			try
			{
				row = Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
			}
			catch(ArgumentException )
			{
				UnityEngine.Debug.LogError(in_RowString+" is not a member of the rowIds enumeration.");
			}
			return row;
		}
	}
}
