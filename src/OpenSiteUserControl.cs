/*
 * A WinForms control that collects SharePoint connection settings: a URL, a connection type from a
 * two-item drop-down, and either current-user or custom credentials. Assigning SiteInfo pushes a
 * QueryInfo's values into the controls through the private properties. Connect reads the controls
 * back into a new QueryInfo, but only when a user name is present or custom credentials are not
 * chosen. The drop-down and radio-button handlers keep _isClientConnection and
 * _hasCustomCredentials in step with the selection, and they enable or clear the credential boxes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SharePointSecurityCommon;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Data;

namespace SharePointSecurityLinkChecker
{
    public class OpenSiteUserControl : UserControl
    {
        #region Fields (16) 

        private Container components;
        private RadRadioButton _credentialsCurrentUserRadioButton;
        private RadRadioButton _customCredentialsRadioButton;
        private RadLabel _domainLabel;
        private RadTextBox _domainTextBox;
        /// <summary>
        /// Written by the current-user radio handler and by the HasCustomCredentials setter.
        /// Connect copies it into the QueryInfo it builds.
        /// </summary>
        private bool _hasCustomCredentials;
        private RadLabel _passwordLabel;
        private RadTextBox _passwordTextBox;
        private RadDropDownList _connectionTypeDropDownList;
        private RadLabel _connectionTypeLabel;

        private QueryInfo _siteInfo;
        private RadLabel _uriLabel;
        private RadTextBox _uriTextBox;
        private RadLabel _userNameLabel;
        private RadTextBox _usernameTextBox;
        /// <summary>
        /// Starts true, meaning a web services connection, until the drop-down handler or the
        /// IsClientConnection setter changes it.
        /// </summary>
        private bool _isClientConnection = true;

        #endregion Fields 

        #region Constructors (1) 

        public OpenSiteUserControl()
        {
            InitializeComponent();
            InitializeControl();
        }

        #endregion Constructors 

        #region Properties (8) 

        private string Domain
        {
            get { return _domainTextBox.Text; }
            set { _domainTextBox.Text = value; }
        }

        private bool HasCustomCredentials
        {
            get
            {
                return _hasCustomCredentials;
            }
            set
            {
                _hasCustomCredentials = value;
            }
        }

        private bool IsClientConnection
        {
            get
            {
                return _isClientConnection;
            }
            // Setting SelectedIndex here can fire connectionTypeDropDownList_SelectedIndexChanged
            // when the index actually changes. That handler writes the same value back to the
            // field and sets whether the custom-credentials button is enabled; for false it also
            // forces the current-user button on.
            set
            {
                _isClientConnection = value;
                // These two strings must match the drop-down item texts and the comparisons in
                // connectionTypeDropDownList_SelectedIndexChanged, or the selection and this flag drift
                // apart.
                if (_isClientConnection != true)
                {
                    _connectionTypeDropDownList.SelectedIndex = _connectionTypeDropDownList.FindStringExact("Object Model Connection");
                }
                if (_isClientConnection)
                {
                    _connectionTypeDropDownList.SelectedIndex = _connectionTypeDropDownList.FindStringExact("SharePoint Web Services Connection");
                }
            }
        }

        private bool IsCustomCredentials
        {
            get { return _customCredentialsRadioButton.IsChecked; }
            // Both buttons are set explicitly, so the pair stays opposite whichever one the value
            // names.
            set
            {
                _customCredentialsRadioButton.IsChecked = value;
                _credentialsCurrentUserRadioButton.IsChecked = !value;
            }
        }

        private string Password
        {
            get { return _passwordTextBox.Text; }
            set { _passwordTextBox.Text = value; }
        }

        private string SharePointUri
        {
            get { return _uriTextBox.Text; }
            set { _uriTextBox.Text = value; }
        }

        public QueryInfo SiteInfo
        {
            get { return _siteInfo; }
            set
            {
                // Null is stored, but the controls keep whatever they showed before.
                _siteInfo = value;
                if (_siteInfo != null)
                {
                    SharePointUri = _siteInfo.SharePointUri;
                    // Order matters here. The radio-button and connection-type assignments can
                    // fire handlers that clear the user name, password and domain boxes and
                    // rewrite _hasCustomCredentials. The text values and HasCustomCredentials are
                    // assigned afterwards so the stored values win.
                    IsCustomCredentials = _siteInfo.IsCustomCredentials;
                    IsClientConnection = _siteInfo.IsClientConnection;
                    UserName = _siteInfo.UserName;
                    Password = _siteInfo.Password;
                    Domain = _siteInfo.Domain;
                    HasCustomCredentials = _siteInfo.HasCustomCredentials;
                }
            }
        }

        private string UserName
        {
            get { return _usernameTextBox.Text; }
            set { _usernameTextBox.Text = value; }
        }

        #endregion Properties 

        #region Methods (5) 

        public void Connect()
        {
            // Only the user name is required; an empty password or domain passes. A user name of
            // spaces is not string.Empty, so it also passes.
            if (_customCredentialsRadioButton.IsChecked && _usernameTextBox.Text == string.Empty)
            {
                _usernameTextBox.Focus();
                MessageBox.Show("Please, fill out your credentials", "Open Site", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                // Assigning through SiteInfo writes these same values back into the controls, so
                // the setter's handlers may run again. When validation fails, SiteInfo keeps its
                // previous value.
                SiteInfo = new QueryInfo
                               {
                                   HasCustomCredentials = HasCustomCredentials,
                                   Domain = Domain,
                                   IsClientConnection = IsClientConnection,
                                   IsCustomCredentials = IsCustomCredentials,
                                   Password = Password,
                                   SharePointUri = SharePointUri,
                                   UserName = UserName
                               };

            }
        }



        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The credential boxes and the custom-credentials button start disabled and the
        /// current-user button starts on. This matches the state the handlers produce for an Object
        /// Model connection.
        /// </summary>
        private void InitializeComponent()
        {
            RadListDataItem radListDataItem3 = new RadListDataItem();
            RadListDataItem radListDataItem4 = new RadListDataItem();
            this._uriLabel = new Telerik.WinControls.UI.RadLabel();
            this._uriTextBox = new Telerik.WinControls.UI.RadTextBox();
            this._domainTextBox = new Telerik.WinControls.UI.RadTextBox();
            this._passwordTextBox = new Telerik.WinControls.UI.RadTextBox();
            this._customCredentialsRadioButton = new Telerik.WinControls.UI.RadRadioButton();
            this._usernameTextBox = new Telerik.WinControls.UI.RadTextBox();
            this._credentialsCurrentUserRadioButton = new Telerik.WinControls.UI.RadRadioButton();
            this._domainLabel = new Telerik.WinControls.UI.RadLabel();
            this._userNameLabel = new Telerik.WinControls.UI.RadLabel();
            this._passwordLabel = new Telerik.WinControls.UI.RadLabel();
            this._connectionTypeDropDownList = new Telerik.WinControls.UI.RadDropDownList();
            this._connectionTypeLabel = new Telerik.WinControls.UI.RadLabel();
            ((System.ComponentModel.ISupportInitialize)(this._uriLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._uriTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._domainTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._passwordTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._customCredentialsRadioButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._usernameTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._credentialsCurrentUserRadioButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._domainLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._userNameLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._passwordLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._connectionTypeDropDownList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._connectionTypeLabel)).BeginInit();
            this.SuspendLayout();
            // 
            // _uriLabel
            // 
            this._uriLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._uriLabel.Location = new System.Drawing.Point(8, 9);
            this._uriLabel.Name = "_uriLabel";
            this._uriLabel.Size = new System.Drawing.Size(91, 16);
            this._uriLabel.TabIndex = 0;
            this._uriLabel.Text = "SharePoint URL:";
            // 
            // _uriTextBox
            // 
            this._uriTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._uriTextBox.Location = new System.Drawing.Point(11, 32);
            this._uriTextBox.Name = "_uriTextBox";
            this._uriTextBox.Size = new System.Drawing.Size(327, 20);
            this._uriTextBox.TabIndex = 1;
            this._uriTextBox.TabStop = false;
            // 
            // _domainTextBox
            // 
            this._domainTextBox.Enabled = false;
            this._domainTextBox.Location = new System.Drawing.Point(108, 213);
            this._domainTextBox.Name = "_domainTextBox";
            this._domainTextBox.Size = new System.Drawing.Size(230, 20);
            this._domainTextBox.TabIndex = 13;
            this._domainTextBox.TabStop = false;
            // 
            // _passwordTextBox
            // 
            this._passwordTextBox.Enabled = false;
            this._passwordTextBox.Location = new System.Drawing.Point(108, 187);
            this._passwordTextBox.Name = "_passwordTextBox";
            this._passwordTextBox.PasswordChar = '*';
            this._passwordTextBox.Size = new System.Drawing.Size(230, 20);
            this._passwordTextBox.TabIndex = 11;
            this._passwordTextBox.TabStop = false;
            // 
            // _customCredentialsRadioButton
            // 
            this._customCredentialsRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._customCredentialsRadioButton.Enabled = false;
            this._customCredentialsRadioButton.Location = new System.Drawing.Point(11, 130);
            this._customCredentialsRadioButton.Name = "_customCredentialsRadioButton";
            this._customCredentialsRadioButton.Size = new System.Drawing.Size(181, 28);
            this._customCredentialsRadioButton.TabIndex = 9;
            this._customCredentialsRadioButton.Text = "Custom credentials";
            this._customCredentialsRadioButton.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.customCredentialsRadioButton_ToggleStateChanged);
            // 
            // _usernameTextBox
            // 
            this._usernameTextBox.Enabled = false;
            this._usernameTextBox.Location = new System.Drawing.Point(108, 161);
            this._usernameTextBox.Name = "_usernameTextBox";
            this._usernameTextBox.Size = new System.Drawing.Size(230, 20);
            this._usernameTextBox.TabIndex = 8;
            this._usernameTextBox.TabStop = false;
            // 
            // _credentialsCurrentUserRadioButton
            // 
            this._credentialsCurrentUserRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._credentialsCurrentUserRadioButton.Location = new System.Drawing.Point(11, 106);
            this._credentialsCurrentUserRadioButton.Name = "_credentialsCurrentUserRadioButton";
            this._credentialsCurrentUserRadioButton.Size = new System.Drawing.Size(311, 28);
            this._credentialsCurrentUserRadioButton.TabIndex = 6;
            this._credentialsCurrentUserRadioButton.TabStop = true;
            this._credentialsCurrentUserRadioButton.Text = "Credentials of the current user";
            this._credentialsCurrentUserRadioButton.ToggleState = Telerik.WinControls.Enumerations.ToggleState.On;
            this._credentialsCurrentUserRadioButton.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.credentialsCurrentUserRadioButton_ToggleStateChanged);
            // 
            // _domainLabel
            // 
            this._domainLabel.Location = new System.Drawing.Point(11, 216);
            this._domainLabel.Name = "_domainLabel";
            this._domainLabel.Size = new System.Drawing.Size(48, 16);
            this._domainLabel.TabIndex = 12;
            this._domainLabel.Text = "Domain:";
            // 
            // _userNameLabel
            // 
            this._userNameLabel.Location = new System.Drawing.Point(11, 164);
            this._userNameLabel.Name = "_userNameLabel";
            this._userNameLabel.Size = new System.Drawing.Size(62, 16);
            this._userNameLabel.TabIndex = 7;
            this._userNameLabel.Text = "Username:";
            // 
            // _passwordLabel
            // 
            this._passwordLabel.Location = new System.Drawing.Point(11, 190);
            this._passwordLabel.Name = "_passwordLabel";
            this._passwordLabel.Size = new System.Drawing.Size(59, 16);
            this._passwordLabel.TabIndex = 10;
            this._passwordLabel.Text = "Password:";
            // 
            // _connectionTypeDropDownList
            // 
            this._connectionTypeDropDownList.DropDownAnimationEnabled = true;
            radListDataItem3.Text = "Object Model Connection";
            radListDataItem3.TextWrap = true;
            radListDataItem4.Text = "SharePoint Web Services Connection";
            radListDataItem4.TextWrap = true;
            this._connectionTypeDropDownList.Items.Add(radListDataItem3);
            this._connectionTypeDropDownList.Items.Add(radListDataItem4);
            this._connectionTypeDropDownList.Location = new System.Drawing.Point(11, 80);
            this._connectionTypeDropDownList.Name = "_connectionTypeDropDownList";
            this._connectionTypeDropDownList.ShowImageInEditorArea = true;
            this._connectionTypeDropDownList.Size = new System.Drawing.Size(232, 20);
            this._connectionTypeDropDownList.TabIndex = 14;
            this._connectionTypeDropDownList.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.connectionTypeDropDownList_SelectedIndexChanged);
            // 
            // _connectionTypeLabel
            // 
            this._connectionTypeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._connectionTypeLabel.Location = new System.Drawing.Point(11, 58);
            this._connectionTypeLabel.Name = "_connectionTypeLabel";
            this._connectionTypeLabel.Size = new System.Drawing.Size(137, 16);
            this._connectionTypeLabel.TabIndex = 1;
            this._connectionTypeLabel.Text = "Choose Connection Type:";
            // 
            // OpenSiteUserControl
            // 
            this.Controls.Add(this._connectionTypeLabel);
            this.Controls.Add(this._connectionTypeDropDownList);
            this.Controls.Add(this._domainTextBox);
            this.Controls.Add(this._uriTextBox);
            this.Controls.Add(this._passwordTextBox);
            this.Controls.Add(this._uriLabel);
            this.Controls.Add(this._customCredentialsRadioButton);
            this.Controls.Add(this._usernameTextBox);
            this.Controls.Add(this._credentialsCurrentUserRadioButton);
            this.Controls.Add(this._passwordLabel);
            this.Controls.Add(this._domainLabel);
            this.Controls.Add(this._userNameLabel);
            this.MinimumSize = new System.Drawing.Size(200, 200);
            this.Name = "OpenSiteUserControl";
            this.Size = new System.Drawing.Size(354, 244);
            ((System.ComponentModel.ISupportInitialize)(this._uriLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._uriTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._domainTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._passwordTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._customCredentialsRadioButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._usernameTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._credentialsCurrentUserRadioButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._domainLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._userNameLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._passwordLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._connectionTypeDropDownList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._connectionTypeLabel)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private void connectionTypeDropDownList_SelectedIndexChanged(object sender, PositionChangedEventArgs e)
        {
            // Choosing Object Model turns the current-user button on, which through its toggle
            // handler clears and disables the credential boxes. It then disables the custom button
            // so custom credentials cannot be picked.
            if (_connectionTypeDropDownList.SelectedIndex == _connectionTypeDropDownList.FindStringExact("Object Model Connection"))
            {
                _isClientConnection = false;
                _credentialsCurrentUserRadioButton.ToggleState = ToggleState.On;
                _customCredentialsRadioButton.Enabled = false;
            }
            // Web services only re-enables the custom button; it leaves whichever credential
            // choice is checked as it is.
            if (_connectionTypeDropDownList.SelectedIndex == _connectionTypeDropDownList.FindStringExact("SharePoint Web Services Connection"))
            {
                _isClientConnection = true;
                _customCredentialsRadioButton.Enabled = true;
            }
        }

        private void InitializeControl()
        {
        }

        #endregion Methods 

        #region Event Handling (2) 

        /// <summary>
        /// Only the current-user button has a working handler, and it fires when that button turns
        /// on or off. It reads both buttons' current states rather than the event args, so it acts
        /// on whichever button is on at that moment.
        /// </summary>
        private void credentialsCurrentUserRadioButton_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            if (_credentialsCurrentUserRadioButton.ToggleState == ToggleState.On)
            {
                _hasCustomCredentials = false;
                // Switching back to current-user credentials discards anything typed into the
                // three boxes, so it cannot be recovered by switching to custom again.
                _usernameTextBox.Text = string.Empty;
                _passwordTextBox.Text = string.Empty;
                _domainTextBox.Text = string.Empty;
                _usernameTextBox.Enabled = false;
                _passwordTextBox.Enabled = false;
                _domainTextBox.Enabled = false;
            }
            if (_customCredentialsRadioButton.ToggleState == ToggleState.On)
            {
                _hasCustomCredentials = true;
                _usernameTextBox.Enabled = true;
                _passwordTextBox.Enabled = true;
                _domainTextBox.Enabled = true;                
            }
        }

        private void customCredentialsRadioButton_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            
        }

        #endregion Event Handling 
    }
}
