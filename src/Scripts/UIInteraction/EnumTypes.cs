/*
 * Three small enums for UI code: the kind of UI element, the stat an upgrade applies to, and which
 * panel is shown.
 */
using UnityEngine;
using UnityEngine.UI;


public enum UIElementType
{
    Text,
    Image
}
public enum UpgradeType
{
    Attack,
    Health,
    Defence,
    Speed
}
/// <summary>
/// NoPanel is 0, so a default UIPanel value means no panel.
/// </summary>
public enum UIPanel
{
    NoPanel,
    QuickBattle,
    QuickBattleCreatureCount,
    Career,
    Options,
    MatchOverview,
    ArenaSelect,
    AttractMode,
    Creature,
    SpliceOmatic,
    AttachmentSelect,
    TweakAttachment,
    AttachmentColour,
    AttachmentColourCloseup,
    SkillSelect,
    SaveChanges
}
