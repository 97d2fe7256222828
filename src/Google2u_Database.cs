/*
 * Holds three tables of text rows, each made of a row class with fourteen string columns and a
 * component class that keeps those rows in a list. Rows arrive through AddRowGeneric as lists of
 * fifteen strings. The first entry is a row ID that the row constructors drop, so a row's position
 * in Rows is its only identity. Lookups turn an enum value, or a string parsed into one, into its
 * ordinal and index Rows with it, so rows must be added in the enum's declared order with none
 * skipped. Cells are read by column index or by column name, and an unknown key yields an empty
 * string rather than an error.
 */
using UnityEngine;
using Google2u;
using System;
using System.Collections.Generic;

namespace Google2u
{
	/// <summary>
	/// One row of the tool tip table: fourteen strings in a fixed column order, index 0 being _EN
	/// and index 13 being _HI. GetStringDataByIndex, GetStringData and ToString all follow that
	/// order.
	/// </summary>
	[System.Serializable]
	public class Trans_ToolTipRow : IGoogle2uRow
	{
		/// <summary>
		/// Column 0. This field and the others down to _HI are public so that Unity's serializer,
		/// enabled by the Serializable attribute, can store them.
		/// </summary>
		public string _EN;
		public string _ENUSA;
		public string _WSH;
		public string _IT;
		public string _FR;
		public string _GR;
		public string _ES;
		public string _PT;
		public string _RU;
		public string _JP;
		public string _CH;
		public string _KO;
		public string _ML;
		public string _HI;

		private static Dictionary<string, int> columns;

		/// <summary>
		/// Takes the ID cell first and then the fourteen column cells in the same order as the
		/// fields; __STRING_ID is accepted but not stored. Each cell is trimmed, so "  Save "
		/// becomes "Save". A null cell throws NullReferenceException at its Trim call, and no row
		/// is built.
		/// </summary>
		public Trans_ToolTipRow ( 
				string 	__STRING_ID, 
				string 	__EN, 
				string 	__ENUSA, 
				string 	__WSH, 
				string 	__IT, 
				string 	__FR, 
				string 	__GR, 
				string 	__ES, 
				string 	__PT, 
				string 	__RU, 
				string 	__JP, 
				string 	__CH, 
				string 	__KO, 
				string 	__ML, 
				string 	__HI )
		{
			
			_EN = __EN.Trim();
			_ENUSA = __ENUSA.Trim();
			_WSH = __WSH.Trim();
			_IT = __IT.Trim();
			_FR = __FR.Trim();
			_GR = __GR.Trim();
			_ES = __ES.Trim();
			_PT = __PT.Trim();
			_RU = __RU.Trim();
			_JP = __JP.Trim();
			_CH = __CH.Trim();
			_KO = __KO.Trim();
			_ML = __ML.Trim();
			_HI = __HI.Trim();
			
		}

		/// <summary>
		/// Fixed column count that matches the fields and the cases 0 to 13 below. It does not
		/// count the dropped ID cell, so a loop from 0 to Length minus 1 reads every stored column.
		/// </summary>
		public int Length { get { return 14; } }
		/// <summary>
		/// Forwards to GetStringDataByIndex, so row[4] gives _FR, while row[14] or row[-1] gives an
		/// empty string instead of throwing.
		/// </summary>
		public string this[int i] { get { return GetStringDataByIndex(i); } }

		public string GetStringDataByIndex(int index)
		{
			// Starting from string.Empty means any index outside 0 to 13 falls through the switch
			// and returns empty.
			string return_value = string.Empty;
			switch(index)
			{
				// Case numbers must stay in step with the constructor's parameter order. ToString
				// on a string returns that same string.
				case 0: return_value = _EN.ToString(); break;
				case 1: return_value = _ENUSA.ToString(); break;
				case 2: return_value = _WSH.ToString(); break;
				case 3: return_value = _IT.ToString(); break;
				case 4: return_value = _FR.ToString(); break;
				case 5: return_value = _GR.ToString(); break;
				case 6: return_value = _ES.ToString(); break;
				case 7: return_value = _PT.ToString(); break;
				case 8: return_value = _RU.ToString(); break;
				case 9: return_value = _JP.ToString(); break;
				case 10: return_value = _CH.ToString(); break;
				case 11: return_value = _KO.ToString(); break;
				case 12: return_value = _ML.ToString(); break;
				case 13: return_value = _HI.ToString(); break;
			}
			return return_value;
		}
		public string GetStringData(string colID)
		{
			string return_value = string.Empty;
			// Matches the column name exactly and case-sensitively, leading underscore included,
			// so "_FR" works while "FR" or "_fr" return empty.
			switch(colID)
			{
				case "_EN": return_value = _EN.ToString(); break;
				case "_ENUSA": return_value = _ENUSA.ToString(); break;
				case "_WSH": return_value = _WSH.ToString(); break;
				case "_IT": return_value = _IT.ToString(); break;
				case "_FR": return_value = _FR.ToString(); break;
				case "_GR": return_value = _GR.ToString(); break;
				case "_ES": return_value = _ES.ToString(); break;
				case "_PT": return_value = _PT.ToString(); break;
				case "_RU": return_value = _RU.ToString(); break;
				case "_JP": return_value = _JP.ToString(); break;
				case "_CH": return_value = _CH.ToString(); break;
				case "_KO": return_value = _KO.ToString(); break;
				case "_ML": return_value = _ML.ToString(); break;
				case "_HI": return_value = _HI.ToString(); break;
			}
			return return_value;
		}
		
		public override string ToString ()
		{
			// Builds a debug string of the form {_EN : text} {_ENUSA : text} and so on in column
			// order. Each pair is followed by a space, so the result ends with a trailing space.
			string return_String = string.Empty;
			return_String += "{_EN : " + _EN.ToString() + "} ";
			return_String += "{_ENUSA : " + _ENUSA.ToString() + "} ";
			return_String += "{_WSH : " + _WSH.ToString() + "} ";
			return_String += "{_IT : " + _IT.ToString() + "} ";
			return_String += "{_FR : " + _FR.ToString() + "} ";
			return_String += "{_GR : " + _GR.ToString() + "} ";
			return_String += "{_ES : " + _ES.ToString() + "} ";
			return_String += "{_PT : " + _PT.ToString() + "} ";
			return_String += "{_RU : " + _RU.ToString() + "} ";
			return_String += "{_JP : " + _JP.ToString() + "} ";
			return_String += "{_CH : " + _CH.ToString() + "} ";
			return_String += "{_KO : " + _KO.ToString() + "} ";
			return_String += "{_ML : " + _ML.ToString() + "} ";
			return_String += "{_HI : " + _HI.ToString() + "} ";
			return return_String;
		}
	}

	/// <summary>
	/// Table component for tool tip rows. The rowIds enum, rowNames and the order in which rows are
	/// added must agree position by position for lookups to return the right text.
	/// </summary>
	public class Trans_ToolTip : Google2uComponentBase,IGoogle2uDB
	{
		public enum rowIds
		{
			/// <summary>
			/// Declared order is the lookup key: ID_ToolTipMainMenu00 is ordinal 0 and reads
			/// Rows[0], and ID_ToolTipShop01 is ordinal 66 and reads Rows[66]. Inserting an ID in
			/// the middle shifts every later ordinal.
			/// </summary>
			ID_ToolTipMainMenu00, ID_ToolTipMainMenu01, ID_ToolTipMainMenu02, ID_ToolTipMainMenu03, ID_ToolTipMainMenu04, ID_ToolTipCreatureOverview00, ID_ToolTipCreatureOverview01, ID_ToolTipEditCreature00, ID_ToolTipEditCreature01, ID_ToolTipEditCreature02, ID_ToolTipAppearance00, ID_ToolTipAppearance01, ID_ToolTipShape00, ID_ToolTipShape01, ID_ToolTipShape02, ID_ToolTipShape03, ID_ToolTipShape04, ID_ToolTipPattern00, ID_ToolTipPattern01, ID_ToolTipPattern02, ID_ToolTipPattern03, ID_ToolTipPattern04, ID_ToolTipAttachments00, ID_ToolTipAttachments01, ID_ToolTipAttachments02, ID_ToolTipAttachments03, ID_ToolTipAttachments04, ID_ToolTipAttachments05, ID_ToolTipTweak00, ID_ToolTipTweak01, ID_ToolTipTweak02, ID_ToolTipTweak03, ID_ToolTipSkills00, ID_ToolTipSkills01, ID_ToolTipSkills02, ID_ToolTipSkills03, ID_ToolTipSkills04, ID_ToolTipSkillDescription00, ID_ToolTipSkillDescription01, ID_ToolTipSkillDescription02, ID_ToolTipSkillDescription03, ID_ToolTipSkillDescription04, ID_ToolTipLevelUp00, ID_ToolTipLevelUp01, ID_ToolTipOptions00, ID_ToolTipOptions01, ID_ToolTipOptions02, ID_ToolTipOptions03, ID_ToolTipOptions04, ID_ToolTipOptions05, ID_ToolTipMatchType00, ID_ToolTipMatchType01, ID_ToolTipDifficulty00, ID_ToolTipDifficulty01, ID_ToolTipArenaSelect00, ID_ToolTipArenaSelect01, ID_ToolTipArenaSelect02, ID_ToolTipArenaSelect03, ID_ToolTipCreatureSelect00, ID_ToolTipCreatureSelect01, ID_ToolTipCreatureSelect02, ID_ToolTipBattleOverview00, ID_ToolTipBattleOverview01, ID_ToolTipBattleOverview02, ID_ToolTipBattleOverview03, ID_ToolTipShop00, ID_ToolTipShop01		}
		/// <summary>
		/// String copies of the rowIds names in the same order, so rowNames[i] names the ID whose
		/// ordinal is i; for example, rowNames[12] is "ID_ToolTipShape00".
		/// </summary>
		public string[] rowNames = { "ID_ToolTipMainMenu00", "ID_ToolTipMainMenu01", "ID_ToolTipMainMenu02", "ID_ToolTipMainMenu03", "ID_ToolTipMainMenu04", "ID_ToolTipCreatureOverview00", "ID_ToolTipCreatureOverview01", "ID_ToolTipEditCreature00", "ID_ToolTipEditCreature01", "ID_ToolTipEditCreature02", "ID_ToolTipAppearance00", "ID_ToolTipAppearance01", "ID_ToolTipShape00", "ID_ToolTipShape01", "ID_ToolTipShape02", "ID_ToolTipShape03", "ID_ToolTipShape04", "ID_ToolTipPattern00", "ID_ToolTipPattern01", "ID_ToolTipPattern02", "ID_ToolTipPattern03", "ID_ToolTipPattern04", "ID_ToolTipAttachments00", "ID_ToolTipAttachments01", "ID_ToolTipAttachments02", "ID_ToolTipAttachments03", "ID_ToolTipAttachments04", "ID_ToolTipAttachments05", "ID_ToolTipTweak00", "ID_ToolTipTweak01", "ID_ToolTipTweak02", "ID_ToolTipTweak03", "ID_ToolTipSkills00", "ID_ToolTipSkills01", "ID_ToolTipSkills02", "ID_ToolTipSkills03", "ID_ToolTipSkills04", "ID_ToolTipSkillDescription00", "ID_ToolTipSkillDescription01", "ID_ToolTipSkillDescription02", "ID_ToolTipSkillDescription03", "ID_ToolTipSkillDescription04", "ID_ToolTipLevelUp00", "ID_ToolTipLevelUp01", "ID_ToolTipOptions00", "ID_ToolTipOptions01", "ID_ToolTipOptions02", "ID_ToolTipOptions03", "ID_ToolTipOptions04", "ID_ToolTipOptions05", "ID_ToolTipMatchType00", "ID_ToolTipMatchType01", "ID_ToolTipDifficulty00", "ID_ToolTipDifficulty01", "ID_ToolTipArenaSelect00", "ID_ToolTipArenaSelect01", "ID_ToolTipArenaSelect02", "ID_ToolTipArenaSelect03", "ID_ToolTipCreatureSelect00", "ID_ToolTipCreatureSelect01", "ID_ToolTipCreatureSelect02", "ID_ToolTipBattleOverview00", "ID_ToolTipBattleOverview01", "ID_ToolTipBattleOverview02", "ID_ToolTipBattleOverview03", "ID_ToolTipShop00", "ID_ToolTipShop01"}; 
		/// <summary>
		/// Row storage where position i holds the row for rowIds ordinal i. It depends on
		/// AddRowGeneric being called once per ID, in enum order.
		/// </summary>
		public List<Trans_ToolTipRow> Rows = new List<Trans_ToolTipRow>();

		public Trans_ToolTip()
		{
		}

		public override void AddRowGeneric (List<string> input)
		{
			// Expects at least fifteen entries: input[0] is the ID cell and input[1] to input[14]
			// map to _EN through _HI. A shorter list throws ArgumentOutOfRangeException before
			// anything is added. The ID cell is not compared with rowIds; the row simply takes the
			// next position in Rows.
			Rows.Add( new Trans_ToolTipRow(input[0],input[1],input[2],input[3],input[4],input[5],input[6],input[7],input[8],input[9],input[10],input[11],input[12],input[13],input[14]) );
		}
		
		public override void Clear()
		{
			// Empties Rows so a fresh load can start again from ordinal 0. Until rows are added
			// again, every lookup fails.
			Rows.Clear();
		} 
		
		/// <summary>
		/// Parses the name into rowIds and indexes Rows with its ordinal; for example,
		/// "ID_ToolTipShape00" parses to 12 and returns Rows[12]. Parsing is case-sensitive. A name
		/// not in the enum, or a null name, raises an ArgumentException or a subclass of it, which
		/// is logged and turned into a null result.
		/// </summary>
		public IGoogle2uRow GetGenRow(string in_RowString)
		{
			IGoogle2uRow return_value = null;
			try
			{
				// A numeric string such as "5" also parses, to ordinal 5. An ordinal at or beyond
				// Rows.Count throws ArgumentOutOfRangeException, which derives from
				// ArgumentException, so the handler below catches it and logs the same message.
				return_value = Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
			}
			catch (ArgumentException)
			{
				Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
			}
			return return_value;
		}

		/// <summary>
		/// Indexes Rows directly with the ID's ordinal. The list indexer reports a missing position
		/// with ArgumentOutOfRangeException, not KeyNotFoundException. So if Rows holds too few
		/// rows for the ordinal, that exception passes out of this method instead of being logged.
		/// </summary>
		public IGoogle2uRow GetGenRow(rowIds in_RowID)
		{
			IGoogle2uRow return_value = null;
			try
			{
				return_value = Rows[(int)in_RowID];
			}
			catch (System.Collections.Generic.KeyNotFoundException e)
			{
				Debug.LogError(in_RowID + " not found: " + e.Message);
			}
			return return_value;
		}

		/// <summary>
		/// Typed twin of GetGenRow(rowIds) that returns the concrete row. It uses the same ordinal
		/// indexing and handles a too-short Rows list the same way.
		/// </summary>
		public Trans_ToolTipRow GetRow(rowIds in_RowID)
		{
			Trans_ToolTipRow return_value = null;
			try
			{
				return_value = Rows[(int)in_RowID];
			}
			catch (System.Collections.Generic.KeyNotFoundException e)
			{
				Debug.LogError(in_RowID + " not found: " + e.Message);
			}
			return return_value;
		}
		
		/// <summary>
		/// Typed twin of GetGenRow(string): same parse, same logging. It returns null for a name
		/// that is not in rowIds and for an ordinal past the end of Rows.
		/// </summary>
		public Trans_ToolTipRow GetRow(string in_RowString)
		{
			Trans_ToolTipRow return_value = null;
			try
			{
				return_value = Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
			}
			catch (ArgumentException)
			{
				Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
			}
			return return_value;
		}
	}
}

namespace Google2u
{
	/// <summary>
	/// Row type for the tutorial table, laid out like Trans_ToolTipRow except that column 6 is
	/// named _SP rather than _ES, so GetStringData("_ES") returns empty here.
	/// </summary>
	[System.Serializable]
	public class Trans_TutorialRow : IGoogle2uRow
	{
		public string _EN;
		public string _ENUSA;
		public string _WSH;
		public string _IT;
		public string _FR;
		public string _GR;
		public string _SP;
		public string _PT;
		public string _RU;
		public string _JP;
		public string _CH;
		public string _KO;
		public string _ML;
		public string _HI;

		private static Dictionary<string, int> columns;

		/// <summary>
		/// Same fifteen-argument layout: the ID is dropped and each of the fourteen cells is
		/// trimmed. _SP takes the eighth argument, which is input[7] in
		/// Trans_Tutorial.AddRowGeneric.
		/// </summary>
		public Trans_TutorialRow ( 
				string 	__STRING_ID, 
				string 	__EN, 
				string 	__ENUSA, 
				string 	__WSH, 
				string 	__IT, 
				string 	__FR, 
				string 	__GR, 
				string 	__SP, 
				string 	__PT, 
				string 	__RU, 
				string 	__JP, 
				string 	__CH, 
				string 	__KO, 
				string 	__ML, 
				string 	__HI )
		{
			
			_EN = __EN.Trim();
			_ENUSA = __ENUSA.Trim();
			_WSH = __WSH.Trim();
			_IT = __IT.Trim();
			_FR = __FR.Trim();
			_GR = __GR.Trim();
			_SP = __SP.Trim();
			_PT = __PT.Trim();
			_RU = __RU.Trim();
			_JP = __JP.Trim();
			_CH = __CH.Trim();
			_KO = __KO.Trim();
			_ML = __ML.Trim();
			_HI = __HI.Trim();
			
		}

		/// <summary>
		/// Still 14, matching the cases 0 to 13 below.
		/// </summary>
		public int Length { get { return 14; } }
		public string this[int i] { get { return GetStringDataByIndex(i); } }

		public string GetStringDataByIndex(int index)
		{
			string return_value = string.Empty;
			switch(index)
			{
				case 0: return_value = _EN.ToString(); break;
				case 1: return_value = _ENUSA.ToString(); break;
				case 2: return_value = _WSH.ToString(); break;
				case 3: return_value = _IT.ToString(); break;
				case 4: return_value = _FR.ToString(); break;
				case 5: return_value = _GR.ToString(); break;
				// Index 6 reads _SP; every other index maps the same way as in the tool tip row.
				case 6: return_value = _SP.ToString(); break;
				case 7: return_value = _PT.ToString(); break;
				case 8: return_value = _RU.ToString(); break;
				case 9: return_value = _JP.ToString(); break;
				case 10: return_value = _CH.ToString(); break;
				case 11: return_value = _KO.ToString(); break;
				case 12: return_value = _ML.ToString(); break;
				case 13: return_value = _HI.ToString(); break;
			}
			return return_value;
		}
		public string GetStringData(string colID)
		{
			string return_value = string.Empty;
			switch(colID)
			{
				case "_EN": return_value = _EN.ToString(); break;
				case "_ENUSA": return_value = _ENUSA.ToString(); break;
				case "_WSH": return_value = _WSH.ToString(); break;
				case "_IT": return_value = _IT.ToString(); break;
				case "_FR": return_value = _FR.ToString(); break;
				case "_GR": return_value = _GR.ToString(); break;
				// Name for column 6 in this table, so lookups written for the tool tip table with
				// "_ES" do not carry over.
				case "_SP": return_value = _SP.ToString(); break;
				case "_PT": return_value = _PT.ToString(); break;
				case "_RU": return_value = _RU.ToString(); break;
				case "_JP": return_value = _JP.ToString(); break;
				case "_CH": return_value = _CH.ToString(); break;
				case "_KO": return_value = _KO.ToString(); break;
				case "_ML": return_value = _ML.ToString(); break;
				case "_HI": return_value = _HI.ToString(); break;
			}
			return return_value;
		}
		
		public override string ToString ()
		{
			// Same format as the tool tip row, with {_SP : text} in seventh place.
			string return_String = string.Empty;
			return_String += "{_EN : " + _EN.ToString() + "} ";
			return_String += "{_ENUSA : " + _ENUSA.ToString() + "} ";
			return_String += "{_WSH : " + _WSH.ToString() + "} ";
			return_String += "{_IT : " + _IT.ToString() + "} ";
			return_String += "{_FR : " + _FR.ToString() + "} ";
			return_String += "{_GR : " + _GR.ToString() + "} ";
			return_String += "{_SP : " + _SP.ToString() + "} ";
			return_String += "{_PT : " + _PT.ToString() + "} ";
			return_String += "{_RU : " + _RU.ToString() + "} ";
			return_String += "{_JP : " + _JP.ToString() + "} ";
			return_String += "{_CH : " + _CH.ToString() + "} ";
			return_String += "{_KO : " + _KO.ToString() + "} ";
			return_String += "{_ML : " + _ML.ToString() + "} ";
			return_String += "{_HI : " + _HI.ToString() + "} ";
			return return_String;
		}
	}

	/// <summary>
	/// Tutorial table component; its lookups follow the same ordinal rules as Trans_ToolTip, over
	/// its own rowIds.
	/// </summary>
	public class Trans_Tutorial : Google2uComponentBase,IGoogle2uDB
	{
		public enum rowIds
		{
			/// <summary>
			/// Thirty IDs with ordinals 0 to 29: ID_Tutorial00 to ID_Tutorial24 take 0 to 24,
			/// ID_Checklist is 25 and ID_WindowsHeaderTutorial is 29. Rows therefore needs thirty
			/// entries for every ID to resolve.
			/// </summary>
			ID_Tutorial00, ID_Tutorial01, ID_Tutorial02, ID_Tutorial03, ID_Tutorial04, ID_Tutorial05, ID_Tutorial06, ID_Tutorial07, ID_Tutorial08, ID_Tutorial09, ID_Tutorial10, ID_Tutorial11, ID_Tutorial12, ID_Tutorial13, ID_Tutorial14, ID_Tutorial15, ID_Tutorial16, ID_Tutorial17, ID_Tutorial18, ID_Tutorial19, ID_Tutorial20, ID_Tutorial21, ID_Tutorial22, ID_Tutorial23, ID_Tutorial24, ID_Checklist, ID_MenuSkipTutorial, ID_MessageSkipTutorial, ID_MessageRestartTutorial, ID_WindowsHeaderTutorial		}
		public string[] rowNames = { "ID_Tutorial00", "ID_Tutorial01", "ID_Tutorial02", "ID_Tutorial03", "ID_Tutorial04", "ID_Tutorial05", "ID_Tutorial06", "ID_Tutorial07", "ID_Tutorial08", "ID_Tutorial09", "ID_Tutorial10", "ID_Tutorial11", "ID_Tutorial12", "ID_Tutorial13", "ID_Tutorial14", "ID_Tutorial15", "ID_Tutorial16", "ID_Tutorial17", "ID_Tutorial18", "ID_Tutorial19", "ID_Tutorial20", "ID_Tutorial21", "ID_Tutorial22", "ID_Tutorial23", "ID_Tutorial24", "ID_Checklist", "ID_MenuSkipTutorial", "ID_MessageSkipTutorial", "ID_MessageRestartTutorial", "ID_WindowsHeaderTutorial"}; 
		/// <summary>
		/// Position i holds the row for ordinal i.
		/// </summary>
		public List<Trans_TutorialRow> Rows = new List<Trans_TutorialRow>();

		public Trans_Tutorial()
		{
		}

		public override void AddRowGeneric (List<string> input)
		{
			// Appends one row built from input[0] to input[14], with the ID cell discarded. Calls
			// must follow rowIds order.
			Rows.Add( new Trans_TutorialRow(input[0],input[1],input[2],input[3],input[4],input[5],input[6],input[7],input[8],input[9],input[10],input[11],input[12],input[13],input[14]) );
		}
		
		public override void Clear()
		{
			// Resets the table; every lookup fails until rows are loaded again.
			Rows.Clear();
		} 
		
		/// <summary>
		/// Case-sensitive name lookup; for example, "ID_Checklist" gives Rows[25]. Unknown names,
		/// null and ordinals past the end are logged and yield null.
		/// </summary>
		public IGoogle2uRow GetGenRow(string in_RowString)
		{
			IGoogle2uRow return_value = null;
			try
			{
				return_value = Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
			}
			catch (ArgumentException)
			{
				Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
			}
			return return_value;
		}

		/// <summary>
		/// Ordinal lookup. With a too-short Rows list, ArgumentOutOfRangeException leaves the
		/// method, because the KeyNotFoundException handler does not catch it.
		/// </summary>
		public IGoogle2uRow GetGenRow(rowIds in_RowID)
		{
			IGoogle2uRow return_value = null;
			try
			{
				return_value = Rows[(int)in_RowID];
			}
			catch (System.Collections.Generic.KeyNotFoundException e)
			{
				Debug.LogError(in_RowID + " not found: " + e.Message);
			}
			return return_value;
		}

		/// <summary>
		/// Returns the concrete Trans_TutorialRow and behaves like GetGenRow(rowIds).
		/// </summary>
		public Trans_TutorialRow GetRow(rowIds in_RowID)
		{
			Trans_TutorialRow return_value = null;
			try
			{
				return_value = Rows[(int)in_RowID];
			}
			catch (System.Collections.Generic.KeyNotFoundException e)
			{
				Debug.LogError(in_RowID + " not found: " + e.Message);
			}
			return return_value;
		}
		
		/// <summary>
		/// Returns the concrete Trans_TutorialRow and behaves like GetGenRow(string).
		/// </summary>
		public Trans_TutorialRow GetRow(string in_RowString)
		{
			Trans_TutorialRow return_value = null;
			try
			{
				return_value = Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
			}
			catch (ArgumentException)
			{
				Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
			}
			return return_value;
		}
	}
}

namespace Google2u
{
	/// <summary>
	/// Row type for Trans_TutorialCust, with the same fourteen columns as Trans_TutorialRow, _SP
	/// included.
	/// </summary>
	[System.Serializable]
	public class Trans_TutorialCustRow : IGoogle2uRow
	{
		public string _EN;
		public string _ENUSA;
		public string _WSH;
		public string _IT;
		public string _FR;
		public string _GR;
		public string _SP;
		public string _PT;
		public string _RU;
		public string _JP;
		public string _CH;
		public string _KO;
		public string _ML;
		public string _HI;

		private static Dictionary<string, int> columns;

		/// <summary>
		/// Fifteen parameters as in the other rows. Only the fourteen text cells are kept, each
		/// trimmed, and a null cell stops construction with NullReferenceException.
		/// </summary>
		public Trans_TutorialCustRow ( 
				string 	__STRING_ID, 
				string 	__EN, 
				string 	__ENUSA, 
				string 	__WSH, 
				string 	__IT, 
				string 	__FR, 
				string 	__GR, 
				string 	__SP, 
				string 	__PT, 
				string 	__RU, 
				string 	__JP, 
				string 	__CH, 
				string 	__KO, 
				string 	__ML, 
				string 	__HI )
		{
			
			_EN = __EN.Trim();
			_ENUSA = __ENUSA.Trim();
			_WSH = __WSH.Trim();
			_IT = __IT.Trim();
			_FR = __FR.Trim();
			_GR = __GR.Trim();
			_SP = __SP.Trim();
			_PT = __PT.Trim();
			_RU = __RU.Trim();
			_JP = __JP.Trim();
			_CH = __CH.Trim();
			_KO = __KO.Trim();
			_ML = __ML.Trim();
			_HI = __HI.Trim();
			
		}

		public int Length { get { return 14; } }
		public string this[int i] { get { return GetStringDataByIndex(i); } }

		public string GetStringDataByIndex(int index)
		{
			// Indices outside 0 to 13 return string.Empty, so a loop up to Length minus 1 never
			// reaches that fallback.
			string return_value = string.Empty;
			switch(index)
			{
				case 0: return_value = _EN.ToString(); break;
				case 1: return_value = _ENUSA.ToString(); break;
				case 2: return_value = _WSH.ToString(); break;
				case 3: return_value = _IT.ToString(); break;
				case 4: return_value = _FR.ToString(); break;
				case 5: return_value = _GR.ToString(); break;
				case 6: return_value = _SP.ToString(); break;
				case 7: return_value = _PT.ToString(); break;
				case 8: return_value = _RU.ToString(); break;
				case 9: return_value = _JP.ToString(); break;
				case 10: return_value = _CH.ToString(); break;
				case 11: return_value = _KO.ToString(); break;
				case 12: return_value = _ML.ToString(); break;
				case 13: return_value = _HI.ToString(); break;
			}
			return return_value;
		}
		public string GetStringData(string colID)
		{
			// Column names must match exactly; for example, "_HI" gives the last column while
			// "_hi" gives empty.
			string return_value = string.Empty;
			switch(colID)
			{
				case "_EN": return_value = _EN.ToString(); break;
				case "_ENUSA": return_value = _ENUSA.ToString(); break;
				case "_WSH": return_value = _WSH.ToString(); break;
				case "_IT": return_value = _IT.ToString(); break;
				case "_FR": return_value = _FR.ToString(); break;
				case "_GR": return_value = _GR.ToString(); break;
				case "_SP": return_value = _SP.ToString(); break;
				case "_PT": return_value = _PT.ToString(); break;
				case "_RU": return_value = _RU.ToString(); break;
				case "_JP": return_value = _JP.ToString(); break;
				case "_CH": return_value = _CH.ToString(); break;
				case "_KO": return_value = _KO.ToString(); break;
				case "_ML": return_value = _ML.ToString(); break;
				case "_HI": return_value = _HI.ToString(); break;
			}
			return return_value;
		}
		
		public override string ToString ()
		{
			// Debug text with every column, in index order.
			string return_String = string.Empty;
			return_String += "{_EN : " + _EN.ToString() + "} ";
			return_String += "{_ENUSA : " + _ENUSA.ToString() + "} ";
			return_String += "{_WSH : " + _WSH.ToString() + "} ";
			return_String += "{_IT : " + _IT.ToString() + "} ";
			return_String += "{_FR : " + _FR.ToString() + "} ";
			return_String += "{_GR : " + _GR.ToString() + "} ";
			return_String += "{_SP : " + _SP.ToString() + "} ";
			return_String += "{_PT : " + _PT.ToString() + "} ";
			return_String += "{_RU : " + _RU.ToString() + "} ";
			return_String += "{_JP : " + _JP.ToString() + "} ";
			return_String += "{_CH : " + _CH.ToString() + "} ";
			return_String += "{_KO : " + _KO.ToString() + "} ";
			return_String += "{_ML : " + _ML.ToString() + "} ";
			return_String += "{_HI : " + _HI.ToString() + "} ";
			return return_String;
		}
	}

	/// <summary>
	/// Table component for Trans_TutorialCustRow rows, using the same ordinal lookups as the other
	/// two tables.
	/// </summary>
	public class Trans_TutorialCust : Google2uComponentBase,IGoogle2uDB
	{
		public enum rowIds
		{
			/// <summary>
			/// Sixty-two IDs whose ordinal is their declared position, not the number in their
			/// name. ID_TutCustP15T0b is ordinal 25, ID_TutRand11 is 41, directly after
			/// ID_TutRand09 at 40, and ID_TutAfterTalk02 is 61.
			/// </summary>
			ID_TutMessage00, ID_TutMessage01, ID_TutMessage02, ID_TutMessage03, ID_TutMessage04, ID_TutMessage05, ID_TutCustC01, ID_TutCustC03, ID_TutMessage06, ID_TutCustP00T0, ID_TutCustP01T0, ID_TutCustP03T0, ID_TutCustP04T0, ID_TutCustP05T0, ID_TutCustP07T1, ID_TutCustP08T0, ID_TutCustP09T0, ID_TutCustP10T0, ID_TutCustP10T1, ID_TutCustP11T0, ID_TutCustP12T0, ID_TutCustP14T0, ID_TutCustP14T1, ID_TutCustP14T2, ID_TutCustP14T3, ID_TutCustP15T0b, ID_TutCustP21T0b, ID_TutCustP14T3b, ID_TutCustP21T1, ID_TutCustP21T2, ID_TutCustP21T3, ID_TutRand00, ID_TutRand01, ID_TutRand02, ID_TutRand03, ID_TutRand04, ID_TutRand05, ID_TutRand06, ID_TutRand07, ID_TutRand08, ID_TutRand09, ID_TutRand11, ID_TutCustP15T1, ID_TutCustP16T0, ID_TutCustP16T1, ID_TutCustP16T2, ID_TutCustP19T0, ID_TutCustP20T0, ID_TutCustP20T1, ID_TutCustP20T2, ID_TutRand12, ID_TutRand13, ID_TutCustP21T4, ID_TutCustP21T5, ID_TutCustP21T6, ID_TutCustP21T7, ID_TutCustP22T3, ID_TutCustP22T4, ID_TutCustP22T6, ID_TutAfterTalk00, ID_TutAfterTalk01, ID_TutAfterTalk02		}
		/// <summary>
		/// Parallel to rowIds, so rowNames[41] is "ID_TutRand11".
		/// </summary>
		public string[] rowNames = { "ID_TutMessage00", "ID_TutMessage01", "ID_TutMessage02", "ID_TutMessage03", "ID_TutMessage04", "ID_TutMessage05", "ID_TutCustC01", "ID_TutCustC03", "ID_TutMessage06", "ID_TutCustP00T0", "ID_TutCustP01T0", "ID_TutCustP03T0", "ID_TutCustP04T0", "ID_TutCustP05T0", "ID_TutCustP07T1", "ID_TutCustP08T0", "ID_TutCustP09T0", "ID_TutCustP10T0", "ID_TutCustP10T1", "ID_TutCustP11T0", "ID_TutCustP12T0", "ID_TutCustP14T0", "ID_TutCustP14T1", "ID_TutCustP14T2", "ID_TutCustP14T3", "ID_TutCustP15T0b", "ID_TutCustP21T0b", "ID_TutCustP14T3b", "ID_TutCustP21T1", "ID_TutCustP21T2", "ID_TutCustP21T3", "ID_TutRand00", "ID_TutRand01", "ID_TutRand02", "ID_TutRand03", "ID_TutRand04", "ID_TutRand05", "ID_TutRand06", "ID_TutRand07", "ID_TutRand08", "ID_TutRand09", "ID_TutRand11", "ID_TutCustP15T1", "ID_TutCustP16T0", "ID_TutCustP16T1", "ID_TutCustP16T2", "ID_TutCustP19T0", "ID_TutCustP20T0", "ID_TutCustP20T1", "ID_TutCustP20T2", "ID_TutRand12", "ID_TutRand13", "ID_TutCustP21T4", "ID_TutCustP21T5", "ID_TutCustP21T6", "ID_TutCustP21T7", "ID_TutCustP22T3", "ID_TutCustP22T4", "ID_TutCustP22T6", "ID_TutAfterTalk00", "ID_TutAfterTalk01", "ID_TutAfterTalk02"}; 
		/// <summary>
		/// Needs sixty-two rows, added in enum order, for every ID to resolve.
		/// </summary>
		public List<Trans_TutorialCustRow> Rows = new List<Trans_TutorialCustRow>();

		public Trans_TutorialCust()
		{
		}

		public override void AddRowGeneric (List<string> input)
		{
			// Same fifteen-cell input rule as the other tables: input[0] is dropped, and fewer
			// than fifteen entries throws before anything is added.
			Rows.Add( new Trans_TutorialCustRow(input[0],input[1],input[2],input[3],input[4],input[5],input[6],input[7],input[8],input[9],input[10],input[11],input[12],input[13],input[14]) );
		}
		
		public override void Clear()
		{
			// Resets the table for a fresh load from ordinal 0.
			Rows.Clear();
		} 
		
		/// <summary>
		/// For example, "ID_TutRand11" parses to 41 and returns Rows[41]. Parse failures, null and
		/// ordinals past the end are logged and give null.
		/// </summary>
		public IGoogle2uRow GetGenRow(string in_RowString)
		{
			IGoogle2uRow return_value = null;
			try
			{
				return_value = Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
			}
			catch (ArgumentException)
			{
				Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
			}
			return return_value;
		}

		/// <summary>
		/// Ordinal lookup; a too-short Rows list lets ArgumentOutOfRangeException escape, because
		/// only KeyNotFoundException is handled.
		/// </summary>
		public IGoogle2uRow GetGenRow(rowIds in_RowID)
		{
			IGoogle2uRow return_value = null;
			try
			{
				return_value = Rows[(int)in_RowID];
			}
			catch (System.Collections.Generic.KeyNotFoundException e)
			{
				Debug.LogError(in_RowID + " not found: " + e.Message);
			}
			return return_value;
		}

		/// <summary>
		/// Returns the concrete Trans_TutorialCustRow and behaves like GetGenRow(rowIds).
		/// </summary>
		public Trans_TutorialCustRow GetRow(rowIds in_RowID)
		{
			Trans_TutorialCustRow return_value = null;
			try
			{
				return_value = Rows[(int)in_RowID];
			}
			catch (System.Collections.Generic.KeyNotFoundException e)
			{
				Debug.LogError(in_RowID + " not found: " + e.Message);
			}
			return return_value;
		}
		
		/// <summary>
		/// Returns the concrete Trans_TutorialCustRow and behaves like GetGenRow(string).
		/// </summary>
		public Trans_TutorialCustRow GetRow(string in_RowString)
		{
			Trans_TutorialCustRow return_value = null;
			try
			{
				return_value = Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
			}
			catch (ArgumentException)
			{
				Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
			}
			return return_value;
		}
	}
}
