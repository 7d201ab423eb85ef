/*
 * Event arguments that carry one integer, set once and read-only afterward.
 */
using System;

namespace SitNGoWizard
{
	public class TrackBarRangeEventArgs : EventArgs
	{
		int m_value;
		public int Value { get { return m_value; } }
		public TrackBarRangeEventArgs(int value) 
		{
			m_value = value;
		}
	}
}
