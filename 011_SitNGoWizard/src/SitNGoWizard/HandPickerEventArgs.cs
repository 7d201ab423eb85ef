using System;
using System.Windows.Forms;

namespace SitNGoWizard
{
    /// <summary>
    /// Event arguments for the hand picker control.
    /// </summary>
    public class HandPickerEventArgs : EventArgs
    {
        // Attributes
        private string m_selectedHand;
        private double m_includeHandRange;
        private double m_excludeHandRange;
        private object m_tag;

        /// <summary>
        /// Get the name of the selected hand.
        /// </summary>
        public string Hand
        {
            get
            { return m_selectedHand; }
        }

        /// <summary>
        /// Get the selected/included hand range.
        /// </summary>
        public double IncludeHandRange
        {
            get
            { return m_includeHandRange; }
        }

        /// <summary>
        /// Get the unselected/excluded hand range.
        /// </summary>
        public double ExcludeHandRange
        {
            get
            { return m_excludeHandRange; }
        }

        /// <summary>
        /// Get an arbitrary object that's attached with these arguments.
        /// </summary>
        public object Tag
        {
            // Unlike the other values, the tag can be attached or replaced after construction, for
            // example by a handler passing data along.
            get
            { return m_tag; }
            set
            { m_tag = value; }
        }

        /// <summary>
        /// Construct a new severly overloaded and some-what ambiguous argument.
        /// </summary>
        public HandPickerEventArgs(string selectedHand)
        {
            m_selectedHand = selectedHand;
        }

        /// <summary>
        /// Only the ranges are set; Hand stays null, so handlers must know which form of the event
        /// they receive.
        /// </summary>
        public HandPickerEventArgs(double includeHandRange, double excludeHandRange)
        {
            m_includeHandRange = includeHandRange;
            m_excludeHandRange = excludeHandRange;
        }
    }
}
