/*
 * Builds a random creature name from rows of the nameGeneration table on the CBLManager, which is
 * looked up on the first call.
 */
using UnityEngine;

public class CreatureNameGenerator : MonoBehaviour {

	private CBLManager _cblManager;

	public string GetRandomName()
	{
		string str = string.Empty;
		float val = UnityEngine.Random.Range(0.0f, 1.0f); 
		if(_cblManager == null)
		{
			_cblManager = GameObject.FindObjectOfType<CBLManager>();
		}
		// Half the time the name joins a first and a second name from two independently chosen
		// rows. Otherwise it is a first name only 10%, a second name only 20%, or a full name 20%.
		// The keys run from ID_Name_0 to ID_Name_100, because the integer Range excludes 101.
		if(val < 0.5f)
		{
			str = _cblManager.nameGeneration.GetRow("ID_Name_" + UnityEngine.Random.Range(0,101))._CreatureFirstName + " " + _cblManager.nameGeneration.GetRow("ID_Name_" + UnityEngine.Random.Range(0,101))._CreatureSecondName;
		}
		else if(val < 0.6f)
		{
			str = _cblManager.nameGeneration.GetRow("ID_Name_" + UnityEngine.Random.Range(0,101))._CreatureFirstName;
		}
		else if(val < 0.8f)
		{
			str = _cblManager.nameGeneration.GetRow("ID_Name_" + UnityEngine.Random.Range(0,101))._CreatureSecondName;
		}
		else
		{
			str = _cblManager.nameGeneration.GetRow("ID_Name_" + UnityEngine.Random.Range(0,101))._CreatureFullName;
		}
		return str;
	}
}
