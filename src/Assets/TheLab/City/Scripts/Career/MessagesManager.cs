/*
 * Keeps a capped history of career event messages, oldest first, and shows it in a list of UI
 * slots and in a pop-up window. Each event method builds a message from a configured text plus a
 * number or name, appends it and drops the oldest once there are more than six. OnEnable lists the
 * messages newest first, and the pop-up methods use the same newest-first positions. Each pop-up
 * runs as a coroutine on careerManager and waits until ClosePopUpMessageWindow sets the shared
 * closed flag. SetEmptyMessages or SetMessages must supply the list before OnEnable or any other
 * method uses it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class MessagesManager : MonoBehaviour
{

	/// <summary>
	/// Upper bound on kept messages: an add that pushes the count past it removes index 0, the
	/// oldest entry.
	/// </summary>
	const int TOTALMESSAGES = 6;
	public CareerManager careerManager;
	List<Message> messages;
	public List<MessageObject>messagesObjects;
	public List<GameObject> messageElements;

	public GameObject popupMessageWindow;

	public Image popUpMessageImage;
	public Text popUpMessageTitle;
	public Text popUpMessageFrom;
	public Text popUpMessageText;

	public Sprite read;
	public Sprite unread;

	public string leagueWinnerMsg;
	public string promotionMsg;
	public string superCupQualificationMsg;
	public string relegationMsg;
	public string cupWinnerMsg;
	public string eliminatoriesQualificationMsg;
	public string superCupWinnerMsg;

	bool closedMessageWnd;

	/// <summary>
	/// Slot i shows message Count-1-i, so slot 0 holds the newest; with 3 messages, slots 0, 1 and
	/// 2 show indices 2, 1 and 0. There must be at least as many slots and message objects as
	/// messages.
	/// </summary>
	void OnEnable ()
	{
		if (messages.Count>0) {
			int i=0;
			int k=messages.Count-1;
			while (i<messages.Count) {
				messageElements [i].SetActive (true);
				messagesObjects [i].title.text = messages [k].title;
				messagesObjects [i].from.text = messages [k].from;
				if (messages [k].read) {
					messagesObjects [i].letter.sprite = read;
				} else {
					messagesObjects [i].letter.sprite = unread;
				}
				i++;
				k--;
			}
		}
	}

	/// <summary>
	/// Starts a new, empty history and hides every list slot, so OnEnable then shows nothing.
	/// </summary>
	public void SetEmptyMessages ()
	{
		messages = new List<Message> ();
		for (int i=0; i<messageElements.Count; i++) {
			messageElements [i].SetActive (false);
		}
	}

	public void WonLeague (int _division)
	{

		Message mex;
		mex = new Message ();
		mex.title = "Congratulation!!!";
		mex.from = "Prof. Helix";
		mex.text = leagueWinnerMsg + _division.ToString ();
		// Every event message is created already marked read, so the list shows it with the read
		// sprite.
		mex.read = true;

		messages.Add (mex);
		if (messages.Count > TOTALMESSAGES) {
			messages.RemoveAt (0);
		}
	}

	public void QualifiedSupercup ()
	{
		Message mex;
		mex = new Message ();
		mex.title = "Well Done!!!";
		mex.from = "Prof. Helix";
		mex.text = superCupQualificationMsg;
		mex.read = true;

		messages.Add (mex);
		if (messages.Count > TOTALMESSAGES) {
			messages.RemoveAt (0);
		}
	}

	public void GotPromoted (int _division)
	{
		Message mex;
		mex = new Message ();
		mex.title = "Fantastic!!!";
		mex.from = "Prof. Helix";
		// The number shown is one less than the argument: division 3 gives text ending in 2.
		mex.text = promotionMsg + (_division - 1).ToString ();
		mex.read = true;

		messages.Add (mex);
		if (messages.Count > TOTALMESSAGES) {
			messages.RemoveAt (0);
		}
	}

	public void GotRelegated (int _division)
	{
		Message mex;
		mex = new Message ();
		mex.title = "Sorry";
		mex.from = "Prof. Helix";
		// Here the number is one more than the argument: division 3 gives text ending in 4.
		mex.text = relegationMsg + (_division + 1).ToString ();
		mex.read = true;

		messages.Add (mex);
		if (messages.Count > TOTALMESSAGES) {
			messages.RemoveAt (0);
		}
	}

	public void WonCup (ArenaElementType _type)
	{
		Message mex;
		mex = new Message ();
		mex.title = "Congratulation!!!";
		mex.from = "Prof. Helix";
		// Appends the enum member's name and the word Cup to the configured text.
		mex.text = cupWinnerMsg + _type.ToString () + " Cup";
		mex.read = true;

		messages.Add (mex);
		if (messages.Count > TOTALMESSAGES) {
			messages.RemoveAt (0);
		}
	}

	public void QualifiedForEliminatories ()
	{
		Message mex;
		mex = new Message ();
		mex.title = "Good Job";
		mex.from = "Prof. Helix";
		mex.text = eliminatoriesQualificationMsg;
		mex.read = true;

		messages.Add (mex);
		if (messages.Count > TOTALMESSAGES) {
			messages.RemoveAt (0);
		}
	}

	public void WonSuperCup (int _division)
	{
		Message mex;
		mex = new Message ();
		mex.title = "A Dream Come True";
		mex.from = "Prof. Helix";
		mex.text = superCupWinnerMsg + _division.ToString ();
		mex.read = true;

		messages.Add (mex);
		if (messages.Count > TOTALMESSAGES) {
			messages.RemoveAt (0);
		}
	}

	/// <summary>
	/// Shows the newest message, so the list must not be empty.
	/// </summary>
	public void PopUpLatestMessage ()
	{
		popUpMessageTitle.text = messages [messages.Count - 1].title;
		popUpMessageText.text = messages [messages.Count - 1].text;
		popUpMessageFrom.text = messages [messages.Count - 1].from;
		popupMessageWindow.SetActive (true);
		// The coroutine belongs to careerManager, so it needs careerManager's GameObject to be
		// active rather than this one.
		careerManager.StartCoroutine (LatestMessagePopUpOpen ());
	}

	/// <summary>
	/// Checks once per frame until ClosePopUpMessageWindow sets the flag, then hides the window.
	/// </summary>
	IEnumerator LatestMessagePopUpOpen ()
	{
		closedMessageWnd = false;
		while (!closedMessageWnd) {
			yield return null;
		}
		popupMessageWindow.SetActive (false);
	}

	public void PopUpMessageAtPosition (int _position)
	{
		// _position counts from the newest, as in OnEnable: with 5 messages, position 0 maps to
		// index 4 and position 4 to index 0.
		_position = messages.Count - _position - 1;
		popUpMessageTitle.text = messages [_position].title;
		popUpMessageText.text = messages [_position].text;
		popUpMessageFrom.text = messages [_position].from;
		popupMessageWindow.SetActive (true);
		careerManager.StartCoroutine (MessageAtPositionPopUpOpen ());
	}

	IEnumerator MessageAtPositionPopUpOpen ()
	{
		closedMessageWnd = false;
		while (!closedMessageWnd) {
			yield return null;
		}
		popupMessageWindow.SetActive (false);
	}

	public void PopUpMessages (int _nNessages)
	{

		careerManager.StartCoroutine (popUpMessagesOpen (_nNessages));
	}

	/// <summary>
	/// Shows the _nNessages newest messages one after another, newest first, each staying open
	/// until it is closed; _nNessages must not exceed the message count.
	/// </summary>
	IEnumerator popUpMessagesOpen (int _nNessages)
	{
		int k=messages.Count - 1;
		int i=0;
		while (i<_nNessages) {	
			popUpMessageTitle.text = messages [k].title;
			popUpMessageText.text = messages [k].text;
			popUpMessageFrom.text = messages [k].from;
			popupMessageWindow.SetActive (true);
			// Cleared before each wait so that one close moves on by exactly one message.
			closedMessageWnd = false;
			while (!closedMessageWnd) {
				yield return null;
			}
			popupMessageWindow.SetActive (false);
			k--;
			i++;
		}
	}

	public void ClosePopUpMessageWindow ()
	{
		// Sets the flag that every waiting pop-up coroutine checks.
		closedMessageWnd = true;
	}

	public void SetMessages (List<Message> _messages)
	{
		// Keeps the given list object itself, so later adds and trims also change the caller's
		// list; GetMessages hands back that same list.
		messages = _messages;
	}

	public List<Message> GetMessages ()
	{
		return messages;
	}
}
