/*
 * Holds a named statistic with its average, sample size and category, plus a list of value bands,
 * each band a min/max pair with a color and a description, all filled from one XML element by
 * LoadWithXMLNode. StatRange is read-only once constructed, while StatTriggerStat exposes its band
 * list through SRList for callers to read or replace.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Xml;

namespace IxreTro
{
    public class StatRange
    {
        private double minValue = 0;
        private double maxValue = 100;
        private string rangeColor = "000000";
        private string description = "";

        public double MinValue { get { return minValue; } }
        public double MaxValue { get { return maxValue; } }
        public string RangeColor { get { return rangeColor; } }
        public string Description { get { return description; } }

        /// <summary>
        /// The field initializers above are always overwritten here, since this is the only
        /// constructor.
        /// </summary>
        public StatRange(Double MinValue, Double MaxValue, String RangeColor, String Description)
        {
            minValue = MinValue;
            maxValue = MaxValue;
            rangeColor = RangeColor;
            description = Description;
        }
    }

    public class StatTriggerStat
    {
        private List<StatRange> sRList = new List<StatRange>();

        private string name;
        private string description;
        private double average = 0.0;
        private int samplesize = 0;
        private string category;

        public string Name {
            get { return name; }
            set { name = value; }
        }

        public string Description {
            get { return description; }
            set { description = value; }
        }

        public Double Average
        {
            get { return average; }
            set { average = value; }
        }

        public int Samplesize
         {
            get { return samplesize; }
            set { samplesize = value; }
        }

        public string Category
        {
            get { return category; }
            set { category = value; }
        }

        public List<StatRange> SRList {
            get { return sRList; }
            set { sRList = value; }
        }

        /// <summary>
        /// Numbers are parsed with the en-US culture so a decimal point reads the same on any
        /// machine; e.g. "12.5" stays 12.5 instead of being read as 125 under a comma-decimal
        /// culture. A missing attribute makes Attributes[...] return null, and the call then throws
        /// NullReferenceException.
        /// </summary>
        public void LoadWithXMLNode(XmlNode Node)
        {
            System.Globalization.CultureInfo usCulture = new System.Globalization.CultureInfo("en-US");
            name = Node.Attributes["Name"].Value.ToString();
            average = Double.Parse(Node.Attributes["Average"].Value.ToString(), usCulture);
            // The sample size comes from the ProRateSample attribute, not from one named after the
            // property.
            samplesize = int.Parse(Node.Attributes["ProRateSample"].Value.ToString(), usCulture);
            category = Node.Attributes["Category"].Value.ToString();
  
            // The .// path matches Range elements at any depth under the node. Bands are appended
            // to the existing list without clearing it, so a second call on the same object adds
            // every band again.
            XmlNodeList ratings = Node.SelectNodes(".//Range");
            foreach (XmlNode rating in ratings)
            {
                double minVal = Double.Parse(rating.Attributes["MinVal"].Value.ToString(), usCulture);
                double maxVal = Double.Parse(rating.Attributes["MaxVal"].Value.ToString(), usCulture);
                string color = rating.Attributes["Color"].Value.ToString();
                string Desc = rating.Attributes["Description"].Value.ToString();
                sRList.Add(new StatRange(minVal, maxVal, color, Desc));
            }
        }
    }
}
