/*
 * A Windows Forms dialog that shows this machine's system ID and checks a user name and key with
 * KeyGenerate under one of two license types, picked by radio buttons. On Load the system ID comes
 * from keyGenerator and goes into a read-only box. Register checks the typed name for the primary
 * type and the reversed name for the secondary type, then writes Registered and the expired flag
 * to RegistrationState. A separate static ReadRegistrationStatus decrypts the settings file with
 * the static configKey and maps its content to 1, 0 or -1.
 */
using System;

namespace RegistrationDialogs
    {
    internal class RegisterForm : System.Windows.Forms.Form
        {
        /// <summary>
        /// Used twice: for the system ID on Load and for the key check on Register.
        /// </summary>
        private KeyGenerateClassLibrary.KeyGenerate keyGenerator;
        /// <summary>
        /// Given as the argument to the process started by the buy button.
        /// </summary>
        private string purchaseUrl;
        private string reservedText1;
        private string reservedText2;
        /// <summary>
        /// Set once in the static constructor; only ReadRegistrationStatus uses it, as the
        /// decryption key.
        /// </summary>
        private static string configKey;
        /// <summary>
        /// Filled on Load, but the key check reads the text box, not this field.
        /// </summary>
        private string systemId;

        private System.ComponentModel.IContainer components;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public RegisterForm()
            {
            // Called first, before the string lookups and before the controls are built.
            Bootstrap.Bootstrap.Initialize();
            keyGenerator = new KeyGenerateClassLibrary.KeyGenerate();
            purchaseUrl = Localization.Strings.Get(176708);
            reservedText1 = Localization.Strings.Get(176774);
            reservedText2 = Localization.Strings.Get(176856);
            systemId = string.Empty;
            components = null;
            // Must run before Load, because the handlers read the controls it creates.
            InitializeComponent();
            }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string ReverseString(string text)
            {
            char[] chars = text.ToCharArray();
            string result = string.Empty;
            // Walks from the last index down to 0, so "abc" becomes "cba"; an empty string gives
            // an empty result.
            for (int index = chars.Length - 1; index > -1; index--)
                {
                result += chars[index];
                }
            return result;
            }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void StoreRegistration(string systemIdText, string userName, string key, bool secondaryLicense)
            {
            }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void UpdateState(bool value)
            {
            }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static int ReadRegistrationStatus()
            {
            // Stays -1 when decryption or reading throws, since the exception is swallowed, or
            // when neither marker is found.
            int status = -1;
            try
                {
                string content = SecureConfig.EncryptedConfig.DecryptFile(Registration.RegistrationState.SettingsFilePath, configKey);
                // The first marker is tested first, so content holding both yields 1.
                if (content.Contains(Localization.Strings.Get(176938)))
                    {
                    status = 1;
                    }
                else if (content.Contains(Localization.Strings.Get(176954)))
                    status = 0;
                }
            catch (System.Exception)
                {
                }
            return status;
            }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void registerButton_Click(object sender, System.EventArgs e)
            {
            // Both start false, so a failed check still writes false for each below.
            bool registered = false;
            bool expired = false;
            if (primaryLicenseRadioButton.Checked)
                {
                if (keyGenerator.Check_Register_Key(systemIdTextBox.Text, userNameTextBox.Text, keyTextBox.Text))
                    {
                    System.Windows.Forms.MessageBox.Show(Localization.Strings.Get(176980));
                    registered = true;
                    expired = false;
                    StoreRegistration(systemIdTextBox.Text, userNameTextBox.Text, keyTextBox.Text, false);
                    }
                else
                    {
                    System.Windows.Forms.MessageBox.Show(Localization.Strings.Get(177030));
                    }
                }
            else
                {
                // Here the check and the stored value use the reversed name; "Ann" is checked as
                // "nnA".
                if (keyGenerator.Check_Register_Key(systemIdTextBox.Text, ReverseString(userNameTextBox.Text), keyTextBox.Text))
                    {
                    System.Windows.Forms.MessageBox.Show(Localization.Strings.Get(177074));
                    registered = true;
                    // Only a successful secondary-type check sets expired to true.
                    expired = true;
                    StoreRegistration(systemIdTextBox.Text, ReverseString(userNameTextBox.Text), keyTextBox.Text, true);
                    }
                else
                    {
                    System.Windows.Forms.MessageBox.Show(Localization.Strings.Get(177126));
                    }
                }
            // Runs after either branch, so a failed key assigns false to Registered and passes
            // false to SetExpired.
            Registration.RegistrationState.Registered = registered;
            Registration.RegistrationState.SetExpired(expired);
            // Set to OK whether or not the key passed, so callers must read RegistrationState to
            // learn the outcome.
            DialogResult = System.Windows.Forms.DialogResult.OK;
            }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RegisterForm_Load(object sender, System.EventArgs e)
            {
            // The ID is fetched when the form loads, not in the constructor.
            systemId = keyGenerator.Get_System_ID();
            systemIdTextBox.Text = systemId;
            }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void buyButton_Click(object sender, System.EventArgs e)
            {
            // The first string is the program to start; purchaseUrl is passed as its argument.
            System.Diagnostics.Process.Start(Localization.Strings.Get(177170), purchaseUrl);
            }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
            {
            if (disposing && components != null)
                {
                components.Dispose();
                }
            base.Dispose(disposing);
            }
        /// <summary>
        /// Places the license-type group on top, the key group below it and the three buttons in
        /// one row. The primary radio button starts checked, and Cancel closes the dialog through
        /// its DialogResult without changing registration state.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
            {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegisterForm));
            keyGroupBox = new System.Windows.Forms.GroupBox();
            keyTextBox = new System.Windows.Forms.TextBox();
            systemIdTextBox = new System.Windows.Forms.TextBox();
            userNameTextBox = new System.Windows.Forms.TextBox();
            keyLabel = new System.Windows.Forms.Label();
            systemIdLabel = new System.Windows.Forms.Label();
            userNameLabel = new System.Windows.Forms.Label();
            registerButton = new DevComponents.DotNetBar.ButtonX();
            cancelButton = new DevComponents.DotNetBar.ButtonX();
            licenseTypeGroupBox = new System.Windows.Forms.GroupBox();
            secondaryLicenseRadioButton = new System.Windows.Forms.RadioButton();
            primaryLicenseRadioButton = new System.Windows.Forms.RadioButton();
            buyButton = new DevComponents.DotNetBar.ButtonX();
            keyGroupBox.SuspendLayout();
            licenseTypeGroupBox.SuspendLayout();
            SuspendLayout();
            keyGroupBox.Controls.Add(keyTextBox);
            keyGroupBox.Controls.Add(systemIdTextBox);
            keyGroupBox.Controls.Add(userNameTextBox);
            keyGroupBox.Controls.Add(keyLabel);
            keyGroupBox.Controls.Add(systemIdLabel);
            keyGroupBox.Controls.Add(userNameLabel);
            keyGroupBox.Location = new System.Drawing.Point(12, 55);
            keyGroupBox.Name = Localization.Strings.Get(177198);
            keyGroupBox.Size = new System.Drawing.Size(376, 105);
            keyGroupBox.TabIndex = 8;
            keyGroupBox.TabStop = false;
            keyTextBox.Location = new System.Drawing.Point(99, 72);
            keyTextBox.Name = Localization.Strings.Get(177220);
            keyTextBox.Size = new System.Drawing.Size(232, 20);
            keyTextBox.TabIndex = 5;
            systemIdTextBox.Location = new System.Drawing.Point(99, 41);
            systemIdTextBox.Name = Localization.Strings.Get(177238);
            systemIdTextBox.ReadOnly = true;
            systemIdTextBox.Size = new System.Drawing.Size(232, 20);
            systemIdTextBox.TabIndex = 4;
            userNameTextBox.Location = new System.Drawing.Point(99, 10);
            userNameTextBox.Name = Localization.Strings.Get(177262);
            userNameTextBox.Size = new System.Drawing.Size(232, 20);
            userNameTextBox.TabIndex = 3;
            keyLabel.AutoSize = true;
            keyLabel.Location = new System.Drawing.Point(23, 75);
            keyLabel.Name = Localization.Strings.Get(177286);
            keyLabel.Size = new System.Drawing.Size(51, 13);
            keyLabel.TabIndex = 2;
            keyLabel.Text = Localization.Strings.Get(177302);
            systemIdLabel.AutoSize = true;
            systemIdLabel.Location = new System.Drawing.Point(22, 44);
            systemIdLabel.Name = Localization.Strings.Get(177322);
            systemIdLabel.Size = new System.Drawing.Size(56, 13);
            systemIdLabel.TabIndex = 1;
            systemIdLabel.Text = Localization.Strings.Get(177338);
            userNameLabel.AutoSize = true;
            userNameLabel.Location = new System.Drawing.Point(20, 13);
            userNameLabel.Name = Localization.Strings.Get(177360);
            userNameLabel.Size = new System.Drawing.Size(73, 13);
            userNameLabel.TabIndex = 0;
            userNameLabel.Text = Localization.Strings.Get(177376);
            registerButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            registerButton.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            registerButton.Location = new System.Drawing.Point(12, 167);
            registerButton.Name = Localization.Strings.Get(177406);
            registerButton.Size = new System.Drawing.Size(110, 23);
            registerButton.TabIndex = 9;
            registerButton.Text = Localization.Strings.Get(177424);
            registerButton.Click += new System.EventHandler(registerButton_Click);
            cancelButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            cancelButton.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            cancelButton.Location = new System.Drawing.Point(278, 167);
            cancelButton.Name = Localization.Strings.Get(177444);
            cancelButton.Size = new System.Drawing.Size(110, 23);
            cancelButton.TabIndex = 10;
            cancelButton.Text = Localization.Strings.Get(177462);
            licenseTypeGroupBox.Controls.Add(secondaryLicenseRadioButton);
            licenseTypeGroupBox.Controls.Add(primaryLicenseRadioButton);
            licenseTypeGroupBox.Location = new System.Drawing.Point(12, 2);
            licenseTypeGroupBox.Name = Localization.Strings.Get(177478);
            licenseTypeGroupBox.Size = new System.Drawing.Size(376, 47);
            licenseTypeGroupBox.TabIndex = 11;
            licenseTypeGroupBox.TabStop = false;
            secondaryLicenseRadioButton.AutoSize = true;
            secondaryLicenseRadioButton.Location = new System.Drawing.Point(248, 19);
            secondaryLicenseRadioButton.Name = Localization.Strings.Get(177500);
            secondaryLicenseRadioButton.Size = new System.Drawing.Size(83, 17);
            secondaryLicenseRadioButton.TabIndex = 1;
            secondaryLicenseRadioButton.Text = Localization.Strings.Get(177528);
            secondaryLicenseRadioButton.UseVisualStyleBackColor = true;
            primaryLicenseRadioButton.AutoSize = true;
            primaryLicenseRadioButton.Checked = true;
            primaryLicenseRadioButton.Location = new System.Drawing.Point(23, 19);
            primaryLicenseRadioButton.Name = Localization.Strings.Get(177556);
            primaryLicenseRadioButton.Size = new System.Drawing.Size(69, 17);
            primaryLicenseRadioButton.TabIndex = 0;
            primaryLicenseRadioButton.TabStop = true;
            primaryLicenseRadioButton.Text = Localization.Strings.Get(177584);
            primaryLicenseRadioButton.UseVisualStyleBackColor = true;
            buyButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            buyButton.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            buyButton.Location = new System.Drawing.Point(145, 167);
            buyButton.Name = Localization.Strings.Get(177604);
            buyButton.Size = new System.Drawing.Size(110, 23);
            buyButton.TabIndex = 12;
            buyButton.Text = Localization.Strings.Get(177626);
            buyButton.Click += new System.EventHandler(buyButton_Click);
            AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            ClientSize = new System.Drawing.Size(400, 202);
            Controls.Add(buyButton);
            Controls.Add(licenseTypeGroupBox);
            Controls.Add(cancelButton);
            Controls.Add(registerButton);
            Controls.Add(keyGroupBox);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            Icon = ((System.Drawing.Icon)(resources.GetObject(Localization.Strings.Get(177644))));
            MaximizeBox = false;
            MinimizeBox = false;
            Name = Localization.Strings.Get(177668);
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = Localization.Strings.Get(177704);
            Load += new System.EventHandler(RegisterForm_Load);
            keyGroupBox.ResumeLayout(false);
            keyGroupBox.PerformLayout();
            licenseTypeGroupBox.ResumeLayout(false);
            licenseTypeGroupBox.PerformLayout();
            ResumeLayout(false);
            }
        /// <summary>
        /// Runs once, before any static member such as ReadRegistrationStatus is used, so configKey
        /// is set by then.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static RegisterForm()
            {
            Bootstrap.Bootstrap.Initialize();
            configKey = Localization.Strings.Get(177732);
            }
        private System.Windows.Forms.GroupBox keyGroupBox;
        private System.Windows.Forms.TextBox keyTextBox;
        /// <summary>
        /// Read-only, so the user cannot edit the ID that the check uses.
        /// </summary>
        private System.Windows.Forms.TextBox systemIdTextBox;
        private System.Windows.Forms.TextBox userNameTextBox;
        private System.Windows.Forms.Label keyLabel;
        private System.Windows.Forms.Label systemIdLabel;
        private System.Windows.Forms.Label userNameLabel;
        private DevComponents.DotNetBar.ButtonX registerButton;
        private DevComponents.DotNetBar.ButtonX cancelButton;
        private System.Windows.Forms.GroupBox licenseTypeGroupBox;
        /// <summary>
        /// These three are public, unlike the other controls, so code outside the form can reach
        /// them.
        /// </summary>
        public DevComponents.DotNetBar.ButtonX buyButton;
        public System.Windows.Forms.RadioButton secondaryLicenseRadioButton;
        public System.Windows.Forms.RadioButton primaryLicenseRadioButton;
        }
    }
