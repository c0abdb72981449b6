using Xunit;

public class CryptoTests
{
    [Fact]
    public void DesRoundTripsText()
    {
        var des = new DESClass();
        des.DESKey("12345678", out byte[] key, out byte[] iv);
        string cipher = des.DESEncrypt("hello world", key, iv);
        Assert.NotEqual("hello world", cipher);
        Assert.Equal("hello world", des.DESDecrypt(cipher, key, iv));
    }
}
