// Google2u table of the ears attachments (a small working set, not the game's full sheet)
using System.Collections.Generic;

namespace Google2u {
	public class Ears : AttachmentTable {
		void Awake ()
		{
			// Rows already present, such as serialized ones, are kept, so nothing is added twice.
			if ( Rows.Count > 0 )
				return;
			AddRowGeneric ( new List<string> { "ID_0", "0", "Attachment_EmptyEars", "FALSE", "TRUE", "FALSE", "", "0", "0", "0", "0", "0", "0", "0", "0", "0", "", "" } );
			// ID_1 sets Creature_Type 1 and a 0.1 agility boost, priced at 100.
			AddRowGeneric ( new List<string> { "ID_1", "1", "Attachment_Ear00_Critter1", "FALSE", "TRUE", "FALSE", "", "1", "0", "0", "0", "0", "0", "0.1", "0", "100", "+0.1 Agility", "" } );
		}
	}
}
