// Members of the tree the code uses but lacks: property-change notice, editing state and end,
// settings, the document checksum and the radio button click.
using System;
using System.ComponentModel;
using Alnonix.Controls;

namespace Alnonix.SftTreeNET
{
	public partial class SftTree
	{
		private AlnonixLicense m_License;
		private bool m_fSaveSettings;

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>Tells listeners a property changed and repaints the control.</summary>
		internal void NotifyPropertyChanged(string property) {
			if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(property));
			MarkInvalidOutsideIn(true);
		}

		internal bool ResizingInEffect { get { return m_fResizingInEffect; } set { m_fResizingInEffect = value; } }

		[Category("Behavior"), DefaultValue(true), SavePropsAttribute()]
		[Description("Indicates whether the Return key is passed to the control.")]
		public bool HandleReturn { get { return m_fHandleReturn; } set { m_fHandleReturn = value; } }

		[Category("Behavior"), DefaultValue(false)]
		[Description("Indicates whether the control's settings are saved when it is disposed.")]
		public bool SaveSettings { get { return m_fSaveSettings; } set { m_fSaveSettings = value; } }

		internal void SaveComponentSettings() {
			if (ComponentSettings != null) ComponentSettings.Save();
		}

		/// <summary>Indicates whether a cell of this control is being edited.</summary>
		[Browsable(false)]
		public bool IsEditingActive { get { return m_EditTree == this && m_EditControl != null; } }

		/// <summary>
		/// Ends cell editing. With fValidate the contents are validated first (EditValidate) and a refusal
		/// keeps editing on and returns false; then EditEnded tells the host to remove its edit control.
		/// </summary>
		public bool EndEdit(bool fValidate, bool fAccept) {
			if (!IsEditingActive) return true;
			if (m_fDontKillEditControl > 0) return false;
			CellClass cell = m_EditCell;
			System.Windows.Forms.Control ctl = m_EditControl;
			if (fValidate) {
				EditValidateEventArgs ev = new EditValidateEventArgs(cell.OwningItem, cell, ctl);
				CallEditValidate(ev);
				if (!ev.Valid) return false;
			}
			m_EditControl = null;
			m_EditCell = null;
			m_EditTree = null;
			CallEditEnded(new EditEndedEventArgs(cell.OwningItem, cell, ctl, fValidate));
			return true;
		}

		/// <summary>The checksum a saved document carries over its licence and version text.</summary>
		internal static long CalcChecksum(string s) {
			long sum = 0;
			for (int i = 0; i < s.Length; i++)
				sum = (sum * 31 + s[i] * (i + 1)) % 1000000007L;
			return sum;
		}

		/// <summary>Checks the clicked radio button and clears the others of its cell.</summary>
		private bool HandleRadioButtonPartClick(RadioButtonPartClass part, StrategyReasonEnum reason) {
			CellBaseClass owner = part.PartOwner as CellBaseClass;
			if (owner != null)
				foreach (GenericPartClass p in owner.Parts) {
					RadioButtonPartClass rb = p as RadioButtonPartClass;
					if (rb != null && rb != part) rb.Checked = false;
				}
			part.Checked = true;
			return false;
		}
	}
}
