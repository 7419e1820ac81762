/*
 * Unit tests of FuncString's pure string helpers: SSID and alphanumeric checks, Hangul counting,
 * reversing, random letters and a Base64 round trip.
 */
using System;
using PelteLin.Common;
using Xunit;

namespace PelteLin.Tests
{
    public class FuncStringTests
    {
        [Fact]
        public void SsidCheckAllowsHangulLettersAndSymbolsButNotSpaces()
        {
            // Hangul, digits, underscore, hyphen and '!' are all accepted, while a space or an
            // empty string is rejected.
            Assert.True(FuncString.isPossibleSSID("펠테린_Home-5G!"));
            Assert.False(FuncString.isPossibleSSID("my home"));
            Assert.False(FuncString.isPossibleSSID(""));
        }

        [Fact]
        public void AlphabetNumericCheck()
        {
            Assert.True(FuncString.isAlphabetNumeric("abc123"));
            Assert.False(FuncString.isAlphabetNumeric("abc-123"));
        }

        [Fact]
        public void HangulCountRunsFromTheFirstJamoToTheLastSyllable()
        {
            // "ㄱ가a" counts 2: the jamo and the syllable both count and the Latin letter does not.
            Assert.Equal(2, FuncString.getCountHangul("ㄱ가a"));
            Assert.Equal(1, FuncString.getCountHangul("힣"));
        }

        [Fact]
        public void ReverseAndRandomLetter()
        {
            Assert.Equal("cba", FuncString.getReserve("abc"));
            // Fifty draws give a practical check that every letter stays within lowercase a to z.
            for (int i = 0; i < 50; i++) Assert.InRange(FuncString.getRandomLetter(), 'a', 'z');
        }

        [Fact]
        public void Base64RoundTripAndInvalidText()
        {
            Assert.Equal("펠테린 gateway", FuncString.Base64Decoding(FuncString.Base64Encoding("펠테린 gateway")));
            // Text that is not Base64 surfaces as a FormatException rather than an empty result.
            Assert.Throws<FormatException>(() => FuncString.Base64Decoding("not base64!"));
        }
    }
}
