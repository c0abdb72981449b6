using System;
using System.Text;
using LuaInterface;
using Xunit;

public class CryptoTests
{
    [Fact]
    public void CiphersRoundTripText()
    {
        var des = new DESClass();
        des.DESKey("12345678", out byte[] key, out byte[] iv);
        string cipher = des.DESEncrypt("hello world", key, iv);
        Assert.NotEqual("hello world", cipher);
        Assert.Equal("hello world", des.DESDecrypt(cipher, key, iv));
        // AES as the PHP posts seal text: a random key split around the cipher text, opened again by getDecryptPhpContent.
        string sealedText = AESClass.randomKeyAndEncryContent("{\"id\":7}");
        Assert.NotEqual(sealedText, AESClass.randomKeyAndEncryContent("{\"id\":7}"));
        Assert.Equal("{\"id\":7}", AESClass.getDecryptPhpContent(sealedText));
        // Text too short to hold a key, or not sealed, comes back as it is.
        Assert.Equal("plain", AESClass.getDecryptPhpContent("plain"));
        Assert.Equal("12345678not sealed!87654321", AESClass.getDecryptPhpContent("12345678not sealed!87654321"));
        var tdes = new TripleDESClass();
        string k = Convert.ToBase64String(Encoding.ASCII.GetBytes("0123456789abcdefghijklmn")), v = Convert.ToBase64String(new byte[8]);
        Assert.Equal("hello world", tdes.Decrypt(tdes.Encrypt("hello world", k, v), k, v));
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", EncryptUtil.convertToMd5("abc"));
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", CommonUtil.getMD5("abc"));
    }

    [Fact]
    public void FormulasFromLuaFollowTheOperatorRules()
    {
        using (var lua = new LuaState())
        {
            lua.Start();
            lua.BeginModule(null);
            FormulaUtilWrap.Register(lua);
            EquationWrap.Register(lua);
            ConstParamWrap.Register(lua);
            VariableParamWrap.Register(lua);
            lua.EndModule();
            float F(string f) => lua.DoString<float>("return FormulaUtil.createFormula('" + f + "'):getRsValue({ lv = 5, atk = 2.5 })");
            Assert.Equal(14, F("2+3*4"));        // * before +
            Assert.Equal(3, F("10-4-3"));        // + and - from the left
            Assert.Equal(36, F("2*3^2"));        // *, /, % and ^ share one level, from the left: (2*3)^2
            Assert.Equal(1, F("7%3"));
            Assert.Equal(20, F("(2+(1+2))*4"));  // innermost parentheses first
            Assert.Equal(4, F("2*0#2.7"));       // # $ @ first; # floors and $ ceils the right side
            Assert.Equal(3, F("0$2.1"));
            Assert.Equal(3.14, F("2@3.14159"), 4); // @ rounds the right side to the left side's digits
            Assert.Equal(13.5, F("lv*atk+1"), 4);  // names are read from the table
            // Spaces (also full-width) are dropped and the formula is made once.
            Assert.True(lua.DoString<bool>("return FormulaUtil.createFormula(' lv *　atk+1') == FormulaUtil.createFormula('lv*atk+1')"));
            // A name missing from the table is an error in Lua.
            Assert.False(lua.DoString<bool>("return (pcall(function() return FormulaUtil.createFormula('hp*2'):getRsValue({}) end))"));
        }
    }
}
