/*
 * Turns match events into announcer lines and arena music changes. OnEnable subscribes the
 * handlers to MatchController's static events, OnDisable removes the same set, and each handler
 * forwards to the audio controller reached through arenaController.cblManager. Pausing, resuming,
 * KO and time-up change the music, while round intros, swaps and match results trigger announcer
 * calls.
 */
using UnityEngine;
using System;
using Fabric;

public class ArenaMusicController : MonoBehaviour 
{
    public ArenaController arenaController;
    CBLManager _cblManager;

    Fabric.Component ambientChannel;
    Fabric.Component musicChannel;
    Fabric.Component sfxChannel;

    // Handler subscription for match controller
    void OnEnable()
    {
        // The events are static, so they keep a reference to this component until OnDisable
        // removes the handlers; each += here needs its matching -= there.
        MatchController.onRoundIntro += MatchController_onRoundIntro;
        MatchController.onStartRound += MatchController_onStartRound;
        MatchController.onMatchPaused += MatchController_onMatchPaused;
        MatchController.onMatchResumed += MatchController_onMatchResumed;
        MatchController.onKO += MatchController_onKO;
        MatchController.onTimeUp += MatchController_onTimeUp;
        MatchController.onEndRound += MatchController_onEndRound;
        MatchController.onCreatureSwap += MatchController_onCreatureSwap;
        MatchController.onPostMatch += MatchController_onPostMatch;
        MatchController.onPlayerVictory += MatchController_onPlayerVictory;
        MatchController.onPlayerDefeat += MatchController_onPlayerDefeat;
    }

    /// <summary>
    /// Plays the announcer line, stops the current arena music, then plays the victory or loss
    /// music for matchController._roundResult, so the round result must already be set when
    /// onTimeUp fires. The KO handler below follows the same order.
    /// </summary>
    private void MatchController_onTimeUp()
    {
        arenaController.cblManager.audioController.AnnouncerTimeUp();

        arenaController.cblManager.audioController.ControlArenaMusic(EventAction.StopSound);
        arenaController.cblManager.audioController.PlayArenaMusicVictoryLoss(arenaController.matchController._roundResult);
    }

    private void MatchController_onKO()
    {
        arenaController.cblManager.audioController.AnnouncerKo();

        arenaController.cblManager.audioController.ControlArenaMusic(EventAction.StopSound);
        arenaController.cblManager.audioController.PlayArenaMusicVictoryLoss(arenaController.matchController._roundResult);
    }

    /// <summary>
    /// Rounds 1 and 2 are always announced. The final-round line plays on round 3 only in single
    /// matches and on round 5 only in team matches, so round 4 and a team match's round 3 get no
    /// announcement.
    /// </summary>
    private void MatchController_onRoundIntro()
    {
        switch (arenaController.matchController.roundCounter)
        {
            case 1:
                arenaController.cblManager.audioController.AnnouncerRoundOne();
                break;
            case 2:
                arenaController.cblManager.audioController.AnnouncerRoundTwo();
                break;
            case 3:
                if (arenaController.matchInfo.matchCreatureCount == MatchCreatureCount.Single)
                {
                    arenaController.cblManager.audioController.AnnouncerRoundFinal();
                }
                break;
            case 5:
                if (arenaController.matchInfo.matchCreatureCount == MatchCreatureCount.Team)
                {
                    arenaController.cblManager.audioController.AnnouncerRoundFinal();
                }
                break;
            default:
                break;
        }
    }

    private void MatchController_onStartRound()
    {
        int round = arenaController.matchController.roundCounter;

        // Track numbers stop at 3, so round 5 of a team match plays the same track as round 3.
        if(round > 3)
        {
            round = 3;
        }

        arenaController.cblManager.audioController.PlayArenaMusicTrack(round);
    }

    /// <summary>
    /// Subscribed but empty, so onEndRound and onPostMatch cause no audio.
    /// </summary>
    private void MatchController_onEndRound()
    {
    }

    private void MatchController_onCreatureSwap()
    {
        arenaController.cblManager.audioController.AnnouncerCreatureSwap();
    }

    private void MatchController_onMatchPaused()
    {
        arenaController.cblManager.audioController.ControlArenaMusic(EventAction.PauseSound);
    }

    private void MatchController_onMatchResumed()
    {
        arenaController.cblManager.audioController.ControlArenaMusic(EventAction.UnpauseSound);
    }

    private void MatchController_onPostMatch()
    {
    }

    private void MatchController_onPlayerDefeat()
    {
        arenaController.cblManager.audioController.AnnouncerYouLose();
    }

    private void MatchController_onPlayerVictory()
    {
        arenaController.cblManager.audioController.AnnouncerYouWin();
    }

    void OnDisable()
    {
        MatchController.onRoundIntro -= MatchController_onRoundIntro;
        MatchController.onStartRound -= MatchController_onStartRound;
        MatchController.onMatchPaused -= MatchController_onMatchPaused;
        MatchController.onMatchResumed -= MatchController_onMatchResumed;
        MatchController.onKO -= MatchController_onKO;
        MatchController.onTimeUp -= MatchController_onTimeUp;
        MatchController.onEndRound -= MatchController_onEndRound;
        MatchController.onCreatureSwap -= MatchController_onCreatureSwap;
        MatchController.onPostMatch -= MatchController_onPostMatch;
        MatchController.onPlayerVictory -= MatchController_onPlayerVictory;
        MatchController.onPlayerDefeat -= MatchController_onPlayerDefeat;
    }

    /// <summary>
    /// Copies the GUI music and SFX slider values into the player's options and saves them with
    /// EncryptedXmlSave; it does not apply the volumes itself.
    /// </summary>
    public void SaveSoundOptions()
    {
        arenaController.cblManager.playerInfo.optionsData.musicVolume = arenaController.guiController.musicVolumeSlider.value;
        arenaController.cblManager.playerInfo.optionsData.sfxVolume = arenaController.guiController.sfxVolumeSlider.value;
        arenaController.cblManager.playerInfo.EncryptedXmlSave();
    }

}
