using Xunit;

public class SaveEncryptionTests
{
    [Fact]
    public void KeyDecryptGivesBackTheXmlSaveThatKeyEncryptHid()
    {
        string save = "<?xml version=\"1.0\" encoding=\"us-ascii\"?><PlayerInfoSave><language>_WSH</language><xDNA>250</xDNA><playerName>robin ~{}</playerName></PlayerInfoSave>";

        string hidden = Encrypt.KeyEncrypt(save, "SAVE_ENCRYPTION_KEY");

        Assert.NotEqual(save, hidden);
        Assert.Equal(save, Encrypt.KeyDecrypt(hidden, "SAVE_ENCRYPTION_KEY"));
    }
}
