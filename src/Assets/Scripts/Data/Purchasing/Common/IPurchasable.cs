/*
 * Declares a contract for items that offer separate attempt and purchase operations.
 */
using UnityEngine;
using UnityEngine.UI;

public interface IPurchasable
{
    void AttemptPurchase();
    void Purchase();
}
