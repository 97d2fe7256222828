// What the tests of the jobs share: a fresh data folder for the saves, the host's output captured, a save past the
// tutorials that stands for the earlier jobs (written through the game's own PlayerInfo), and the save read back.
using System;
using System.IO;
using System.Xml.Serialization;
using Object = UnityEngine.Object;

public abstract class GameTest : IDisposable
{
    /// <summary>
    /// A new folder for each test, so no save leaks between tests.
    /// </summary>
    protected readonly string folder = Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N"));
    protected readonly StringWriter log = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected GameTest()
    {
        // The saves the tests read are looked for under this folder.
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", folder);
        // The game's console output is captured so tests can search it for exceptions and errors.
        Console.SetOut(log);
    }

    public void Dispose()
    {
        // The console and the variable are restored before the folder is removed.
        Console.SetOut(console);
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", null);
        if (Directory.Exists(folder)) Directory.Delete(folder, true);
    }

    /// <summary>A first launch whose save is made past the four tutorials, with what save adds, then the launch that reads it back.</summary>
    protected static PlayerInfo LaunchPastTutorials(Action<PlayerInfo> save)
    {
        Scenes.Launch();
        // One frame runs the Starts, which make the new game.
        UnityEngine.FrameLoop.RunSeconds(UnityEngine.FrameLoop.StepSeconds);
        PlayerInfo player = Object.FindObjectOfType<PlayerInfo>();
        player.completedTutorial = player.completedCustomisingTutorial = player.completedRandomCreatureTutorial = player.completedAfterTutorialTalk = true;
        save(player);
        // Written through the game's own encrypted save, so the relaunch reads it exactly as a
        // real save.
        player.EncryptedXmlSave();
        Scenes.Launch();
        // The relaunch replaces the objects, so the new PlayerInfo is returned.
        return Object.FindObjectOfType<PlayerInfo>();
    }

    protected PlayerInfoSave ReadSave()
    {
        // The file holds one length-prefixed string, which decrypts to the XML of PlayerInfoSave.
        using (var reader = new BinaryReader(File.OpenRead(Path.Combine(folder, "Player", "Player.cblsave"))))
            return (PlayerInfoSave)new XmlSerializer(typeof(PlayerInfoSave)).Deserialize(new StringReader(Encrypt.KeyDecrypt(reader.ReadString(), "SAVE_ENCRYPTION_KEY")));
    }
}
