/*
 * Drives a trophy cabinet screen. When enabled, it marks the league, cup and super cup entries the
 * career has won in a scroll view, and ShowTrophy displays a 3D trophy for a selected entry. Awake
 * must run first, because it splits the scroll view's Text children and the Inspector-set image
 * list into league, cup and super cup slots that OnEnable and ShowTrophy index into. An entry
 * counts as won when its text is anything other than "?". OnEnable only ever overwrites won
 * entries, so unwon slots keep their existing text. HideTrophies runs before each display, so at
 * most one trophy is visible.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

[Serializable]
public class TrophiesManager : MonoBehaviour
{
    public CareerManager careerManager;
    public UI_ScrollView_Trophies scrollView;

    public GameObject leagueTrophy;
    /// <summary>
    /// Holds one mesh per cup element in enum order, starting from the enum's second value, so
    /// index e-1 holds element e.
    /// </summary>
    public GameObject[] cupsTrophiesMeshes;
    public GameObject superCupTrophy;

    /// <summary>
    /// These are the trophy tints: division3 colours the lowest league or super cup, and division1
    /// colours the top ones and every cup trophy.
    /// </summary>
    public Color32 division3;
    public Color32 division2;
    public Color32 division1;

    /// <summary>
    /// Awake overwrites this with every Text under the scroll view, in hierarchy order, and the
    /// slot layout below depends on that order.
    /// </summary>
    public Text[] textsElements;
    /// <summary>
    /// Awake does not refill this list, so its Inspector order must match textsElements slot for
    /// slot.
    /// </summary>
    public Image[] imagesElements;

    public Sprite leagueSprite;
    public Sprite cupSprite;
    public Sprite superCupSprite;

    private Text[] leaguesTexts;
    private Image[] leaguesImages;

    private Dictionary<ArenaElementType, Text> cupsTexts;
    private Dictionary<ArenaElementType, Image> cupsImages;
    private Dictionary<ArenaElementType, GameObject> cupsTrophies;

    private Text[] superCupsTexts;
    private Image[] superCupsImages;

    private void Awake()
    {
        textsElements = scrollView.GetComponentsInChildren<Text>();

        // The first three elements are stored in reverse so that index wonLeague-1 works: division
        // 1 maps to element 2 and division 3 maps to element 0.
        leaguesTexts = new Text[3] { textsElements[2], textsElements[1], textsElements[0] };
        leaguesImages = new Image[3] { imagesElements[2], imagesElements[1], imagesElements[0] };

        cupsTexts = new Dictionary<ArenaElementType, Text>();
        cupsImages = new Dictionary<ArenaElementType, Image>();
        cupsTrophies = new Dictionary<ArenaElementType, GameObject>();

        // Pairs each element type, from enum value 1 onward, with a text and image slot starting
        // at index 3 and with the mesh at e-1. For example, value 1 gets element 3 and mesh 0, and
        // value 2 gets element 4 and mesh 1. Enum value 0 gets no entry.
        for (int e = 1, i = 3; e < Enum.GetNames(typeof(ArenaElementType)).Length; e++, i++)
        {
            cupsTexts.Add((ArenaElementType)e, textsElements[i]);
            cupsImages.Add((ArenaElementType)e, imagesElements[i]);
            cupsTrophies.Add((ArenaElementType)e, cupsTrophiesMeshes[e - 1]);
        }

        // The last three elements hold the super cups, also in reverse: index 0 is the final
        // element and index 2 is the third from last.
        superCupsTexts = new Text[3] { textsElements[textsElements.Length - 1], textsElements[textsElements.Length - 2], textsElements[textsElements.Length - 3] };
        superCupsImages = new Image[3] { imagesElements[imagesElements.Length - 1], imagesElements[imagesElements.Length - 2], imagesElements[imagesElements.Length - 3] };
    }

    private void OnEnable()
    {
        // When a list is null, its section is left as it is. League and super cup numbers must be
        // from 1 to 3 to fall inside the three-slot arrays.
        List<int> leaguesWon = careerManager.GetLeaguesWon();
        List<ArenaElementType> cupsWon = careerManager.GetCupsWon();
        List<int> superCupsWon = careerManager.GetSuperCupsWon();

        if (leaguesWon != null)
        {
            foreach (int wonLeague in leaguesWon)
            {
                leaguesTexts[wonLeague - 1].text = "Division " + wonLeague;
                leaguesImages[wonLeague - 1].sprite = leagueSprite;
            }
        }

        if (cupsWon != null)
        {
            foreach (ArenaElementType adpWon in cupsWon)
            {
                Text text;
                // Only the cup types that Awake set up have a slot here.
                cupsTexts.TryGetValue(adpWon, out text);
                // A won Hydro cup, for example, shows "Hydro Cup".
                text.text = adpWon.ToString() + " Cup";

                Image image;
                cupsImages.TryGetValue(adpWon, out image);
                image.sprite = cupSprite;
            }
        }

        if (superCupsWon != null)
        {
            foreach (int wonSuperCup in superCupsWon)
            {
                superCupsTexts[wonSuperCup - 1].text = "Division " + wonSuperCup;
                superCupsImages[wonSuperCup - 1].sprite = superCupSprite;
            }
        }
    }

    /// <summary>
    /// Maps the selected entry index to a trophy: 0 to 2 are leagues, 3 to 11 are cups and 12 to 14
    /// are super cups. An index outside 0 to 14 only hides everything. A trophy appears only when
    /// its text is not "?".
    /// </summary>
    public void ShowTrophy(int _element)
    {
        HideTrophies();

        Renderer rend = leagueTrophy.GetComponent<Renderer>();
        Text textCup;
        Renderer rendSC = superCupTrophy.GetComponent<Renderer>();

        switch (_element)
        {
            // Entry 0 is division 3, read from leaguesTexts[2], so the entries count up from the
            // bottom division. Entry 2, for example, checks division 1 and uses the division1
            // tint.
            case 0:
                if (leaguesTexts[2].text != "?")
                {
                    leagueTrophy.SetActive(true);
                    rend.materials[0].color = division3;
                }
                break;
            case 1:
                if (leaguesTexts[1].text != "?")
                {
                    leagueTrophy.SetActive(true);
                    rend.materials[0].color = division2;
                }
                break;
            case 2:
                if (leaguesTexts[0].text != "?")
                {
                    leagueTrophy.SetActive(true);
                    rend.materials[0].color = division1;
                }
                break;
            case 3:
                // Cup entries 3 to 11 follow the fixed order Animal, Avian, Botanical, Electro,
                // Hydro, Ice, Lab, Magma, Rock, and all of them use the division1 tint.
                cupsTexts.TryGetValue(ArenaElementType.Animal, out textCup);
                if (textCup.text != "?")
                {
                    GameObject trophyObject;
                    cupsTrophies.TryGetValue(ArenaElementType.Animal, out trophyObject);
                    trophyObject.SetActive(true);
                    trophyObject.GetComponent<Renderer>().materials[0].color = division1;
                }
                break;
            case 4:
                cupsTexts.TryGetValue(ArenaElementType.Avian, out textCup);
                if (textCup.text != "?")
                {
                    GameObject trophyObject;
                    cupsTrophies.TryGetValue(ArenaElementType.Avian, out trophyObject);
                    trophyObject.SetActive(true);
                    trophyObject.GetComponent<Renderer>().materials[0].color = division1;
                }
                break;
            case 5:
                cupsTexts.TryGetValue(ArenaElementType.Botanical, out textCup);
                if (textCup.text != "?")
                {
                    GameObject trophyObject;
                    cupsTrophies.TryGetValue(ArenaElementType.Botanical, out trophyObject);
                    trophyObject.SetActive(true);
                    trophyObject.GetComponent<Renderer>().materials[0].color = division1;
                }
                break;
            case 6:
                cupsTexts.TryGetValue(ArenaElementType.Electro, out textCup);
                if (textCup.text != "?")
                {
                    GameObject trophyObject;
                    cupsTrophies.TryGetValue(ArenaElementType.Electro, out trophyObject);
                    trophyObject.SetActive(true);
                    trophyObject.GetComponent<Renderer>().materials[0].color = division1;
                }
                break;
            case 7:
                cupsTexts.TryGetValue(ArenaElementType.Hydro, out textCup);
                if (textCup.text != "?")
                {
                    GameObject trophyObject;
                    cupsTrophies.TryGetValue(ArenaElementType.Hydro, out trophyObject);
                    trophyObject.SetActive(true);
                    trophyObject.GetComponent<Renderer>().materials[0].color = division1;
                }
                break;
            case 8:
                cupsTexts.TryGetValue(ArenaElementType.Ice, out textCup);
                if (textCup.text != "?")
                {
                    GameObject trophyObject;
                    cupsTrophies.TryGetValue(ArenaElementType.Ice, out trophyObject);
                    trophyObject.SetActive(true);
                    trophyObject.GetComponent<Renderer>().materials[0].color = division1;
                }
                break;
            case 9:
                cupsTexts.TryGetValue(ArenaElementType.Lab, out textCup);
                if (textCup.text != "?")
                {
                    GameObject trophyObject;
                    cupsTrophies.TryGetValue(ArenaElementType.Lab, out trophyObject);
                    trophyObject.SetActive(true);
                    trophyObject.GetComponent<Renderer>().materials[0].color = division1;
                }
                break;
            case 10:
                cupsTexts.TryGetValue(ArenaElementType.Magma, out textCup);
                if (textCup.text != "?")
                {
                    GameObject trophyObject;
                    cupsTrophies.TryGetValue(ArenaElementType.Magma, out trophyObject);
                    trophyObject.SetActive(true);
                    trophyObject.GetComponent<Renderer>().materials[0].color = division1;
                }
                break;
            case 11:
                cupsTexts.TryGetValue(ArenaElementType.Rock, out textCup);
                if (textCup.text != "?")
                {
                    GameObject trophyObject;
                    cupsTrophies.TryGetValue(ArenaElementType.Rock, out trophyObject);
                    trophyObject.SetActive(true);
                    trophyObject.GetComponent<Renderer>().materials[0].color = division1;
                }
                break;
            // The super cup entries mirror the leagues: 12 is division 3 and 14 is division 1.
            case 12:
                if (superCupsTexts[2].text != "?")
                {
                    superCupTrophy.SetActive(true);
                    rendSC.materials[0].color = division3;
                }
                break;
            case 13:
                if (superCupsTexts[1].text != "?")
                {
                    superCupTrophy.SetActive(true);
                    rendSC.materials[0].color = division2;
                }
                break;
            case 14:
                if (superCupsTexts[0].text != "?")
                {
                    superCupTrophy.SetActive(true);
                    rendSC.materials[0].color = division1;
                }
                break;
        }
    }
    /// <summary>
    /// Deactivates the league mesh, every cup mesh and the super cup mesh so that the next trophy
    /// shown starts from an empty display. It relies on Awake having filled cupsTrophies.
    /// </summary>
    private void HideTrophies()
    {
        leagueTrophy.SetActive(false);

        foreach (GameObject cupObject in cupsTrophies.Values)
        {
            cupObject.SetActive(false);
        }
        superCupTrophy.SetActive(false);
    }
}
