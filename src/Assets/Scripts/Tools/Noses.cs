// Google2u table of the noses attachments (a small working set, not the game's full sheet)
using System.Collections.Generic;

namespace Google2u {
	public class Noses : AttachmentTable {
		void Awake ()
		{
			// Rows already present, such as serialized ones, are kept, so nothing is added twice.
			if ( Rows.Count > 0 )
				return;
			AddRowGeneric ( new List<string> { "ID_0", "0", "Attachment_EmptyNose", "FALSE", "TRUE", "FALSE", "", "0", "0", "0", "0", "0", "0", "0", "0", "0", "", "" } );
			// ID_1 sets Creature_Type 8 and a 10 energy boost, priced at 100.
			AddRowGeneric ( new List<string> { "ID_1", "1", "Attachment_Nose00_Pebble", "FALSE", "TRUE", "FALSE", "", "8", "10", "0", "0", "0", "0", "0", "0", "100", "+10 Energy", "" } );
		}
	}
}
