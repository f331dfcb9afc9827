/*
 * Checks CMain.GetErrorDescription on codes of four dash-separated numbers. A known code gives the
 * full text, an unknown second number leaves the text cut off after "Error, ", and a code with two
 * parts gives an empty text.
 */
using Velvivel.IC.Control.ErrorResource;
using Xunit;

namespace Velvivel.IC.Tests
{
    public class ErrorResourceTests
    {
        [Fact]
        public void KnownCodeGivesServiceClassAndText()
        {
            string text = CMain.GetErrorDescription("5-2-2-0", out string parseError);

            Assert.Equal("An error occurred in service Buret (node 3.BURET.Info.Error): Error, Exchange unit missing", text);
            Assert.Equal(string.Empty, parseError);
        }

        [Fact]
        public void UnknownCodeLeavesTextBlankAndSaysWhy()
        {
            // The second number, 99, is the one the parse error names as missing from the resource
            // file.
            string text = CMain.GetErrorDescription("8-99-2-0", out string parseError);

            Assert.EndsWith("Error, ", text);
            Assert.Equal("Code 99 does not exist in XML.VelvivelICControlErrorResource.xml.", parseError);
        }

        [Fact]
        public void MalformedCodeIsRefused()
        {
            Assert.Equal(string.Empty, CMain.GetErrorDescription("5-2", out string parseError));
            Assert.Equal("Input string is not in a correct format", parseError);
        }
    }
}
