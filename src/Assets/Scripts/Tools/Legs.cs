// Google2u table of the legs attachments (a small working set, not the game's full sheet)
using System.Collections.Generic;

namespace Google2u {
	public class Legs : AttachmentTable {
		void Awake ()
		{
			// Rows already present, such as serialized ones, are kept, so nothing is added twice.
			if ( Rows.Count > 0 )
				return;
			AddRowGeneric ( new List<string> { "ID_0", "0", "Attachment_EmptyLegs", "FALSE", "TRUE", "FALSE", "", "0", "0", "0", "0", "0", "0", "0", "0", "0", "", "" } );
			// ID_1 gives +1 speed and +1 acceleration, priced at 100.
			AddRowGeneric ( new List<string> { "ID_1", "1", "Attachment_Leg00_RoundX2", "FALSE", "TRUE", "FALSE", "", "0", "0", "0", "0", "1", "1", "0", "0", "100", "+1 Speed, +1 Acceleration", "" } );
		}
	}
}
