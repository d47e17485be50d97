/*
 * Shows OpenSiteUserControl in a window with a Connect button and runs the message loop on the
 * single-threaded apartment thread that Windows Forms needs. Each click calls Connect and prints
 * the resulting SiteInfo fields on one line, password included.
 */
using System;
using System.Windows.Forms;
using SharePointSecurityLinkChecker;

namespace OpenSiteExample
{
    /// <summary>
    /// Hosts OpenSiteUserControl with a Connect button and writes what it hands over on standard
    /// output, one line a connection.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            var openSite = new OpenSiteUserControl();
            // The y of 250 puts the button below the user control, inside the 285-pixel-high
            // client area set on the form.
            var connectButton = new Button { Text = "Connect", Location = new System.Drawing.Point(11, 250) };
            connectButton.Click += (sender, e) =>
            {
                var before = openSite.SiteInfo;
                openSite.Connect();
                var info = openSite.SiteInfo;
                // This is a reference comparison, so a Connect that keeps the same SiteInfo object
                // prints nothing, even if the fields on screen changed; a missing user name causes
                // this, where Connect warns and keeps the earlier object.
                if (info != before)
                {
                    Console.WriteLine("SharePointUri={0} IsClientConnection={1} IsCustomCredentials={2} HasCustomCredentials={3} UserName={4} Password={5} Domain={6}",
                        info.SharePointUri, info.IsClientConnection, info.IsCustomCredentials, info.HasCustomCredentials, info.UserName, info.Password, info.Domain);
                }
            };
            var form = new Form { Text = "Open Site Example", ClientSize = new System.Drawing.Size(354, 285) };
            form.Controls.Add(openSite);
            form.Controls.Add(connectButton);
            Application.Run(form);
        }
    }
}
