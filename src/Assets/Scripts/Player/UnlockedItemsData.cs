/*
 * Each list starts empty rather than null, so Add and Contains work on a fresh save. Unity can
 * serialize lists of ints.
 */
using System.Collections.Generic;

// indices of the shapes, patterns and attachments the player owns
[System.Serializable]
public class UnlockedItemsData
{
	public List<int> shapes = new List<int>();
	public List<int> patterns = new List<int>();
	/// <summary>
	/// There is one list for each of the eight attachment kinds.
	/// </summary>
	public List<int> eyeAttachments = new List<int>();
	public List<int> earAttachments = new List<int>();
	public List<int> noseAttachments = new List<int>();
	public List<int> mouthAttachments = new List<int>();
	public List<int> armAttachments = new List<int>();
	public List<int> legAttachments = new List<int>();
	public List<int> backAttachments = new List<int>();
	public List<int> tailAttachments = new List<int>();
}
