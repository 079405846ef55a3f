/*
 * Drives a Wizard form in-process: xUnit builds a new WizardTests for each test, so each test gets
 * a freshly shown Form1, which Dispose closes afterward. Tests find controls through their Names,
 * set values in code, and read back the generated manifest in the richAMFile box, whose lines end
 * in "\r\n". Answer copes with modal message boxes: a WinForms timer, pumped by the box's own
 * message loop, reads the box's text and closes it with a chosen result. The compile expectations
 * are the stub's fault messages, each followed by "\r\n".
 */
namespace SPLGen.Tests
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;
    using Xunit;

    /// <summary>
    /// Drives Form1 as Main runs it, through its controls' Names. Needs an X display (xvfb-run).
    /// </summary>
    public class WizardTests : IDisposable
    {
        private readonly Form1 form = new Form1();

        public WizardTests()
        {
            form.Show();
        }

        public void Dispose()
        {
            form.Dispose();
        }

        private T Find<T>( string name ) where T : Control
        {
            // Searches nested controls too and takes the first match. A Name that no control has
            // throws IndexOutOfRangeException, and a control of another type throws
            // InvalidCastException.
            return ( T )form.Controls.Find( name, true )[ 0 ];
        }

        /// <summary>
        /// Runs the action, gives the answer to the message box it opens, and returns the box's
        /// text, or null when no box opened.
        /// </summary>
        private static string Answer( Action action, DialogResult answer )
        {
            // Mono's message box keeps its text in this field.
            BindingFlags hidden = BindingFlags.Instance | BindingFlags.NonPublic;
            // Stays null when no box opened before the action returned.
            string text = null;
            // A WinForms timer ticks only while a message loop runs. The modal box's loop runs
            // while the action is blocked inside it, so the tick fires there. Disposing the timer
            // once the action returns stops further ticks.
            using ( System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer() )
            {
                timer.Interval = 100;
                timer.Tick += delegate
                {
                    Form box = null;
                    // Keeps the last open form that has the field, which only a message box has;
                    // Form1 itself doesn't.
                    foreach ( Form open in Application.OpenForms )
                    {
                        box = ( null != open.GetType().GetField( "msgbox_text", hidden ) ) ? open : box;
                    }
                    if ( null != box )
                    {
                        text = ( string )box.GetType().GetField( "msgbox_text", hidden ).GetValue( box );
                        // Setting DialogResult on a modal form closes it, and the action goes on
                        // as if the user had given that answer.
                        box.DialogResult = answer;
                    }
                };
                timer.Start();
                action();
            }
            return text;
        }

        [Fact]
        public void PreviewFollowsTheWizard()
        {
            // Before any input, methodNames is empty and the preview breaks its lines with "\r\n".
            Assert.Contains( "<r:requestFilter methodNames=\"\"\r\n", Find<RichTextBox>( "richAMFile" ).Text );
            Find<TextBox>( "appUri" ).Text = "sip:app@example.com";
            Find<CheckBox>( "proxyByDefault" ).Checked = true;
            Find<CheckBox>( "strictRoute" ).Checked = true;
            ListBox methods = Find<ListBox>( "methodNames" );
            // INVITE is picked before BYE, yet the expected preview lists BYE,INVITE.
            methods.SetSelected( methods.Items.IndexOf( "INVITE" ), true );
            methods.SetSelected( methods.Items.IndexOf( "BYE" ), true );
            ListBox codes = Find<ListBox>( "reasonCodes" );
            codes.SetSelected( codes.Items.IndexOf( "2XX" ), true );
            Find<RichTextBox>( "splScript" ).Text = "Respond(200, \"OK\");";
            // Only the boxes set above differ from the defaults: registrarGenerated and
            // domainSupported stay false. The script is wrapped in CDATA between "\r\n" breaks.
            Assert.Equal( "<?xml version=\"1.0\" ?>\r\n" +
                "<r:applicationManifest \r\n\tr:appUri=\"sip:app@example.com\"\r\n\txmlns:r=\"http://schemas.microsoft.com/rtc/2003/05\">\r\n" +
                "<r:requestFilter methodNames=\"BYE,INVITE\"\r\n\tregistrarGenerated=\"false\"\r\n\tstrictRoute=\"true\"\r\n\tdomainSupported=\"false\" />\r\n" +
                "<r:responseFilter reasonCodes=\"2XX\" />\r\n" +
                "<r:proxyByDefault action=\"true\" />\r\n" +
                "<r:splScript><![CDATA[\r\nRespond(200, \"OK\");\r\n]]></r:splScript>\r\n" +
                "</r:applicationManifest>", Find<RichTextBox>( "richAMFile" ).Text );
            // Checking scriptOnly adds an empty scriptOnly element between proxyByDefault and
            // splScript.
            Find<CheckBox>( "scriptOnly" ).Checked = true;
            Assert.Contains( "<r:proxyByDefault action=\"true\" />\r\n<r:scriptOnly />\r\n<r:splScript>", Find<RichTextBox>( "richAMFile" ).Text );
        }

        [Fact]
        public void InsertsThePickedFunctionAtTheCaret()
        {
            Button insert = Find<Button>( "buttonInsert" );
            // The Insert button starts disabled, while no function is picked.
            Assert.False( insert.Enabled );
            ListBox functions = Find<ListBox>( "listSplFunctions" );
            functions.SelectedItem = "Fork(uri)";
            Find<CheckBox>( "checkSemiColon" ).Checked = true;
            Find<CheckBox>( "checkCRLF" ).Checked = true;
            RichTextBox script = Find<RichTextBox>( "splScript" );
            script.Text = "EndFork();";
            // The caret sits at 0 with nothing selected, so the function goes in front of the
            // existing text. With both boxes checked it gets a ";" and a "\n", while the preview
            // still wraps the whole script in "\r\n".
            script.Select( 0, 0 );
            insert.PerformClick();
            Assert.Equal( "Fork(uri);\nEndFork();", script.Text );
            Assert.Contains( "[CDATA[\r\nFork(uri);\nEndFork();\r\n]]>", Find<RichTextBox>( "richAMFile" ).Text );
        }

        [Fact]
        public void GeneratesTheFileAsPreviewed()
        {
            string path = Path.Combine( Path.GetTempPath(), Guid.NewGuid() + ".am" );
            TextBox filePath = Find<TextBox>( "textFilePath" );
            Button generate = Find<Button>( "buttonGenerate" );
            // A path of only spaces is expected to be refused with a message box.
            filePath.Text = "   ";
            Assert.Equal( "Please enter a valid file path and name.", Answer( generate.PerformClick, DialogResult.OK ) );

            filePath.Text = path;
            // A new file gets no message box, and its content must equal the preview text exactly.
            Assert.Null( Answer( generate.PerformClick, DialogResult.OK ) );
            string written = File.ReadAllText( path );
            Assert.Equal( Find<RichTextBox>( "richAMFile" ).Text, written );

            // The preview is changed so that an overwrite would show. Answering No must leave the
            // file as first written.
            Find<TextBox>( "appUri" ).Text = "sip:other@example.com";
            Assert.Equal( path + " already exists.\r\nDo you want to overwrite it?", Answer( generate.PerformClick, DialogResult.No ) );
            Assert.Equal( written, File.ReadAllText( path ) );
            File.Delete( path );
        }

        [Fact]
        public void CompileButtonAnswersForTheManifest()
        {
            Button compile = Find<Button>( "buttonCompile" );
            // A fresh form fails the stub's Compile with three faults in its order: appUri, then
            // methodNames, then reasonCodes. The flags already hold true or false, and the empty
            // script passes the bracket check.
            Assert.Equal( "Couldn't compile manifest!\r\n" +
                "The appUri attribute is missing or empty.\r\n" +
                "requestFilter: methodNames is empty.\r\n" +
                "responseFilter: reasonCodes is empty.\r\n", Answer( compile.PerformClick, DialogResult.OK ) );

            Find<TextBox>( "appUri" ).Text = "sip:app@example.com";
            // ALL and NONE each pass CheckList when picked alone.
            Find<ListBox>( "methodNames" ).SelectedItem = "ALL";
            Find<ListBox>( "reasonCodes" ).SelectedItem = "NONE";
            Assert.Equal( "Compile completed successfully!", Answer( compile.PerformClick, DialogResult.OK ) );

            // A form feed, as in a script pasted from a paged source file, is not allowed in XML.
            Find<RichTextBox>( "splScript" ).Text = "Respond(200, \"OK\");\f";
            // Only the heading is checked, since the rest is the XML reader's own message.
            Assert.StartsWith( "Couldn't compile manifest!\r\n", Answer( compile.PerformClick, DialogResult.OK ) );
        }

        [Fact]
        public void LineNumberFollowsTheCaret()
        {
            RichTextBox result = Find<RichTextBox>( "richAMFile" );
            Find<TabControl>( "tabControl1" ).SelectedIndex = 1;
            result.Select( result.Text.IndexOf( "<r:requestFilter" ), 0 );
            Assert.Equal( "5", Find<TextBox>( "textLineNum" ).Text );
        }
    }
}
