/*
 * Builds an application-manifest XML document from form controls and an SPL script editor, and
 * also compiles an existing manifest file from the command line. Each edit to a manifest input
 * calls Form1GenerateApplicationManifestString, which reads the controls, builds the XML with the
 * static string builder and stores it in the read-only result box. The Generate and Compile
 * actions then work from that box's text, writing it to disk or passing it to the compiler. Main
 * picks the mode from the argument count. With no arguments, the program relaunches itself with a
 * hidden window style and a marker argument, and that second process runs the form; with one
 * argument, it prints usage or compiles the named file.
 */
namespace SPLGen
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;

    using System.Runtime.InteropServices; // ShowWindow()
    using System.Diagnostics;             // ProcessStartInfo

    using System.Text;                  // Encoding
    using System.IO;                    // StreamWriter

	using Microsoft.Rtc.Sip;            // CompilerError

	/// <summary>
	/// Holds both the GUI and the console entry point; the static members need no form instance, so
	/// Main can compile a file without creating any controls.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button buttonGenerate;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.TextBox appUri;
		private System.Windows.Forms.CheckBox scriptOnly;
		private System.Windows.Forms.ListBox methodNames;
		private System.Windows.Forms.ListBox reasonCodes;
		private System.Windows.Forms.CheckBox proxyByDefault;
		private System.Windows.Forms.CheckBox registrarGenerated;
		private System.Windows.Forms.CheckBox strictRoute;
		private System.Windows.Forms.CheckBox domainSupported;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox textFilePath;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ListBox listSplFunctions;
		/// <summary>
		/// Script editor; its contents are read back as plain Unicode text, so any formatting in
		/// the rich text box never reaches the manifest.
		/// </summary>
		private System.Windows.Forms.RichTextBox splScript;
		private System.Windows.Forms.Button buttonInsert;
		private System.Windows.Forms.CheckBox checkCRLF;
		private System.Windows.Forms.CheckBox checkSemiColon;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.HelpProvider helpProvider1;
		private System.Windows.Forms.Button buttonCompile;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox textLineNum;
		/// <summary>
		/// Holds the last generated manifest, which is the shared state between regeneration, file
		/// saving and compiling.
		/// </summary>
		private System.Windows.Forms.RichTextBox richAMFile;

        /// <summary>
        /// Owns the tooltip component, which Dispose releases.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region DLLs

        #region user32.dll
        /// <summary>
        /// Used once, in Main, on the relaunched process's main window handle.
        /// </summary>
        [ DllImport( "user32.dll" ) ]
        private static extern bool ShowWindow( IntPtr hWnd, int nCmdShow );
        #endregion

        #endregion

        #region InitializeComponent
        /// <summary>
        /// Builds the layout and wires every input handler; the two filter lists allow multiple
        /// selections, and no combination is checked here, so rules such as "ALL" together with
        /// "INVITE" are left to the compiler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.buttonGenerate = new System.Windows.Forms.Button();
            this.appUri = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.scriptOnly = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.domainSupported = new System.Windows.Forms.CheckBox();
            this.methodNames = new System.Windows.Forms.ListBox();
            this.strictRoute = new System.Windows.Forms.CheckBox();
            this.registrarGenerated = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label7 = new System.Windows.Forms.Label();
            this.reasonCodes = new System.Windows.Forms.ListBox();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label8 = new System.Windows.Forms.Label();
            this.buttonCompile = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkSemiColon = new System.Windows.Forms.CheckBox();
            this.checkCRLF = new System.Windows.Forms.CheckBox();
            this.buttonInsert = new System.Windows.Forms.Button();
            this.listSplFunctions = new System.Windows.Forms.ListBox();
            this.splScript = new System.Windows.Forms.RichTextBox();
            this.proxyByDefault = new System.Windows.Forms.CheckBox();
            this.textFilePath = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.label5 = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.label4 = new System.Windows.Forms.Label();
            this.textLineNum = new System.Windows.Forms.TextBox();
            this.richAMFile = new System.Windows.Forms.RichTextBox();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonGenerate
            // 
            this.buttonGenerate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))); this.buttonGenerate.Location = new System.Drawing.Point( 512, 544 );
            this.buttonGenerate.Name = "buttonGenerate";
            this.buttonGenerate.TabIndex = 3;
            this.buttonGenerate.Text = "&Generate...";
            this.toolTip1.SetToolTip( this.buttonGenerate, "Generates the Application Manifest and saves it to the specified file" );
            this.buttonGenerate.Click += new System.EventHandler( this.buttonGenerate_Click );
            // 
            // appUri
            // 
            this.appUri.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)))); this.helpProvider1.SetHelpKeyword( this.appUri, "/rtc/creating_an_application_manifest.htm" );
            this.helpProvider1.SetHelpNavigator( this.appUri, System.Windows.Forms.HelpNavigator.Topic );
            this.appUri.Location = new System.Drawing.Point( 56, 8 );
            this.appUri.Name = "appUri";
            this.helpProvider1.SetShowHelp( this.appUri, true );
            this.appUri.Size = new System.Drawing.Size( 504, 20 );
            this.appUri.TabIndex = 1;
            this.appUri.Text = "";
            this.toolTip1.SetToolTip( this.appUri, "Establishes the URI used to uniquely identify the application to LC Server in the" +
                " appUri attribute." );
            this.appUri.TextChanged += new System.EventHandler( this.appUri_TextChanged );
            // 
            // label1
            // 
            this.helpProvider1.SetHelpKeyword( this.label1, "/rtc/creating_an_application_manifest.htm" );
            this.helpProvider1.SetHelpNavigator( this.label1, System.Windows.Forms.HelpNavigator.Topic );
            this.label1.Location = new System.Drawing.Point( 8, 8 );
            this.label1.Name = "label1";
            this.helpProvider1.SetShowHelp( this.label1, true );
            this.label1.Size = new System.Drawing.Size( 48, 16 );
            this.label1.TabIndex = 0;
            this.label1.Text = "&appUri:";
            this.toolTip1.SetToolTip( this.label1, "Establishes the URI used to uniquely identify the application to LC Server in the" +
                " appUri attribute." );
            // 
            // scriptOnly
            // 
            this.helpProvider1.SetHelpKeyword( this.scriptOnly, "rtc/application_attributes.htm" );
            this.helpProvider1.SetHelpNavigator( this.scriptOnly, System.Windows.Forms.HelpNavigator.Topic );
            this.scriptOnly.Location = new System.Drawing.Point( 120, 40 );
            this.scriptOnly.Name = "scriptOnly";
            this.helpProvider1.SetShowHelp( this.scriptOnly, true );
            this.scriptOnly.Size = new System.Drawing.Size( 120, 16 );
            this.scriptOnly.TabIndex = 3;
            this.scriptOnly.Text = "scriptOnly";
            this.toolTip1.SetToolTip( this.scriptOnly, "When present, specifies that the application does not have a managed code compone" +
                "nt, with all functionality provided by the MSPL script in the application manife" +
                "st. " );
            this.scriptOnly.CheckedChanged += new System.EventHandler( this.scriptOnly_CheckedChanged );
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.AddRange( new System.Windows.Forms.Control[] {
                                                                                      this.label6,
                                                                                      this.domainSupported,
                                                                                      this.methodNames,
                                                                                      this.strictRoute,
                                                                                      this.registrarGenerated} );
            this.helpProvider1.SetHelpKeyword( this.groupBox2, "rtc/application_attributes.htm" );
            this.helpProvider1.SetHelpNavigator( this.groupBox2, System.Windows.Forms.HelpNavigator.Topic );
            this.groupBox2.Location = new System.Drawing.Point( 8, 64 );
            this.groupBox2.Name = "groupBox2";
            this.helpProvider1.SetShowHelp( this.groupBox2, true );
            this.groupBox2.Size = new System.Drawing.Size( 224, 224 );
            this.groupBox2.TabIndex = 5;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "requestFilter";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point( 8, 16 );
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size( 88, 16 );
            this.label6.TabIndex = 0;
            this.label6.Text = "methodNames";
            // 
            // domainSupported
            // 
            this.helpProvider1.SetHelpKeyword( this.domainSupported, "rtc/application_attributes.htm" );
            this.helpProvider1.SetHelpNavigator( this.domainSupported, System.Windows.Forms.HelpNavigator.Topic );
            this.domainSupported.Location = new System.Drawing.Point( 96, 168 );
            this.domainSupported.Name = "domainSupported";
            this.helpProvider1.SetShowHelp( this.domainSupported, true );
            this.domainSupported.Size = new System.Drawing.Size( 120, 16 );
            this.domainSupported.TabIndex = 4;
            this.domainSupported.Text = "domainSupported";
            this.toolTip1.SetToolTip( this.domainSupported, "If the domainSupported attribute is true, the application will see only those requ" +
                "ests from from a domain supported by the local registrar. The default value is f" +
                "alse." );
            this.domainSupported.CheckedChanged += new System.EventHandler( this.domainSupported_CheckedChanged );
            // 
            // methodNames
            // 
            this.helpProvider1.SetHelpKeyword( this.methodNames, "rtc/application_attributes.htm" );
            this.helpProvider1.SetHelpNavigator( this.methodNames, System.Windows.Forms.HelpNavigator.Topic );
            this.methodNames.Items.AddRange( new object[] {
                                                              "ALL",
                                                              "NONE",
                                                              "REGISTER",
                                                              "SUBSCRIBE",
                                                              "NOTIFY",
                                                              "ACK",
                                                              "BYE",
                                                              "INVITE",
                                                              "OPTIONS",
                                                              "MESSAGE",
                                                              "SERVICE",
                                                              "INFO",
                                                              "REFER",
                                                              "OTHER"} );
            this.methodNames.Location = new System.Drawing.Point( 8, 32 );
            this.methodNames.Name = "methodNames";
            this.methodNames.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.helpProvider1.SetShowHelp( this.methodNames, true );
            this.methodNames.Size = new System.Drawing.Size( 72, 186 );
            this.methodNames.TabIndex = 1;
            this.toolTip1.SetToolTip( this.methodNames, "Specifies which requests the server passes to the application. The value of the me" +
                "thodNames attribute is a comma-separated list of the following values." );
            this.methodNames.SelectedValueChanged += new System.EventHandler( this.methodNames_SelectedValueChanged );
            // 
            // strictRoute
            // 
            this.helpProvider1.SetHelpKeyword( this.strictRoute, "rtc/application_attributes.htm" );
            this.helpProvider1.SetHelpNavigator( this.strictRoute, System.Windows.Forms.HelpNavigator.Topic );
            this.strictRoute.Location = new System.Drawing.Point( 96, 112 );
            this.strictRoute.Name = "strictRoute";
            this.helpProvider1.SetShowHelp( this.strictRoute, true );
            this.strictRoute.Size = new System.Drawing.Size( 120, 16 );
            this.strictRoute.TabIndex = 3;
            this.strictRoute.Text = "strictRoute";
            this.toolTip1.SetToolTip( this.strictRoute, "If the strictRoute attribute is true, the application will see requests with a st" +
                "rict (fixed) route. Note that strict routes cannot be changed by the applicatio" +
                "n. The default value is false." );
            this.strictRoute.CheckedChanged += new System.EventHandler( this.strictRoute_CheckedChanged );
            // 
            // registrarGenerated
            // 
            this.helpProvider1.SetHelpKeyword( this.registrarGenerated, "rtc/application_attributes.htm" );
            this.helpProvider1.SetHelpNavigator( this.registrarGenerated, System.Windows.Forms.HelpNavigator.Topic );
            this.registrarGenerated.Location = new System.Drawing.Point( 96, 56 );
            this.registrarGenerated.Name = "registrarGenerated";
            this.helpProvider1.SetShowHelp( this.registrarGenerated, true );
            this.registrarGenerated.Size = new System.Drawing.Size( 120, 16 );
            this.registrarGenerated.TabIndex = 2;
            this.registrarGenerated.Text = "registrarGenerated";
            this.toolTip1.SetToolTip( this.registrarGenerated, "If the registrarGenerated attribute is true, the application will see requests g" +
                "enerated by the endpoint service. The default is value is false." );
            this.registrarGenerated.CheckedChanged += new System.EventHandler( this.registrarGenerated_CheckedChanged );
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.AddRange( new System.Windows.Forms.Control[] {this.label7,
                                                                                     this.reasonCodes} );
            this.helpProvider1.SetHelpKeyword( this.groupBox3, "rtc/application_attributes.htm" );
            this.helpProvider1.SetHelpNavigator( this.groupBox3, System.Windows.Forms.HelpNavigator.Topic );
            this.groupBox3.Location = new System.Drawing.Point( 240, 64 );
            this.groupBox3.Name = "groupBox3";
            this.helpProvider1.SetShowHelp( this.groupBox3, true );
            this.groupBox3.Size = new System.Drawing.Size( 160, 224 );
            this.groupBox3.TabIndex = 6;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "responseFilter";
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point( 8, 16 );
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size( 100, 16 );
            this.label7.TabIndex = 0;
            this.label7.Text = "reasonCodes";
            // 
            // reasonCodes
            // 
            this.helpProvider1.SetHelpKeyword( this.reasonCodes, "rtc/application_attributes.htm" );
            this.helpProvider1.SetHelpNavigator( this.reasonCodes, System.Windows.Forms.HelpNavigator.Topic );
            this.reasonCodes.Items.AddRange( new object[] {
                                                              "ALL",
                                                              "NONE",
                                                              "1XX",
                                                              "2XX",
                                                              "3XX",
                                                              "4XX",
                                                              "5XX",
                                                              "6XX"} );
            this.reasonCodes.Location = new System.Drawing.Point( 8, 32 );
            this.reasonCodes.Name = "reasonCodes";
            this.reasonCodes.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.helpProvider1.SetShowHelp( this.reasonCodes, true );
            this.reasonCodes.Size = new System.Drawing.Size( 144, 186 );
            this.reasonCodes.TabIndex = 1;
            this.toolTip1.SetToolTip( this.reasonCodes, "Specifies which requests the server passes to the application. The value of the me" +
                "thodNames attribute is a comma-separated list of the following values." );
            this.reasonCodes.SelectedValueChanged += new System.EventHandler( this.reasonCodes_SelectedValueChanged );
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point( 424, 224 );
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size( 100, 56 );
            this.label3.TabIndex = 8;
            this.label3.Text = "Invalid selection combinations will be caught by the compiler";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // groupBox4
            // 
            this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)))); this.groupBox4.Controls.AddRange( new System.Windows.Forms.Control[] {
                                                                                                                                                                                                               this.label8,
                                                                                                                                                                                                               this.buttonCompile,
                                                                                                                                                                                                               this.groupBox1,
                                                                                                                                                                                                               this.splScript} );
            this.groupBox4.Location = new System.Drawing.Point( 8, 288 );
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size( 552, 208 );
            this.groupBox4.TabIndex = 9;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "splScript";
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point( 280, 16 );
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size( 100, 16 );
            this.label8.TabIndex = 1;
            this.label8.Text = "CDATA";
            // 
            // buttonCompile
            // 
            this.buttonCompile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))); this.buttonCompile.Location = new System.Drawing.Point( 464, 176 );
            this.buttonCompile.Name = "buttonCompile";
            this.buttonCompile.TabIndex = 3;
            this.buttonCompile.Text = "&Compile";
            this.toolTip1.SetToolTip( this.buttonCompile, "Attempts to compile the SPL script code to see if it contains any errors" );
            this.buttonCompile.Click += new System.EventHandler( this.buttonCompile_Click );
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left))); this.groupBox1.Controls.AddRange( new System.Windows.Forms.Control[] {
                                                                                                                                                                                                                  this.checkSemiColon,
                                                                                                                                                                                                                  this.checkCRLF,
                                                                                                                                                                                                                  this.buttonInsert,
                                                                                                                                                                                                                  this.listSplFunctions} );
            this.helpProvider1.SetHelpKeyword( this.groupBox1, "" );
            this.groupBox1.Location = new System.Drawing.Point( 8, 16 );
            this.groupBox1.Name = "groupBox1";
            this.helpProvider1.SetShowHelp( this.groupBox1, true );
            this.groupBox1.Size = new System.Drawing.Size( 264, 184 );
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "SPL Functions";
            // 
            // checkSemiColon
            // 
            this.checkSemiColon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))); this.checkSemiColon.Location = new System.Drawing.Point( 168, 152 );
            this.checkSemiColon.Name = "checkSemiColon";
            this.checkSemiColon.Size = new System.Drawing.Size( 24, 24 );
            this.checkSemiColon.TabIndex = 2;
            this.checkSemiColon.Text = ";";
            this.toolTip1.SetToolTip( this.checkSemiColon, "Suffixes a \";\" to the function being inserted" );
            // 
            // checkCRLF
            // 
            this.checkCRLF.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))); this.checkCRLF.Location = new System.Drawing.Point( 200, 152 );
            this.checkCRLF.Name = "checkCRLF";
            this.checkCRLF.Size = new System.Drawing.Size( 56, 24 );
            this.checkCRLF.TabIndex = 3;
            this.checkCRLF.Text = "CRLF";
            this.toolTip1.SetToolTip( this.checkCRLF, "Suffixes a \"NewLine\" to the function being inserted" );
            // 
            // buttonInsert
            // 
            this.buttonInsert.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))); this.buttonInsert.Location = new System.Drawing.Point( 88, 152 );
            this.buttonInsert.Name = "buttonInsert";
            this.buttonInsert.Size = new System.Drawing.Size( 72, 23 );
            this.buttonInsert.TabIndex = 1;
            this.buttonInsert.Text = "&Insert";
            this.toolTip1.SetToolTip( this.buttonInsert, "Inserts the selected function into your SPL script code" );
            this.buttonInsert.Click += new System.EventHandler( this.buttonInsert_Click );
            // 
            // listSplFunctions
            // 
            this.listSplFunctions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)))); this.helpProvider1.SetHelpKeyword( this.listSplFunctions, "rtc/mspl_built-in_functions.htm" );
            this.helpProvider1.SetHelpNavigator( this.listSplFunctions, System.Windows.Forms.HelpNavigator.Topic );
            this.listSplFunctions.HorizontalScrollbar = true;
            this.listSplFunctions.Items.AddRange( new object[] {
                                                                   "AddHeader(name, value)",
                                                                   "BeginFork(reserved1, reserved2)",
                                                                   "Challenge()",
                                                                   "CheckPermissions(from, to, action)",
                                                                   "Concatenate(string1, string2, ..., stringN)",
                                                                   "ContainsString(sourceString, searchString, ignoreCase)",
                                                                   "Dispatch(methodName)",
                                                                   "DomainSupported(domain)",
                                                                   "EndFork()",
                                                                   "EqualString(string1, string2, ignoreCase)",
                                                                   "Fork(uri)",
                                                                   "GetDisplayName(address)",
                                                                   "GetHeaderValues(headerName)",
                                                                   "GetHostName(uri)",
                                                                   "GetParameterValue(headerString, parameterName)",
                                                                   "GetPort(uri)",
                                                                   "GetScheme(uri)",
                                                                   "GetUri(address)",
                                                                   "GetUriParameter(uri, parameterName)",
                                                                   "GetUserName(uri)",
                                                                   "IsLocalDestination(uri)",
                                                                   "Log(name, detail, string1, string2, ..., stringN)",
                                                                   "ProxyRequest(uri)",
                                                                   "ProxyResponse()",
                                                                   "QueryEndpoints(userAtHost, forceDatabaseLookup)",
                                                                   "QueryHomeServer(userAtHost)",
                                                                   "Respond(statusCode, reasonPhrase, appendHeader1, appendHeader2, ..., AppendHeaderN)",
                                                                   "SetParameterValue(headerName, parameterName, value)",
                                                                   "Split(source, separator)",
                                                                   "SubdomainOf(uri, uriTemplate)",
                                                                   "SupportsMethod(methodName, standardMethods, extraMethods)"} );
            this.listSplFunctions.Location = new System.Drawing.Point( 8, 16 );
            this.listSplFunctions.Name = "listSplFunctions";
            this.helpProvider1.SetShowHelp( this.listSplFunctions, true );
            this.listSplFunctions.Size = new System.Drawing.Size( 248, 108 );
            this.listSplFunctions.TabIndex = 0;
            this.toolTip1.SetToolTip( this.listSplFunctions, "Select a function from the list and click \"Insert\" to add it to your SPL script c" +
                "ode" );
            this.listSplFunctions.SelectedIndexChanged += new System.EventHandler( this.listSplFunctions_SelectedIndexChanged );
            // 
            // splScript
            // 
            this.splScript.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)))); this.splScript.Font = new System.Drawing.Font( "Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)) );
            this.helpProvider1.SetHelpKeyword( this.splScript, "/rtc/microsoft_sip_processing_language.htm" );
            this.helpProvider1.SetHelpNavigator( this.splScript, System.Windows.Forms.HelpNavigator.Topic );
            this.splScript.HideSelection = false;
            this.splScript.Location = new System.Drawing.Point( 280, 32 );
            this.splScript.Name = "splScript";
            this.helpProvider1.SetShowHelp( this.splScript, true );
            this.splScript.Size = new System.Drawing.Size( 264, 136 );
            this.splScript.TabIndex = 2;
            this.splScript.Text = "";
            this.toolTip1.SetToolTip( this.splScript, "Enter your SPL script code here" );
            this.splScript.WordWrap = false;
            this.splScript.TextChanged += new System.EventHandler( this.splScript_TextChanged );
            // 
            // proxyByDefault
            // 
            this.helpProvider1.SetHelpKeyword( this.proxyByDefault, "rtc/application_attributes.htm" );
            this.helpProvider1.SetHelpNavigator( this.proxyByDefault, System.Windows.Forms.HelpNavigator.Topic );
            this.helpProvider1.SetHelpString( this.proxyByDefault, "" );
            this.proxyByDefault.Location = new System.Drawing.Point( 8, 40 );
            this.proxyByDefault.Name = "proxyByDefault";
            this.helpProvider1.SetShowHelp( this.proxyByDefault, true );
            this.proxyByDefault.Size = new System.Drawing.Size( 120, 16 );
            this.proxyByDefault.TabIndex = 2;
            this.proxyByDefault.Text = "proxyByDefault";
            this.toolTip1.SetToolTip( this.proxyByDefault, "Specifies default proxy behavior for the application. If true, the server automat" +
                "ically proxies any messages not handled by the application. If false, the messag" +
                "e is dropped and application executing subsequent to this one will not receive i" +
                "t." );
            this.proxyByDefault.CheckedChanged += new System.EventHandler( this.proxyByDefault_CheckedChanged );
            // 
            // textFilePath
            // 
            this.textFilePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right))); this.textFilePath.Location = new System.Drawing.Point( 216, 544 );
            this.textFilePath.Name = "textFilePath";
            this.textFilePath.Size = new System.Drawing.Size( 288, 20 );
            this.textFilePath.TabIndex = 2;
            this.textFilePath.Text = "";
            this.toolTip1.SetToolTip( this.textFilePath, "Enter the file name to save the Application Manifest results to." );
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))); this.label2.Location = new System.Drawing.Point( 8, 547 );
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size( 216, 16 );
            this.label2.TabIndex = 1;
            this.label2.Text = "&File path and name for generated AM file:";
            this.toolTip1.SetToolTip( this.label2, "Enter the file name to save the Application Manifest results to." );
            // 
            // helpProvider1
            // 
            this.helpProvider1.HelpNamespace = "rtcsrv.chm";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point( 424, 72 );
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size( 100, 32 );
            this.label5.TabIndex = 7;
            this.label5.Text = "Press F1 at any time for SPL Help";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right))); this.tabControl1.Controls.AddRange( new System.Windows.Forms.Control[] {
                                                                                                                                                                                                                         this.tabPage1,
                                                                                                                                                                                                                         this.tabPage2} );
            this.tabControl1.Location = new System.Drawing.Point( 8, 8 );
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size( 576, 528 );
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.AddRange( new System.Windows.Forms.Control[] {
                                                                                    this.scriptOnly,
                                                                                    this.appUri,
                                                                                    this.label1,
                                                                                    this.proxyByDefault,
                                                                                    this.groupBox3,
                                                                                    this.groupBox2,
                                                                                    this.label3,
                                                                                    this.label5,
                                                                                    this.groupBox4} );
            this.tabPage1.Location = new System.Drawing.Point( 4, 22 );
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size( 568, 502 );
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Wizard";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.AddRange( new System.Windows.Forms.Control[] {
                                                                                    this.label4,
                                                                                    this.textLineNum,
                                                                                    this.richAMFile} );
            this.tabPage2.Location = new System.Drawing.Point( 4, 22 );
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size( 568, 502 );
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Result";
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))); this.label4.Location = new System.Drawing.Point( 448, 472 );
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size( 40, 16 );
            this.label4.TabIndex = 1;
            this.label4.Text = "Line #:";
            // 
            // textLineNum
            // 
            this.textLineNum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))); this.textLineNum.Location = new System.Drawing.Point( 488, 472 );
            this.textLineNum.Name = "textLineNum";
            this.textLineNum.ReadOnly = true;
            this.textLineNum.Size = new System.Drawing.Size( 72, 20 );
            this.textLineNum.TabIndex = 2;
            this.textLineNum.Text = "1";
            // 
            // richAMFile
            // 
            this.richAMFile.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right))); this.richAMFile.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.richAMFile.HideSelection = false;
            this.richAMFile.Location = new System.Drawing.Point( 8, 8 );
            this.richAMFile.Name = "richAMFile";
            this.richAMFile.ReadOnly = true;
            this.richAMFile.Size = new System.Drawing.Size( 552, 456 );
            this.richAMFile.TabIndex = 0;
            this.richAMFile.Text = "";
            this.richAMFile.WordWrap = false;
            this.richAMFile.SelectionChanged += new System.EventHandler( this.richAMFile_SelectionChanged );
            // 
            // Form1
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size( 5, 13 );
            this.ClientSize = new System.Drawing.Size( 592, 573 );
            this.Controls.AddRange( new System.Windows.Forms.Control[] {
                                                                           this.tabControl1,
                                                                           this.textFilePath,
                                                                           this.label2,
                                                                           this.buttonGenerate} );
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size( 600, 600 );
            this.Name = "Form1";
            this.Text = "SPL Generator";
            this.Load += new System.EventHandler( this.Form1_Load );

            this.groupBox2.ResumeLayout( false );
            this.groupBox3.ResumeLayout( false );
            this.groupBox4.ResumeLayout( false );
            this.groupBox1.ResumeLayout( false );
            this.tabControl1.ResumeLayout( false );
            this.tabPage1.ResumeLayout( false );
            this.tabPage2.ResumeLayout( false );
            this.ResumeLayout( false );

        }
        #endregion

        #region Main
        /// <summary>
        /// Windows Forms requires a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // A leading "-" or "/" marks a switch; the rest of the argument is looked up in helps.
            ArrayList switches = new ArrayList();
            switches.Add ( "-" );
            switches.Add ( "/" );

            ArrayList helps = new ArrayList();
            helps.Add ( "?" );
            helps.Add ( "help" );

            // args[0] is the executable path, so Length 1 means no user arguments; with two or
            // more user arguments, no case matches and the program exits silently.
            String [] args = System.Environment.GetCommandLineArgs();
            switch ( args.Length )
            {
                // No args, start up the wizard!
                case 1:
                    // The launching process ends right after starting the child, and only the
                    // child runs the form.
                    ProcessStartInfo psiWindowHide = new ProcessStartInfo ( args[ 0 ], "{kwyjibo}" );
                    psiWindowHide.WindowStyle = ProcessWindowStyle.Hidden;
                    Process.Start ( psiWindowHide );
                    break;

                // One arg, start up the compiler...
                case 2:
                    // Lowercasing lets "-?", "/HELP" and "-Help" all match the help switches. File
                    // paths are used as given, since file names may be case-sensitive.
                    String strFilePath = args[ 1 ];
                    String strSwitch = strFilePath.ToLower();

                    // Check to see if this is an internal call...
                    if ( 0 == strSwitch.CompareTo ( "{kwyjibo}" ) )
                    {
                        ShowWindow ( Process.GetCurrentProcess().MainWindowHandle, 0 );
                        // Reached only when the argument equals the marker, which normally comes
                        // from the relaunch in case 1.
                        Application.Run(new Form1());
                    }
                    else
                    {
                        // Scope out the help request...
                        if ( strSwitch.Length > 1 && switches.Contains ( strSwitch.Substring ( 0, 1 ) ) && helps.Contains ( strSwitch.Substring ( 1 ) ) )
                        {
                            // Reached only for a one-character switch prefix followed by "?" or
                            // "help": "/?" and "-HELP" qualify, while "-helpx" and a bare "?" fall
                            // through to the file check.
                            Console.WriteLine ( "Usage:\tSPLGen.exe [[path\\]filename.am]" );
                        }
                        else
                        {
                            // Check for a valid file
                            if ( File.Exists ( strFilePath ) )
                            {
                                try
                                {
                                    Console.WriteLine ( "Compiling " + strFilePath + "..." );
                                    // The success line is printed only if neither the load nor the
                                    // compile throws.
                                    CompileApplicationManifestFromFile ( strFilePath );
                                    Console.WriteLine ( strFilePath + " compiled successfully!" );
                                }
                                catch ( CompilerErrorException ex )
                                {
                                    // Compiler errors print one message per line before the
                                    // failure line, while any other exception prints just its
                                    // Message.
                                    foreach ( string strErr in ex.ErrorMessages )
                                    {
                                        Console.WriteLine ( strErr );
                                    }
                                    Console.WriteLine ( "Failed to compile!" );
                                }
                                catch ( Exception ex )
                                {
                                    Console.WriteLine ( ex.Message );
                                    Console.WriteLine ( "Failed to compile!" );
                                }
                            }
                            else
                            {
                                Console.WriteLine ( "File '" + strFilePath + "' does not exist!" );
                            }
                        }
                    }
                    break;
            }
        }
        #endregion

        #region Constructor
        public Form1()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }
        #endregion

        #region Dispose
        /// <summary>
        /// The components container disposes the tooltip; the base class disposes the child
        /// controls.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #endregion

        #region Form Event Handlers

        #region Form1_Load
        /// <summary>
        /// Sets the initial state...
        /// </summary>
        private void Form1_Load(object sender, System.EventArgs e)
        {
            // Insert stays off until exactly one function is selected, because buttonInsert_Click
            // reads SelectedItem.
            buttonInsert.Enabled = false;
            this.WindowState = FormWindowState.Normal;
            // Fills the Result tab at startup; with nothing selected, both filter attributes come
            // out empty, e.g. methodNames="".
            Form1GenerateApplicationManifestString();
        }
        #endregion

        #endregion

        #region Form Methods

        #region GenerateApplicationManifestString
        /// <summary>
        /// Fixes the element prefix to "r" and binds it to the schema namespace URL, so callers
        /// supply only the manifest values.
        /// </summary>
        private static string GenerateApplicationManifestString (
            string appUri,
            bool proxyByDefault,
            bool scriptOnly,
            string[] methodNames,
            bool registrarGenerated,
            bool strictRoute,
            bool domainSupported,
            string[] reasonCodes,
            string splScript
            )
        {
            return GenerateApplicationManifestString (
                "r",
                "http://schemas.microsoft.com/rtc/2003/05",
                appUri,
                proxyByDefault,
                scriptOnly,
                methodNames,
                registrarGenerated,
                strictRoute,
                domainSupported,
                reasonCodes,
                splScript
                );
        }
        #endregion

        #region GenerateApplicationManifestString
        /// <summary>
        /// Builds the manifest XML by string concatenation. Every element carries the given alias
        /// prefix, while the filter attributes are left unprefixed. appUri is escaped for its
        /// attribute. The script is wrapped in CDATA with a CRLF on each side, and any "]]>" in it
        /// is split across two CDATA sections. scriptOnly is written only when true.
        /// </summary>
        private static string GenerateApplicationManifestString (
            string strSchemaAlias,
            string strSchemaURL,
            string appUri,
            bool proxyByDefault,
            bool scriptOnly,
            string[] methodNames,
            bool registrarGenerated,
            bool strictRoute,
            bool domainSupported,
            string[] reasonCodes,
            string splScript
            )
        {
            // Joins with commas without a trailing separator: {"INVITE","BYE"} gives "INVITE,BYE".
            // An empty array leaves null, which concatenation writes as an empty attribute.
            string strMethodNames = null;
            for ( int i = 0; i < methodNames.Length; i++ )
            {
                strMethodNames +=
                    ( 0 == i ) ?
                        methodNames[ i ] :
                        "," + methodNames[ i ];
            }

            string strReasonCodes = null;
            for ( int i = 0; i < reasonCodes.Length; i++ )
            {
                strReasonCodes +=
                    ( 0 == i ) ?
                        reasonCodes[ i ] :
                        "," + reasonCodes[ i ];
            }

            // Lowercase literals are written because bool.ToString would give "True" and "False".
            string strRegistrarGenerated = registrarGenerated ? "true" : "false";
            string strStrictRoute = strictRoute ? "true" : "false";
            string strDomainSupported = domainSupported ? "true" : "false";
            string strProxyByDefault = proxyByDefault ? "true" : "false";

            string strXmlAMString =  "<?xml version=\"1.0\" ?>\r\n";
            // Only appUri is escaped, so "a&b" becomes "a&amp;b". Method names and reason codes
            // come from the fixed list items and are inserted as they are.
            strXmlAMString +=
                "<" + strSchemaAlias +
                ":applicationManifest \r\n\t" +
                strSchemaAlias + ":appUri=\"" + System.Security.SecurityElement.Escape ( appUri ) + "\"\r\n\t" +
                "xmlns:" + strSchemaAlias + "=\"" + strSchemaURL + "\">\r\n";
            strXmlAMString +=
                "<" + strSchemaAlias +
                ":requestFilter methodNames=\"" + strMethodNames + "\"\r\n\t" +
                "registrarGenerated=\"" + strRegistrarGenerated + "\"\r\n\t" +
                "strictRoute=\"" + strStrictRoute + "\"\r\n\t" +
                "domainSupported=\"" + strDomainSupported + "\" />\r\n";
            strXmlAMString +=
                "<" + strSchemaAlias +
                ":responseFilter reasonCodes=\"" + strReasonCodes + "\" />\r\n";
            strXmlAMString +=
                "<" + strSchemaAlias +
                ":proxyByDefault action=\"" + strProxyByDefault + "\" />\r\n";
            if ( scriptOnly )
            {
                strXmlAMString +=
                    "<" + strSchemaAlias + ":scriptOnly />\r\n";
            }
            // Example: "x]]>y" becomes "x]]]]><![CDATA[>y"; the first section ends after "x]]",
            // the next one starts with ">", and a parser reads back "x]]>y".
            strXmlAMString +=
                "<" + strSchemaAlias + ":splScript><![CDATA[\r\n" + splScript.Replace ( "]]>", "]]]]><![CDATA[>" ) + "\r\n]]></" +
                strSchemaAlias + ":splScript>\r\n";

            strXmlAMString += "</" + strSchemaAlias + ":applicationManifest>";

            return strXmlAMString;
        }
        #endregion

        #region CompileApplicationManifestFromFile
        /// <summary>
        /// Loads and compiles in one step; a failure propagates so that Main can tell compiler
        /// errors from other exceptions.
        /// </summary>
        private static void CompileApplicationManifestFromFile ( string xmlAMFilePath )
        {
            try
            {
                ApplicationManifest am = ApplicationManifest.CreateFromFile ( xmlAMFilePath );
                am.Compile ();
            }
            catch ( CompilerErrorException ex )
            {
                throw ( ex );
            }
            catch ( Exception ex )
            {
                throw ( ex );
            }
        }
        #endregion
 
        #region CompileApplicationManifestFromString
        /// <summary>
        /// Same as the file version, but parses the XML text held in memory; a document that isn't
        /// well-formed fails before Compile runs.
        /// </summary>
        private static void CompileApplicationManifestFromString ( string xmlAMString )
        {
            try
            {
                ApplicationManifest am = ApplicationManifest.CreateFromString ( xmlAMString );
                am.Compile ();
            }
            catch ( CompilerErrorException ex )
            {
                throw ( ex );
            }
            catch ( Exception ex )
            {
                throw ( ex );
            }
        }
        #endregion
 
        #region Form1GenerateApplicationManifestString
        private void Form1GenerateApplicationManifestString()
        {
            // GetBuffer can be longer than the data written, so only ms.Length bytes are decoded,
            // and with the UTF-16 encoding that matches the stream type.
            MemoryStream ms = new MemoryStream();
            splScript.SaveFile ( ms, RichTextBoxStreamType.UnicodePlainText );
			string strSplScript = Encoding.Unicode.GetString ( ms.GetBuffer(), 0, ( int )ms.Length );

            // The list items are strings, so the selected items can be copied into string arrays
            // for the builder.
            string [] methods = new string[ methodNames.SelectedItems.Count ];
            methodNames.SelectedItems.CopyTo ( methods, 0 );

            string [] codes = new string[ reasonCodes.SelectedItems.Count ];
            reasonCodes.SelectedItems.CopyTo ( codes, 0 );

            // Replaces the whole result text on every call; nothing is merged or appended.
            richAMFile.Text =
                GenerateApplicationManifestString (
                    appUri.Text,
                    proxyByDefault.Checked,
                    scriptOnly.Checked,
                    methods,
                    registrarGenerated.Checked,
                    strictRoute.Checked,
                    domainSupported.Checked,
                    codes,
                    strSplScript
                );
        }
        #endregion
 
        #region Form1GenerateApplicationManifestFile
        /// <summary>
        /// Regenerates first so the saved file matches the controls; the overwrite prompt defaults
        /// to No, and choosing No leaves the existing file untouched.
        /// </summary>
        private void Form1GenerateApplicationManifestFile( string strFilePath )
        {
            try
            {
                Form1GenerateApplicationManifestString();
                if ( File.Exists ( strFilePath ) &&
                    DialogResult.No == MessageBox.Show ( strFilePath + " already exists.\r\nDo you want to overwrite it?",
                    "File Overwrite", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2 ) )
                {
                    return;
                }
                // File.CreateText truncates any existing file and writes UTF-8. Errors such as an
                // invalid path or a denied write land in the catch below as a message box.
                StreamWriter writer = File.CreateText ( strFilePath );
                writer.Write ( richAMFile.Text );
                writer.Close ();
            }
            catch ( Exception ex )
            {
                MessageBox.Show ( ex.Message, "Generate File Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error );
            }
        }
        #endregion

        #region Form1CompileApplicationManifestString
        private void Form1CompileApplicationManifestString()
        {
            // Regenerates before compiling so the check covers what the controls show now. Compiler
            // errors list each fault; any other failure, such as a manifest that isn't well-formed
            // XML, shows its message.
            Form1GenerateApplicationManifestString();

            try
            {
                CompileApplicationManifestFromString ( richAMFile.Text );
                MessageBox.Show (
                    "Compile completed successfully!",
                    "Compile Success",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information
                    );
            }
            catch ( CompilerErrorException ex )
            {
                // For two compiler errors, the box reads the heading line and then each error on
                // its own line.
                string strHold = "Couldn't compile manifest!\r\n";
                foreach ( string line in ex.ErrorMessages )
                {
                    strHold += line + "\r\n";
                }
                MessageBox.Show( strHold, "Compiler Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error );
            }
            catch ( Exception ex )
            {
                MessageBox.Show( "Couldn't compile manifest!\r\n" + ex.Message, "Compiler Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error );
            }
        }
        #endregion
 
        #endregion

        #region Form Control Event Handlers

        #region Button Handlers
        /// <summary>
        /// Trimming means a path of only spaces is rejected the same way as an empty one, and focus
        /// moves back to the path box.
        /// </summary>
        private void buttonGenerate_Click(object sender, System.EventArgs e)
        {
            // Note: There is currently no front-end validation for appUri here
            string strFilePath = textFilePath.Text.Trim();
            if ( "" == strFilePath )
            {
                MessageBox.Show ( "Please enter a valid file path and name.", "File Path Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error );
                textFilePath.Focus();
                return;
            }

            // Generate the file...
            Form1GenerateApplicationManifestFile( strFilePath );
        }

        private void buttonCompile_Click(object sender, System.EventArgs e)
        {
            Form1CompileApplicationManifestString();
        }

        private void listSplFunctions_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The list box uses single selection, so this is true exactly when an item is
            // selected.
            buttonInsert.Enabled = ( 1 == listSplFunctions.SelectedItems.Count );
        }

        private void buttonInsert_Click(object sender, System.EventArgs e)
        {
            // Non-null because the button is enabled only while one item is selected.
            string strFunction = listSplFunctions.SelectedItem.ToString();
            if ( checkSemiColon.Checked )
            {
                strFunction += ";";
            }
            if ( checkCRLF.Checked )
            {
                // The semicolon comes before the newline: with both boxes checked, "Challenge()"
                // is inserted as "Challenge();\n".
                strFunction += "\n";
            }
            // Replaces any selected text, or inserts at the caret, and that raises TextChanged,
            // which regenerates the manifest.
            splScript.SelectedText = strFunction;
            splScript.Focus();
        }
        #endregion

        #region RichText Box Handlers
        private void richAMFile_SelectionChanged(object sender, System.EventArgs e)
        {
            // GetLineFromCharIndex is zero-based, so one is added to match the initial display of
            // "1" for the first line.
            textLineNum.Text = ( 1 + richAMFile.GetLineFromCharIndex ( richAMFile.SelectionStart ) ).ToString();
        }
        #endregion

        #region TextBox Handlers
        /// <summary>
        /// This handler and the ones below it all rebuild the full manifest, so the Result tab
        /// always reflects the latest value of every input.
        /// </summary>
        private void appUri_TextChanged(object sender, System.EventArgs e)
        {
            Form1GenerateApplicationManifestString();
        }
        private void proxyByDefault_CheckedChanged(object sender, System.EventArgs e)
        {
            Form1GenerateApplicationManifestString();
        }
        private void scriptOnly_CheckedChanged(object sender, System.EventArgs e)
        {
            Form1GenerateApplicationManifestString();
        }
        private void registrarGenerated_CheckedChanged(object sender, System.EventArgs e)
        {
            Form1GenerateApplicationManifestString();
        }
        private void strictRoute_CheckedChanged(object sender, System.EventArgs e)
        {
            Form1GenerateApplicationManifestString();
        }
        private void domainSupported_CheckedChanged(object sender, System.EventArgs e)
        {
            Form1GenerateApplicationManifestString();
        }
        private void methodNames_SelectedValueChanged(object sender, System.EventArgs e)
        {
            Form1GenerateApplicationManifestString();
        }
        private void reasonCodes_SelectedValueChanged(object sender, System.EventArgs e)
        {
            Form1GenerateApplicationManifestString();
        }

        /// <summary>
        /// Fires on every keystroke and on every insert, so the Result tab follows the editor as it
        /// changes.
        /// </summary>
        private void splScript_TextChanged(object sender, System.EventArgs e)
        {
            Form1GenerateApplicationManifestString();
        }
        #endregion

        #endregion
	}
}
