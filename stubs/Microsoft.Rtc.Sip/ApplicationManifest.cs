// Stand-in for the host SIP server's Microsoft.Rtc.Sip.ApplicationManifest. It loads the manifest
// XML and Compile checks its form: the root and appUri, the filter values that the Wizard offers,
// the true/false attributes, and that the script's brackets pair up. It does not compile MSPL.
namespace Microsoft.Rtc.Sip
{
    using System;
    using System.Collections;
    using System.Xml;
    using System.Xml.Linq;

    public class ApplicationManifest
    {
        private static readonly XNamespace schema = "http://schemas.microsoft.com/rtc/2003/05";

        // The values that the Wizard's methodNames and reasonCodes lists offer.
        private static readonly string[] methodNames = { "ALL", "NONE", "REGISTER", "SUBSCRIBE",
            "NOTIFY", "ACK", "BYE", "INVITE", "OPTIONS", "MESSAGE", "SERVICE", "INFO", "REFER", "OTHER" };
        private static readonly string[] reasonCodes = { "ALL", "NONE", "1XX", "2XX", "3XX", "4XX", "5XX", "6XX" };

        private readonly XDocument document;

        #region Constructor
        private ApplicationManifest( XDocument document )
        {
            this.document = document;
        }
        #endregion

        #region CreateFromFile
        /// <summary>
        /// Throws the framework's own exception for a file that can't be read or isn't XML.
        /// </summary>
        public static ApplicationManifest CreateFromFile( string path )
        {
            return new ApplicationManifest( XDocument.Load( path, LoadOptions.SetLineInfo ) );
        }
        #endregion

        #region CreateFromString
        public static ApplicationManifest CreateFromString( string xml )
        {
            return new ApplicationManifest( XDocument.Parse( xml, LoadOptions.SetLineInfo ) );
        }
        #endregion

        #region Compile
        /// <summary>
        /// Gathers every fault, then throws CompilerErrorException with one message a fault.
        /// </summary>
        public void Compile()
        {
            ArrayList faults = new ArrayList();
            XElement root = document.Root;
            if ( schema + "applicationManifest" != root.Name )
            {
                faults.Add( "The root element must be applicationManifest in the namespace " + schema + "." );
            }
            XAttribute appUri = root.Attribute( schema + "appUri" );
            if ( null == appUri || "" == appUri.Value.Trim() )
            {
                faults.Add( "The appUri attribute is missing or empty." );
            }

            CheckList( faults, "requestFilter", "methodNames", methodNames );
            CheckList( faults, "responseFilter", "reasonCodes", reasonCodes );
            CheckBoolean( faults, "requestFilter", "registrarGenerated" );
            CheckBoolean( faults, "requestFilter", "strictRoute" );
            CheckBoolean( faults, "requestFilter", "domainSupported" );
            CheckBoolean( faults, "proxyByDefault", "action" );

            XElement script = root.Element( schema + "splScript" );
            if ( null == script )
            {
                faults.Add( "There is no splScript element." );
            }
            else
            {
                CheckBrackets( faults, script );
            }

            if ( 0 < faults.Count )
            {
                throw new CompilerErrorException( ( string[] )faults.ToArray( typeof( string ) ) );
            }
        }
        #endregion

        #region AttributeValue
        private string AttributeValue( string element, string attribute )
        {
            XElement filter = document.Root.Element( schema + element );
            XAttribute value = ( null == filter ) ? null : filter.Attribute( attribute );
            return ( null == value ) ? null : value.Value;
        }
        #endregion

        #region CheckList
        /// <summary>
        /// A comma-separated list: not empty, only offered values, and ALL or NONE alone.
        /// </summary>
        private void CheckList( ArrayList faults, string element, string attribute, string[] offered )
        {
            string value = AttributeValue( element, attribute );
            if ( null == value || "" == value.Trim() )
            {
                faults.Add( element + ": " + attribute + " is empty." );
                return;
            }
            string[] items = value.Split( ',' );
            foreach ( string item in items )
            {
                string name = item.Trim();
                if ( -1 == Array.IndexOf( offered, name ) )
                {
                    faults.Add( element + ": '" + name + "' is not a valid value of " + attribute + "." );
                }
                else if ( 1 < items.Length && ( "ALL" == name || "NONE" == name ) )
                {
                    faults.Add( element + ": " + name + " can't be joined with other values of " + attribute + "." );
                }
            }
        }
        #endregion

        #region CheckBoolean
        private void CheckBoolean( ArrayList faults, string element, string attribute )
        {
            string value = AttributeValue( element, attribute );
            if ( "true" != value && "false" != value )
            {
                faults.Add( element + ": " + attribute + " must be true or false." );
            }
        }
        #endregion

        #region CheckBrackets
        /// <summary>
        /// ( ) { } [ ] must pair up outside "string" literals. Each fault names its line of the
        /// manifest, as the Result tab's Line # box counts them.
        /// </summary>
        private static void CheckBrackets( ArrayList faults, XElement script )
        {
            Stack open = new Stack();
            int line;
            foreach ( XNode node in script.Nodes() )
            {
                XText text = node as XText;
                if ( null == text )
                {
                    continue;
                }
                line = ( ( IXmlLineInfo )text ).LineNumber;
                bool inString = false;
                for ( int i = 0; i < text.Value.Length; i++ )
                {
                    char c = text.Value[ i ];
                    if ( '\n' == c )
                    {
                        line++;
                    }
                    else if ( inString )
                    {
                        if ( '\\' == c )
                        {
                            i++;
                        }
                        else if ( '"' == c )
                        {
                            inString = false;
                        }
                    }
                    else if ( '"' == c )
                    {
                        inString = true;
                    }
                    else if ( 0 <= "({[".IndexOf( c ) )
                    {
                        open.Push( new object[] { c, line } );
                    }
                    else if ( 0 <= ")}]".IndexOf( c ) )
                    {
                        // Closes the nearest matching opener; the ones left open inside it are faults.
                        char opener = "({["[ ")}]".IndexOf( c ) ];
                        bool found = false;
                        foreach ( object[] entry in open )
                        {
                            found = found || opener == ( char )entry[ 0 ];
                        }
                        if ( !found )
                        {
                            faults.Add( "Line " + line + ": '" + c + "' has no matching opening bracket." );
                            continue;
                        }
                        object[] top = ( object[] )open.Pop();
                        for ( ; opener != ( char )top[ 0 ]; top = ( object[] )open.Pop() )
                        {
                            faults.Add( "Line " + top[ 1 ] + ": '" + top[ 0 ] + "' is not closed." );
                        }
                    }
                }
            }
            foreach ( object[] top in open )
            {
                faults.Add( "Line " + top[ 1 ] + ": '" + top[ 0 ] + "' is not closed." );
            }
        }
        #endregion
    }
}
