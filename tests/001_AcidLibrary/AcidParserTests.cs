using System;
using System.Reflection;
using System.Runtime.Serialization;
using Acid_Library;
using Xunit;

namespace Tests.AcidLibrary
{
    public class AcidParserTests
    {
        // The serial check stays in force: no serial is made. The tests start behind it, with an
        // instance whose operator and bracket characters are those a valid serial would configure.
        static AcidParser Configured()
        {
            var p = (AcidParser)FormatterServices.GetUninitializedObject(typeof(AcidParser));
            var t = typeof(AcidParser);
            const BindingFlags f = BindingFlags.Instance | BindingFlags.NonPublic;
            t.GetField("operators", f).SetValue(p, "^*/+-".ToCharArray());
            t.GetField("brackets", f).SetValue(p, "()".ToCharArray());
            var symbols = (string)t.GetMethod("BuildFunctionSymbols", f).Invoke(p, new object[] { ')' });
            t.GetField("functionSymbols", f).SetValue(p, symbols.ToCharArray());
            t.GetField("Pn", f).SetValue(p, Math.PI.ToString());
            t.GetField("Pe", f).SetValue(p, Math.E.ToString());
            return p;
        }

        static double Num(string s) => double.Parse(s);

        [Fact]
        public void ParseSimple_follows_operator_ranks_and_brackets()
        {
            var p = Configured();
            Assert.Equal(7, Num(p.ParseSimple("1+2*3")));
            Assert.Equal(9, Num(p.ParseSimple("(1+2)*3")));
            Assert.Equal(1024, Num(p.ParseSimple("2^10")));
        }

        [Fact]
        public void ParseAdvanced_evaluates_functions_and_constants()
        {
            var p = Configured();
            Assert.Equal(4, Num(p.ParseAdvanced("log10(100)*2")), 6);
            Assert.Equal(Math.PI, Num(p.ParseAdvanced("pi")), 6);
            Assert.Equal(0, Num(p.ParseAdvanced("sin(0)")), 6);
        }

        [Theory]
        [InlineData("1 + 2", "#6")]
        [InlineData("1/0", "#2")]
        [InlineData("1+2)", "#5")]
        [InlineData("(1/0)+1", "#2")]
        public void Errors_end_in_their_code(string expression, string code)
        {
            var p = Configured();
            var ex = Assert.ThrowsAny<Exception>(() => p.ParseSimple(expression));
            Assert.EndsWith(code + ")", ex.Message);
        }

        [Fact]
        public void ParseSimple_reads_back_results_in_scientific_notation()
        {
            var p = Configured();
            Assert.Equal(1e15, Num(p.ParseSimple("1000000000*1000000")));
        }

        [Theory]
        [InlineData("1/0", "#2")]
        [InlineData("sin(1/0)", "#2")]
        public void ParseAdvanced_keeps_the_error_code(string expression, string code)
        {
            var p = Configured();
            var ex = Assert.ThrowsAny<Exception>(() => p.ParseAdvanced(expression));
            Assert.EndsWith(code + ")", ex.Message);
        }

        [Fact]
        public void Constructor_refuses_a_serial_not_made_for_the_user()
        {
            Assert.ThrowsAny<Exception>(() => new AcidParser("user", "short"));
            Assert.ThrowsAny<Exception>(() => new AcidParser("user", "AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA"));
        }
    }
}
