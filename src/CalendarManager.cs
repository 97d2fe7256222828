/*
 * Draws a month view of the player's match calendar and a strip for the current week, using UI
 * image slots whose sprites show each day's event type. The weeks of the calendar come from the
 * career manager as a flat list, with four weeks per month. ShowCalendar repaints the month grid
 * and calls ShowToday when it reaches today's slot. ShowToday may in turn switch monthToShow back
 * to the current month and redraw. The next and previous month handlers only step monthToShow and
 * redraw.
 */
using UnityEngine;
using UnityEngine.UI;

// A calendar manager component defines how a UI calendar is displayed.
public class CalendarManager : MonoBehaviour {

    public Button NextMonth;
    public Button PreviousMonth;
    public Text Month;
    public Text Season;
    public Text Division;
    public GameObject CalendarGrid;
    public GameObject currentWeekGrid;
    public Sprite leagueSprite;
    public Sprite cupSprite;
    public Sprite superCupSprite;
    public Sprite restSprite;
    /// <summary>
    /// Past days use the same hue as event days but with alpha 150 instead of 255, so they look
    /// faded.
    /// </summary>
    Color _pastColor = new Color32(13, 71, 255, 150);
    Color _eventColor = new Color32(13, 71, 159, 255);
    Color _todayColor = new Color32(80, 171, 221, 255);

    public CareerManager careerManager;
    /// <summary>
    /// Zero-based month index into the calendar; ShowCalendar hides the navigation buttons at 0 and
    /// 4, so the buttons keep it within 0 to 4.
    /// </summary>
    public int monthToShow;

    // shows the month selected by monthToShow, marking past, current and upcoming days
    public void ShowCalendar() {
        PreviousMonth.gameObject.SetActive(true);
        NextMonth.gameObject.SetActive(true);

        if (monthToShow == 0) {
            PreviousMonth.gameObject.SetActive(false);
        } else if (monthToShow == 4) {
            NextMonth.gameObject.SetActive(false);
        }

        Month.text = "Month: " + (monthToShow + 1);
        Season.text = "Season: " + careerManager.GetSeason();
        Division.text = "Division: " + careerManager.GetDivision();

        Image[] calendarSlots = CalendarGrid.GetComponentsInChildren<Image>();

        int calendarPosition = 0;
        // Number of weeks per month, matching the monthToShow*4 week offset used below.
        int monthSize = 4;
        
        Sprite sprite;
        // Slot index of today within its month: the week offset inside the month times the count
        // of DayOfWeek names, plus the day. For example, week 9 in month 2 is the second week of
        // that month, so one full stride of names is added to the day value.
        int today = (careerManager.GetWeek() - (careerManager.GetMonth()*4)) * System.Enum.GetNames(typeof(DayOfWeek)).Length + (int)careerManager.GetDay();


        for (int i = 0; i < monthSize; i++) {
            DayOfWeek day = DayOfWeek.Monday;
            while (true) {
                // Weeks are stored flat, so month 1, week 2 reads row 6; the day's enum value
                // picks the column.
                switch (careerManager.GetPlayerCalendar()[monthToShow*4 + i][(int)day]) {
                    case EventVariety.League:
                        sprite = leagueSprite;
                        break;
                    case EventVariety.Cup:
                        sprite = cupSprite;
                        break;
                    case EventVariety.SuperCup:
                        sprite = superCupSprite;
                        break;
                    default:
                        sprite = restSprite;
                        break;
                }

                if (careerManager.GetMonth() > monthToShow) {
                    calendarSlots[calendarPosition].color = _pastColor;
                } else if (careerManager.GetMonth() == monthToShow) {
                    if (today > calendarPosition) {
                        calendarSlots[calendarPosition].color = _pastColor;
                    } else if (today == calendarPosition) { // today
                        // Here monthToShow equals the current month, so ShowToday colours this
                        // slot and the one before it rather than redrawing.
                        ShowToday();
                    } else {
                        calendarSlots[calendarPosition].color = _eventColor;
                    }
                } else {
                    calendarSlots[calendarPosition].color = _eventColor;
                }

                calendarSlots[calendarPosition].sprite = sprite;
                // Each week fills slots Monday through Friday, and the position advances once more
                // before moving to the next week.
                if (day == DayOfWeek.Friday) {
                    calendarPosition++;
                    break;
                }

                day++;
                calendarPosition++;
            }

        }
    }

	// Highlights today's slot, switching to today's month first if needed
	public void ShowToday() 
	{
        // Happens when another month is being viewed. The redraw reaches today's slot and calls
        // back in with the months now equal, so this branch does not repeat.
        if (monthToShow != careerManager.GetMonth()) { // handle when you look to the past/future and want to go back
            monthToShow = careerManager.GetMonth();
            ShowCalendar();
            return;
        }
        Image[] calendarSlots = CalendarGrid.GetComponentsInChildren<Image>();
        int today = (careerManager.GetWeek() - (careerManager.GetMonth() * 4)) * System.Enum.GetNames(typeof(DayOfWeek)).Length + (int)careerManager.GetDay();
        calendarSlots[today].color = _todayColor;
        if (today > 0) {
            // Repaints yesterday as past in case it was previously highlighted as today.
            calendarSlots[today - 1].color = _pastColor;
        }
    }

    /// <summary>
    /// Fills the current-week strip from the row at the current week. Column i is taken for slot i,
    /// so the strip must have no more slots than the row has entries.
    /// </summary>
    public void ShowNextWeek() {
        EventVariety[][] playerCalendar = careerManager.GetPlayerCalendar();
        int currentWeek = careerManager.GetWeek();
        Image[] calendarSlots = currentWeekGrid.GetComponentsInChildren<Image>();
        for (int i = 0; i < calendarSlots.Length; i++) {
            switch (playerCalendar[currentWeek][i]) {
                case EventVariety.League:
                    calendarSlots[i].sprite = leagueSprite;
                    break;
                case EventVariety.Cup:
                    calendarSlots[i].sprite = cupSprite;
                    break;
                case EventVariety.SuperCup:
                    calendarSlots[i].sprite = superCupSprite;
                    break;
                default:
                    calendarSlots[i].sprite = restSprite;
                    break;
            }
        }
    }

    public void ShowNextMonth() {
        // Has no bounds check of its own; it relies on ShowCalendar hiding the Next button at
        // month 4.
        monthToShow++;
        ShowCalendar();
    }

	public void ShowPreviousMonth() {
        // Has no bounds check of its own; it relies on ShowCalendar hiding the Previous button at
        // month 0.
        monthToShow--;
        ShowCalendar();
    }

}
