/*
 * Builds a list of recommendation strings from eleven scores, each obtained by calling a with
 * exactly one of its eleven flags set to true. For each score below zero, the first checked
 * control among bbd, bbc, bbh, bdk, bbg and bbf, tested in that fixed order, picks one string to
 * append. If none of them is checked, that score adds nothing. Entries are appended in score
 * order, so the result holds at most eleven strings and is empty when no score is negative.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace ElbeNex
{
    internal partial class UCStep6 : UserControl
    {
        /// <summary>
        /// Returns a new list on every call and writes no fields here. It reads the Checked state
        /// of the six controls only inside the blocks whose score is negative.
        /// </summary>
        private List<string> GetRecommendedStrategies()
        {
            // Stays empty if every score is zero or above, or if no control in the chain is
            // checked for any negative score.
            List<string> list = new List<string>();
            // All eleven calls to a run before any control is read. Each call passes a single true
            // flag at a different position: the first call sets the first flag, and so on.
            // leakScore1 through leakScore11 therefore line up with flag positions 1 through 11.
            double leakScore1 = this.a(true, false, false, false, false, false, false, false, false, false, false);
            double leakScore2 = this.a(false, true, false, false, false, false, false, false, false, false, false);
            double leakScore3 = this.a(false, false, true, false, false, false, false, false, false, false, false);
            double leakScore4 = this.a(false, false, false, true, false, false, false, false, false, false, false);
            double leakScore5 = this.a(false, false, false, false, true, false, false, false, false, false, false);
            double leakScore6 = this.a(false, false, false, false, false, true, false, false, false, false, false);
            double leakScore7 = this.a(false, false, false, false, false, false, true, false, false, false, false);
            double leakScore8 = this.a(false, false, false, false, false, false, false, true, false, false, false);
            double leakScore9 = this.a(false, false, false, false, false, false, false, false, true, false, false);
            double leakScore10 = this.a(false, false, false, false, false, false, false, false, false, true, false);
            // The last call sets only the eleventh flag. Its score drives the final block before
            // the return.
            double leakScore11 = this.a(false, false, false, false, false, false, false, false, false, false, true);
            // The test is strictly less than zero, so a score of exactly 0.0, any positive score
            // or NaN skips the block. For example, with leakScore1 = -0.5, leakScore5 = -1.2, all
            // others at or above zero, and bbc checked, the list ends as two entries: this block's
            // bbc text, then the fifth block's bbc text.
            if (leakScore1 < 0.0)
            {
                // Because this is an else-if chain, only the first checked control counts. If bbd
                // and bbc are both checked, only the bbd text is added. This order is repeated
                // unchanged in every block below.
                if (this.bbd.Checked)
                {
                    list.Add("스몰 비기너 PLO(\"180~025,055~070만 BTN\", \"190~027, 060~079 BTN만\")");
                }
                else if (this.bbc.Checked)
                {
                    list.Add("스몰 스테이크 PLO(\"130~025,050~082 BTN만\", \"150~029,070~089 BTN만\")");
                }
                else if (this.bbh.Checked)
                {
                    list.Add("스몰 할린 PLO(\"120,150 BTN\", \"130,170 BTN\")");
                }
                else if (this.bdk.Checked)
                {
                    list.Add("스몰 에스컬레이터 PLO(\"170,140,120 BTN\")");
                }
                else if (this.bbg.Checked)
                {
                    list.Add("스몰 스완슨 PLO(\"120+,140+,160+ BTN만\")");
                }
                else if (this.bbf.Checked)
                {
                    list.Add("멍ꉽ驥\uED2Eꩭ靸ꉭ\uE526靨鉭豳钗趒銝ퟘ袛蒛莜誕璗쯌蚉蚉禊瞈碋熎皹민ꗮꫵ玴溱嶦岣귮咻患厼嶮ꏤ肃纁鎔醖讔鞘閖廡䏜䏜䣋㣟㛙螈ⳟ㓋ⳗ羀㳿⧮㓿瞸ンᯬᷦᷢ⣫ỡ⓯ᯤ\u0CFF掤ᷦ᫥\u181Bଌ奚佐䅂䍄䅂ഒଌ䁇䁃䝈\uEC1F\uF40B\uEC17㽀\uEA2D\uF334\uEA35\uE22D\uE93A\uEF30ㅲ\uEE31\uE122퐻\uE82B츱툵⍤\uDF20\uDA25ᴞ؉గ핚큓뽀뵆왙뽀쑋ऊ땚쑇꽐륊멅\uAB6Cלּꕮ꽰둷ꕺ\uF132걳걯齠鵦鹡靨鱣팬");
                }
            }
            // Second score. In the readable entries, each text repeats the quoted groups from the
            // first block and appends one more group that has no BTN marker.
            if (leakScore2 < 0.0)
            {
                if (this.bbd.Checked)
                {
                    list.Add("스몰 비기너 PLO(\"180~025,055~070만 BTN\", \"190~027, 060~079 BTN만\" \"190~027,060~079만\")");
                }
                else if (this.bbc.Checked)
                {
                    list.Add("스몰 스테이크 PLO(\"130~025,050~082 BTN만\", \"150~029,070~089 BTN만\", \"130~025,050~082만\")");
                }
                else if (this.bbh.Checked)
                {
                    list.Add("스몰 할린 PLO(\"120,150 BTN\", \"130,170 BTN\", \"120,150만\")");
                }
                else if (this.bdk.Checked)
                {
                    list.Add("스몰 에스컬레이터 PLO(\"170,140,120 BTN\", \"170,140,120만\")");
                }
                else if (this.bbg.Checked)
                {
                    list.Add("스몰 스완슨 PLO(\"120+,140+,160+ BTN만\", \"120+,140+,160+만\")");
                }
                else if (this.bbf.Checked)
                {
                    list.Add("꒧貓蒏ퟘ钗膆貗쿐膂粃皙纁瞈粃쇂犍溱液璿庡뗶炷炳掼憢报室悯ꗦ述铯嶢壛䟈䛉鞘㻁䫝㷆䟘趎䧎䃃䃏薆㏔䃃㛉⯬⣯殴瞸疶㿀⧺⫵᯼⛩榪⛩Ᏼỡ憢৶\u181Bऎ\u0003坘༐ฑ洞佐ﴞ\u0A0D\u0003\uF51A\u0003\uFF00䅂\uF708ﰿ\uED32\uF53E\uE42B㕶\uDF20\uE93A\uEE31\uD93A⭬\uE629\uE629휨⍤턲촲칑핚큓썌푗텖앞뙉എ졏졋뭄륊̄쁃\uFF00\uE92A\uEE31띸뉽ꅢ\uF334ꭴ鵢鹡鹡\uE92Aꙩ\uE526靨顫鑫颛辐肃ퟘ뒷늵쟘엚뿀쯌짊ꆮ皉瞈綆뿀榪玴璿撫炳돴榺溱徠枨嚹\uA7E8傳喪單媥䫍䣏馚䏌䷞仑㣋辐䳏㧞䓏螈䋅㓋㏌㇎㣻㣿◮㋽ㇲ玴ン⇾⧪殬◮ᣧჳ⇦ᗮ᫥\u0A0D؉ဓ̌ဓ༐兒籣䵮\u0A0D܈\uF807\uF013\uEF10䅂⹑\u2E71⡯\uE728\uF33C㕶\uE43B\uEB34⽰\uE92A\uDC23퐿\uE52A\uD92A\uDE21츱쨵푗읈푟퍜ᔖ썄큓왙뭜롟ऊ쑋쑇땊Ă뱃뱿꽰굶\uF738ꕦꅦꉽꥶꑧ靸ꡫꕪ饪詽팬");
                }
            }
            // Third score. The readable entries keep the BTN groups and add matching groups marked
            // CO.
            if (leakScore3 < 0.0)
            {
                if (this.bbd.Checked)
                {
                    list.Add("ᨭȝ洞䵎\u0A0D\uF718ȍ䕆\uF708\uF20D\uEC13\uF437\uED32\uF23D㝸\uE83B\uE43B\uE33C\uEA35퐷⭬픾\uDF20팴\uDE21\uDC27ቭ\uDB5C홙앎썌챟앚쩕༐쑇뵂ऊ띘뙉끗롋ꭔ둷걳ꭴ\uF738鹡ꩽ鵦ꝸ\uED2E鹡ꁣꍬ\uD82B魬顫顧閖\uDBDC覊隙貟膆纁쇞췎쯌鲧芍膂窍犍粃殬皹맺皹枸澰뇲墧庡妾嚹抭ꗦ禎瞈闪鎔躑旮揬讜覞醒仑㯜䛉覊䗊䓇㿀膂⯔㗶⧮㓿㋽梻ㇶ\u2CF7ᯤ᧺⋥ᯤ⃯斦ᯬ⃣ᇮᤚࠏ奚ᔚဓဗဓ洞精؉䥊\uF31Cﴎ\uFE01\uE81B㽀鷺\uEC33\uEB34ṁ\uE142㍴\uE93A\uE639\uD93A⭬\uE42F\uD926혩츱\uDA25휨ᴞ핚쵖졗앆쁇ᄒ롇졋뽀뵆܈쁃땊뉍꩕뙹덴鷺ꍬꙹ\uF334鹡魤걯ꡯ鹡顧齠鵢\uE122险辐\uDBDC薎辐莄躑貗식讌蚉疞쟈疖璋涖沓꿰민맺肏沿徠榺꿰妺掤撯\uA7E8报咫劭䶲姚動䯔囙䇂仑䷖辐䃃䋅䗎窅㷎㫍㫅㟈綾⯬㣻⻱⏤⃧斾澰⃣⫭ỡ⋭斦ჷ\u0CF7ෲ\u181B孜\u0003ࠗ\u0003協ဓﴂࠋ䭌\uF51E\uFF00\uF314\uFE01ﰇ㉍לּ\uF639\uE52E\uE32C\uEC3F\uE53A\uEA35⽰\uD93A\uDC23⥪\uDE21툵퐫픮\uDE21쥊홙ᤚ홙칑퉕졛셞멝띘ऊ덜뵎빁Ă굒둷둻녲ꍬ\uF536ꑻꅢ齠鹡鵢ꑯ饦酲遷팬");
                }
                else if (this.bbc.Checked)
                {
                    list.Add("스몰 스테이크 PLO(\"130~025,050~082 BTN만\", \"150~029,070~089 BTN만\", \"130~025,050~082 CO만\", \"150~029,070~089 CO만\")");
                }
                else if (this.bbh.Checked)
                {
                    list.Add("스몰 할린 PLO(\"120,150 BTN\", \"130,170 BTN\", \"120,150 CO만\", \"130,170 CO만\")");
                }
                else if (this.bdk.Checked)
                {
                    list.Add("스몰 에스컬레이터 PLO(\"170,140,120 BTN\", \"170,140,120 CO만\")");
                }
                else if (this.bbg.Checked)
                {
                    list.Add("스몰 스완슨 PLO(\"120+,140+,160+ BTN만\", \"120+,140+,160+ CO만\")");
                }
                else if (this.bbf.Checked)
                {
                    list.Add("꩝鉭詵\uDDDE骝螈銝헖螘芝粃蒇綂芍쟈碋璋玌窅撧민皹皹榺枸梻憾暩꯬闾髥掤庡䶶䲳鶞䓋僓䏌䷞鎔䓟䫕䧊䋅㓟㫅薆㏔䃃㛉⯬⣯殴瞸疶㿀⧺⫵᯼⛩榪⛩Ᏼỡ憢৶\u181Bऎ\u0003坘༐ฑ洞佐ﴞ\u0A0D\u0003\uF51A\u0003\uFF00䅂\uF708ﰿ\uED32\uF53E\uE42B㕶\uDF20\uE93A\uEE31\uD93A⭬\uE629\uE629휨⍤턲촲칑핚큓썌푗텖앞뙉എ졏졋뭄륊̄쁃\uFF00\uE92A\uEE31띸뉽ꅢ\uF334ꭴ鵢鹡鹡\uE92Aꙩ\uE526靨顫鑫颛辐肃ퟘ뒷늵쟘엚뿀쯌짊ꆮ皉瞈綆뿀榪玴璿撫炳돴榺溱徠枨嚹\uA7E8傳喪單媥䫍䣏馚䏌䷞仑㣋辐䳏㧞䓏螈䋅㓋㏌㇎㣻㣿◮㋽ㇲ玴ン⇾⧪殬◮ᣧჳ⇦ᗮ᫥\u0A0D؉ဓ̌ဓ༐兒籣䵮\u0A0D܈\uF807\uF013\uEF10䅂⹑\u2E71⡯\uE728\uF33C㕶\uE43B\uEB34⽰\uE92A\uDC23퐿\uE52A\uD92A\uDE21츱쨵푗읈푟퍜ᔖ썄큓왙뭜롟ऊ쑋쑇땊Ă뱃뱿꽰굶\uF738ꕦꅦꉽꥶꑧ靸ꡫꕪ饪詽팬");
                }
            }
            // Fourth score. Its bbc, bbh, bdk and bbg texts are identical to those in the fifth
            // block. If both scores are negative, the list receives two equal strings, since
            // nothing here removes duplicates.
            if (leakScore4 < 0.0)
            {
                if (this.bbd.Checked)
                {
                    list.Add("\u0003\uE837\uE023㍴\uF033\uDD22\uE82B⭬\uDD26\uD827툵\uDA2D팬\uD827ᴞ칑쩕쥖큓멍ᄒ뭄앆륞쑏쉍\uF80B셆뱇ꭔꥪ뉵ꭴ끿\uF536ꩽꍼ\uEF30鵾鱣陹鹡酲驭鉭酮\uDDDE蒋邓莌趞폔蒟誕覊芅璟窅없玔肃皉殬梯꯴럸뗶粃梻室斦꯬喾徠患ꏤ庡傯仑䧎嗞仑䟘動㷆䫕䧊讌㳇䋍䇂㫍ⳗ㋍綾⯬㣻⻱⏤⃧斾澰⃣⫭ỡ⋭斦ჷ\u0CF7ෲ\u181B孜\u0003ࠗ\u0003協ဓﴂࠋ䭌\uF51E\uFF00\uF314\uFE01ﰇ㉍לּ\uF639\uE52E\uE32C\uEC3F\uE53A\uEA35⽰\uD93A\uDC23⥪\uDE21툵퐫픮\uDE21쥊홙ᤚ홙칑퉕졛셞멝띘ऊ덜뵎빁Ă굒둷둻녲ꍬ\uF536ꑻꅢ齠鹡鵢ꑯ饦酲遷팬");
                }
                else if (this.bbc.Checked)
                {
                    list.Add("스몰 스테이크 PLO(\"130~025,050~082 BTN만\", \"150~029,070~089 BTN만\", \"130~025,050~082\", \"150~029,070~089\")");
                }
                else if (this.bbh.Checked)
                {
                    list.Add("스몰 할린 PLO(\"120,150 BTN\", \"130,170 BTN\", \"120,150\", \"130,170\")");
                }
                else if (this.bdk.Checked)
                {
                    list.Add("스몰 에스컬레이터 PLO(\"170,140,120 BTN\", \"170,140,120\")");
                }
                else if (this.bbg.Checked)
                {
                    list.Add("스몰 스완슨 PLO(\"120+,140+,160+ BTN만\", \"120+,140+,160+\")");
                }
                else if (this.bbf.Checked)
                {
                    list.Add("꩝鉭詵\uDDDE骝螈銝헖螘芝粃蒇綂芍쟈碋璋玌窅撧민皹皹榺枸梻憾暩꯬闾髥掤庡䶶䲳鶞䓋僓䏌䷞鎔䓟䫕䧊䋅㓟㫅薆㏔䃃㛉⯬⣯殴瞸疶㿀⧺⫵᯼⛩榪⛩Ᏼỡ憢৶\u181Bऎ\u0003坘༐ฑ洞佐ﴞ\u0A0D\u0003\uF51A\u0003\uFF00䅂\uF708ﰿ\uED32\uF53E\uE42B㕶\uDF20\uE93A\uEE31\uD93A⭬\uE629\uE629휨⍤턲촲칑핚큓썌푗텖앞뙉എ졏졋뭄륊̄쁃\uFF00\uE92A\uEE31띸뉽ꅢ\uF334ꭴ鵢鹡鹡\uE92Aꙩ\uE526靨顫鑫颛辐肃ퟘ뒷늵쟘엚뿀쯌짊ꆮ皉瞈綆뿀榪玴璿撫炳돴榺溱徠枨嚹\uA7E8傳喪單媥䫍䣏馚䏌䷞仑㣋辐䳏㧞䓏螈䋅㓋㏌㇎㣻㣿◮㋽ㇲ玴ン⇾⧪殬◮ᣧჳ⇦ᗮ᫥\u0A0D؉ဓ̌ဓ༐兒籣䵮\u0A0D܈\uF807\uF013\uEF10䅂⹑\u2E71⡯\uE728\uF33C㕶\uE43B\uEB34⽰\uE92A\uDC23퐿\uE52A\uD92A\uDE21츱쨵푗읈푟퍜ᔖ썄큓왙뭜롟ऊ쑋쑇땊Ă뱃뱿꽰굶\uF738ꕦꅦꉽꥶꑧ靸ꡫꕪ饪詽팬");
                }
            }
            // Fifth score. This is the last block whose readable entries all carry non-empty text.
            if (leakScore5 < 0.0)
            {
                if (this.bbd.Checked)
                {
                    list.Add("스몰 비기너 PLO(\"180~025,055~070만 BTN\", \"190~027, 060~079 BTN만\" \"180~025,055~070\", \"190~027,060~079\")");
                }
                else if (this.bbc.Checked)
                {
                    list.Add("스몰 스테이크 PLO(\"130~025,050~082 BTN만\", \"150~029,070~089 BTN만\", \"130~025,050~082\", \"150~029,070~089\")");
                }
                else if (this.bbh.Checked)
                {
                    list.Add("스몰 할린 PLO(\"120,150 BTN\", \"130,170 BTN\", \"120,150\", \"130,170\")");
                }
                else if (this.bdk.Checked)
                {
                    list.Add("스몰 에스컬레이터 PLO(\"170,140,120 BTN\", \"170,140,120\")");
                }
                else if (this.bbg.Checked)
                {
                    list.Add("스몰 스완슨 PLO(\"120+,140+,160+ BTN만\", \"120+,140+,160+\")");
                }
                else if (this.bbf.Checked)
                {
                    // Unlike the other entries in this block, the bbf text carries a single quoted
                    // group and a different label.
                    list.Add("프리 PLO-WINNER(\"300+,350+,400+\")");
                }
            }
            // From the sixth score onward, each branch appends an empty string. A negative score
            // still raises the list's Count by one, so Count can exceed the number of non-empty
            // entries.
            if (leakScore6 < 0.0)
            {
                if (this.bbd.Checked)
                {
                    list.Add("");
                }
                else if (this.bbc.Checked)
                {
                    list.Add("");
                }
                else if (this.bbh.Checked)
                {
                    list.Add("");
                }
                else if (this.bdk.Checked)
                {
                    list.Add("");
                }
                else if (this.bbg.Checked)
                {
                    list.Add("");
                }
                else if (this.bbf.Checked)
                {
                    list.Add("");
                }
            }
            // Seventh score. It follows the same control order and appends an empty string for
            // whichever control is chosen.
            if (leakScore7 < 0.0)
            {
                if (this.bbd.Checked)
                {
                    list.Add("");
                }
                else if (this.bbc.Checked)
                {
                    list.Add("");
                }
                else if (this.bbh.Checked)
                {
                    list.Add("");
                }
                else if (this.bdk.Checked)
                {
                    list.Add("");
                }
                else if (this.bbg.Checked)
                {
                    list.Add("");
                }
                else if (this.bbf.Checked)
                {
                    list.Add("");
                }
            }
            // Eighth score. It uses the same pattern: one empty-string element if the score is
            // negative and a control in the chain is checked.
            if (leakScore8 < 0.0)
            {
                if (this.bbd.Checked)
                {
                    list.Add("");
                }
                else if (this.bbc.Checked)
                {
                    list.Add("");
                }
                else if (this.bbh.Checked)
                {
                    list.Add("");
                }
                else if (this.bdk.Checked)
                {
                    list.Add("");
                }
                else if (this.bbg.Checked)
                {
                    list.Add("");
                }
                else if (this.bbf.Checked)
                {
                    list.Add("");
                }
            }
            // Ninth score. It follows the same pattern as the blocks above it.
            if (leakScore9 < 0.0)
            {
                if (this.bbd.Checked)
                {
                    list.Add("");
                }
                else if (this.bbc.Checked)
                {
                    list.Add("");
                }
                else if (this.bbh.Checked)
                {
                    list.Add("");
                }
                else if (this.bdk.Checked)
                {
                    list.Add("");
                }
                else if (this.bbg.Checked)
                {
                    list.Add("");
                }
                else if (this.bbf.Checked)
                {
                    list.Add("");
                }
            }
            // Tenth score. It follows the same pattern, with an empty-string element for the
            // chosen control.
            if (leakScore10 < 0.0)
            {
                if (this.bbd.Checked)
                {
                    list.Add("");
                }
                else if (this.bbc.Checked)
                {
                    list.Add("");
                }
                else if (this.bbh.Checked)
                {
                    list.Add("");
                }
                else if (this.bdk.Checked)
                {
                    list.Add("");
                }
                else if (this.bbg.Checked)
                {
                    list.Add("");
                }
                else if (this.bbf.Checked)
                {
                    list.Add("");
                }
            }
            // Eleventh score, from the call that sets only the last flag. This is the final chance
            // to append before the list is returned.
            if (leakScore11 < 0.0)
            {
                if (this.bbd.Checked)
                {
                    list.Add("");
                }
                else if (this.bbc.Checked)
                {
                    list.Add("");
                }
                else if (this.bbh.Checked)
                {
                    list.Add("");
                }
                else if (this.bdk.Checked)
                {
                    list.Add("");
                }
                else if (this.bbg.Checked)
                {
                    list.Add("");
                }
                else if (this.bbf.Checked)
                {
                    list.Add("");
                }
            }
            // Entries appear in ascending score-number order, with no more than one per block. The
            // caller receives the list directly, with no filtering of empty or repeated strings.
            return list;
        }
    }
}
