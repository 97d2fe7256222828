// Google2u table of the eyes attachments (a small working set, not the game's full sheet)
using System.Collections.Generic;

namespace Google2u {
	public class Eyes : AttachmentTable {
		void Awake ()
		{
			// Rows already present, such as serialized ones, are kept, so nothing is added twice.
			if ( Rows.Count > 0 )
				return;
			AddRowGeneric ( new List<string> { "ID_0", "0", "Attachment_Eye00_Dots", "FALSE", "TRUE", "FALSE", "", "0", "0", "0", "0", "0", "0", "0", "0", "0", "", "" } );
			// Only ID_1 carries a boost: 0.1 in the cooldown column, priced at 100. ID_0 and ID_2
			// are free.
			AddRowGeneric ( new List<string> { "ID_1", "1", "Attachment_Eye01_Lines", "FALSE", "TRUE", "FALSE", "", "0", "0", "0", "0", "0", "0", "0", "0.1", "100", "+0.1 Cooldown", "" } );
			AddRowGeneric ( new List<string> { "ID_2", "2", "Attachment_Eye02_Disk", "FALSE", "TRUE", "FALSE", "", "0", "0", "0", "0", "0", "0", "0", "0", "0", "", "" } );
		}
	}
}
