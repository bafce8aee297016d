/*
 * Calls Util's string helpers directly, without the site. Column options written by each of the
 * OptionsToDb methods must read back unchanged through the matching getters, and the parts of a
 * page address must be cut correctly from a Pg string.
 */
using LANREZO.Web.Lib;
using Xunit;

namespace LANREZO.Tests
{
    public class UtilTests
    {
        [Fact]
        public void ColumnOptionsComeBackAsSaved()
        {
            string single = Util.SingleLineOptionsToDb(true, "30");
            Assert.True(Util.IsRequired(single));
            Assert.Equal("30", Util.TextMaxLength(single));
            string multi = Util.MultiLineOptionsToDb(false, "5");
            Assert.False(Util.IsRequired(multi));
            Assert.Equal("5", Util.TextTotalLines(multi));
            Assert.Equal("True", Util.CheckBoxDefault(Util.CheckBoxOptionsToDb("True")));
            Assert.Equal("False", Util.CheckBoxDefault(Util.CheckBoxOptionsToDb("False")));
            // List items holding quotes, an ampersand and angle brackets must survive the round
            // trip unchanged.
            string list = Util.ListOptionsToDb(true, "S;M;\"L\" & <XL>", "M");
            Assert.True(Util.IsRequired(list));
            Assert.Equal("S;M;\"L\" & <XL>", Util.ListItems(list));
            Assert.Equal("M", Util.ListDefault(list));
            string lookup = Util.LookupOptionsToDb(false, "7", "ColorName");
            Assert.Equal("7", Util.LookupSource(lookup));
            Assert.Equal("ColorName", Util.LookupField(lookup));
            // Text that holds no stored options reads as an empty item list rather than an error.
            Assert.Equal(string.Empty, Util.ListItems("Extended Options not defined yet."));
        }

        [Fact]
        public void AddressPartsAreReadFromPg()
        {
            // The site address is the host plus any folders before the page; slashes inside the
            // query string do not count as path.
            Assert.Equal("127.0.0.1:8080", Util.SiteURL("http://127.0.0.1:8080/About.aspx?Link=http://x.org/a/b"));
            Assert.Equal("host/site", Util.SiteURL("http://host/site/Default.aspx"));
            Assert.Equal("About", Util.PageName("http://127.0.0.1:8080/About.aspx?a=b/c"));
            // A bare name with no scheme and no .aspx comes back as it is.
            Assert.Equal("addPage", Util.PageName("addPage"));
            // The parameters are everything after "?", kept as written with their commas; an
            // address without "?" gives an empty string.
            Assert.Equal("a=1,b=2", Util.PageParams("http://h/P.aspx?a=1,b=2"));
            Assert.Equal(string.Empty, Util.PageParams("http://h/P.aspx"));
        }
    }
}
