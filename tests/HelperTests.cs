/*
 * Checks small helpers: registry strings with defaults, MD5 text, USB report bytes and the
 * per-serial key store. The registry and key-store tests use their own company and product names,
 * so they read and write their own stores. The key-store test deletes its keys first, so values
 * left by earlier runs do not change the counts.
 */
using Helper;
using Helper.Registry;
using Helper.USB;
using Xunit;

namespace Tests
{
    public class HelperTests
    {
        [Fact]
        public void RegistryRoundTripAndDefault()
        {
            RegistryHandler reg = new RegistryHandler("TestCompany", "HelperTests");
            reg.setRegString("Lang", "Hungarian");
            Assert.Equal("Hungarian", reg.getRegString("Lang", "English"));
            Assert.Equal("English", reg.getRegString("NoSuchValue", "English"));
            // A product that was never written gives the default, just like a missing value name
            // does.
            Assert.Equal("x", new RegistryHandler("TestCompany", "NoSuchProduct").getRegString("Lang", "x"));
        }

        [Fact]
        public void Md5IsLowerCaseHex()
        {
            // The hash must come back as 32 lowercase hex digits.
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", CryptoClass.CreateMD5("abc"));
        }

        [Fact]
        public void UsbReportHasReportIdZeroThenAsciiText()
        {
            byte[] baReport = ByteHelper.ConvertToUSBByteArray("GR", 65);
            Assert.Equal(65, baReport.Length);
            // Byte 0 is report id 0, and the text starts at byte 1; the rest is zero padding up to
            // 65 bytes.
            Assert.Equal(new byte[] { 0, (byte)'G', (byte)'R', 0 }, new byte[] { baReport[0], baReport[1], baReport[2], baReport[3] });
            // Each pair of hex digits becomes one byte, and lowercase digits are accepted.
            Assert.Equal(new byte[] { 0x44, 0x00, 0xFF }, ByteHelper.StringToByteArray("4400ff"));
        }

        [Fact]
        public void KeyStoreCountsUsedNextAndUnusedKeys()
        {
            RegistryHandler reg = new RegistryHandler("TestCompany", "KeyStoreTests");
            RegistryKeyHandler keys = new RegistryKeyHandler(reg, "SN1");
            keys.deleteKeys();
            Assert.False(keys.isStoredKeys());
            // An empty store gives an empty next key and zero unused keys.
            Assert.Equal("", keys.getNextKey());
            Assert.Equal(0, keys.getUnusedKeyNumber());

            // Keys are stored as one semicolon-separated string, so this stores three keys.
            keys.setKeys("aa01;bb02;cc03");
            Assert.True(keys.isStoredKeys());
            Assert.Equal("", keys.getLastUsedKey());
            Assert.Equal(3, keys.getUnusedKeyNumber());

            // getNextKey does not use up a key; only setKeyToUsed moves to the next one and makes
            // the current key the last used.
            Assert.Equal("aa01", keys.getNextKey());
            keys.setKeyToUsed();
            Assert.Equal("aa01", keys.getLastUsedKey());
            Assert.Equal("bb02", keys.getNextKey());
            Assert.Equal(2, keys.getUnusedKeyNumber());

            // Another serial has a store of its own.
            Assert.False(new RegistryKeyHandler(reg, "SN2").isStoredKeys());
        }
    }
}
