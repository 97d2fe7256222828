// Google2u table of creature names: 101 rows (ID_Name_0 .. ID_Name_100) filled from a few short lists,
// not the game's full sheet
using System.Collections.Generic;

namespace Google2u {
	/// <summary>
	/// One creature-name row with first, second and full names, each trimmed on construction; a
	/// null argument throws at Trim.
	/// </summary>
	[System.Serializable]
	public class Name_GenerationRow : IGoogle2uRow {
		public string _CreatureFirstName;
		public string _CreatureSecondName;
		public string _CreatureFullName;
		/// <summary>
		/// Kept in index order, so GetStringData maps a name to its case in GetStringDataByIndex;
		/// an unknown name gives -1 and therefore an empty string.
		/// </summary>
		static readonly string[] columnNames = { "_CreatureFirstName", "_CreatureSecondName", "_CreatureFullName" };
		public Name_GenerationRow ( string __ID, string __CreatureFirstName, string __CreatureSecondName, string __CreatureFullName )
		{
			_CreatureFirstName = __CreatureFirstName.Trim ();
			_CreatureSecondName = __CreatureSecondName.Trim ();
			_CreatureFullName = __CreatureFullName.Trim ();
		}
		public int Length { get { return 3; } }
		public string this[int i] { get { return GetStringDataByIndex ( i ); } }
		public string GetStringDataByIndex ( int index )
		{
			switch ( index ) {
				case 0: return _CreatureFirstName;
				case 1: return _CreatureSecondName;
				case 2: return _CreatureFullName;
			}
			return string.Empty;
		}
		public string GetStringData ( string colID )
		{
			return GetStringDataByIndex ( System.Array.IndexOf ( columnNames, colID ) );
		}
	}

	/// <summary>
	/// A name table as a component: Awake fills Rows once. Rows are fetched by enum value or by
	/// enum name, and the enum value is used directly as the list index.
	/// </summary>
	public class Name_Generation : Google2uComponentBase, IGoogle2uDB {
		/// <summary>
		/// The IDs 0 to 100 give 101 values. GetRow relies on each ID's value equalling its row's
		/// position in Rows.
		/// </summary>
		public enum rowIds { ID_Name_0, ID_Name_1, ID_Name_2, ID_Name_3, ID_Name_4, ID_Name_5, ID_Name_6, ID_Name_7, ID_Name_8, ID_Name_9, ID_Name_10, ID_Name_11, ID_Name_12, ID_Name_13, ID_Name_14, ID_Name_15, ID_Name_16, ID_Name_17, ID_Name_18, ID_Name_19, ID_Name_20, ID_Name_21, ID_Name_22, ID_Name_23, ID_Name_24, ID_Name_25, ID_Name_26, ID_Name_27, ID_Name_28, ID_Name_29, ID_Name_30, ID_Name_31, ID_Name_32, ID_Name_33, ID_Name_34, ID_Name_35, ID_Name_36, ID_Name_37, ID_Name_38, ID_Name_39, ID_Name_40, ID_Name_41, ID_Name_42, ID_Name_43, ID_Name_44, ID_Name_45, ID_Name_46, ID_Name_47, ID_Name_48, ID_Name_49, ID_Name_50, ID_Name_51, ID_Name_52, ID_Name_53, ID_Name_54, ID_Name_55, ID_Name_56, ID_Name_57, ID_Name_58, ID_Name_59, ID_Name_60, ID_Name_61, ID_Name_62, ID_Name_63, ID_Name_64, ID_Name_65, ID_Name_66, ID_Name_67, ID_Name_68, ID_Name_69, ID_Name_70, ID_Name_71, ID_Name_72, ID_Name_73, ID_Name_74, ID_Name_75, ID_Name_76, ID_Name_77, ID_Name_78, ID_Name_79, ID_Name_80, ID_Name_81, ID_Name_82, ID_Name_83, ID_Name_84, ID_Name_85, ID_Name_86, ID_Name_87, ID_Name_88, ID_Name_89, ID_Name_90, ID_Name_91, ID_Name_92, ID_Name_93, ID_Name_94, ID_Name_95, ID_Name_96, ID_Name_97, ID_Name_98, ID_Name_99, ID_Name_100 };
		public List< Name_GenerationRow > Rows = new List< Name_GenerationRow >();
		static readonly string[] firstNames = { "Fluffy", "Sparky", "Bubbles", "Pebble", "Ziggy", "Mossy", "Blaze" };
		static readonly string[] secondNames = { "McSnout", "Wigglebottom", "Thunderpaws", "Von Boop", "Puddlefoot" };
		static readonly string[] fullNames = { "Sir Wobbleton", "Captain Fuzz", "Lady Gloop", "Doctor Zap" };
		/// <summary>
		/// Filling is skipped when Rows already has entries, such as serialized ones, so rows are
		/// not doubled.
		/// </summary>
		void Awake ()
		{
			if ( Rows.Count > 0 )
				return;
			// Each list is cycled by i modulo its length. Row 9 gets firstNames[9%7=2] "Bubbles",
			// secondNames[9%5=4] "Puddlefoot" and fullNames[9%4=1] "Captain Fuzz".
			for ( int i = 0; i <= 100; i++ )
				AddRowGeneric ( new List<string> { "ID_Name_" + i, firstNames [ i % firstNames.Length ], secondNames [ i % secondNames.Length ], fullNames [ i % fullNames.Length ] } );
		}
		public override void AddRowGeneric ( List<string> input )
		{
			// input[0] is the ID; input needs at least four strings, or the indexing throws.
			Rows.Add ( new Name_GenerationRow ( input[0], input[1], input[2], input[3] ) );
		}
		public override void Clear ()
		{
			Rows.Clear ();
		}
		public IGoogle2uRow GetGenRow ( string in_RowString )
		{
			return GetRow ( in_RowString );
		}
		public IGoogle2uRow GetGenRow ( rowIds in_RowID )
		{
			return GetRow ( in_RowID );
		}
		public Name_GenerationRow GetRow ( rowIds in_RowID )
		{
			Name_GenerationRow returnRow = null;
			// An ID past the end of Rows, for example after Clear, throws
			// ArgumentOutOfRangeException, which is logged here, and null is returned.
			try {
				returnRow = Rows [ (int)in_RowID ];
			}
			catch ( System.ArgumentOutOfRangeException ex ) {
				UnityEngine.Debug.LogError ( in_RowID + " not found: " + ex.Message );
			}
			return returnRow;
		}
		public Name_GenerationRow GetRow ( string in_RowString )
		{
			Name_GenerationRow returnRow = null;
			try {
				// Enum.Parse is case-sensitive here. An unknown name throws ArgumentException,
				// which is logged, and null is returned. ArgumentNullException and
				// ArgumentOutOfRangeException both derive from ArgumentException, so a null string
				// or an ID past the end of Rows is caught here too, with the same message.
				returnRow = Rows [ (int)( System.Enum.Parse ( typeof( rowIds ), in_RowString ) ) ];
			}
			catch ( System.ArgumentException ) {
				UnityEngine.Debug.LogError ( in_RowString + " is not a member of the rowIds enumeration." );
			}
			return returnRow;
		}
	}
}
