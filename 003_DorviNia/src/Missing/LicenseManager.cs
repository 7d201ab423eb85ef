// The part's licence gate (missing from the sources), written from its callers. A feature is licensed only by a
// validated licence naming it; the licensing library refuses every validation, so the PRO features stay locked.
using System;
using ZaltaVex.Licensing.v3;

namespace DorviNia
{
    public static class LicenseManager
    {
        public static bool IsFeatureLicensed(LicensedFeatures feature)
        {
            try
            {
                SecureLicense license = SecureLicenseManager.Validate(null, typeof(LicenseManager), new LicenseValidationRequestInfo { DontShowForms = true });
                return license != null && license.RegistrationInfo[feature.ToString()] == "1";
            }
            catch (Exception ex)
            {
                Common.Instance().Logger.Info("No licence for " + feature + ": " + ex.Message);
                return false;
            }
        }

        /// <summary>Opens the licensing library's registration form.</summary>
        public static void ShowLicenseRegistrationForm()
        {
            try
            {
                SecureLicenseManager.Validate(null, typeof(LicenseManager), new LicenseValidationRequestInfo()).ShowRegistrationForm(null, typeof(LicenseManager), new LicenseValidationRequestInfo());
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message, "Hold'em Vision");
            }
        }
    }
}
