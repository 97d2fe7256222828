/*
 * Drives the game's audio through the Fabric middleware: it loads and unloads groups of audio
 * prefabs under named channel components, posts named events to play, stop, fade or switch sounds,
 * and sets channel volume and pitch. Start caches the three channel components and the parent's
 * CBLManager, so the volume, pitch, settings and save calls need Start to have run first. In the
 * lab, LoadAudioForMainLab loads the menu tracks, and the StateEnter methods cross-fade among
 * three menu themes. For a match, PrepareBattleAudio loads the arena, creature, announcer and UI
 * sets, the play methods post events during the match, and UnloadBattleAudio removes most of what
 * was loaded. The creature and cooldown methods set pitch on components cached by
 * LoadCreatureAudio and LoadUISFX, so those loaders must run before them.
 */
using UnityEngine;
using System.Collections;
using Fabric;
using Component = Fabric.Component;

/// <summary>
/// Lives under a parent that carries CBLManager. Most public methods are thin wrappers that post a
/// named event or load or unload named assets, so every string must match the names set up in
/// Fabric.
/// </summary>
public class AudioController : MonoBehaviour
{
    /// <summary>
    /// Found on the parent in Start and used only by SaveSoundOptions, to reach the player's
    /// options data and save it.
    /// </summary>
    private CBLManager _cblManager;

    /// <summary>
    /// GameObject passed as the target of the posted events; the IsEventActive checks in the
    /// StateEnter methods also query against it.
    /// </summary>
    public GameObject fabric;

    /// <summary>
    /// Channel components cached by name in Start; the volume, pitch, settings and save methods all
    /// go through these three and throw if Start has not run or a lookup found nothing.
    /// </summary>
    private Component _ambientChannel;
    private Component _musicChannel;
    private Component _sfxChannel;

    /// <summary>
    /// Menu theme components, fetched lazily by their StateEnter methods and then reused; while a
    /// field is null, each call to its method tries the lookup again.
    /// </summary>
    private Component _titleTheme;
    private Component _customisingTheme;
    private Component _battleCareerTheme;

    /// <summary>
    /// Creature voice components filled by LoadCreatureAudio; each Creature method writes Pitch on
    /// one of these before posting, so those methods need LoadCreatureAudio to have run first.
    /// </summary>
    private Component _positiveComponent;
    private Component _grrComponent;
    private Component _ohComponent;
    private Component _ouchComponent;
    private Component _sniggerComponent;
    private Component _negativeComponent;
    private Component _wheeComponent;
    /// <summary>
    /// Filled by LoadUISFX and read only by PlayCooldownComplete to set the pitch.
    /// </summary>
    private Component _cooldownComponent;

    private void Start()
    {
        // transform.parent must exist, or this line throws; if the parent has no CBLManager the
        // field stays null and only SaveSoundOptions fails, later.
        _cblManager = transform.parent.GetComponent<CBLManager>();

        // Lookups use the full channel name, so renaming a channel in Fabric leaves the field null
        // and the setters below throw.
        _ambientChannel = FabricManager.Instance.GetComponentByName("AudioManager_Channel : Ambience");
        _musicChannel = FabricManager.Instance.GetComponentByName("AudioManager_Channel : Music");
        _sfxChannel = FabricManager.Instance.GetComponentByName("AudioManager_Channel : SFX");
    }

    /// <summary>
    /// Ambient and SFX both take the stored sfxVolume, and music takes musicVolume, in line with
    /// SaveSoundOptions, which stores only those two values. For example, musicVolume 0.4 with
    /// sfxVolume 0.8 leaves ambient and SFX at 0.8 and music at 0.4.
    /// </summary>
    public void LoadAudioSettings(OptionsData optionsData)
    {
        _ambientChannel.Volume = optionsData.sfxVolume;
        _sfxChannel.Volume = optionsData.sfxVolume;
        _musicChannel.Volume = optionsData.musicVolume;
    }

    /// <summary>
    /// Posts any action (play, stop, fade in or fade out) on the main theme event; the StateEnter
    /// methods and LoadAndPlayArenaIntroMusic use it to start and stop the title music.
    /// </summary>
    public void ControlTitleTheme(EventAction action)
    {
        EventManager.Instance.PostEvent("LabMusicMainTheme", action, fabric);
    }

    /// <summary>
    /// Loads the two menu music prefabs and the lab UI effects, each under the group component
    /// named by the second argument. As the unload and lookup strings in this class show, the
    /// resulting component is named group + "_" + prefab file name: loading ".../LabMusic _
    /// Customisation" under "AudioManager_Channel : Music_Type : Menu" gives "AudioManager_Channel
    /// : Music_Type : Menu_LabMusic _ Customisation". The main theme is not loaded here;
    /// StateEnterMainTheme only looks it up.
    /// </summary>
    public void LoadAudioForMainLab()
    {
        // These two menu tracks are the ones that StateEnterCustomisingTheme and
        // StateEnterBattleTheme look up and that UnloadCustomisationAndBattleThemes removes.
        FabricManager.Instance.LoadAsset("Audio/Prefabs/Music/LabMusic _ Customisation",
            "AudioManager_Channel : Music_Type : Menu");
        FabricManager.Instance.LoadAsset("Audio/Prefabs/Music/LabMusic _ QuickBattle_Career",
            "AudioManager_Channel : Music_Type : Menu");
        FabricManager.Instance.LoadAsset("Audio/Prefabs/UI/UI _ PurchaseCreature",
            "AudioManager_Channel : SFX_Type : UI");
        FabricManager.Instance.LoadAsset("Audio/Prefabs/UI/UI _ ArenaDoor",
            "AudioManager_Channel : SFX_Type : UI");
        FabricManager.Instance.LoadAsset("Audio/Prefabs/UI/UI _ AttachmentSlider",
            "AudioManager_Channel : SFX_Type : UI");
        FabricManager.Instance.LoadAsset("Audio/Prefabs/UI/UI _ BattleEnterSharpLongTail",
            "AudioManager_Channel : SFX_Type : UI");
        FabricManager.Instance.LoadAsset("Audio/Prefabs/UI/UI _ ButtonPos",
            "AudioManager_Channel : SFX_Type : UI");
        FabricManager.Instance.LoadAsset("Audio/Prefabs/UI/UI _ DnaPurchase",
            "AudioManager_Channel : SFX_Type : UI");
        FabricManager.Instance.LoadAsset("Audio/Prefabs/UI/UI _ LevelUp",
            "AudioManager_Channel : SFX_Type : UI");
        FabricManager.Instance.LoadAsset("Audio/Prefabs/UI/UI _ MonitorStaticTinyBurst",
            "AudioManager_Channel : SFX_Type : UI");
        FabricManager.Instance.LoadAsset("Audio/Prefabs/UI/UI _ OpponentFound",
            "AudioManager_Channel : SFX_Type : UI");
        FabricManager.Instance.LoadAsset("Audio/Prefabs/UI/UI _ RoundOverLose1",
            "AudioManager_Channel : SFX_Type : UI");
        FabricManager.Instance.LoadAsset("Audio/Prefabs/UI/UI _ RoundOverLose2",
            "AudioManager_Channel : SFX_Type : UI");
        FabricManager.Instance.LoadAsset("Audio/Prefabs/UI/UI _ RoundOverWin1",
            "AudioManager_Channel : SFX_Type : UI");
        FabricManager.Instance.LoadAsset("Audio/Prefabs/UI/UI _ RoundOverWin2",
            "AudioManager_Channel : SFX_Type : UI");
        FabricManager.Instance.LoadAsset("Audio/Prefabs/UI/UI _ ScrollTick",
            "AudioManager_Channel : SFX_Type : UI");
        FabricManager.Instance.LoadAsset("Audio/Prefabs/UI/UI _ ShapeFillingFull",
            "AudioManager_Channel : SFX_Type : UI");
        FabricManager.Instance.LoadAsset("Audio/Prefabs/UI/UI _ ShapeFillingLoop",
            "AudioManager_Channel : SFX_Type : UI");
        FabricManager.Instance.LoadAsset("Audio/Prefabs/UI/UI _ SpliceNEWArmDown",
            "AudioManager_Channel : SFX_Type : UI");
        FabricManager.Instance.LoadAsset("Audio/Prefabs/UI/UI _ SpliceNEWArmUp",
            "AudioManager_Channel : SFX_Type : UI");
        FabricManager.Instance.LoadAsset("Audio/Prefabs/UI/UI _ SpliceNEWDoorClose",
            "AudioManager_Channel : SFX_Type : UI");
        FabricManager.Instance.LoadAsset("Audio/Prefabs/UI/UI _ SpliceNEWDoorOpen",
            "AudioManager_Channel : SFX_Type : UI");
        FabricManager.Instance.LoadAsset("Audio/Prefabs/UI/UI _ SpliceNEWNeedleIn",
            "AudioManager_Channel : SFX_Type : UI");
        FabricManager.Instance.LoadAsset("Audio/Prefabs/UI/UI _ SpliceNEWNeedleOut",
            "AudioManager_Channel : SFX_Type : UI");
        FabricManager.Instance.LoadAsset("Audio/Prefabs/UI/UI _ SpliceNEWPlatformDown",
            "AudioManager_Channel : SFX_Type : UI");
        FabricManager.Instance.LoadAsset("Audio/Prefabs/UI/UI _ SpliceNEWPlatformUp",
            "AudioManager_Channel : SFX_Type : UI");
        FabricManager.Instance.LoadAsset("Audio/Prefabs/UI/UI _ SpliceNEWRay1",
            "AudioManager_Channel : SFX_Type : UI");
        FabricManager.Instance.LoadAsset("Audio/Prefabs/UI/UI _ TileDrop",
            "AudioManager_Channel : SFX_Type : UI");
        FabricManager.Instance.LoadAsset("Audio/Prefabs/UI/UI _ TilePickUp",
            "AudioManager_Channel : SFX_Type : UI");
        FabricManager.Instance.LoadAsset("Audio/Prefabs/UI/UI _ Unlock1",
            "AudioManager_Channel : SFX_Type : UI");
        FabricManager.Instance.LoadAsset("Audio/Prefabs/UI/UI _ Unlock2",
            "AudioManager_Channel : SFX_Type : UI");
        FabricManager.Instance.LoadAsset("Audio/Prefabs/UI/UI _ Unlock3",
            "AudioManager_Channel : SFX_Type : UI");
    }

    /// <summary>
    /// Same pass-through as ControlTitleTheme, but for the customisation track;
    /// PlayNewCreatureTheme's coroutine also uses it to restart that track.
    /// </summary>
    public void ControlCustomisationTheme(EventAction action)
    {
        EventManager.Instance.PostEvent("LabMusicCustomisation", action, fabric);
    }

    /// <summary>
    /// Pass-through for the quick battle and career track; every StateEnter method except
    /// StateEnterBattleTheme fades this track out through it.
    /// </summary>
    public void ControlBattleCareerTheme(EventAction action)
    {
        EventManager.Instance.PostEvent("LabMusicQuickBattleCareer", action, fabric);
    }

    /// <summary>
    /// Unloads the two menu tracks by their derived names (group + "_" + prefab name), which match
    /// what LoadAudioForMainLab loaded; the main theme is left untouched.
    /// </summary>
    public void UnloadCustomisationAndBattleThemes()
    {
        FabricManager.Instance.UnloadAsset("AudioManager_Channel : Music_Type : Menu_LabMusic _ Customisation", false);
        FabricManager.Instance.UnloadAsset("AudioManager_Channel : Music_Type : Menu_LabMusic _ QuickBattle_Career", false);
    }

    /// <summary>
    /// Makes the main theme the audible menu track and fades the other two out. A child AudioSource
    /// on the theme component is read as a sign that the theme has started. With no AudioSource,
    /// PlaySound is posted only if the event is not already active, so repeated calls don't stack
    /// plays. With an AudioSource whose volume is below 1, a fade-in is set and play is posted
    /// again, which brings back a faded track. At full volume nothing is posted for this theme.
    /// </summary>
    public void StateEnterMainTheme()
    {
        // Cached lookup; it is retried on each call until it succeeds.
        if (_titleTheme == null)
        {
            _titleTheme = FabricManager.Instance.GetComponentByName("AudioManager_Channel : Music_Type : Menu_LabMusic _ MainTheme");
        }
        // If the component is still missing, nothing happens, including the fade-outs of the other
        // themes below.
        if (_titleTheme != null)
        {
            AudioSource audioSource = _titleTheme.GetComponentInChildren<AudioSource>();
            if (audioSource == null)
            {
                if (!EventManager.Instance.IsEventActive("LabMusicMainTheme", fabric))
                {
                    ControlTitleTheme(EventAction.PlaySound);
                }
            }
            else if (_titleTheme.GetComponentInChildren<AudioSource>().volume < 1.0f)
            {
                // Covers a track that another StateEnter call has faded down. For example, a
                // volume of 0.3 partway through a fade-out leads to fade-in, then play.
                ControlTitleTheme(EventAction.SetFadeIn);
                ControlTitleTheme(EventAction.PlaySound);
            }

            // Posted on every successful call, whatever state the other two themes are in.
            ControlBattleCareerTheme(EventAction.SetFadeOut);
            ControlCustomisationTheme(EventAction.SetFadeOut);
        }
    }

    /// <summary>
    /// Same scheme as StateEnterMainTheme, applied to the customisation track, but on the faded
    /// path play is posted before the fade-in. The title and battle themes are faded out.
    /// </summary>
    public void StateEnterCustomisingTheme()
    {
        if (_customisingTheme == null)
        {
            _customisingTheme = FabricManager.Instance.GetComponentByName("AudioManager_Channel : Music_Type : Menu_LabMusic _ Customisation");
        }
        if (_customisingTheme != null)
        {
            AudioSource audioSource = _customisingTheme.GetComponentInChildren<AudioSource>();
            if (audioSource == null)
            {
                if (!EventManager.Instance.IsEventActive("LabMusicCustomisation", fabric))
                {
                    ControlCustomisationTheme(EventAction.PlaySound);
                }
            }
            else if (_customisingTheme.GetComponentInChildren<AudioSource>().volume < 1.0f)
            {
                ControlCustomisationTheme(EventAction.PlaySound);
                ControlCustomisationTheme(EventAction.SetFadeIn);
            }

            ControlTitleTheme(EventAction.SetFadeOut);
            ControlBattleCareerTheme(EventAction.SetFadeOut);
        }
    }

    /// <summary>
    /// Same scheme for the quick battle and career track, with the fade-in set before play; the
    /// title and customisation themes are faded out.
    /// </summary>
    public void StateEnterBattleTheme()
    {
        if (_battleCareerTheme == null)
        {
            _battleCareerTheme = FabricManager.Instance.GetComponentByName("AudioManager_Channel : Music_Type : Menu_LabMusic _ QuickBattle_Career");
        }
        if (_battleCareerTheme != null)
        {
            AudioSource audioSource = _battleCareerTheme.GetComponentInChildren<AudioSource>();
            if (audioSource == null)
            {
                if (!EventManager.Instance.IsEventActive("LabMusicQuickBattleCareer", fabric))
                {
                    ControlBattleCareerTheme(EventAction.PlaySound);
                }
            }
            else if (_battleCareerTheme.GetComponentInChildren<AudioSource>().volume < 1.0f)
            {
                ControlBattleCareerTheme(EventAction.SetFadeIn);
                ControlBattleCareerTheme(EventAction.PlaySound);
            }

            ControlTitleTheme(EventAction.SetFadeOut);
            ControlCustomisationTheme(EventAction.SetFadeOut);
        }
    }

    /// <summary>
    /// Fades out all three menu themes, plays the purchase sting, then starts a coroutine that
    /// brings the customisation theme back later.
    /// </summary>
    public void PlayNewCreatureTheme()
    {
        ControlTitleTheme(EventAction.SetFadeOut);
        ControlCustomisationTheme(EventAction.SetFadeOut);
        ControlBattleCareerTheme(EventAction.SetFadeOut);

        EventManager.Instance.PostEvent("PurchaseCreature", EventAction.PlaySound, fabric);

        // The coroutine runs on this MonoBehaviour, so disabling or destroying this object stops
        // it and the customisation theme is not restarted.
        StartCoroutine(FadeInAfterPurchaseCreature());
    }

    private IEnumerator FadeInAfterPurchaseCreature()
    {
        // Waits 9 seconds of scaled game time, because WaitForSeconds follows Time.timeScale.
        // Afterwards only PlaySound is posted, with no fade-in. Two calls to PlayNewCreatureTheme
        // within the wait start two coroutines, and each one posts play.
        yield return new WaitForSeconds(9.0f);
        ControlCustomisationTheme(EventAction.PlaySound);
    }

    public void PlayMonitorStatic()
    {
        EventManager.Instance.PostEvent("MonitorStaticTinyBurst", EventAction.PlaySound, fabric);
    }

    /// <summary>
    /// The button, tick and splice methods from here on each post one fixed event name with
    /// PlaySound on the fabric object; renaming an event in Fabric means changing its string here.
    /// </summary>
    public void PlayButtonPositive()
    {
        EventManager.Instance.PostEvent("UI-ButtonPositive", EventAction.PlaySound, fabric);
    }

    public void PlayButtonDoublePositive()
    {
        EventManager.Instance.PostEvent("UI-ButtonDoublePositive", EventAction.PlaySound, fabric);
    }

    public void PlayButtonNegative()
    {
        EventManager.Instance.PostEvent("UI-ButtonNegative", EventAction.PlaySound, fabric);
    }

    public void PlayButtonDoubleNegative()
    {
        EventManager.Instance.PostEvent("UI-ButtonDoubleNegative", EventAction.PlaySound, fabric);
    }

    public void PlayScrollTick()
    {
        EventManager.Instance.PostEvent("ScrollTick", EventAction.PlaySound, fabric);
    }

    /// <summary>
    /// Posts the same ScrollTick event as PlayScrollTick.
    /// </summary>
    public void PlaySlider()
    {
        EventManager.Instance.PostEvent("ScrollTick", EventAction.PlaySound, fabric);
    }

    public void PlayOpponentFound()
    {
        EventManager.Instance.PostEvent("UI-OpponentFound", EventAction.PlaySound, fabric);
    }

    public void PlayBattleSetUpComplete()
    {
        EventManager.Instance.PostEvent("BattleEnterSharpLongTail", EventAction.PlaySound, fabric);
    }

    public void PlaySpliceOMaticDoorOpen()
    {
        EventManager.Instance.PostEvent("SpliceNEWDoorOpen", EventAction.PlaySound, fabric);
    }

    public void PlaySpliceOMaticDoorClose()
    {
        EventManager.Instance.PostEvent("SpliceNewDoorClose", EventAction.PlaySound, fabric);
    }

    public void PlaySpliceOMaticPlatformUp()
    {
        EventManager.Instance.PostEvent("SpliceNEWPlatformUp", EventAction.PlaySound, fabric);
    }

    public void PlaySpliceOMaticPlatformDown()
    {
        EventManager.Instance.PostEvent("SpliceNEWPlatformDown", EventAction.PlaySound, fabric);
    }

    public void PlaySpliceOMaticArmUp()
    {
        EventManager.Instance.PostEvent("SpliceNEWArmUp", EventAction.PlaySound, fabric);
    }

    public void PlaySpliceOMaticArmDown()
    {
        EventManager.Instance.PostEvent("SpliceNEWArmDown", EventAction.PlaySound, fabric);
    }

    public void PlaySpliceOMaticNeedleIn()
    {
        EventManager.Instance.PostEvent("SpliceNEWNeedleIn", EventAction.PlaySound, fabric);
    }

    public void PlaySpliceOMaticNeedleOut()
    {
        EventManager.Instance.PostEvent("SpliceNEWNeedleOut", EventAction.PlaySound, fabric);
    }

    /// <summary>
    /// Starts the looping fill sound; StopSpliceOMaticShapeGooLoop posts StopSound on the same
    /// event name, so each start needs a matching stop call.
    /// </summary>
    public void PlaySpliceOMaticShapeGooLoop()
    {
        EventManager.Instance.PostEvent("ShapeFillingLoop", EventAction.PlaySound, fabric);
    }

    public void StopSpliceOMaticShapeGooLoop()
    {
        EventManager.Instance.PostEvent("ShapeFillingLoop", EventAction.StopSound, fabric);
    }

    public void PlaySpliceOMaticShapeFull()
    {
        EventManager.Instance.PostEvent("ShapeFillingFull", EventAction.PlaySound, fabric);
    }

    /// <summary>
    /// Loads everything a match needs before play starts: ambience and music for arenaType, intro
    /// music for match types other than TestMode and Tutorial, creature voices, announcer lines and
    /// battle UI effects. UnloadBattleAudio, given the same arenaType, removes all of these except
    /// the creature voices. LoadCreatureAudio and LoadUISFX also fill the components that the
    /// Creature methods and PlayCooldownComplete write to, so those methods must wait for this call
    /// or for a direct call to those loaders.
    /// </summary>
    public void PrepareBattleAudio(ArenaController.ArenaType arenaType, MatchInfo matchInfo)
    {
        LoadArenaTracks(arenaType);

        // TestMode and Tutorial skip the intro load, so in those modes the title theme is not
        // stopped here either; tutorial music has its own loader, LoadTutorialMusic.
        if (matchInfo.matchType != MatchType.TestMode && matchInfo.matchType != MatchType.Tutorial)
        {
            LoadAndPlayArenaIntroMusic();
        }

        LoadCreatureAudio();

        LoadAnnouncer();

        LoadUISFX();
    }

    /// <summary>
    /// Picks the ambience and music prefab pair for the arena and loads both under Arena groups, so
    /// UnloadBattleAudio can remove them by their derived names. For example, Hydro loads "Arena _
    /// HydroAmbience" and "Arena _ HydroMusic". A type not listed here falls through the switch and
    /// loads nothing.
    /// </summary>
    private void LoadArenaTracks(ArenaController.ArenaType arenaType)
    {
        switch (arenaType)
        {
            case ArenaController.ArenaType.Animal:
                FabricManager.Instance.LoadAsset("Audio/Prefabs/Ambience/Arena _ AnimalAmbience",
                    "AudioManager_Channel : Ambience_Type : Arena");
                FabricManager.Instance.LoadAsset("Audio/Prefabs/Music/Arena _ AnimalMusic",
                    "AudioManager_Channel : Music_Type : Arena");
                break;
            case ArenaController.ArenaType.Avian:
                FabricManager.Instance.LoadAsset("Audio/Prefabs/Ambience/Arena _ AvianAmbience",
                    "AudioManager_Channel : Ambience_Type : Arena");
                FabricManager.Instance.LoadAsset("Audio/Prefabs/Music/Arena _ AvianMusic",
                    "AudioManager_Channel : Music_Type : Arena");
                break;
            case ArenaController.ArenaType.Botanical:
                FabricManager.Instance.LoadAsset("Audio/Prefabs/Ambience/Arena _ BotanicalAmbience",
                    "AudioManager_Channel : Ambience_Type : Arena");
                FabricManager.Instance.LoadAsset("Audio/Prefabs/Music/Arena _ BotanicalMusic",
                    "AudioManager_Channel : Music_Type : Arena");
                break;
            case ArenaController.ArenaType.Electro:
                FabricManager.Instance.LoadAsset("Audio/Prefabs/Ambience/Arena _ ElectroAmbience",
                    "AudioManager_Channel : Ambience_Type : Arena");
                FabricManager.Instance.LoadAsset("Audio/Prefabs/Music/Arena _ ElectroMusic",
                    "AudioManager_Channel : Music_Type : Arena");
                break;
            case ArenaController.ArenaType.Hydro:
                FabricManager.Instance.LoadAsset("Audio/Prefabs/Ambience/Arena _ HydroAmbience",
                    "AudioManager_Channel : Ambience_Type : Arena");
                FabricManager.Instance.LoadAsset("Audio/Prefabs/Music/Arena _ HydroMusic",
                    "AudioManager_Channel : Music_Type : Arena");
                break;
            case ArenaController.ArenaType.Ice:
                FabricManager.Instance.LoadAsset("Audio/Prefabs/Ambience/Arena _ IceAmbience",
                    "AudioManager_Channel : Ambience_Type : Arena");
                FabricManager.Instance.LoadAsset("Audio/Prefabs/Music/Arena _ IceMusic",
                    "AudioManager_Channel : Music_Type : Arena");
                break;
            case ArenaController.ArenaType.Lab:
                FabricManager.Instance.LoadAsset("Audio/Prefabs/Ambience/Arena _ LabAmbience",
                    "AudioManager_Channel : Ambience_Type : Arena");
                FabricManager.Instance.LoadAsset("Audio/Prefabs/Music/Arena _ LabMusic",
                    "AudioManager_Channel : Music_Type : Arena");
                break;
            case ArenaController.ArenaType.Magma:
                FabricManager.Instance.LoadAsset("Audio/Prefabs/Ambience/Arena _ MagmaAmbience",
                    "AudioManager_Channel : Ambience_Type : Arena");
                FabricManager.Instance.LoadAsset("Audio/Prefabs/Music/Arena _ MagmaMusic",
                    "AudioManager_Channel : Music_Type : Arena");
                break;
            case ArenaController.ArenaType.Rock:
                FabricManager.Instance.LoadAsset("Audio/Prefabs/Ambience/Arena _ RockAmbience",
                    "AudioManager_Channel : Ambience_Type : Arena");
                FabricManager.Instance.LoadAsset("Audio/Prefabs/Music/Arena _ RockMusic",
                    "AudioManager_Channel : Music_Type : Arena");
                break;
        }
    }

    /// <summary>
    /// Loads the intro track under the arena music group and stops the title theme; no play event
    /// for the intro is posted in this method.
    /// </summary>
    private void LoadAndPlayArenaIntroMusic()
    {
        FabricManager.Instance.LoadAsset("Audio/Prefabs/Music/Arena _ IntroMusic",
            "AudioManager_Channel : Music_Type : Arena");
        ControlTitleTheme(EventAction.StopSound);
    }

    /// <summary>
    /// Not called by PrepareBattleAudio. UnloadBattleAudio unloads the tutorial track on every
    /// call, whether or not it was loaded.
    /// </summary>
    public void LoadTutorialMusic()
    {
        FabricManager.Instance.LoadAsset("Audio/Prefabs/Music/Arena _ TutorialMusic",
            "AudioManager_Channel : Music_Type : Arena");
    }

    /// <summary>
    /// Loads seven creature voice prefabs, then caches their components by derived name. The
    /// lookups come after all the loads, because each one names a component that a load above adds.
    /// </summary>
    public void LoadCreatureAudio()
    {
        FabricManager.Instance.LoadAsset("Audio/Prefabs/Creature/Creature _ CreatureVOPositive",
            "AudioManager_Channel : SFX_Type : Creature");
        FabricManager.Instance.LoadAsset("Audio/Prefabs/Creature/Creature _ Grr",
            "AudioManager_Channel : SFX_Type : Creature");
        FabricManager.Instance.LoadAsset("Audio/Prefabs/Creature/Creature _ Oh",
            "AudioManager_Channel : SFX_Type : Creature");
        FabricManager.Instance.LoadAsset("Audio/Prefabs/Creature/Creature _ Ouch",
            "AudioManager_Channel : SFX_Type : Creature");
        FabricManager.Instance.LoadAsset("Audio/Prefabs/Creature/Creature _ Snigger",
            "AudioManager_Channel : SFX_Type : Creature");
        FabricManager.Instance.LoadAsset("Audio/Prefabs/Creature/Creature _ VONegative",
            "AudioManager_Channel : SFX_Type : Creature");
        FabricManager.Instance.LoadAsset("Audio/Prefabs/Creature/Creature _ Whee",
            "AudioManager_Channel : SFX_Type : Creature");
     
        // For example, loading "Creature _ Grr" under "AudioManager_Channel : SFX_Type : Creature"
        // yields "AudioManager_Channel : SFX_Type : Creature_Creature _ Grr", the name looked up
        // here.
        _positiveComponent = FabricManager.Instance.GetComponentByName(
            "AudioManager_Channel : SFX_Type : Creature_Creature _ CreatureVOPositive");
        _grrComponent = FabricManager.Instance.GetComponentByName(
            "AudioManager_Channel : SFX_Type : Creature_Creature _ Grr");
        _ohComponent = FabricManager.Instance.GetComponentByName(
            "AudioManager_Channel : SFX_Type : Creature_Creature _ Oh");
        _ouchComponent = FabricManager.Instance.GetComponentByName(
            "AudioManager_Channel : SFX_Type : Creature_Creature _ Ouch");
        _sniggerComponent = FabricManager.Instance.GetComponentByName(
            "AudioManager_Channel : SFX_Type : Creature_Creature _ Snigger");
        _negativeComponent = FabricManager.Instance.GetComponentByName(
            "AudioManager_Channel : SFX_Type : Creature_Creature _ VONegative");
        _wheeComponent = FabricManager.Instance.GetComponentByName(
            "AudioManager_Channel : SFX_Type : Creature_Creature _ Whee");
    }

    /// <summary>
    /// Loads the round-result, DNA tally, cooldown and dash effects. The round-over prefabs come
    /// from the SFX folder, but only the file name enters the component name, so their names equal
    /// the ones LoadAudioForMainLab derives from the UI folder.
    /// </summary>
    public void LoadUISFX()
    {
        FabricManager.Instance.LoadAsset("Audio/Prefabs/SFX/UI _ RoundOverWin1",
            "AudioManager_Channel : SFX_Type : UI");
        FabricManager.Instance.LoadAsset("Audio/Prefabs/SFX/UI _ RoundOverWin2",
            "AudioManager_Channel : SFX_Type : UI");
        FabricManager.Instance.LoadAsset("Audio/Prefabs/SFX/UI _ RoundOverWin3",
            "AudioManager_Channel : SFX_Type : UI");
        FabricManager.Instance.LoadAsset("Audio/Prefabs/SFX/UI _ RoundOverLose1",
            "AudioManager_Channel : SFX_Type : UI");
        FabricManager.Instance.LoadAsset("Audio/Prefabs/SFX/UI _ RoundOverLose2",
            "AudioManager_Channel : SFX_Type : UI");
        FabricManager.Instance.LoadAsset("Audio/Prefabs/UI/UI _ DNATally2",
            "AudioManager_Channel : SFX_Type : UI");
        FabricManager.Instance.LoadAsset("Audio/Prefabs/UI/UI _ DNATally3",
            "AudioManager_Channel : SFX_Type : UI");
        FabricManager.Instance.LoadAsset("Audio/Prefabs/UI/UI _ CooldownComplete",
            "AudioManager_Channel : SFX_Type : UI");
        // Placed right after the cooldown load because it looks up the component that load
        // produces; the cached reference is read by PlayCooldownComplete.
        _cooldownComponent = FabricManager.Instance.GetComponentByName(
            "AudioManager_Channel : SFX_Type : UI_UI _ CooldownComplete");
        FabricManager.Instance.LoadAsset("Audio/Prefabs/UI/UI _ DashDepleted",
            "AudioManager_Channel : SFX_Type : UI");
    }

    /// <summary>
    /// Loads the ten announcer lines; UnloadBattleAudio removes the same ten by their derived
    /// names.
    /// </summary>
    public void LoadAnnouncer()
    {
        FabricManager.Instance.LoadAsset("Audio/Prefabs/Announcer/Announcer _ RoundOne",
            "AudioManager_Channel : SFX_Type : Announcer");
        FabricManager.Instance.LoadAsset("Audio/Prefabs/Announcer/Announcer _ RoundTwo",
            "AudioManager_Channel : SFX_Type : Announcer");
        FabricManager.Instance.LoadAsset("Audio/Prefabs/Announcer/Announcer _ RoundFinal",
            "AudioManager_Channel : SFX_Type : Announcer");
        FabricManager.Instance.LoadAsset("Audio/Prefabs/Announcer/Announcer _ Battle",
            "AudioManager_Channel : SFX_Type : Announcer");
        FabricManager.Instance.LoadAsset("Audio/Prefabs/Announcer/Announcer _ TimeUp",
            "AudioManager_Channel : SFX_Type : Announcer");
        FabricManager.Instance.LoadAsset("Audio/Prefabs/Announcer/Announcer _ Ko",
            "AudioManager_Channel : SFX_Type : Announcer");
        FabricManager.Instance.LoadAsset("Audio/Prefabs/Announcer/Announcer _ Draw",
            "AudioManager_Channel : SFX_Type : Announcer");
        FabricManager.Instance.LoadAsset("Audio/Prefabs/Announcer/Announcer _ YouWin",
            "AudioManager_Channel : SFX_Type : Announcer");
        FabricManager.Instance.LoadAsset("Audio/Prefabs/Announcer/Announcer _ YouLose",
            "AudioManager_Channel : SFX_Type : Announcer");
        FabricManager.Instance.LoadAsset("Audio/Prefabs/Announcer/Announcer _ CreatureSwap",
            "AudioManager_Channel : SFX_Type : Announcer");
    }

    /// <summary>
    /// Stops arena music and ambience, then unloads the intro and tutorial music, the arena pair
    /// for arenaType, the battle UI effects and the announcer lines. Creature voices loaded by
    /// LoadCreatureAudio are not unloaded here. Pass the same arenaType that PrepareBattleAudio
    /// received; a different one unloads another arena's names and leaves the loaded pair in place.
    /// </summary>
    public void UnloadBattleAudio(ArenaController.ArenaType arenaType)
    {
        EventManager.Instance.PostEvent("ArenaMusic", EventAction.StopSound, fabric);
        // The event name is built from the enum name, so ArenaType.Ice gives "IceAmbience".
        EventManager.Instance.PostEvent(arenaType + "Ambience", EventAction.StopSound, gameObject);
        FabricManager.Instance.UnloadAsset("AudioManager_Channel : Music_Type : Arena_Arena _ IntroMusic", false);
        FabricManager.Instance.UnloadAsset("AudioManager_Channel : Music_Type : Arena_Arena _ TutorialMusic", false);

        switch (arenaType)
        {
            case ArenaController.ArenaType.Animal:
                FabricManager.Instance.UnloadAsset("AudioManager_Channel : Music_Type : Arena_Arena _ AnimalMusic", false);
                FabricManager.Instance.UnloadAsset("AudioManager_Channel : Ambience_Type : Arena_Arena _ AnimalAmbience", false);
                break;
            case ArenaController.ArenaType.Avian:
                FabricManager.Instance.UnloadAsset("AudioManager_Channel : Music_Type : Arena_Arena _ AvianMusic", false);
                FabricManager.Instance.UnloadAsset("AudioManager_Channel : Ambience_Type : Arena_Arena _ AvianAmbience", false);
                break;
            case ArenaController.ArenaType.Botanical:
                FabricManager.Instance.UnloadAsset("AudioManager_Channel : Music_Type : Arena_Arena _ BotanicalMusic", false);
                FabricManager.Instance.UnloadAsset("AudioManager_Channel : Ambience_Type : Arena_Arena _ BotanicalAmbience", false);
                break;
            case ArenaController.ArenaType.Electro:
                FabricManager.Instance.UnloadAsset("AudioManager_Channel : Music_Type : Arena_Arena _ ElectroMusic", false);
                FabricManager.Instance.UnloadAsset("AudioManager_Channel : Ambience_Type : Arena_Arena _ ElectroAmbience", false);
                break;
            case ArenaController.ArenaType.Hydro:
                FabricManager.Instance.UnloadAsset("AudioManager_Channel : Music_Type : Arena_Arena _ HydroMusic", false);
                FabricManager.Instance.UnloadAsset("AudioManager_Channel : Ambience_Type : Arena_Arena _ HydroAmbience", false);
                break;
            case ArenaController.ArenaType.Ice:
                FabricManager.Instance.UnloadAsset("AudioManager_Channel : Music_Type : Arena_Arena _ IceMusic", false);
                FabricManager.Instance.UnloadAsset("AudioManager_Channel : Ambience_Type : Arena_Arena _ IceAmbience", false);
                break;
            case ArenaController.ArenaType.Lab:
                FabricManager.Instance.UnloadAsset("AudioManager_Channel : Music_Type : Arena_Arena _ LabMusic", false);
                FabricManager.Instance.UnloadAsset("AudioManager_Channel : Ambience_Type : Arena_Arena _ LabAmbience", false);
                break;
            case ArenaController.ArenaType.Magma:
                FabricManager.Instance.UnloadAsset("AudioManager_Channel : Music_Type : Arena_Arena _ MagmaMusic", false);
                FabricManager.Instance.UnloadAsset("AudioManager_Channel : Ambience_Type : Arena_Arena _ MagmaAmbience", false);
                break;
            case ArenaController.ArenaType.Rock:
                FabricManager.Instance.UnloadAsset("AudioManager_Channel : Music_Type : Arena_Arena _ RockMusic", false);
                FabricManager.Instance.UnloadAsset("AudioManager_Channel : Ambience_Type : Arena_Arena _ RockAmbience", false);
                break;
        }

        // These nine names are the ones LoadUISFX's loads produce.
        FabricManager.Instance.UnloadAsset("AudioManager_Channel : SFX_Type : UI_UI _ RoundOverWin1", false);
        FabricManager.Instance.UnloadAsset("AudioManager_Channel : SFX_Type : UI_UI _ RoundOverWin2", false);
        FabricManager.Instance.UnloadAsset("AudioManager_Channel : SFX_Type : UI_UI _ RoundOverWin3", false);
        FabricManager.Instance.UnloadAsset("AudioManager_Channel : SFX_Type : UI_UI _ RoundOverLose1", false);
        FabricManager.Instance.UnloadAsset("AudioManager_Channel : SFX_Type : UI_UI _ RoundOverLose2", false);
        FabricManager.Instance.UnloadAsset("AudioManager_Channel : SFX_Type : UI_UI _ DNATally2", false);
        FabricManager.Instance.UnloadAsset("AudioManager_Channel : SFX_Type : UI_UI _ DNATally3", false);
        FabricManager.Instance.UnloadAsset("AudioManager_Channel : SFX_Type : UI_UI _ CooldownComplete", false);
        FabricManager.Instance.UnloadAsset("AudioManager_Channel : SFX_Type : UI_UI _ DashDepleted", false);

        // These ten names are the ones LoadAnnouncer's loads produce.
        FabricManager.Instance.UnloadAsset("AudioManager_Channel : SFX_Type : Announcer_Announcer _ RoundOne", false);
        FabricManager.Instance.UnloadAsset("AudioManager_Channel : SFX_Type : Announcer_Announcer _ RoundTwo", false);
        FabricManager.Instance.UnloadAsset("AudioManager_Channel : SFX_Type : Announcer_Announcer _ RoundFinal", false);
        FabricManager.Instance.UnloadAsset("AudioManager_Channel : SFX_Type : Announcer_Announcer _ Battle", false);
        FabricManager.Instance.UnloadAsset("AudioManager_Channel : SFX_Type : Announcer_Announcer _ TimeUp", false);
        FabricManager.Instance.UnloadAsset("AudioManager_Channel : SFX_Type : Announcer_Announcer _ Ko", false);
        FabricManager.Instance.UnloadAsset("AudioManager_Channel : SFX_Type : Announcer_Announcer _ Draw", false);
        FabricManager.Instance.UnloadAsset("AudioManager_Channel : SFX_Type : Announcer_Announcer _ YouWin", false);
        FabricManager.Instance.UnloadAsset("AudioManager_Channel : SFX_Type : Announcer_Announcer _ YouLose", false);
        FabricManager.Instance.UnloadAsset("AudioManager_Channel : SFX_Type : Announcer_Announcer _ CreatureSwap", false);
    }

    /// <summary>
    /// Restarts arena music on the round's track. The music is stopped, the switch is set to
    /// "Round" + round (round 2 gives "Round2"), and then play is posted, so the switch is in place
    /// before playback starts. The announcer's battle call plays last. Nothing here checks that
    /// Fabric has a switch value for the given round.
    /// </summary>
    public void PlayArenaMusicTrack(int round)
    {
        ControlArenaMusic(EventAction.StopSound);
        EventManager.Instance.PostEvent("ArenaMusic", EventAction.StopSound, fabric);
        EventManager.Instance.PostEvent("ArenaMusic", EventAction.SetSwitch, "Round" + round, fabric);
        ControlArenaMusic(EventAction.PlaySound);
        AnnouncerBattle();
    }

    /// <summary>
    /// Sets the Win or Lose switch on the arena music and then plays it. Only the two player KO/TKO
    /// results and the two opponent KO/TKO results post anything; any other RoundResult leaves the
    /// music as it is.
    /// </summary>
    public void PlayArenaMusicVictoryLoss(RoundResult result)
    {
        if (result == RoundResult.PlayerVictoryKO || result == RoundResult.PlayerVictoryTKO)
        {
            EventManager.Instance.PostEvent("ArenaMusic", EventAction.SetSwitch, "Win", fabric);
            EventManager.Instance.PostEvent("ArenaMusic", EventAction.PlaySound, fabric);
        }
        else if (result == RoundResult.OpponentVictoryKO || result == RoundResult.OpponentVictoryTKO)
        {
            EventManager.Instance.PostEvent("ArenaMusic", EventAction.SetSwitch, "Lose", fabric);
            EventManager.Instance.PostEvent("ArenaMusic", EventAction.PlaySound, fabric);
        }
    }

    /// <summary>
    /// Pass-through for any action on the arena music event, the same event name that
    /// PlayArenaMusicTrack and PlayArenaMusicVictoryLoss switch and play.
    /// </summary>
    public void ControlArenaMusic(EventAction action)
    {
        EventManager.Instance.PostEvent("ArenaMusic", action, fabric);
    }

    /// <summary>
    /// Takes any action, so the caller chooses play, stop or fade for the arena ambience event.
    /// </summary>
    public void ControlAmbientTrack(EventAction action)
    {
        EventManager.Instance.PostEvent("ArenaAmbience", action, fabric);
    }

    public void ControlTutorialMusic(EventAction action)
    {
        EventManager.Instance.PostEvent("ArenaTutorialMusic", action, fabric);
    }

    /// <summary>
    /// Each announcer method posts one fixed PlaySound event for a line that LoadAnnouncer loads;
    /// AnnouncerBattle is also called at the end of PlayArenaMusicTrack.
    /// </summary>
    public void AnnouncerBattle()
    {
        EventManager.Instance.PostEvent("AnnouncerBattle", EventAction.PlaySound, fabric);
    }

    public void AnnouncerRoundOne()
    {
        EventManager.Instance.PostEvent("AnnouncerRoundOne", EventAction.PlaySound, fabric);
    }

    public void AnnouncerRoundTwo()
    {
        EventManager.Instance.PostEvent("AnnouncerRoundTwo", EventAction.PlaySound, fabric);
    }

    public void AnnouncerRoundFinal()
    {
        EventManager.Instance.PostEvent("AnnouncerRoundFinal", EventAction.PlaySound, fabric);
    }

    public void AnnouncerTimeUp()
    {
        EventManager.Instance.PostEvent("AnnouncerTimeUp", EventAction.PlaySound, fabric);
    }

    public void AnnouncerKo()
    {
        EventManager.Instance.PostEvent("AnnouncerKo", EventAction.PlaySound, fabric);
    }

    public void AnnouncerCreatureSwap()
    {
        EventManager.Instance.PostEvent("AnnouncerCreatureSwap", EventAction.PlaySound, fabric);
    }

    public void AnnouncerYouWin()
    {
        EventManager.Instance.PostEvent("AnnouncerYouWin", EventAction.PlaySound, fabric);
    }

    public void AnnouncerYouLose()
    {
        EventManager.Instance.PostEvent("AnnouncerYouLose", EventAction.PlaySound, fabric);
    }

    /// <summary>
    /// Pitch is written on the cached component before the event is posted, so it stays in effect
    /// for later plays until another call changes it; the default of 1 resets it. Throws if
    /// LoadCreatureAudio has not run or its lookup found nothing.
    /// </summary>
    public void CreaturePositive(EventAction action = EventAction.PlaySound, float pitch = 1f)
    {
        _positiveComponent.Pitch = pitch;

        EventManager.Instance.PostEvent("CreatureVOPositive", action, fabric);
    }

    /// <summary>
    /// Grr, Oh, Ouch and Whee give action and pitch no defaults, unlike Positive, Snigger and
    /// Negative, so callers must pass both.
    /// </summary>
    public void CreatureGrr(EventAction action, float pitch)
    {
        _grrComponent.Pitch = pitch;

        EventManager.Instance.PostEvent("CreatureGrr", action, fabric);
    }

    public void CreatureOh(EventAction action, float pitch)
    {
        _ohComponent.Pitch = pitch;

        EventManager.Instance.PostEvent("CreatureOh", action, fabric);
    }

    public void CreatureOuch(EventAction action, float pitch)
    {
        _ouchComponent.Pitch = pitch;

        EventManager.Instance.PostEvent("CreatureOuch", action, fabric);
    }

    public void CreatureSnigger(EventAction action = EventAction.PlaySound, float pitch = 1f)
    {
        _sniggerComponent.Pitch = pitch;

        EventManager.Instance.PostEvent("CreatureSnigger", action, fabric);
    }

    /// <summary>
    /// Posts the VONegative event, the only creature event name in this class without the Creature
    /// prefix.
    /// </summary>
    public void CreatureNegative(EventAction action = EventAction.PlaySound, float pitch = 1f)
    {
        _negativeComponent.Pitch = pitch;

        EventManager.Instance.PostEvent("VONegative", action, fabric);
    }

    public void CreatureWhee(EventAction action, float pitch)
    {
        _wheeComponent.Pitch = pitch;

        EventManager.Instance.PostEvent("CreatureWhee", action, fabric);
    }

    /// <summary>
    /// Needs LoadUISFX to have run first; otherwise _cooldownComponent is null and setting Pitch
    /// throws.
    /// </summary>
    public void PlayCooldownComplete(float pitch)
    {
        _cooldownComponent.Pitch = pitch;

        EventManager.Instance.PostEvent("CooldownComplete", EventAction.PlaySound, fabric);
    }

    public void PlayDashDepleted()
    {
        EventManager.Instance.PostEvent("DashDepleted", EventAction.PlaySound, fabric);
    }

    /// <summary>
    /// The DNA tally effects are loaded by LoadUISFX and unloaded by UnloadBattleAudio.
    /// </summary>
    public void PlayDNAtally2()
    {
        EventManager.Instance.PostEvent("UI-DNATally2", EventAction.PlaySound, fabric);
    }

    public void PlayDNAtally3()
    {
        EventManager.Instance.PostEvent("UI-DNATally3", EventAction.PlaySound, fabric);
    }

    /// <summary>
    /// The volume setters write straight to the cached channels, and the values persist only
    /// through SaveSoundOptions, which does not store the ambient value.
    /// </summary>
    public void SetAmbientVolume(float volume)
    {
        _ambientChannel.Volume = volume;
    }

    public void SetMusicVolume(float volume)
    {
        _musicChannel.Volume = volume;
    }

    public void SetSFXVolume(float volume)
    {
        _sfxChannel.Volume = volume;
    }

    /// <summary>
    /// Only ambience and music are re-pitched; the SFX channel keeps its pitch, and creature pitch
    /// is set per sound by the Creature methods.
    /// </summary>
    public void SetChannelPitches(float pitch)
    {
        _ambientChannel.SetPitch(pitch);
        _musicChannel.SetPitch(pitch);
    }

    /// <summary>
    /// Reads the current channel volumes back, so whatever the setters left is what gets saved,
    /// then writes the player info out with EncryptedXmlSave. With music at 0.5 and SFX at 0.7, the
    /// options store 0.5 and 0.7, and LoadAudioSettings later sets ambient to 0.7 as well.
    /// </summary>
    public void SaveSoundOptions()
    {
        _cblManager.playerInfo.optionsData.musicVolume = _musicChannel.Volume;
        _cblManager.playerInfo.optionsData.sfxVolume = _sfxChannel.Volume;

        _cblManager.playerInfo.EncryptedXmlSave();
    }

    public static void Test()
    {
    }
}
