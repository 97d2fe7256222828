/*
 * Holds five achievement ID strings as constants, so callers refer to them by field name instead
 * of repeating the text.
 */
using UnityEngine;

public static class GPGIDs
{
    public const string achievement_win_easy_match = "ACHIEVEMENT_WIN_EASY_MATCH_ID";
    public const string achievement_win_hard_match = "ACHIEVEMENT_WIN_HARD_MATCH_ID";
    public const string achievement_win_first_match = "ACHIEVEMENT_WIN_FIRST_MATCH_ID";
    public const string achievement_congratulation_is_a_creature = "ACHIEVEMENT_CONGRATULATION_IS_A_CREATURE_ID";
    public const string achievement_win_medium_match = "ACHIEVEMENT_WIN_MEDIUM_MATCH_ID";
}
