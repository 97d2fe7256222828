/*
 * Identifies menu panels, grouped by the inline comments into main, career, quick match,
 * customiser and misc sections.
 */
using UnityEngine;

public enum MenuPanels
{
    //Main
    CareerOverview, ArenaSelect, CreatureSelect, CreatureMatchup,
    //CareerDetails
    CareerDetailsMenu, TournamentOverview, LeagueOverview, EventDetails,
    //QuickMatch
    QuickMatchSetup, QuickMatchArenaSelect, QuickMatchCreatureSelect, QuickMatchCreatureMatchup,
    //Customiser
    CustomiserOverview, CustomiserCreatureSelect, VisualCustomiser,
    AttachmentSelect, AttachmentCustomise, BaseShapeCustomise, SkillCustomiser, SkillDetails,
    //Misc
    ProfessorMenu, Options, Credits,
    /// <summary>
    /// Values are implicit, so adding a panel partway through renumbers every panel after it.
    /// </summary>
    SkinCustomise,
    GlobalOverlay
}
