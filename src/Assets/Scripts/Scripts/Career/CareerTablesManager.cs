/*
 * Switches between the league, cup and super cup table windows; each method activates one and
 * deactivates the other two, so exactly one is shown after any call.
 */
using UnityEngine;

public class CareerTablesManager : MonoBehaviour
{
    public GameObject WindowLeague;
    public GameObject WindowsCup;
    public GameObject WindowSuperCup;

    public void ShowLeague()
    {
        WindowLeague.SetActive(true);
        WindowsCup.SetActive(false);
        WindowSuperCup.SetActive(false);
    }
    public void ShowCup()
    {
        WindowLeague.SetActive(false);
        WindowsCup.SetActive(true);
        WindowSuperCup.SetActive(false);
    }

    public void ShowSuperCup()
    {
        WindowLeague.SetActive(false);
        WindowsCup.SetActive(false);
        WindowSuperCup.SetActive(true);
    }
}
