// Google2u tables of the attachments: the row that all their kinds share, and their common table
using System.Collections.Generic;
using System.Globalization;

namespace Google2u {
	/// <summary>
	/// One parsed row, shared by every attachment table. It holds the string ID plus 17 typed
	/// columns, all parsed from text in the constructor.
	/// </summary>
	[System.Serializable]
	public class AttachmentRow : IGoogle2uRow {
		public string _ID;
		public int _AttachmentID_TypeSpecific;
		public string _Attachment_Name;
		public bool _New;
		public bool _Enabled;
		public bool _Set;
		public string _Set_Name;
		public int _Creature_Type;
		public float _Energy_Boost;
		public float _Attack_Power_Boost;
		public float _Defence_Power_Boost;
		public float _Speed_Boost;
		public float _Acceleration_Boost;
		public float _Agilty_Rate_Boost;
		public float _Cooldown_Rate_Boost;
		public int _Price;
		public string _UI_Description_1;
		public string _UI_Description_2;
		/// <summary>
		/// Lists the 17 data columns in the same order as GetStringDataByIndex. _ID is not
		/// included, so GetStringData cannot return it.
		/// </summary>
		static readonly string[] columnNames = { "_AttachmentID_TypeSpecific", "_Attachment_Name", "_New", "_Enabled", "_Set", "_Set_Name", "_Creature_Type", "_Energy_Boost", "_Attack_Power_Boost", "_Defence_Power_Boost", "_Speed_Boost", "_Acceleration_Boost", "_Agilty_Rate_Boost", "_Cooldown_Rate_Boost", "_Price", "_UI_Description_1", "_UI_Description_2" };
		/// <summary>
		/// Each argument is trimmed and then parsed. Floats use the invariant culture, so "0.1"
		/// reads as 0.1 on any device. bool.Parse ignores case, so "TRUE" is accepted. A blank or
		/// malformed number cell throws a FormatException, which is why the empty attachment row
		/// writes its numbers as "0". A null argument fails at Trim.
		/// </summary>
		public AttachmentRow ( string __ID, string __AttachmentID_TypeSpecific, string __Attachment_Name, string __New, string __Enabled, string __Set, string __Set_Name, string __Creature_Type, string __Energy_Boost, string __Attack_Power_Boost, string __Defence_Power_Boost, string __Speed_Boost, string __Acceleration_Boost, string __Agilty_Rate_Boost, string __Cooldown_Rate_Boost, string __Price, string __UI_Description_1, string __UI_Description_2 )
		{
			_ID = __ID.Trim ();
			_AttachmentID_TypeSpecific = int.Parse ( __AttachmentID_TypeSpecific.Trim () );
			_Attachment_Name = __Attachment_Name.Trim ();
			_New = bool.Parse ( __New.Trim () );
			_Enabled = bool.Parse ( __Enabled.Trim () );
			_Set = bool.Parse ( __Set.Trim () );
			_Set_Name = __Set_Name.Trim ();
			_Creature_Type = int.Parse ( __Creature_Type.Trim () );
			_Energy_Boost = float.Parse ( __Energy_Boost.Trim (), CultureInfo.InvariantCulture );
			_Attack_Power_Boost = float.Parse ( __Attack_Power_Boost.Trim (), CultureInfo.InvariantCulture );
			_Defence_Power_Boost = float.Parse ( __Defence_Power_Boost.Trim (), CultureInfo.InvariantCulture );
			_Speed_Boost = float.Parse ( __Speed_Boost.Trim (), CultureInfo.InvariantCulture );
			_Acceleration_Boost = float.Parse ( __Acceleration_Boost.Trim (), CultureInfo.InvariantCulture );
			_Agilty_Rate_Boost = float.Parse ( __Agilty_Rate_Boost.Trim (), CultureInfo.InvariantCulture );
			_Cooldown_Rate_Boost = float.Parse ( __Cooldown_Rate_Boost.Trim (), CultureInfo.InvariantCulture );
			_Price = int.Parse ( __Price.Trim () );
			_UI_Description_1 = __UI_Description_1.Trim ();
			_UI_Description_2 = __UI_Description_2.Trim ();
		}
		/// <summary>
		/// This is the count of data columns, without _ID.
		/// </summary>
		public int Length { get { return 17; } }
		public string this[int i] { get { return GetStringDataByIndex ( i ); } }
		/// <summary>
		/// Index 0 is _AttachmentID_TypeSpecific, not _ID. Any index outside 0 to 16, including -1,
		/// falls through to an empty string.
		/// </summary>
		public string GetStringDataByIndex ( int index )
		{
			switch ( index ) {
				case 0: return _AttachmentID_TypeSpecific.ToString ();
				case 1: return _Attachment_Name.ToString ();
				case 2: return _New.ToString ();
				case 3: return _Enabled.ToString ();
				case 4: return _Set.ToString ();
				case 5: return _Set_Name.ToString ();
				case 6: return _Creature_Type.ToString ();
				case 7: return _Energy_Boost.ToString ();
				case 8: return _Attack_Power_Boost.ToString ();
				case 9: return _Defence_Power_Boost.ToString ();
				case 10: return _Speed_Boost.ToString ();
				case 11: return _Acceleration_Boost.ToString ();
				case 12: return _Agilty_Rate_Boost.ToString ();
				case 13: return _Cooldown_Rate_Boost.ToString ();
				case 14: return _Price.ToString ();
				case 15: return _UI_Description_1.ToString ();
				case 16: return _UI_Description_2.ToString ();
			}
			return string.Empty;
		}
		/// <summary>
		/// Maps a column name to its index. For example, "_Price" gives 14 and returns the price as
		/// text, while "_ID" or an unknown name gives -1 and returns an empty string.
		/// </summary>
		public string GetStringData ( string colID )
		{
			return GetStringDataByIndex ( System.Array.IndexOf ( columnNames, colID ) );
		}
	}

	// The tables of every attachment kind share their columns; each kind's table loads its own rows.
	public abstract class AttachmentTable : Google2uComponentBase, IGoogle2uDB {
		/// <summary>
		/// Rows are kept in the order they were added. The Arms table only fills this list when it
		/// is empty, so rows already present are not added again.
		/// </summary>
		public List< AttachmentRow > Rows = new List< AttachmentRow >();
		/// <summary>
		/// Expects at least 18 strings: input[0] is the ID and 1 to 17 are the columns in
		/// constructor order. A shorter list throws before any row is added, and extra entries are
		/// ignored.
		/// </summary>
		public override void AddRowGeneric ( List<string> input )
		{
			Rows.Add ( new AttachmentRow ( input[0], input[1], input[2], input[3], input[4], input[5], input[6], input[7], input[8], input[9], input[10], input[11], input[12], input[13], input[14], input[15], input[16], input[17] ) );
		}
		public override void Clear ()
		{
			Rows.Clear ();
		}
		/// <summary>
		/// Gives IGoogle2uDB access to GetRow, with the same null result when no row matches.
		/// </summary>
		public IGoogle2uRow GetGenRow ( string in_RowString )
		{
			return GetRow ( in_RowString );
		}
		/// <summary>
		/// Searches the list for an exact, case-sensitive _ID match, and the first match wins if
		/// IDs repeat. A miss logs an error naming the concrete table, such as "ID_5 is not a row
		/// of Arms.", and returns null, so callers must check the result.
		/// </summary>
		public AttachmentRow GetRow ( string in_RowString )
		{
			AttachmentRow returnRow = Rows.Find ( row => row._ID == in_RowString );
			if ( returnRow == null )
				UnityEngine.Debug.LogError ( in_RowString + " is not a row of " + GetType ().Name + "." );
			return returnRow;
		}
	}
}
