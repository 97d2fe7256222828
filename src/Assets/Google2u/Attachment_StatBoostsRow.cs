/*
 * Holds one row of an attachment stat-boost table. The constructor parses seven numeric columns
 * from strings and trims two text columns. The row then reads back as strings, by column index or
 * by column name.
 */
using System.Globalization;

namespace Google2u {
	[System.Serializable]
	public class Attachment_StatBoostsRow : IGoogle2uRow {
		public float _energyBoost;
		public float _attackPowerBoost;
		public float _defencePowerBoost;
		public float _speedBoost;
		public float _accelerationBoost;
		public float _agiltyRateBoost;
		public float _cooldownRateBoost;
		public string _UI_Description_1;
		public string _UI_Description_2;
		/// <summary>
		/// The order here matches the cases in GetStringDataByIndex, so a name's position is its
		/// index. An unknown name gives IndexOf -1, which falls through to the empty-string result.
		/// </summary>
		static readonly string[] columnNames = { "_energyBoost", "_attackPowerBoost", "_defencePowerBoost", "_speedBoost", "_accelerationBoost", "_agiltyRateBoost", "_cooldownRateBoost", "_UI_Description_1", "_UI_Description_2" };
		public Attachment_StatBoostsRow ( string __ID, string __energyBoost, string __attackPowerBoost, string __defencePowerBoost, string __speedBoost, string __accelerationBoost, string __agiltyRateBoost, string __cooldownRateBoost, string __UI_Description_1, string __UI_Description_2 )
		{
			_energyBoost = ParseFloat ( __energyBoost );
			_attackPowerBoost = ParseFloat ( __attackPowerBoost );
			_defencePowerBoost = ParseFloat ( __defencePowerBoost );
			_speedBoost = ParseFloat ( __speedBoost );
			_accelerationBoost = ParseFloat ( __accelerationBoost );
			_agiltyRateBoost = ParseFloat ( __agiltyRateBoost );
			_cooldownRateBoost = ParseFloat ( __cooldownRateBoost );
			_UI_Description_1 = __UI_Description_1.Trim ();
			_UI_Description_2 = __UI_Description_2.Trim ();
		}
		/// <summary>
		/// Parsing uses the invariant culture, so "1.5" reads the same on any device locale. When
		/// parsing fails, TryParse leaves res at 0, so the error is logged and 0 is returned. A
		/// null s throws at Trim.
		/// </summary>
		static float ParseFloat ( string s )
		{
			float res;
			if ( !float.TryParse ( s.Trim (), NumberStyles.Float, CultureInfo.InvariantCulture, out res ) )
				UnityEngine.Debug.LogError ( "Failed To Convert string: " + s + " to float" );
			return res;
		}
		public int Length { get { return 9; } }
		public string this[int i] { get { return GetStringDataByIndex ( i ); } }
		public string GetStringDataByIndex ( int index )
		{
			switch ( index ) {
				// The floats are formatted with the current culture, unlike the invariant parse,
				// so the decimal separator follows the device locale.
				case 0: return _energyBoost.ToString ();
				case 1: return _attackPowerBoost.ToString ();
				case 2: return _defencePowerBoost.ToString ();
				case 3: return _speedBoost.ToString ();
				case 4: return _accelerationBoost.ToString ();
				case 5: return _agiltyRateBoost.ToString ();
				case 6: return _cooldownRateBoost.ToString ();
				case 7: return _UI_Description_1;
				case 8: return _UI_Description_2;
			}
			return string.Empty;
		}
		public string GetStringData ( string colID )
		{
			return GetStringDataByIndex ( System.Array.IndexOf ( columnNames, colID ) );
		}
	}
}
