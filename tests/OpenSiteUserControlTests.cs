/*
 * Drives OpenSiteUserControl through its child controls, found by name, and checks what Connect
 * hands over in SiteInfo and how the credential radio buttons and boxes follow the connection
 * type. xUnit creates the class anew for each test, so each test starts from a fresh control built
 * by the field initializer. The helpers fill the address, pick a connection by its displayed text
 * and switch to custom credentials in the order the control needs, because the custom credentials
 * button is enabled only once the web services connection is chosen. Parallel runs are switched
 * off for the assembly, which keeps the test that scans Application.OpenForms for a message box
 * from meeting forms of other tests.
 */
using System.Linq;
using System.Windows.Forms;
using SharePointSecurityCommon;
using SharePointSecurityLinkChecker;
using Telerik.WinControls.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OpenSiteUserControlTests
{
    public class OpenSiteUserControlTests
    {
        private readonly OpenSiteUserControl _control = new OpenSiteUserControl();

        private T Child<T>(string name) where T : Control
        {
            // This looks up only direct children by their Name. An unknown name gives null, which
            // the cast lets through, so a wrong name fails later at the first member access.
            return (T)_control.Controls[name];
        }

        private void Fill(string uri, string connection)
        {
            Child<RadTextBox>("_uriTextBox").Text = uri;
            Pick(connection);
        }

        private void Pick(string connection)
        {
            var list = Child<RadDropDownList>("_connectionTypeDropDownList");
            // A text that is not in the list gives -1, which clears the selection rather than
            // throwing.
            list.SelectedIndex = list.FindStringExact(connection);
        }

        private void FillCustomCredentials()
        {
            Fill("http://intranet/sites/hr", "SharePoint Web Services Connection");
            // The web services pick in Fill has to come first, because it is what enables this
            // button, as the next test asserts.
            Child<RadRadioButton>("_customCredentialsRadioButton").PerformClick();
            Child<RadTextBox>("_usernameTextBox").Text = "alice";
            Child<RadTextBox>("_passwordTextBox").Text = "secret";
            Child<RadTextBox>("_domainTextBox").Text = "CORP";
        }

        private void AssertBoxes(bool enabled, params string[] texts)
        {
            // The order is user name, password, domain, and the texts passed to AssertBoxes are
            // compared in that order.
            var boxes = new[] { "_usernameTextBox", "_passwordTextBox", "_domainTextBox" }.Select(Child<RadTextBox>).ToArray();
            Assert.Equal(texts, boxes.Select(b => b.Text).ToArray());
            Assert.All(boxes, b => Assert.Equal(enabled, b.Enabled));
        }

        [Fact]
        public void ConnectWithCurrentUserHandsOverAddressAndConnectionType()
        {
            Fill("http://intranet/sites/hr", "Object Model Connection");

            _control.Connect();

            Assert.Equal("http://intranet/sites/hr", _control.SiteInfo.SharePointUri);
            Assert.False(_control.SiteInfo.IsClientConnection);
            Assert.False(_control.SiteInfo.IsCustomCredentials);
            Assert.False(_control.SiteInfo.HasCustomCredentials);
        }

        [Fact]
        public void ConnectWithCustomCredentialsHandsThemOver()
        {
            Assert.False(Child<RadRadioButton>("_customCredentialsRadioButton").Enabled);
            FillCustomCredentials();
            Assert.True(Child<RadRadioButton>("_customCredentialsRadioButton").Enabled);
            AssertBoxes(true, "alice", "secret", "CORP");

            _control.Connect();

            var info = _control.SiteInfo;
            // Putting the four strings in one array makes the whole set be reported at once when
            // any one of them is wrong.
            Assert.Equal(new[] { "http://intranet/sites/hr", "alice", "secret", "CORP" }, new[] { info.SharePointUri, info.UserName, info.Password, info.Domain });
            Assert.True(info.IsClientConnection && info.IsCustomCredentials && info.HasCustomCredentials);
        }

        [Fact]
        public void ConnectWithoutUsernameWarnsAndKeepsTheEarlierSiteInfo()
        {
            FillCustomCredentials();
            _control.Connect();
            var earlier = _control.SiteInfo;
            Child<RadTextBox>("_usernameTextBox").Text = string.Empty;
            var warned = false;
            // Connect shows a modal message box whose own message loop keeps this Windows Forms
            // timer ticking. The tick finds the box by its title and closes it, which lets Connect
            // return. If no box appears, Connect returns straight away and warned stays false.
            var timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Open Site");
                if (box != null)
                {
                    warned = true;
                    timer.Stop();
                    box.Close();
                }
            };
            timer.Start();

            _control.Connect();

            Assert.True(warned);
            // Same checks that it is the same object and not just equal fields, so a failed
            // Connect built no new SiteInfo.
            Assert.Same(earlier, _control.SiteInfo);
        }

        [Fact]
        public void SettingSiteInfoFillsTheFieldsAndNullLeavesThem()
        {
            _control.SiteInfo = new QueryInfo
            {
                SharePointUri = "http://extranet/sites/sales",
                IsClientConnection = true,
                IsCustomCredentials = true,
                HasCustomCredentials = false,
                UserName = "bob",
                Password = "pw",
                Domain = "EXT"
            };

            Assert.Equal("http://extranet/sites/sales", Child<RadTextBox>("_uriTextBox").Text);
            // IsClientConnection true maps to the web services entry, and false maps to the object
            // model entry, as checked below.
            Assert.Equal("SharePoint Web Services Connection", Child<RadDropDownList>("_connectionTypeDropDownList").Text);
            Assert.True(Child<RadRadioButton>("_customCredentialsRadioButton").IsChecked);
            Assert.True(Child<RadRadioButton>("_customCredentialsRadioButton").Enabled);
            Assert.False(Child<RadRadioButton>("_credentialsCurrentUserRadioButton").IsChecked);
            AssertBoxes(true, "bob", "pw", "EXT");
            // The test expects Connect to keep the false HasCustomCredentials given above, even
            // though the boxes hold a user name and password.
            _control.Connect();
            Assert.False(_control.SiteInfo.HasCustomCredentials);

            // Null is ignored, and every field keeps what the previous SiteInfo put there.
            _control.SiteInfo = null;

            Assert.Equal("http://extranet/sites/sales", Child<RadTextBox>("_uriTextBox").Text);
            AssertBoxes(true, "bob", "pw", "EXT");

            // IsCustomCredentials is left at its default of false, so the current user is chosen
            // and the credential boxes are cleared and disabled.
            _control.SiteInfo = new QueryInfo { SharePointUri = "http://extranet/sites/sales", IsClientConnection = true, UserName = "", Password = "", Domain = "" };

            Assert.True(Child<RadRadioButton>("_credentialsCurrentUserRadioButton").IsChecked);
            AssertBoxes(false, "", "", "");

            _control.SiteInfo = new QueryInfo { IsClientConnection = false };

            Assert.Equal("Object Model Connection", Child<RadDropDownList>("_connectionTypeDropDownList").Text);
            Assert.False(Child<RadRadioButton>("_customCredentialsRadioButton").Enabled);
        }

        [Fact]
        public void ObjectModelConnectionOrCurrentUserClearsAndLocksTheCredentials()
        {
            FillCustomCredentials();

            // Moving to the object model connection switches back to the current user, and this
            // also empties and locks the boxes filled just before.
            Pick("Object Model Connection");

            Assert.True(Child<RadRadioButton>("_credentialsCurrentUserRadioButton").IsChecked);
            Assert.False(Child<RadRadioButton>("_customCredentialsRadioButton").Enabled);
            AssertBoxes(false, "", "", "");

            FillCustomCredentials();
            // The current user choice alone, with the web services connection still picked, clears
            // and locks the boxes in the same way.
            Child<RadRadioButton>("_credentialsCurrentUserRadioButton").PerformClick();

            AssertBoxes(false, "", "", "");
        }
    }
}
