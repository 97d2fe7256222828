/*
 * Holds one match's settings as public fields on a component: the creatures each side uses, the
 * match type, difficulty, rewards, the arena and the opponent's traits.
 */
using UnityEngine;

public class MatchInfo : MonoBehaviour {

    public bool loadCareerCreature;
    public int careerCreatureToLoad;
    public int AiCreatureToLoad;
    public bool usePrefabCreatures;
    public Creature[] prefabPlayerCreatures;
    public AiCreature[] prefabOpponentCreatures;
    public CreatureInfo[] playerCreatures;
    public CreatureInfo[] opponentCreatures;
    public MatchType matchType;
    public MatchCreatureCount matchCreatureCount;
    public MatchDifficulty matchDifficulty;
    public MatchRewards matchRewards;

    /// <summary>
    /// Serializable so that Unity saves the reward values with their defaults. The last three
    /// fields have no initial value and start at zero.
    /// </summary>
    [System.Serializable]
    public class MatchRewards
    {
        public float winBonus = 1400f;
        public float drawBonus = 800f;
        public float loseBonus = 450f;
        public float timeBonus = 2f;
        public float performanceBonus = 2f;
        public float roundBonus = 100f;
        public float resultBonus;
        public float difficultyMultiplier;
        public float matchBonus;
    }
    /// <summary>
    /// The lab uses this as an index into the scene database's battleArenas, except in
    /// TryBeforeYouBuy matches.
    /// </summary>
    public int arenaToLoad;
    public float opponentIntelligence;
    public float opponentAggression;
    public MatchOutcome matchOutcome;
}
