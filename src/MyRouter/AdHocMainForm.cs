/*
 * Replaces the base window's hosted-network netsh commands with commands that add a WLAN profile
 * for an IBSS network using WPA2-PSK and AES, connect to it, and later disconnect and delete it.
 * The base class runs each returned list in order and stops at the first failure, so the profile
 * must be added before the connect.
 */
using System;
using System.IO;
using System.Security;

namespace MyRouter
{
    /// <summary>
    /// The main window for an ad-hoc network, which is added as a WLAN profile and connected to.
    /// </summary>
    public class AdHocMainForm : FrmMainForm
    {
        /// <summary>
        /// {0} fills both the profile name and the SSID, and {1} the passphrase, which is stored
        /// unprotected in the XML.
        /// </summary>
        private const string Profile = @"<?xml version=""1.0""?>
<WLANProfile xmlns=""http://www.microsoft.com/networking/WLAN/profile/v1"">
<name>{0}</name><SSIDConfig><SSID><name>{0}</name></SSID></SSIDConfig><connectionType>IBSS</connectionType>
<MSM><security><authEncryption><authentication>WPA2PSK</authentication><encryption>AES</encryption><useOneX>false</useOneX></authEncryption>
<sharedKey><keyType>passPhrase</keyType><protected>false</protected><keyMaterial>{1}</keyMaterial></sharedKey></security></MSM>
</WLANProfile>";

        protected override string[] StartCommands(string name, string key)
        {
            string file = Path.GetTempFileName();
            // Escaping keeps characters such as & or < in the name or key from breaking the XML.
            File.WriteAllText(file, String.Format(Profile, SecurityElement.Escape(name), SecurityElement.Escape(key)));
            return new[] { String.Format("wlan add profile filename=\"{0}\"", file), String.Format("wlan connect name=\"{0}\"", name) };
        }

        protected override string[] StopCommands(string name)
        {
            // The profile is deleted under the name it was added with, so Start and Stop need the
            // same text in the name box.
            return new[] { "wlan disconnect", String.Format("wlan delete profile name=\"{0}\"", name) };
        }
    }
}
