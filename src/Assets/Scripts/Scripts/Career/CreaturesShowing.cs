/*
 * Rebuilds the career creature list each time the object is enabled. Old rows are destroyed, the
 * holder is stretched for rows past six, and one prefab row per player creature is filled with its
 * icon, name and level, an alternating background, and an energy bar sized and coloured by
 * remaining energy.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class CreaturesShowing : MonoBehaviour
{
    public GameObject CareerCreaturePrefab;
    public GridLayoutGroup creaturesGrid;

    public CareerManager careerManager;

    public GameObject creaturesHolder;

    public Color32 firstBgColour;
    public Color32 secondBgColour;

    void OnEnable()
    {
        if (creaturesGrid.transform.childCount > 0)
        {
            foreach(Transform creature in creaturesGrid.transform)
            {
                // Destroy takes effect at the end of the frame, so the old rows still exist while
                // the new ones are added below.
                Destroy(creature.gameObject);
            }
        }

        List<CreatureInfo> creatures = careerManager.cblManager.playerInfo.playerCreatures;

        // Six rows fit without stretching; each extra creature moves the holder's bottom edge down
        // 100 units from a base of 30. For 8 creatures extra is 2 and offsetMin.y becomes -170,
        // while for 4 creatures it stays at 30.
        int extraCreatures = creatures.Count - 6;
        if (extraCreatures < 0)
        {
            extraCreatures = 0;
        }

        creaturesHolder.GetComponent<RectTransform>().offsetMin = new Vector2(creaturesHolder.GetComponent<RectTransform>().offsetMin.x, (extraCreatures * -100) + 30);
        for (int i = 0; i < creatures.Count; i++)
        {
            GameObject c = Instantiate(CareerCreaturePrefab);

            // Odd indices get the second colour, so the rows alternate starting with the first
            // colour.
            if (i%2 != 0)
            {
                c.transform.FindChild("Bg").transform.GetComponent<Image>().color = secondBgColour;
            }
            else
            {
                c.transform.FindChild("Bg").transform.GetComponent<Image>().color = firstBgColour;
            }

            c.transform.FindChild("Bg").transform.GetChild(0).GetComponent<Image>().sprite = Sprite.Create(creatures[i].icon, new Rect(0, 0, creatures[i].icon.width, creatures[i].icon.height), new Vector2(0.5f, 0.5f));
            c.transform.FindChild("Bg").transform.GetChild(1).GetComponent<Text>().text = creatures[i].creatureName;

            // The bar width is scaled by energy over max in integer maths, multiplying first: a
            // 200-wide bar at 30 of 120 energy gives 6000 / 120 = 50.
            int healthBarWidth = (int)c.transform.GetChild(0).transform.GetChild(2).GetComponent<RectTransform>().sizeDelta.x * (int)creatures[i].stats.careerEnergy / (int)creatures[i].stats.careerEnergyMax;
            Color healthColour = new Color(67/255.0f,159/255.0f,71/255.0f);
            // The thresholds are checked from lowest to highest: below 0.25, below 0.5, below
            // 0.75, and otherwise the default colour stays.
            if (creatures[i].stats.careerEnergy / creatures[i].stats.careerEnergyMax < 0.25f)
            {
                healthColour = new Color(228 / 255.0f, 57 / 255.0f, 53 / 255.0f);
            }
            else if (creatures[i].stats.careerEnergy / creatures[i].stats.careerEnergyMax < 0.50f)
            {
                healthColour = new Color(238 / 255.0f, 108 / 255.0f, 0 / 255.0f);
            }
            else if (creatures[i].stats.careerEnergy / creatures[i].stats.careerEnergyMax < 0.75f)
            {
                healthColour = new Color(252/255.0f, 215 / 255.0f, 53 / 255.0f);
            }
            c.transform.GetChild(0).transform.GetChild(2).transform.GetChild(0).transform.GetChild(1).transform.GetChild(0).GetComponent<Image>().color = healthColour;
            c.transform.GetChild(0).transform.GetChild(2).transform.GetChild(0).transform.GetChild(1).transform.GetChild(0).GetComponent<RectTransform>().sizeDelta = new Vector2(healthBarWidth, 0);
            
            c.transform.FindChild("Bg").transform.GetChild(3).GetChild(0).GetComponent<Text>().text = creatures[i].stats.level.ToString();

            // SetParent keeps the world transform by default, which can alter the local scale, so
            // the scale is reset to 1 afterwards.
            c.transform.SetParent(creaturesGrid.transform);
            c.transform.localScale = new Vector3(1, 1, 1);
      
        }
    }


}
