using System.Collections.Generic;
using System.Globalization;
using Registration;

namespace BreachReports
{

    internal class BreachRecord
    {
        public string NameAndCurrencyAndGameType { get
            {
                if (Code != null && Code.Contains(","))
                {
                    string crNotRemoved = "";
                    foreach (string currency in Code.Split(','))
                        crNotRemoved += currency + Selection + ",";

                    if (crNotRemoved.EndsWith(","))
                        crNotRemoved = crNotRemoved.Substring(0,crNotRemoved.Length-2);

                    crNotRemoved += "," + (IsVerified ? "Zoom" : "Regular");
                    return crNotRemoved;
                }
                else
                    return Code + _name;
            } }
        public string FormatList()
        {
            if (Code.Contains(","))
            {
                string crNotRemoved = "";
                foreach (string currency in Code.Split(','))
                    crNotRemoved += currency + Selection + ",";

                if (crNotRemoved.EndsWith(","))
                    crNotRemoved = crNotRemoved.Substring(0, crNotRemoved.Length - 2);

                return crNotRemoved;
            }
            else
                return Code + _name;
        }

        public string Selection;
        public bool IsVerified;
        public string Source;
        public int Score;
        private string _name;
        public string GetRawLabel()
        {
            return _name;
        }

        public void SetRawLabel(string o)
        {
            _name = o;
        }

        public string Code;

        internal BreachRecord() { }

        internal BreachRecord(string o)
        {
            _name = o;
        }
        public static List<BreachRecord> LoadRecords(bool allTime, System.DateTime from, System.DateTime to, string gameCategory,
            int limit, bool zoomOnly)
        {

            string formattedDateClause = "";
            if (!allTime)
                formattedDateClause = " and h.starttime between '" + from.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)
                + "' and '" + to.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "' ";

            string gameType = "";

            if (gameCategory.Equals("Cash Game"))
                gameType = "0 is not null and ";
            else if (gameCategory.Equals("MTT"))
                gameType = "0='MTT' and ";
            else if (gameCategory.Equals("Tourbo"))
                gameType = "0='Tourbo' and ";

            string q = "SELECT  ((((s.handhistory)::xml)." + RegistrationState.GetLicenseKey() + @"::xml)).""UnknownField_1"" as turkrem,
    case when h.ishearingonly then 'tru' else '' end as h, 
( GREATEST(s.pikac,s.pikatha) * study_producttools.fn_exchange_rate('TRY', s.currencyisocode, 2012, 8) ) as sti,
    h.tourneyconfigcode as tourneyconfigcode, s.selectioncode as xxstr, s.currencyisocode as ccc,count(*) as numHands
from public.studyhandview h
INNER JOIN public.studyhandseatview s ON h.handid = s.handid and h.casinocode = s.casinocode 
where (" + gameType + @"h.tableconfigcode='NL') " + (RegistrationState.Registered && !RegistrationState.GetExpired() ? "and h.casinorevisionnum = s.casinorevisionnum" : "") + @"
 and upper(s.platformname) in ( 'POKERSTARS' $STARSEXTRA$ , 'IPOKER' $IPOKEREXTRA$, 'MICROGAMING' $MGEXTRA$  )
 and upper(s.networkconfigcode) not in ('SOFTSWISS','PREFERRED','PRIME')
 and s.facecardcount>1 and s.limit=0.04 
" + (zoomOnly ? " and upper(h.networkconfigcode) in ('ZOOMPOKER','ZOOM') " : "") + formattedDateClause + @"
group by turkrem, h, s.pikac, s.pikatha, h.tourneyconfigcode, xxstr, ccc order by numHands desc
; ";

            if (!RegistrationState.GetDemoMode())
                q = q.Replace("and h.casinorevisionnum = s.casinorevisionnum", "");

            var ll = new List<BreachRecord>();
            var db = new Database.DatabaseConnection();
            Npgsql.NpgsqlDataReader r = db.ExecuteReader(q);

            while (r.Read())
            {
                BreachRecord lsr = new BreachRecord();
                lsr.IsVerified = r["h"].ToString().Equals("tru");
                lsr.Selection = r["xxstr"].ToString().Substring(1).Trim();
                lsr.SetRawLabel(lsr.Selection + ", " + (lsr.IsVerified ? "Zoom" : "Regular"));

                lsr.Source = r["ccc"].ToString();
                lsr.Score = int.Parse(r["numHands"].ToString());
                lsr.Code = r["sti"].ToString()[0].ToString();

                bool found = false;
                foreach (BreachRecord ls in ll)
                {
                    if (ls.GetRawLabel().Equals(lsr.GetRawLabel()))
                    {
                        ls.Source = ls.Source + "-" + lsr.Source;
                        if (!ls.Code.Contains(lsr.Code))
                        {
                            ls.Code = ls.Code + "-" + lsr.Code;
                        }
                        found = true;
                        break;
                    }
                }
                if (!found)
                    ll.Add(lsr);
            }

            for (int i = 0; i < ll.Count - 1; i++)
            {
                int m = i;
                for (int j = i + 1; j < ll.Count; j++)
                    if (ll[j].Score > ll[m].Score) m = j;

                BreachRecord temp = ll[m];
                ll[m] = ll[i];
                ll[i] = temp;
            }
            r.Close();
            db.CloseConnection();
            return ll;
        }
    }
}
