/*
 * Stores one row of the main-menu text table as fourteen trimmed strings, one per column from _EN
 * to _HI. The constructor fills the fields from its arguments and skips the row ID. The indexer
 * and GetStringDataByIndex map 0 to 13 onto the fields in declaration order, GetStringData matches
 * field names exactly, and ToString prints all fourteen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Google2u
{
	/// <summary>
	/// Each column is a public string field. Length, both accessors and ToString list the same
	/// fourteen fields, so they must all change together when a column is added or removed.
	/// </summary>
	[Serializable]
	public class Trans_MainUIRow : IGoogle2uRow{
		public string
			_EN;
		public string
			_ENUSA;
		public string
			_WSH;
		public string
			_IT;
		public string
			_FR;
		public string
			_GR;
		public string
			_ES;
		public string
			_PT;
		public string
			_RU;
		public string
			_JP;
		public string
			_CH;
		public string
			_KO;		
		public string
			_ML;
		public string
			_HI;
		
		/// <summary>
		/// __STRING_ID takes cell 0 but is not stored. Every other argument is trimmed, so "  Start
		/// " is stored as "Start", and a null argument throws NullReferenceException before the row
		/// exists.
		/// </summary>
		public Trans_MainUIRow(
			string __STRING_ID
			,string __EN
			,string __ENUSA
			,string __WSH
			,string __IT
			,string __FR
			,string __GR
			,string __ES
			,string __PT
			,string __RU
			,string __JP
			,string __CH
			,string __KO
			,string __ML
			,string __HI
			)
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
		
		public int Length {
			// Counts the fourteen stored columns but not the row ID, so valid indexes for this[]
			// run from 0 to 13.
			get{return 14;}
		}
		
		public string this[int i] {
			get{return GetStringDataByIndex(i);}
		}
		
		static Dictionary<string, int>iz;
		/*For 0-based array access:*/
		public string GetStringDataByIndex(int index){			string resultString = string.Empty;
			// Index order follows field order, so 4 returns _FR. Any index outside 0 to 13,
			// including a negative one, returns the empty string instead of throwing.
			switch(index){
							case 0: resultString = _EN.ToString(); break;
				case 1: resultString = _ENUSA.ToString(); break;
				case 2: resultString = _WSH.ToString(); break;
				case 3: resultString = _IT.ToString(); break;
				case 4: resultString = _FR.ToString(); break;
				case 5: resultString = _GR.ToString(); break;
				case 6: resultString = _ES.ToString(); break;
				case 7: resultString = _PT.ToString(); break;
				case 8: resultString = _RU.ToString(); break;
				case 9: resultString = _JP.ToString(); break;
				case 10: resultString = _CH.ToString(); break;
				case 11: resultString = _KO.ToString(); break;
				case 12: resultString = _ML.ToString(); break;
				case 13: resultString = _HI.ToString(); break;
							default: break;
						}
			return resultString;
		}
		/*For access by column name: */
		public string GetStringData(string colID){			string resultString = string.Empty;
			// Matches the field name exactly, leading underscore included, so "_JP" works but "JP"
			// or "_jp" returns the empty string.
			switch(colID){
				case "_EN": resultString = _EN.ToString(); break;
				case "_ENUSA": resultString = _ENUSA.ToString(); break;
				case "_WSH": resultString = _WSH.ToString(); break;
				case "_IT": resultString = _IT.ToString(); break;
				case "_FR": resultString = _FR.ToString(); break;
				case "_GR": resultString = _GR.ToString(); break;
				case "_ES": resultString = _ES.ToString(); break;
				case "_PT": resultString = _PT.ToString(); break;
				case "_RU": resultString = _RU.ToString(); break;
				case "_JP": resultString = _JP.ToString(); break;
				case "_CH": resultString = _CH.ToString(); break;
				case "_KO": resultString = _KO.ToString(); break;
				case "_ML": resultString = _ML.ToString(); break;
				case "_HI": resultString = _HI.ToString(); break;
							default: break;
			}
			return resultString;
		}
		
		/*Overwrite ToString for debugging:*/
		public override string ToString(){			string resultString = string.Empty;
						// Appends "{_EN : value} " for each field in declaration order, so the
						// result ends with a trailing space. A field that is null throws
						// NullReferenceException.
						resultString +=  "{_EN : " +_EN.ToString()+"} ";
			resultString +=  "{_ENUSA : " +_ENUSA.ToString()+"} ";
			resultString +=  "{_WSH : " +_WSH.ToString()+"} ";
			resultString +=  "{_IT : " +_IT.ToString()+"} ";
			resultString +=  "{_FR : " +_FR.ToString()+"} ";
			resultString +=  "{_GR : " +_GR.ToString()+"} ";
			resultString +=  "{_ES : " +_ES.ToString()+"} ";
			resultString +=  "{_PT : " +_PT.ToString()+"} ";
			resultString +=  "{_RU : " +_RU.ToString()+"} ";
			resultString +=  "{_JP : " +_JP.ToString()+"} ";
			resultString +=  "{_CH : " +_CH.ToString()+"} ";
			resultString +=  "{_KO : " +_KO.ToString()+"} ";
			resultString +=  "{_ML : " +_ML.ToString()+"} ";
			resultString +=  "{_HI : " +_HI.ToString()+"} ";
			return resultString;
		}
	}
}
