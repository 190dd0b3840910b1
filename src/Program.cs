/*
 * Exits with code 1 after an error dialog when the OS major version is 6 or higher and SESSIONNAME
 * is set and non-empty; otherwise exits with 0.
 */
using System;
using System.Security.Principal;
using System.Windows.Forms;

namespace SetupPrereqCheck
{
    class Program
    {
        static int Main(string[] args)
        {
            bool ok = true;

            // Check if running on Vista or later (version >= 6.0)
            if (Environment.OSVersion.Version.Major >= 6)
            {
                string sessionName = Environment.GetEnvironmentVariable("SESSIONNAME");
                // An unset or empty SESSIONNAME leaves ok true, giving exit code 0.
                if (!string.IsNullOrEmpty(sessionName))
                {
                    ok = false;
                    // Show blocks until the user dismisses the dialog, so Main returns only
                    // afterwards.
                    MessageBox.Show("Server Nanny Setup requires elevation.\n\nPlease run as administrator.", "Server Nanny Setup", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            if (!ok)
                return 1;

            return 0;
        }
    }
}
