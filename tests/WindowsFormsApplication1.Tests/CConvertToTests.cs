/*
 * Tests of CConvertTo's App text and number conversions under the Russian culture. They check that
 * a comma or a dot is read as the decimal separator, and that a space is read as a group
 * separator. Unreadable text gives zero or a false try-result, and byte parsing throws outside
 * 0..255. Output uses the culture's comma, and the Compare helpers include their bounds.
 */
using System;
using System.Globalization;
using System.Threading;
using CConvertTo;
using Xunit;

/// <summary>
/// src/CConvertTo's App in the Russian culture the program runs in.
/// </summary>
public class CConvertToTests
{
    readonly App convert = new App();

    public CConvertToTests()
    {
        // xUnit builds a new instance for each test, so every test starts in ru-RU, whose decimal
        // separator is a comma.
        Thread.CurrentThread.CurrentCulture = new CultureInfo("ru-RU");
    }

    [Fact]
    public void NumbersFromTextWithEitherSeparator()
    {
        Assert.Equal(1.5, convert.toDbl("1,5"));
        Assert.Equal(1.5, convert.toDbl("1.5"));
        // The space in "1 234,5" is read as a group separator, and text that is not a number gives
        // 0 rather than an exception.
        Assert.Equal(1234.5, convert.toDbl("1 234,5"));
        Assert.Equal(0, convert.toDbl("полтора"));
        Assert.Equal(1.5m, convert.toDec("1.5"));
        Assert.Equal(1234.5m, convert.toDec("1 234,5"));
        Assert.Equal(0m, convert.toDec("полтора"));
        Assert.Equal("1,5", convert.RepSep1("1.5"));
        Assert.Equal("1.5", convert.RepSep2("1,5"));

        // Even under en-US, whose decimal mark is a dot, a comma is still read as the decimal
        // separator.
        Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
        double d;
        Assert.Equal(1.5, convert.toDbl("1,5"));
        Assert.Equal(1.5m, convert.toDec("1,5"));
        Assert.True(convert.tryToDbl("1,5", out d));
        Assert.Equal(1.5, d);
    }

    [Fact]
    public void TryParsingReportsFailure()
    {
        double d;
        decimal m;
        // An empty string fails just like words do, so a caller cannot tell blank input from bad
        // input by the result alone.
        Assert.False(convert.tryToDbl("", out d));
        Assert.False(convert.tryToDbl("полтора", out d));
        Assert.True(convert.tryToDbl("2.5", out d));
        Assert.Equal(2.5, d);
        Assert.False(convert.tryToDec("", out m));
        Assert.False(convert.tryToDec("полтора", out m));
        Assert.True(convert.tryToDec("2,5", out m));
        Assert.Equal(2.5m, m);
    }

    [Fact]
    public void IntegersAndFlags()
    {
        // The fraction is dropped toward zero for both text and double input: -12.7 becomes -12
        // and 12.7 becomes 12.
        Assert.Equal(-12, convert.toInt("-12.7"));
        Assert.Equal(12, convert.toInt(12.7));
        Assert.True(convert.toBool("true"));
        // Surrounding quotes are stripped and case is ignored, and "1" counts as true, but the
        // Russian "да" does not.
        Assert.True(convert.toBool("\"True\""));
        Assert.True(convert.toBool("1"));
        Assert.False(convert.toBool("0"));
        Assert.False(convert.toBool("да"));
        Assert.Equal(255, convert.toByte("255"));
        Assert.Throws<OverflowException>(() => convert.toByte("256"));
        Assert.Throws<OverflowException>(() => convert.toByte("-1"));
    }

    [Fact]
    public void ArraysAndStrings()
    {
        // The split parts keep their own separators, and each part is parsed with either separator
        // accepted.
        string[] parts = convert.StringToArray("1,5;2.5", ';');
        Assert.Equal(new[] { 1.5, 2.5 }, convert.StringToDouble(parts));
        Assert.Equal(new[] { 1.5m, 2.5m }, convert.StringToDecimal(parts));
        Assert.Equal("1,5;2,5", convert.DoubleToString(new[] { 1.5, 2.5 }, ";"));
        Assert.Equal("1,5;2,5", convert.DecimalToString(new[] { 1.5m, 2.5m }, ";"));
        // An empty array gives null instead of an empty array, and a null array joins to an empty
        // string.
        Assert.Null(convert.StringToDouble(new string[0]));
        Assert.Null(convert.StringToDecimal(new string[0]));
        Assert.Equal("", convert.DecimalToString(null, ";"));
    }

    [Fact]
    public void ComparisonsIncludeTheirBounds()
    {
        // The bound is included: |1.5 − 1| = 0.5 passes, but 0.6 fails.
        Assert.True(convert.CompareDigit(1.5, 1, 0.5));
        Assert.False(convert.CompareDigit(1.6, 1, 0.5));
        Assert.True(convert.CompareDigitDistance(3, 1, 3));
        // The first value may lie between the other two in either order, ends included, so 1
        // passes within [1, 3] but 4 fails.
        Assert.True(convert.CompareDigitDistance(1, 3, 1));
        Assert.False(convert.CompareDigitDistance(4, 3, 1));
        Assert.True(convert.ComparePoint(1.5, 2.5, 0.5, 1, 2));
        Assert.False(convert.ComparePoint(1.5, 2.6, 0.5, 1, 2));
    }
}
