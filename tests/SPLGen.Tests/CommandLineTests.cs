/*
 * Runs the built SPLGen.exe under mono as a child process in a working directory of the test's
 * choosing, reads its standard output, and compares it with the exact text expected for a manifest
 * argument, a help switch, or no argument at all. Output is normalized to "\n" line breaks before
 * comparing. With no argument, the test waits for the launched process to end and then polls the X
 * window tree for the Wizard's window. The compile expectations are the fault messages of the
 * ApplicationManifest stub, in the order its Compile adds them.
 */
namespace SPLGen.Tests
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Threading;
    using Xunit;

    /// <summary>
    /// Runs the built SPLGen.exe with mono, as a user would. Needs an X display (xvfb-run).
    /// </summary>
    public class CommandLineTests
    {
        /// <summary>
        /// Passes every check of the stub's Compile: appUri is set, the filter values are offered
        /// ones, the flags are true or false, and the brackets pair up, since the ")" inside "OK
        /// :-)" sits in a string literal that CheckBrackets skips.
        /// </summary>
        private const string GoodManifest =
            "<?xml version=\"1.0\" ?>\n" +
            "<r:applicationManifest r:appUri=\"sip:app@example.com\" xmlns:r=\"http://schemas.microsoft.com/rtc/2003/05\">\n" +
            "<r:requestFilter methodNames=\"INVITE,BYE\" registrarGenerated=\"false\" strictRoute=\"false\" domainSupported=\"false\" />\n" +
            "<r:responseFilter reasonCodes=\"2XX\" />\n" +
            "<r:proxyByDefault action=\"true\" />\n" +
            "<r:splScript><![CDATA[\n" +
            "if (sipRequest) { Respond(200, \"OK :-)\"); }\n" +
            "]]></r:splScript>\n" +
            "</r:applicationManifest>";

        /// <summary>
        /// Returns everything the process wrote to standard output, with "\r\n" turned into "\n",
        /// so the expected strings hold whichever line break the program writes.
        /// </summary>
        internal static string Run( string argument, string directory )
        {
            string exe = Path.Combine( AppDomain.CurrentDomain.BaseDirectory, "SPLGen.exe" );
            // The exe path is quoted so a base directory with spaces stays one argument, but the
            // argument is passed raw, so it may hold several.
            ProcessStartInfo start = new ProcessStartInfo( "mono", "\"" + exe + "\" " + argument );
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            start.WorkingDirectory = directory;
            using ( Process process = Process.Start( start ) )
            {
                // Output is read to the end before WaitForExit, so a child that fills the pipe
                // can't block while the test waits for it.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output.Replace( "\r\n", "\n" );
            }
        }

        [Fact]
        public void StartsTheWizardWindowInASecondCopy()
        {
            // No window of the tests' own may be open here: see AssemblyInfo.cs.
            string exe = Path.Combine( AppDomain.CurrentDomain.BaseDirectory, "SPLGen.exe" );
            Process.Start( new ProcessStartInfo( "mono", "\"" + exe + "\"" ) { UseShellExecute = false } ).WaitForExit();
            bool shown = false;
            // Polls up to 60 times, 500 ms apart, so it gives up after about 30 seconds; the match
            // includes the quotes, so only a window named exactly SPL Generator counts.
            for ( int i = 0; i < 60 && !shown; i++ )
            {
                Thread.Sleep( 500 );
                ProcessStartInfo list = new ProcessStartInfo( "xwininfo", "-root -tree" ) { UseShellExecute = false, RedirectStandardOutput = true };
                shown = Process.Start( list ).StandardOutput.ReadToEnd().Contains( "\"SPL Generator\"" );
            }
            // pkill -f treats the pattern as a regular expression, so each "." matches any one
            // character. The kill runs before the assert, so a failed test still leaves no window
            // open for the next one.
            Process.Start( "pkill", "-f \"" + exe + " .kwyjibo.\"" ).WaitForExit();
            Assert.True( shown );
        }

        [Fact]
        public void CompilesTheFileNamedOnTheCommandLine()
        {
            // A fresh directory per run, with a Manifests subfolder, shows that a relative path is
            // echoed just as it was given.
            string directory = Path.Combine( Path.GetTempPath(), Guid.NewGuid().ToString() );
            Directory.CreateDirectory( Path.Combine( directory, "Manifests" ) );
            File.WriteAllText( Path.Combine( directory, "Manifests/Good.am" ), GoodManifest );
            File.WriteAllText( Path.Combine( directory, "faults.am" ), GoodManifest
                .Replace( "sip:app@example.com", "" )
                .Replace( "INVITE,BYE", "ALL,INVITE" )
                .Replace( "\"true\"", "\"yes\"" )
                .Replace( "(200,", "(200,\n[" ) );
            File.WriteAllText( Path.Combine( directory, "plain.txt" ), "not a manifest" );

            Assert.Equal( "Compiling Manifests/Good.am...\nManifests/Good.am compiled successfully!\n",
                Run( "Manifests/Good.am", directory ) );
            Assert.Equal( "Compiling faults.am...\n" +
                "The appUri attribute is missing or empty.\n" +
                "requestFilter: ALL can't be joined with other values of methodNames.\n" +
                "proxyByDefault: action must be true or false.\n" +
                "Line 8: '[' is not closed.\n" +
                "Failed to compile!\n",
                Run( "faults.am", directory ) );
            // The expected message is the XML reader's own one for content that isn't XML, printed
            // between the Compiling and Failed lines.
            Assert.Equal( "Compiling plain.txt...\nData at the root level is invalid. Line 1, position 1.\nFailed to compile!\n",
                Run( "plain.txt", directory ) );
            // A missing file is expected to print just one line, with neither a Compiling line nor
            // a Failed line.
            Assert.Equal( "File 'Missing.am' does not exist!\n", Run( "Missing.am", directory ) );
            Directory.Delete( directory, true );
        }

        [Fact]
        public void PrintsUsageForEachHelpSwitch()
        {
            // The two switches differ in prefix and case, yet must print the same usage line; no
            // file is read, so the temp directory serves.
            foreach ( string help in new string[] { "-?", "/HELP" } )
            {
                Assert.Equal( "Usage:\tSPLGen.exe [[path\\]filename.am]\n", Run( help, Path.GetTempPath() ) );
            }
        }
    }
}
