using System.Windows.Forms;
using SitNGoWizard.Localization;

namespace SitNGoWizard.UI
{
    /// <summary>
    /// Base of the program's dialogs (the name is the dialog's localization context): centred on
    /// the parent form, and localized once its controls exist, when it loads.
    /// </summary>
    public class BaseForm : Form, ILocalizable
    {
        public BaseForm() : this(null, null) { }

        public BaseForm(Form parent) : this(parent, null) { }

        public BaseForm(Form parent, string contextName)
        {
            StartPosition = parent == null ? FormStartPosition.CenterScreen : FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            Load += OnFormLoad;
        }

        protected virtual void OnFormLoad(object sender, System.EventArgs e) { }

        protected override void OnLoad(System.EventArgs e)
        {
            LocalizationManager.Instance.RegisterLocalizableItem(this);
            base.OnLoad(e);
        }

        public virtual void OnBeginLocalize() { }

        public virtual void OnEndLocalize() { }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                LocalizationManager.Instance.UnregisterLocalizableItem(this);
            }
            base.Dispose(disposing);
        }
    }
}
