/*
 * Stores a table of 70 shape rows, each with 14 trimmed text columns, and looks rows up by name or
 * by enum value. Trans_ShapesRow holds one row and reads a column by position, by field name, or
 * as one debug string. Trans_Shapes appends rows with AddRowGeneric and turns an ID into a list
 * index through rowIds. A lookup is only right when rows were added in the same order as rowIds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Google2u {
    /// <summary>
    /// One row of the shapes table. Every column is trimmed once at construction and then read
    /// unchanged.
    /// </summary>
    [Serializable]
    public class Trans_ShapesRow : IGoogle2uRow {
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

        /// <summary>
        /// Takes the row ID first and then the 14 columns in field order. The ID is not stored, so
        /// only the row's position in Trans_Shapes.Rows links it to a rowIds value.
        /// </summary>
        public Trans_ShapesRow (string __STRING_ID,
			string __EN,
			string __ENUSA,
			string __WSH,
			string __IT,
			string __FR,
			string __GR,
			string __ES,
			string __PT,
			string __RU,
			string __JP,
			string __CH,
			string __KO,
			string __ML,
			string __HI) 
		{
			// Trim strips leading and trailing whitespace. A null argument throws
			// NullReferenceException here, so every column must be a string, even if empty.
			_EN = (__EN.Trim());
			_ENUSA = (__ENUSA.Trim());
			_WSH = (__WSH.Trim());
			_IT = (__IT.Trim());
			_FR = (__FR.Trim());
			_GR = (__GR.Trim());
			_ES = (__ES.Trim());
			_PT = (__PT.Trim());
			_RU = (__RU.Trim());
			_JP = (__JP.Trim());
			_CH = (__CH.Trim());
			_KO = (__KO.Trim());
			_ML = (__ML.Trim());
			_HI = (__HI.Trim());
        }
        /// <summary>
        /// Fixed at 14, the number of column fields, so valid indexes run from 0 to 13.
        /// </summary>
        public int Length {
            get { return 14; }
        }
        public string this[int i] {
            get { return GetStringDataByIndex(i); }
        }
        /// <summary>
        /// Maps a position to a column in field order; for example, index 4 returns _FR. Any index
        /// outside 0 to 13, negatives included, matches no case and returns string.Empty instead of
        /// throwing.
        /// </summary>
        public string GetStringDataByIndex(int index){
            string retVal = string.Empty;
            switch(index){
			case 0: 
               retVal = _EN.ToString(); 
               break; 
			case 1: 
               retVal = _ENUSA.ToString(); 
               break; 
			case 2: 
               retVal = _WSH.ToString(); 
               break; 
			case 3: 
               retVal = _IT.ToString(); 
               break; 
			case 4: 
               retVal = _FR.ToString(); 
               break; 
			case 5: 
               retVal = _GR.ToString(); 
               break; 
			case 6: 
               retVal = _ES.ToString(); 
               break; 
			case 7: 
               retVal = _PT.ToString(); 
               break; 
			case 8: 
               retVal = _RU.ToString(); 
               break; 
			case 9: 
               retVal = _JP.ToString(); 
               break; 
			case 10: 
               retVal = _CH.ToString(); 
               break; 
			case 11: 
               retVal = _KO.ToString(); 
               break; 
			case 12: 
               retVal = _ML.ToString(); 
               break; 
			case 13: 
               retVal = _HI.ToString(); 
               break; 
            }
            return retVal;
        }
        /// <summary>
        /// Matches the field name exactly and case-sensitively, including the underscore. "_RU"
        /// returns _RU, while "RU" or "_ru" returns string.Empty.
        /// </summary>
        public string GetStringData(string colID){
            string retVal = string.Empty;
            switch(colID){
			case "_EN": 
               retVal = _EN.ToString(); 
               break; 
			case "_ENUSA": 
               retVal = _ENUSA.ToString(); 
               break; 
			case "_WSH": 
               retVal = _WSH.ToString(); 
               break; 
			case "_IT": 
               retVal = _IT.ToString(); 
               break; 
			case "_FR": 
               retVal = _FR.ToString(); 
               break; 
			case "_GR": 
               retVal = _GR.ToString(); 
               break; 
			case "_ES": 
               retVal = _ES.ToString(); 
               break; 
			case "_PT": 
               retVal = _PT.ToString(); 
               break; 
			case "_RU": 
               retVal = _RU.ToString(); 
               break; 
			case "_JP": 
               retVal = _JP.ToString(); 
               break; 
			case "_CH": 
               retVal = _CH.ToString(); 
               break; 
			case "_KO": 
               retVal = _KO.ToString(); 
               break; 
			case "_ML": 
               retVal = _ML.ToString(); 
               break; 
			case "_HI": 
               retVal = _HI.ToString(); 
               break; 
            }
            return retVal;
        }
        /// <summary>
        /// Builds "{_EN : a} {_ENUSA : b} ..." with all 14 columns in field order and a trailing
        /// space.
        /// </summary>
        public override string ToString(){
            string temp = string.Empty;
			temp += ("{_EN : " + _EN.ToString() + "} ");
			temp += ("{_ENUSA : " + _ENUSA.ToString() + "} ");
			temp += ("{_WSH : " + _WSH.ToString() + "} ");
			temp += ("{_IT : " + _IT.ToString() + "} ");
			temp += ("{_FR : " + _FR.ToString() + "} ");
			temp += ("{_GR : " + _GR.ToString() + "} ");
			temp += ("{_ES : " + _ES.ToString() + "} ");
			temp += ("{_PT : " + _PT.ToString() + "} ");
			temp += ("{_RU : " + _RU.ToString() + "} ");
			temp += ("{_JP : " + _JP.ToString() + "} ");
			temp += ("{_CH : " + _CH.ToString() + "} ");
			temp += ("{_KO : " + _KO.ToString() + "} ");
			temp += ("{_ML : " + _ML.ToString() + "} ");
			temp += ("{_HI : " + _HI.ToString() + "} ");
            return temp;
        }
    }

    /// <summary>
    /// rowNames, rowIds and Rows run in parallel, so one row's name, enum value and list index
    /// share the same position.
    /// </summary>
    public class Trans_Shapes : Google2uComponentBase, IGoogle2uDB {
		public string[] rowNames = {
			"ID_Shape00",
			"ID_Shape01",
			"ID_Shape02",
			"ID_Shape03",
			"ID_Shape04",
			"ID_Shape05",
			"ID_Shape06",
			"ID_Shape07",
			"ID_Shape08",
			"ID_Shape09",
			"ID_Shape10",
			"ID_Shape11",
			"ID_Shape12",
			"ID_Shape13",
			"ID_Shape14",
			"ID_Shape15",
			"ID_Shape16",
			"ID_Shape17",
			"ID_Shape18",
			"ID_Shape19",
			"ID_Shape20",
			"ID_Shape21",
			"ID_Shape22",
			"ID_Shape23",
			"ID_Shape24",
			"ID_Shape25",
			"ID_Shape26",
			"ID_Shape27",
			"ID_Shape28",
			"ID_Shape29",
			"ID_Shape30",
			"ID_Shape31",
			"ID_Shape32",
			"ID_Shape33",
			"ID_Shape34",
			"ID_Shape35",
			"ID_Shape36",
			"ID_Shape37",
			"ID_Shape38",
			"ID_Shape39",
			"ID_Shape40",
			"ID_Shape41",
			"ID_Shape42",
			"ID_Shape43",
			"ID_Shape44",
			"ID_Shape45",
			"ID_Shape46",
			"ID_Shape47",
			"ID_Shape48",
			"ID_Shape49",
			"ID_Shape50",
			"ID_Shape51",
			"ID_Shape52",
			"ID_Shape53",
			"ID_Shape54",
			"ID_Shape55",
			"ID_Shape56",
			"ID_Shape57",
			"ID_Shape58",
			"ID_Shape59",
			"ID_Shape60",
			"ID_Shape61",
			"ID_Shape62",
			"ID_Shape63",
			"ID_Shape64",
			"ID_Shape65",
			"ID_Shape66",
			"ID_Shape67",
			"ID_Shape68",
			"ID_Shape69",
		};

		/// <summary>
		/// Each value's integer is the Rows index used by GetGenRow and GetRow. Inserting or
		/// reordering entries shifts every later row.
		/// </summary>
		public enum rowIds {
			ID_Shape00, //0
			ID_Shape01, //1
			ID_Shape02, //2
			ID_Shape03, //3
			ID_Shape04, //4
			ID_Shape05, //5
			ID_Shape06, //6
			ID_Shape07, //7
			ID_Shape08, //8
			ID_Shape09, //9
			ID_Shape10, //10
			ID_Shape11, //11
			ID_Shape12, //12
			ID_Shape13, //13
			ID_Shape14, //14
			ID_Shape15, //15
			ID_Shape16, //16
			ID_Shape17, //17
			ID_Shape18, //18
			ID_Shape19, //19
			ID_Shape20, //20
			ID_Shape21, //21
			ID_Shape22, //22
			ID_Shape23, //23
			ID_Shape24, //24
			ID_Shape25, //25
			ID_Shape26, //26
			ID_Shape27, //27
			ID_Shape28, //28
			ID_Shape29, //29
			ID_Shape30, //30
			ID_Shape31, //31
			ID_Shape32, //32
			ID_Shape33, //33
			ID_Shape34, //34
			ID_Shape35, //35
			ID_Shape36, //36
			ID_Shape37, //37
			ID_Shape38, //38
			ID_Shape39, //39
			ID_Shape40, //40
			ID_Shape41, //41
			ID_Shape42, //42
			ID_Shape43, //43
			ID_Shape44, //44
			ID_Shape45, //45
			ID_Shape46, //46
			ID_Shape47, //47
			ID_Shape48, //48
			ID_Shape49, //49
			ID_Shape50, //50
			ID_Shape51, //51
			ID_Shape52, //52
			ID_Shape53, //53
			ID_Shape54, //54
			ID_Shape55, //55
			ID_Shape56, //56
			ID_Shape57, //57
			ID_Shape58, //58
			ID_Shape59, //59
			ID_Shape60, //60
			ID_Shape61, //61
			ID_Shape62, //62
			ID_Shape63, //63
			ID_Shape64, //64
			ID_Shape65, //65
			ID_Shape66, //66
			ID_Shape67, //67
			ID_Shape68, //68
			ID_Shape69, //69
		};
		
		/// <summary>
		/// Filled in call order by AddRowGeneric. Nothing compares a row's ID with rowIds, so
		/// position alone decides which row an ID returns.
		/// </summary>
		public List<Trans_ShapesRow> Rows = new List<Trans_ShapesRow>();
		public Trans_Shapes() { }
        /// <summary>
        /// Needs at least 15 strings: input[0] is the row ID and input[1] to input[14] are the
        /// columns. A shorter list throws ArgumentOutOfRangeException.
        /// </summary>
        public override void AddRowGeneric(List<string> input){
			Rows.Add(new Trans_ShapesRow (input[0],input[1],input[2],input[3],input[4],input[5],input[6],input[7],input[8],input[9],input[10],input[11],input[12],input[13],input[14]));
		}
        public override void Clear(){
			Rows.Clear();
		}
		/// <summary>
		/// Enum.Parse turns the name into a rowIds value, case-sensitively, and its integer indexes
		/// Rows, so "ID_Shape07" gives Rows[7]. An unknown or null name, or an index past the end
		/// of Rows, raises ArgumentException or a subclass of it. That case is logged and returns
		/// null.
		/// </summary>
		public IGoogle2uRow GetGenRow (string in_RowString){
			try { 
				return Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
			} catch (ArgumentException) {
				Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
			}
			return null;
		}
		/// <summary>
		/// Indexes Rows with the enum's integer, so Rows must hold more entries than that value;
		/// ID_Shape69 needs all 70.
		/// </summary>
		public IGoogle2uRow GetGenRow (rowIds in_RowID){
			try {
				return Rows[(int)in_RowID];
			} catch (KeyNotFoundException e) {
				Debug.LogError(in_RowID+" not found: " + e.Message);
			}
			return null;
		}
		/// <summary>
		/// Same lookup as the enum GetGenRow, typed as Trans_ShapesRow so callers can read fields
		/// without a cast.
		/// </summary>
		public Trans_ShapesRow GetRow (rowIds in_RowID){
			try {
				return Rows[(int)in_RowID];
			} catch (KeyNotFoundException e) {
				Debug.LogError(in_RowID+" not found: " + e.Message);
			}
			return null;
		}
		/// <summary>
		/// Typed counterpart of the string GetGenRow, with the same parsing, logging and null
		/// result.
		/// </summary>
		public Trans_ShapesRow GetRow (string in_RowString){
			try { 
				return Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
			} catch (ArgumentException) {
				Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
			}
			return null;
		}
    }
}
