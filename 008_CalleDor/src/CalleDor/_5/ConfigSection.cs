/*
 * Plain data record for one configuration section. It holds name and description text, a MinRange
 * and MaxRange pair, numbered sets of five thresholds, weights and limits, two factors, six
 * labels, a priority, state flags, minimum, maximum and average values, and key, value and tag
 * strings. It has no methods, so nothing checks that MinRange stays at or below MaxRange or that
 * the numbered sets agree.
 */
using CalleDor._5;
using DotNetBarLM;

namespace CalleDor._5
{
    class ConfigSection
    {
        public string Name;
        public string Description;
        /// <summary>
        /// Like every numeric field here, this starts at 0 until assigned, and each bool starts
        /// false.
        /// </summary>
        public double MinRange;
        public double MaxRange;
        public double Threshold1;
        public double Threshold2;
        public double Threshold3;
        public double Threshold4;
        public double Threshold5;
        public double Weight1;
        public double Weight2;
        public double Weight3;
        public double Weight4;
        public double Weight5;
        public double Limit1;
        public double Limit2;
        public double Limit3;
        public double Limit4;
        public double Limit5;
        public double Factor1;
        public double Factor2;
        public string Label1;
        public string Label2;
        public string Label3;
        public string Label4;
        public string Label5;
        public string Label6;
        public int Priority;
        public bool IsEnabled;
        public bool IsVisible;
        public bool IsLocked;
        public string Comment;
        public double Minimum;
        public double Maximum;
        public double Average;
        public bool UseDefault;
        public bool ShowAdvanced;
        public bool ShowHelp;
        public string Key;
        public string Value;
        public string Tag;
    }
}
