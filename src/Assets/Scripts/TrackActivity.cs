/*
 * Static wrappers that send Unity Analytics custom events, each building a parameter dictionary
 * and passing it with the event name to Analytics.CustomEvent. Overloads cover no parameter, one
 * string, int or bool parameter, a purchase record, or a caller-built dictionary; purchases also
 * go through Analytics.Transaction.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public static class TrackActivity
{
	public static void Track(string customEventName)
	{
		AnalyticsResult result = Analytics.CustomEvent(customEventName, new Dictionary<string, object>());
	}

	public static void Track(string customEventName, string parameterName, string parameter)
	{
		string name = customEventName;

		var dictionary = new Dictionary<string, object>();
		// Each single-parameter overload sends exactly one key into a fresh dictionary, so a
		// duplicate key cannot occur.
		dictionary.Add(parameterName, parameter);

		AnalyticsResult result = Analytics.CustomEvent(name, dictionary);
	}

	public static void Track(string customEventName, string parameterName, int parameter)
	{
		string name = customEventName;

		var dictionary = new Dictionary<string, object>();
		dictionary.Add(parameterName, parameter);

		AnalyticsResult result = Analytics.CustomEvent(name, dictionary);
	}

	public static void Track(string customEventName, string parameterName, bool parameter)
	{
		string name = customEventName;

		var dictionary = new Dictionary<string, object>();
		dictionary.Add(parameterName, parameter);

		AnalyticsResult result = Analytics.CustomEvent(name, dictionary);
	}

    /// <summary>
    /// Sends three fixed keys: type as text, the purchasable's name, and its DNAcost under cost.
    /// </summary>
    public static void TrackDnaSpend(string customEvent, CBL_PurchaseDatabase.Purchaseable purchasable)
    {
        var dictionary = new Dictionary<string, object>();

        dictionary["type"] = purchasable.type.ToString();
        dictionary["name"] = purchasable.name;
        dictionary["cost"] = purchasable.DNAcost;

        AnalyticsResult result = Analytics.CustomEvent(customEvent, dictionary);
	}

    public static void TrackCustomDictionary(string customEventName, Dictionary<string, object> dictionary)
    {
        AnalyticsResult result = Analytics.CustomEvent(customEventName, dictionary);
    }

    /// <summary>
    /// Sends two events: a plain custom event named "IAP_" plus the product ID, for example
    /// "IAP_pack1", and a transaction record carrying amount, currency, receipt and signature.
    /// </summary>
    public static void TrackTransaction(string productId, decimal amount, string currency, string receiptPurchaseData,
        string signature)
    {
        //track purchase in normal analytics
        Track("IAP_" + productId);

        //track purchase for income reports
	    AnalyticsResult result = Analytics.Transaction(productId, amount, currency, receiptPurchaseData,
		    signature);
    }

    /// <summary>
    /// The Conditional attribute drops every call to this method unless UNITY_EDITOR is defined,
    /// and the isDebugBuild check further limits logging to debug builds.
    /// </summary>
    [System.Diagnostics.Conditional("UNITY_EDITOR")]
	private static void VerifyActivity(string customEventName, AnalyticsResult result)
	{
		if (Debug.isDebugBuild)
		{
			Debug.Log(customEventName + " Activity Tracked.  Analytics result " + result.ToString());
		}
	}

	[System.Diagnostics.Conditional("UNITY_EDITOR")]
	private static void LogParameters(string parameterName, string parameter)
	{
		if (Debug.isDebugBuild)
		{
			Debug.Log(parameterName + " " + parameter);
		}
	}

	[System.Diagnostics.Conditional("UNITY_EDITOR")]
	private static void LogCustomParameters(Dictionary<string, object> dictionary)
	{
	}

	/// <summary>
	/// Writes all transaction fields on one space-separated line; calls compile in only with
	/// UNITY_EDITOR defined.
	/// </summary>
	[System.Diagnostics.Conditional("UNITY_EDITOR")]
	private static void LogTransactionParameters(string productId, decimal amount, string currency, string receiptPurchaseData,
		string signature)
	{
		if (Debug.isDebugBuild)
		{
			Debug.Log(productId + " " + amount + " " + currency + " " + receiptPurchaseData + " " + signature);
		}
	}
}
