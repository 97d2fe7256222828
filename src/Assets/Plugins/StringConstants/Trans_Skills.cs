/*
 * Stores a table of 157 skill text rows, each with 14 trimmed columns, and looks rows up by name
 * or by enum value. The first 29 rows, indexes 0 to 28, stand alone. From index 29 on, rows come
 * in pairs: a SkillName entry at an odd index followed by its SkillDescription. Trans_SkillsRow
 * holds and reads one row's columns. Trans_Skills appends rows with AddRowGeneric and resolves an
 * ID to a list position through rowIds, so rows must be added in rowIds order. Clear empties the
 * list so it can be refilled from index 0.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Google2u {
    /// <summary>
    /// One row of the skills table. Its 14 columns are trimmed in the constructor and only read
    /// afterwards, through the indexer, GetStringDataByIndex, GetStringData or ToString.
    /// </summary>
    [Serializable]
    public class Trans_SkillsRow : IGoogle2uRow {
        /// <summary>
        /// The field order here fixes the positions used by GetStringDataByIndex: _EN is 0, _ENUSA
        /// is 1, and so on up to _HI at 13.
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

        /// <summary>
        /// The first parameter is the row ID and is discarded. The row's identity comes only from
        /// where Trans_Skills.Rows stores it, never from this value.
        /// </summary>
        public Trans_SkillsRow (string __STRING_ID,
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
			// Each Trim removes surrounding whitespace so padded values compare and display the
			// same. A null argument throws NullReferenceException here, so every column must be a
			// string, even if empty.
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
        /// Always 14, matching the column fields and the valid index range 0 to 13 of the indexer.
        /// </summary>
        public int Length {
            get { return 14; }
        }
        /// <summary>
        /// Read-only. It forwards to GetStringDataByIndex, so row[13] returns _HI and row[14]
        /// returns string.Empty.
        /// </summary>
        public string this[int i] {
            get { return GetStringDataByIndex(i); }
        }
        /// <summary>
        /// Maps a position to its column; index 9 returns _JP. Any index outside 0 to 13 skips
        /// every case and keeps the string.Empty default, so a caller cannot tell an out-of-range
        /// index from an empty column.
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
        /// Keyed by field name, with an exact, case-sensitive match that includes the leading
        /// underscore. "_KO" returns _KO, while "KO", "_ko" or null returns string.Empty.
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
        /// Concatenates every column as "{_NAME : value} " in field order, so the result always has
        /// 14 braced groups and ends with a space. Empty columns appear as "{_IT : } ".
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
    /// The skills table. rowNames, rowIds and Rows share one order, so a row's name, enum value and
    /// list index all sit at the same position.
    /// </summary>
    public class Trans_Skills : Google2uComponentBase, IGoogle2uDB {
		/// <summary>
		/// 157 names in rowIds order. Index 8 to 12 run from ID_VeryLow to ID_VeryHigh, and each
		/// skill's name is directly followed by its description.
		/// </summary>
		public string[] rowNames = {
			"ID_Damage",
			"ID_Range",
			"ID_Speed",
			"ID_Cooldown",
			"ID_Size",
			"ID_Duration",
			"ID_Strength",
			"ID_EvadeTime",
			"ID_VeryLow",
			"ID_Low",
			"ID_Medium",
			"ID_High",
			"ID_VeryHigh",
			"ID_Melee",
			"ID_Projectile",
			"ID_AreaOfEffect",
			"ID_Shield",
			"ID_Wall",
			"ID_Evade",
			"ID_Buff",
			"ID_Debuff",
			"ID_Animal",
			"ID_Avian",
			"ID_Botanical",
			"ID_Electro",
			"ID_Hydro",
			"ID_Ice",
			"ID_Magma",
			"ID_Rock",
			"ID_SkillNameSlash",
			"ID_SkillDescriptionSlash",
			"ID_SkillNameOneInchPeck",
			"ID_SkillDescriptionOneInchPeck",
			"ID_SkillNameGrassBlade",
			"ID_SkillDescriptionGrassBlade",
			"ID_SkillNameLightningClaws",
			"ID_SkillDescriptionLightningClaws",
			"ID_SkillNameSplash",
			"ID_SkillDescriptionSplash",
			"ID_SkillNameFrozenBlade",
			"ID_SkillDescriptionFrozenBlade",
			"ID_SkillNameLavaSlap",
			"ID_SkillDescriptionLavaSlap",
			"ID_SkillNameRockStomp",
			"ID_SkillDescriptionRockStomp",
			"ID_SkillNameBonerang",
			"ID_SkillDescriptionBonerang",
			"ID_SkillNameEggShot",
			"ID_SkillDescriptionEggShot",
			"ID_SkillNameThorns",
			"ID_SkillDescriptionThorns",
			"ID_SkillNameLightningBolt",
			"ID_SkillDescriptionLightningBolt",
			"ID_SkillNameBubbleBlast",
			"ID_SkillDescriptionBubbleBlast",
			"ID_SkillNameIcycle",
			"ID_SkillDescriptionIcycle",
			"ID_SkillNameHeatBall",
			"ID_SkillDescriptionHeatBall",
			"ID_SkillNameRockHurl",
			"ID_SkillDescriptionRockHurl",
			"ID_SkillNameBonePile",
			"ID_SkillDescriptionBonePile",
			"ID_SkillNameFeatheredFriend",
			"ID_SkillDescriptionFeatheredFriend",
			"ID_SkillNamePollenBlast",
			"ID_SkillDescriptionPollenBlast",
			"ID_SkillNameLightningStrike",
			"ID_SkillDescriptionLightningStrike",
			"ID_SkillNameGeyser",
			"ID_SkillDescriptionGeyser",
			"ID_SkillNameBlizzard",
			"ID_SkillDescriptionBlizzard",
			"ID_SkillNameLavaPalaver",
			"ID_SkillDescriptionLavaPalaver",
			"ID_SkillNameRockFall",
			"ID_SkillDescriptionRockFall",
			"ID_SkillNameScrap",
			"ID_SkillDescriptionScrap",
			"ID_SkillNameFeatherFacade",
			"ID_SkillDescriptionFeatherFacade",
			"ID_SkillNameBushBarrier",
			"ID_SkillDescriptionBushBarrier",
			"ID_SkillNameElectricFence",
			"ID_SkillDescriptionElectricFence",
			"ID_SkillNameGeyserGate",
			"ID_SkillDescriptionGeyserGate",
			"ID_SkillNameGlacierArray",
			"ID_SkillDescriptionGlacierArray",
			"ID_SkillNameHotRocks",
			"ID_SkillDescriptionHotRocks",
			"ID_SkillNameRubbleTrouble",
			"ID_SkillDescriptionRubbleTrouble",
			"ID_SkillNameBlock",
			"ID_SkillDescriptionBlock",
			"ID_SkillNameWingedProtection",
			"ID_SkillDescriptionWingedProtection",
			"ID_SkillNameTreeBarkSkin",
			"ID_SkillDescriptionTreeBarkSkin",
			"ID_SkillNameShortCircuit",
			"ID_SkillDescriptionShortCircuit",
			"ID_SkillNameFoam",
			"ID_SkillDescriptionFoam",
			"ID_SkillNameCrystalArmour",
			"ID_SkillDescriptionCrystalArmour",
			"ID_SkillNameHotStuff",
			"ID_SkillDescriptionHotStuff",
			"ID_SkillNameRockBlock",
			"ID_SkillDescriptionRockBlock",
			"ID_SkillNameJump",
			"ID_SkillDescriptionJump",
			"ID_SkillNameFly",
			"ID_SkillDescriptionFly",
			"ID_SkillNameLeafBlower",
			"ID_SkillDescriptionLeafBlower",
			"ID_SkillNameElectricDischarge",
			"ID_SkillDescriptionElectricDischarge",
			"ID_SkillNameSubmerge",
			"ID_SkillDescriptionSubmerge",
			"ID_SkillNameGlacialEscape",
			"ID_SkillDescriptionGlacialEscape",
			"ID_SkillNameEruption",
			"ID_SkillDescriptionEruption",
			"ID_SkillNameDig",
			"ID_SkillDescriptionDig",
			"ID_SkillNameSprint",
			"ID_SkillDescriptionSprint",
			"ID_SkillNameSwift",
			"ID_SkillDescriptionSwift",
			"ID_SkillNameFlowerPower",
			"ID_SkillDescriptionFlowerPower",
			"ID_SkillNameRecharge",
			"ID_SkillDescriptionRecharge",
			"ID_SkillNameCleansingWater",
			"ID_SkillDescriptionCleansingWater",
			"ID_SkillNameAntifreeze",
			"ID_SkillDescriptionAntifreeze",
			"ID_SkillNameHeatExcrete",
			"ID_SkillDescriptionHeatExcrete",
			"ID_SkillNameRockSolid",
			"ID_SkillDescriptionRockSolid",
			"ID_SkillNameGrowl",
			"ID_SkillDescriptionGrowl",
			"ID_SkillNameWingClip",
			"ID_SkillDescriptionWingClip",
			"ID_SkillNameTreeHugger",
			"ID_SkillDescriptionTreeHugger",
			"ID_SkillNameBlackout",
			"ID_SkillDescriptionBlackout",
			"ID_SkillNameDrainage",
			"ID_SkillDescriptionDrainage",
			"ID_SkillNameFreeze",
			"ID_SkillDescriptionFreeze",
			"ID_SkillNameHeatStroke",
			"ID_SkillDescriptionHeatStroke",
			"ID_SkillNameRockyGround",
			"ID_SkillDescriptionRockyGround",
		};

		/// <summary>
		/// Each value's integer is the index into Rows, as the trailing numbers show. Skill pairs
		/// start at 29: skill k, counting from 0, has its name at 29 + 2k and its description at 30
		/// + 2k. For Splash, k is 4, giving 37 and 38. Inserting an entry anywhere shifts every
		/// later row.
		/// </summary>
		public enum rowIds {
			ID_Damage, //0
			ID_Range, //1
			ID_Speed, //2
			ID_Cooldown, //3
			ID_Size, //4
			ID_Duration, //5
			ID_Strength, //6
			ID_EvadeTime, //7
			ID_VeryLow, //8
			ID_Low, //9
			ID_Medium, //10
			ID_High, //11
			ID_VeryHigh, //12
			ID_Melee, //13
			ID_Projectile, //14
			ID_AreaOfEffect, //15
			ID_Shield, //16
			ID_Wall, //17
			ID_Evade, //18
			ID_Buff, //19
			ID_Debuff, //20
			ID_Animal, //21
			ID_Avian, //22
			ID_Botanical, //23
			ID_Electro, //24
			ID_Hydro, //25
			ID_Ice, //26
			ID_Magma, //27
			ID_Rock, //28
			ID_SkillNameSlash, //29
			ID_SkillDescriptionSlash, //30
			ID_SkillNameOneInchPeck, //31
			ID_SkillDescriptionOneInchPeck, //32
			ID_SkillNameGrassBlade, //33
			ID_SkillDescriptionGrassBlade, //34
			ID_SkillNameLightningClaws, //35
			ID_SkillDescriptionLightningClaws, //36
			ID_SkillNameSplash, //37
			ID_SkillDescriptionSplash, //38
			ID_SkillNameFrozenBlade, //39
			ID_SkillDescriptionFrozenBlade, //40
			ID_SkillNameLavaSlap, //41
			ID_SkillDescriptionLavaSlap, //42
			ID_SkillNameRockStomp, //43
			ID_SkillDescriptionRockStomp, //44
			ID_SkillNameBonerang, //45
			ID_SkillDescriptionBonerang, //46
			ID_SkillNameEggShot, //47
			ID_SkillDescriptionEggShot, //48
			ID_SkillNameThorns, //49
			ID_SkillDescriptionThorns, //50
			ID_SkillNameLightningBolt, //51
			ID_SkillDescriptionLightningBolt, //52
			ID_SkillNameBubbleBlast, //53
			ID_SkillDescriptionBubbleBlast, //54
			ID_SkillNameIcycle, //55
			ID_SkillDescriptionIcycle, //56
			ID_SkillNameHeatBall, //57
			ID_SkillDescriptionHeatBall, //58
			ID_SkillNameRockHurl, //59
			ID_SkillDescriptionRockHurl, //60
			ID_SkillNameBonePile, //61
			ID_SkillDescriptionBonePile, //62
			ID_SkillNameFeatheredFriend, //63
			ID_SkillDescriptionFeatheredFriend, //64
			ID_SkillNamePollenBlast, //65
			ID_SkillDescriptionPollenBlast, //66
			ID_SkillNameLightningStrike, //67
			ID_SkillDescriptionLightningStrike, //68
			ID_SkillNameGeyser, //69
			ID_SkillDescriptionGeyser, //70
			ID_SkillNameBlizzard, //71
			ID_SkillDescriptionBlizzard, //72
			ID_SkillNameLavaPalaver, //73
			ID_SkillDescriptionLavaPalaver, //74
			ID_SkillNameRockFall, //75
			ID_SkillDescriptionRockFall, //76
			ID_SkillNameScrap, //77
			ID_SkillDescriptionScrap, //78
			ID_SkillNameFeatherFacade, //79
			ID_SkillDescriptionFeatherFacade, //80
			ID_SkillNameBushBarrier, //81
			ID_SkillDescriptionBushBarrier, //82
			ID_SkillNameElectricFence, //83
			ID_SkillDescriptionElectricFence, //84
			ID_SkillNameGeyserGate, //85
			ID_SkillDescriptionGeyserGate, //86
			ID_SkillNameGlacierArray, //87
			ID_SkillDescriptionGlacierArray, //88
			ID_SkillNameHotRocks, //89
			ID_SkillDescriptionHotRocks, //90
			ID_SkillNameRubbleTrouble, //91
			ID_SkillDescriptionRubbleTrouble, //92
			ID_SkillNameBlock, //93
			ID_SkillDescriptionBlock, //94
			ID_SkillNameWingedProtection, //95
			ID_SkillDescriptionWingedProtection, //96
			ID_SkillNameTreeBarkSkin, //97
			ID_SkillDescriptionTreeBarkSkin, //98
			ID_SkillNameShortCircuit, //99
			ID_SkillDescriptionShortCircuit, //100
			ID_SkillNameFoam, //101
			ID_SkillDescriptionFoam, //102
			ID_SkillNameCrystalArmour, //103
			ID_SkillDescriptionCrystalArmour, //104
			ID_SkillNameHotStuff, //105
			ID_SkillDescriptionHotStuff, //106
			ID_SkillNameRockBlock, //107
			ID_SkillDescriptionRockBlock, //108
			ID_SkillNameJump, //109
			ID_SkillDescriptionJump, //110
			ID_SkillNameFly, //111
			ID_SkillDescriptionFly, //112
			ID_SkillNameLeafBlower, //113
			ID_SkillDescriptionLeafBlower, //114
			ID_SkillNameElectricDischarge, //115
			ID_SkillDescriptionElectricDischarge, //116
			ID_SkillNameSubmerge, //117
			ID_SkillDescriptionSubmerge, //118
			ID_SkillNameGlacialEscape, //119
			ID_SkillDescriptionGlacialEscape, //120
			ID_SkillNameEruption, //121
			ID_SkillDescriptionEruption, //122
			ID_SkillNameDig, //123
			ID_SkillDescriptionDig, //124
			ID_SkillNameSprint, //125
			ID_SkillDescriptionSprint, //126
			ID_SkillNameSwift, //127
			ID_SkillDescriptionSwift, //128
			ID_SkillNameFlowerPower, //129
			ID_SkillDescriptionFlowerPower, //130
			ID_SkillNameRecharge, //131
			ID_SkillDescriptionRecharge, //132
			ID_SkillNameCleansingWater, //133
			ID_SkillDescriptionCleansingWater, //134
			ID_SkillNameAntifreeze, //135
			ID_SkillDescriptionAntifreeze, //136
			ID_SkillNameHeatExcrete, //137
			ID_SkillDescriptionHeatExcrete, //138
			ID_SkillNameRockSolid, //139
			ID_SkillDescriptionRockSolid, //140
			ID_SkillNameGrowl, //141
			ID_SkillDescriptionGrowl, //142
			ID_SkillNameWingClip, //143
			ID_SkillDescriptionWingClip, //144
			ID_SkillNameTreeHugger, //145
			ID_SkillDescriptionTreeHugger, //146
			ID_SkillNameBlackout, //147
			ID_SkillDescriptionBlackout, //148
			ID_SkillNameDrainage, //149
			ID_SkillDescriptionDrainage, //150
			ID_SkillNameFreeze, //151
			ID_SkillDescriptionFreeze, //152
			ID_SkillNameHeatStroke, //153
			ID_SkillDescriptionHeatStroke, //154
			ID_SkillNameRockyGround, //155
			ID_SkillDescriptionRockyGround, //156
		};
		
		/// <summary>
		/// Appended in call order by AddRowGeneric. No step checks that a row's ID matches its
		/// rowIds position, so the caller's order alone keeps lookups aligned.
		/// </summary>
		public List<Trans_SkillsRow> Rows = new List<Trans_SkillsRow>();
		public Trans_Skills() { }
        /// <summary>
        /// Reads input[0] as the row ID and input[1] to input[14] as the 14 columns in field order.
        /// A list shorter than 15 throws ArgumentOutOfRangeException, and extra entries are
        /// ignored.
        /// </summary>
        public override void AddRowGeneric(List<string> input){
			Rows.Add(new Trans_SkillsRow (input[0],input[1],input[2],input[3],input[4],input[5],input[6],input[7],input[8],input[9],input[10],input[11],input[12],input[13],input[14]));
		}
        /// <summary>
        /// Empties Rows. After this, every lookup lacks its row until Rows is filled again in
        /// rowIds order.
        /// </summary>
        public override void Clear(){
			Rows.Clear();
		}
		/// <summary>
		/// Enum.Parse maps the name to a rowIds value, case-sensitively, and its integer indexes
		/// Rows, so "ID_Cooldown" gives Rows[3]. Enum.Parse also accepts a numeric string such as
		/// "3". An unknown or null name, or an index beyond Rows.Count, raises ArgumentException or
		/// a subclass of it. That case is logged with this message and returns null.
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
		/// Casts the enum to int and indexes Rows directly. Rows must hold more entries than that
		/// value, so ID_SkillDescriptionRockyGround needs all 157.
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
		/// Same indexing as the enum GetGenRow, returned as Trans_SkillsRow so callers can read
		/// fields such as _EN without casting from IGoogle2uRow.
		/// </summary>
		public Trans_SkillsRow GetRow (rowIds in_RowID){
			try {
				return Rows[(int)in_RowID];
			} catch (KeyNotFoundException e) {
				Debug.LogError(in_RowID+" not found: " + e.Message);
			}
			return null;
		}
		/// <summary>
		/// Typed version of the string GetGenRow. It parses the same way, logs the same message,
		/// and returns null in the same cases.
		/// </summary>
		public Trans_SkillsRow GetRow (string in_RowString){
			try { 
				return Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
			} catch (ArgumentException) {
				Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
			}
			return null;
		}
    }
}
