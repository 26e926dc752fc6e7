/*
 * Keeps an in-memory catalogue of MIME types. One map goes from each lower-cased type name to a
 * record holding a description, file extensions and a safe flag. A second map goes from each
 * lower-cased extension to every record that lists it. The static constructor fills both maps
 * through Register and RegisterSafe, which both pass to RegisterImpl; the lookup methods only read
 * the maps. Name lookups answer null or false for an unknown type, while the extension lookup
 * answers an empty array and ranks several candidates by where the extension sits in each type's
 * list and by whether the name holds "/x-". Callers can add types later through the same public
 * methods, and a later registration under an existing name replaces the earlier one for name
 * lookups.
 */
namespace evlalin
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;

    /// <summary>
    /// http://svn.apache.org/viewvc/httpd/httpd/trunk/docs/conf/mime.types?view=co.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1010:CollectionsShouldImplementGenericInterface", Justification = "<Pending>")]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores", Justification = "<Pending>")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.LayoutRules", "SA1502:ElementMustNotBeOnASingleLine", Justification = "<Pending>")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "<Pending>")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.ReadabilityRules", "SA1124:DoNotUseRegions", Justification = "Mime types are grouped that way by format")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.ReadabilityRules", "SA1126:PrefixCallsCorrectly", Justification = "Static class containing methods. Cannot call this in a static context")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.ReadabilityRules", "SA1636:FileHeaderCopyrightTextMustMatch", Justification = "<Pending>")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.SYLE", "SA1629:DocumentationTextMustEndWithAPeriod", Justification = "<Pending>")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.SYLE", "SA1633:FileMustHaveHeader", Justification = "<Pending>")]
    public static class MimeTypes
    {
        /// <summary>
        /// Mime types queryable by name
        /// </summary>
        private static readonly Dictionary<string, MimeType> ByName = new Dictionary<string, MimeType>();

        /// <summary>
        /// List of mime types known by extension
        /// </summary>
        private static readonly Dictionary<string, List<MimeType>> ByExtension = new Dictionary<string, List<MimeType>>();

        /// <summary>
        /// The runtime runs this once, before any member of the class is first used, so every
        /// lookup sees the whole built-in table. Call order matters only where a name is registered
        /// twice: the last call wins in ByName, while each call leaves its own record in
        /// ByExtension. Within a call, the order of the extensions matters too, because
        /// GetNamesFromExtension ranks a type higher when the searched extension stands earlier in
        /// that type's list. The regions only group the calls by top-level type for reading; every
        /// call is handled the same way.
        /// </summary>
        static MimeTypes()
        {
            #region application
            // Registered with no extensions, so this type can be found by name, and
            // GetExtensionsForName returns an empty array for it. No extension lookup can ever
            // return it, because RegisterImpl adds nothing to ByExtension when the params array is
            // empty.
            Register("application/andrew-inset", "Andrew Toolkit");
            Register("application/applixware", "Applixware", "aw");
            // The second extension, "xml", is also listed by application/rss+xml and
            // application/xml. A search for "xml" finds it at index 1 in this list, so this type
            // ranks behind application/xml, which lists "xml" at index 0. Against
            // application/rss+xml, also at index 1, the name comparison puts this one first. The
            // full answer for "xml" is therefore application/xml, application/atom+xml,
            // application/rss+xml.
            Register("application/atom+xml", "Atom Syndication Format", "atom", "xml");
            Register("application/atomcat+xml", "Atom Publishing Protocol", "atomcat");
            Register("application/atomsvc+xml", "Atom Publishing Protocol Service Document", "atomsvc");
            // Both this entry and application/x-bat list "bat" at index 0, so the tie goes to the
            // name rule. Because the other name holds "/x-", it gets the sort prefix and falls
            // behind. GetNamesFromExtension("bat") returns application/bat and then
            // application/x-bat.
            Register("application/bat", "Microsoft Batch File", "bat");
            Register("application/ccxml+xml", "Voice Browser Call Control", "ccxml");
            Register("application/cdmi-capability", "Cloud Data Management Interface (CDMI) - Capability", "cdmia");
            Register("application/cdmi-container", "Cloud Data Management Interface (CDMI) - Contaimer", "cdmic");
            Register("application/cdmi-domain", "Cloud Data Management Interface (CDMI) - Domain", "cdmid");
            Register("application/cdmi-object", "Cloud Data Management Interface (CDMI) - Object", "cdmio");
            Register("application/cdmi-queue", "Cloud Data Management Interface (CDMI) - Queue", "cdmiq");
            Register("application/cu-seeme", "CU-SeeMe", "cu");
            Register("application/davmount+xml", "Web Distributed Authoring and Versioning", "davmount");
            Register("application/dssc+der", "Data Structure for the Security Suitability of Cryptographic Algorithms", "dssc");
            Register("application/dssc+xml", "Data Structure for the Security Suitability of Cryptographic Algorithms", "xdssc");
            Register("application/ecmascript", "ECMAScript", "es");
            Register("application/emma+xml", "Extensible MultiModal Annotation", "emma");
            Register("application/epub+zip", "Electronic Publication", "epub");
            Register("application/exi", "Efficient XML Interchange", "exi");
            Register("application/font-tdpfr", "Portable Font Resource", "pfr");
            // Together with application/x-gzip further down, the keys "gz" and "gzip" each hold
            // two records. Searching for "gz" finds index 0 in both, so the name rule decides:
            // application/gzip first, then application/x-gzip. The tarball types are not among the
            // results, since their keys are the whole strings "tar.gz" and "tgz", never the last
            // part alone.
            Register("application/gzip", "GZip Compressed File", "gz", "gzip");
            Register("application/hyperstudio", "Hyperstudio", "stk");
            Register("application/ipfix", "Internet Protocol Flow Information Export", "ipfix");
            Register("application/java-archive", "Java Archive", "jar");
            Register("application/java-serialized-object", "Java Serialized Object", "ser");
            Register("application/java-vm", "Java Bytecode File", "class");
            Register("application/javascript", "JavaScript", "js");
            Register("application/json", "JavaScript Object Notation (JSON)", "json");
            Register("application/mac-binhex40", "Macintosh BinHex 4.0", "hqx");
            Register("application/mac-compactpro", "Compact Pro", "cpt");
            Register("application/mads+xml", "Metadata Authority  Description Schema", "mads");
            Register("application/marc", "MARC Formats", "mrc");
            Register("application/marcxml+xml", "MARC21 XML Schema", "mrcx");
            Register("application/mathematica", "Mathematica Notebooks", "ma");
            Register("application/mathml+xml", "Mathematical Markup Language", "mathml");
            Register("application/mbox", "Mbox database files", "mbox");
            Register("application/mediaservercontrol+xml", "Media Server Control Markup Language", "mscml");
            Register("application/metalink4+xml", "Metalink", "meta4");
            Register("application/mets+xml", "Metadata Encoding and Transmission Standard", "mets");
            Register("application/mods+xml", "Metadata Object Description Schema", "mods");
            Register("application/mp21", "MPEG-21", "m21");
            // Shares "mp4" with video/mp4. Both list it at index 0, and neither name holds "/x-",
            // so plain name comparison decides and application/mp4 comes before video/mp4 in the
            // extension lookup.
            Register("application/mp4", "MPEG4", "mp4");
            // Added through RegisterSafe, so IsSafe returns true for this name; every entry added
            // through plain Register reports false.
            RegisterSafe("application/msword", "Microsoft Word", "doc");
            Register("application/mxf", "Material Exchange Format", "mxf");
            Register("application/octet-stream", "Binary Data", "bin");
            Register("application/oda", "Office Document Architecture", "oda");
            Register("application/oebps-package+xml", "Open eBook Publication Structure", "opf");
            Register("application/ogg", "Ogg", "ogx");
            Register("application/onenote", "Microsoft OneNote", "onetoc");
            Register("application/patch-ops-error+xml", "XML Patch Framework", "xer");
            RegisterSafe("application/pdf", "Portable Document", "pdf");
            Register("application/pgp-encrypted", "Pretty Good Privacy", "pgp");
            // Shares "pgp" with the line above, at index 0 in both lists, and neither name holds
            // "/x-". The extension lookup therefore orders the two by name, pgp-encrypted before
            // pgp-signature.
            Register("application/pgp-signature", "Pretty Good Privacy - Signature", "pgp");
            Register("application/pics-rules", "PICSRules", "prf");
            // Two extensions become two separate keys in ByExtension, both pointing at the same
            // record. GetExtensionsForName returns them in the order given here, "p10" first, and
            // a search for either key finds this type at index 0 or 1 respectively.
            Register("application/pkcs10", "PKCS #10 - Certification Request Standard", "p10", "csr");
            Register("application/pkcs7-mime", "PKCS #7 - Cryptographic Message Syntax Standard", "p7m");
            Register("application/pkcs7-signature", "PKCS #7 - Cryptographic Message Syntax Standard", "p7s");
            Register("application/pkcs8", "PKCS #8 - Private-Key Information Syntax Standard", "p8", "key");
            Register("application/pkix-attr-cert", "Attribute Certificate", "ac");
            Register("application/pkix-cert", "Internet Public Key Infrastructure - Certificate", "cer");
            Register("application/pkix-crl", "Internet Public Key Infrastructure - Certificate Revocation Lists", "crl");
            Register("application/pkix-pkipath", "Internet Public Key Infrastructure - Certification Path", "pkipath");
            Register("application/pkixcmp", "Internet Public Key Infrastructure - Certificate Management Protocole", "pki");
            Register("application/pls+xml", "Pronunciation Lexicon Specification", "pls");
            Register("application/postscript", "PostScript", "ai");
            Register("application/prs.cww", "CU-Writer", "cww");
            Register("application/pskc+xml", "Portable Symmetric Key Container", "pskcxml");
            Register("application/rdf+xml", "Resource Description Framework", "rdf");
            Register("application/reginfo+xml", "IMS Networks", "rif");
            Register("application/relax-ng-compact-syntax", "Relax NG Compact Syntax", "rnc");
            Register("application/resource-lists+xml", "XML Resource Lists", "rl");
            Register("application/resource-lists-diff+xml", "XML Resource Lists Diff", "rld");
            Register("application/rls-services+xml", "XML Resource Lists", "rs");
            Register("application/rsd+xml", "Really Simple Discovery", "rsd");
            // Lists "xml" second, like application/atom+xml, so for that key the two tie on index
            // 1 and are ordered by name after application/xml.
            Register("application/rss+xml", "RSS - Really Simple Syndication", "rss", "xml");
            Register("application/rtf", "Rich Text Format", "rtf");
            Register("application/sbml+xml", "Systems Biology Markup Language", "sbml");
            Register("application/scvp-cv-request", "Server-Based Certificate Validation Protocol - Validation Request", "scq");
            Register("application/scvp-cv-response", "Server-Based Certificate Validation Protocol - Validation Response", "scs");
            Register("application/scvp-vp-request", "Server-Based Certificate Validation Protocol - Validation Policies - Request", "spq");
            Register("application/scvp-vp-response", "Server-Based Certificate Validation Protocol - Validation Policies - Response", "spp");
            Register("application/sdp", "Session Description Protocol", "sdp");
            Register("application/set-payment-initiation", "Secure Electronic Transaction - Payment", "setpay");
            Register("application/set-registration-initiation", "Secure Electronic Transaction - Registration", "setreg");
            Register("application/shf+xml", "S Hexdump Format", "shf");
            Register("application/smil+xml", "Synchronized Multimedia Integration Language", "smi");
            Register("application/sparql-query", "SPARQL - Query", "rq");
            Register("application/sparql-results+xml", "SPARQL - Results", "srx");
            Register("application/srgs", "Speech Recognition Grammar Specification", "gram");
            Register("application/srgs+xml", "Speech Recognition Grammar Specification - XML", "grxml");
            Register("application/sru+xml", "Search/Retrieve via URL Response Format", "sru");
            Register("application/ssml+xml", "Speech Synthesis Markup Language", "ssml");
            Register("application/tei+xml", "Text Encoding and Interchange", "tei");
            Register("application/thraud+xml", "Sharing Transaction Fraud Data", "tfi");
            Register("application/timestamped-data", "Time Stamped Data Envelope", "tsd");
            Register("application/vnd.3gpp.pic-bw-large", "3rd Generation Partnership Project - Pic Large", "plb");
            Register("application/vnd.3gpp.pic-bw-small", "3rd Generation Partnership Project - Pic Small", "psb");
            Register("application/vnd.3gpp.pic-bw-var", "3rd Generation Partnership Project - Pic Var", "pvb");
            Register("application/vnd.3gpp2.tcap", "3rd Generation Partnership Project - Transaction Capabilities Application Part", "tcap");
            Register("application/vnd.3m.post-it-notes", "3M Post It Notes", "pwn");
            Register("application/vnd.accpac.simply.aso", "Simply Accounting", "aso");
            Register("application/vnd.accpac.simply.imp", "Simply Accounting - Data Import", "imp");
            Register("application/vnd.acucobol", "ACU Cobol", "acu");
            Register("application/vnd.acucorp", "ACU Cobol", "atc");
            Register("application/vnd.adobe.air-application-installer-package+zip", "Adobe AIR Application", "air");
            Register("application/vnd.adobe.fxp", "Adobe Flex Project", "fxp");
            Register("application/vnd.adobe.xdp+xml", "Adobe XML Data Package", "xdp");
            Register("application/vnd.adobe.xfdf", "Adobe XML Forms Data Format", "xfdf");
            Register("application/vnd.ahead.space", "Ahead AIR Application", "ahead");
            Register("application/vnd.airzip.filesecure.azf", "AirZip FileSECURE", "azf");
            Register("application/vnd.airzip.filesecure.azs", "AirZip FileSECURE", "azs");
            Register("application/vnd.amazon.ebook", "Amazon Kindle eBook format", "azw");
            Register("application/vnd.americandynamics.acc", "Active Content Compression", "acc");
            Register("application/vnd.amiga.ami", "AmigaDE", "ami");
            Register("application/vnd.android.package-archive", "Android Package Archive", "apk");
            Register("application/vnd.anser-web-certificate-issue-initiation", "ANSER-WEB Terminal Client - Certificate Issue", "cii");
            Register("application/vnd.anser-web-funds-transfer-initiation", "ANSER-WEB Terminal Client - Web Funds Transfer", "fti");
            Register("application/vnd.antix.game-component", "Antix Game Player", "atx");
            Register("application/vnd.apple.installer+xml", "Apple Installer Package", "mpkg");
            Register("application/vnd.apple.mpegurl", "Multimedia Playlist Unicode", "m3u8");
            Register("application/vnd.aristanetworks.swi", "Arista Networks Software Image", "swi");
            Register("application/vnd.audiograph", "Audiograph", "aep");
            Register("application/vnd.blueice.multipass", "Blueice Research Multipass", "mpm");
            Register("application/vnd.bmi", "BMI Drawing Data Interchange", "bmi");
            Register("application/vnd.businessobjects", "BusinessObjects", "rep");
            Register("application/vnd.chemdraw+xml", "CambridgeSoft Chem Draw", "cdxml");
            Register("application/vnd.chipnuts.karaoke-mmd", "Karaoke on Chipnuts Chipsets", "mmd");
            Register("application/vnd.cinderella", "Interactive Geometry Software Cinderella", "cdy");
            Register("application/vnd.claymore", "Claymore Data Files", "cla");
            Register("application/vnd.cloanto.rp9", "RetroPlatform Player", "rp9");
            Register("application/vnd.clonk.c4group", "Clonk Game", "c4g");
            Register("application/vnd.cluetrust.cartomobile-config", "ClueTrust CartoMobile - Config", "c11amc");
            Register("application/vnd.cluetrust.cartomobile-config-pkg", "ClueTrust CartoMobile - Config Package", "c11amz");
            Register("application/vnd.commonspace", "Sixth Floor Media - CommonSpace", "csp");
            Register("application/vnd.contact.cmsg", "CIM Database", "cdbcmsg");
            Register("application/vnd.cosmocaller", "CosmoCaller", "cmc");
            Register("application/vnd.crick.clicker", "CrickSoftware - Clicker", "clkx");
            Register("application/vnd.crick.clicker.keyboard", "CrickSoftware - Clicker - Keyboard", "clkk");
            Register("application/vnd.crick.clicker.palette", "CrickSoftware - Clicker - Palette", "clkp");
            Register("application/vnd.crick.clicker.template", "CrickSoftware - Clicker - Template", "clkt");
            Register("application/vnd.crick.clicker.wordbank", "CrickSoftware - Clicker - Wordbank", "clkw");
            Register("application/vnd.criticaltools.wbs+xml", "Critical Tools - PERT Chart EXPERT", "wbs");
            Register("application/vnd.ctc-posml", "PosML", "pml");
            Register("application/vnd.cups-ppd", "Adobe PostScript Printer Description File Format", "ppd");
            Register("application/vnd.curl.car", "CURL Applet", "car");
            Register("application/vnd.curl.pcurl", "CURL Applet", "pcurl");
            Register("application/vnd.data-vision.rdz", "RemoteDocs R-Viewer", "rdz");
            Register("application/vnd.denovo.fcselayout-link", "FCS Express Layout Link", "fe_launch");
            Register("application/vnd.dna", "New Moon Liftoff/DNA", "dna");
            Register("application/vnd.dolby.mlp", "Dolby Meridian Lossless Packing", "mlp");
            Register("application/vnd.dpgraph", "DPGraph", "dpg");
            Register("application/vnd.dreamfactory", "DreamFactory", "dfac");
            Register("application/vnd.dvb.ait", "Digital Video Broadcasting", "ait");
            Register("application/vnd.dvb.service", "Digital Video Broadcasting", "svc");
            Register("application/vnd.dynageo", "DynaGeo", "geo");
            Register("application/vnd.ecowin.chart", "EcoWin Chart", "mag");
            Register("application/vnd.enliven", "Enliven Viewer", "nml");
            Register("application/vnd.epson.esf", "QUASS Stream Player", "esf");
            Register("application/vnd.epson.msf", "QUASS Stream Player", "msf");
            Register("application/vnd.epson.quickanime", "QuickAnime Player", "qam");
            Register("application/vnd.epson.salt", "SimpleAnimeLite Player", "slt");
            Register("application/vnd.epson.ssf", "QUASS Stream Player", "ssf");
            Register("application/vnd.eszigno3+xml", "MICROSEC e-Szign¢", "es3");
            Register("application/vnd.ezpix-album", "EZPix Secure Photo Album", "ez2");
            Register("application/vnd.ezpix-package", "EZPix Secure Photo Album", "ez3");
            Register("application/vnd.fdf", "Forms Data Format", "fdf");
            Register("application/vnd.fdsn.seed", "Digital Siesmograph Networks - SEED Datafiles", "seed");
            Register("application/vnd.flographit", "NpGraphIt", "gph");
            Register("application/vnd.fluxtime.clip", "FluxTime Clip", "ftc");
            Register("application/vnd.framemaker", "FrameMaker Normal Format", "fm");
            Register("application/vnd.frogans.fnc", "Frogans Player", "fnc");
            Register("application/vnd.frogans.ltf", "Frogans Player", "ltf");
            Register("application/vnd.fsc.weblaunch", "Friendly Software Corporation", "fsc");
            Register("application/vnd.fujitsu.oasys", "Fujitsu Oasys", "oas");
            Register("application/vnd.fujitsu.oasys2", "Fujitsu Oasys", "oa2");
            Register("application/vnd.fujitsu.oasys3", "Fujitsu Oasys", "oa3");
            Register("application/vnd.fujitsu.oasysgp", "Fujitsu Oasys", "fg5");
            Register("application/vnd.fujitsu.oasysprs", "Fujitsu Oasys", "bh2");
            Register("application/vnd.fujixerox.ddd", "Fujitsu - Xerox 2D CAD Data", "ddd");
            Register("application/vnd.fujixerox.docuworks", "Fujitsu - Xerox DocuWorks", "xdw");
            Register("application/vnd.fujixerox.docuworks.binder", "Fujitsu - Xerox DocuWorks Binder", "xbd");
            Register("application/vnd.fuzzysheet", "FuzzySheet", "fzs");
            Register("application/vnd.genomatix.tuxedo", "Genomatix Tuxedo Framework", "txd");
            Register("application/vnd.geogebra.file", "GeoGebra", "ggb");
            Register("application/vnd.geogebra.tool", "GeoGebra", "ggt");
            Register("application/vnd.geometry-explorer", "GeoMetry Explorer", "gex");
            Register("application/vnd.geonext", "GEONExT and JSXGraph", "gxt");
            Register("application/vnd.geoplan", "GeoplanW", "g2w");
            Register("application/vnd.geospace", "GeospacW", "g3w");
            Register("application/vnd.gmx", "GameMaker ActiveX", "gmx");
            Register("application/vnd.google-earth.kml+xml", "Google Earth - KML", "kml");
            Register("application/vnd.google-earth.kmz", "Google Earth - Zipped KML", "kmz");
            Register("application/vnd.grafeq", "GrafEq", "gqf");
            Register("application/vnd.groove-account", "Groove - Account", "gac");
            Register("application/vnd.groove-help", "Groove - Help", "ghf");
            Register("application/vnd.groove-identity-message", "Groove - Identity Message", "gim");
            Register("application/vnd.groove-injector", "Groove - Injector", "grv");
            Register("application/vnd.groove-tool-message", "Groove - Tool Message", "gtm");
            Register("application/vnd.groove-tool-template", "Groove - Tool Template", "tpl");
            Register("application/vnd.groove-vcard", "Groove - Vcard", "vcg");
            Register("application/vnd.hal+xml", "Hypertext Application Language", "hal");
            Register("application/vnd.handheld-entertainment+xml", "ZVUE Media Manager", "zmm");
            Register("application/vnd.hbci", "Homebanking Computer Interface (HBCI)", "hbci");
            Register("application/vnd.hhe.lesson-player", "Archipelago Lesson Player", "les");
            Register("application/vnd.hp-hpgl", "HP-GL/2 and HP RTL", "hpgl");
            Register("application/vnd.hp-hpid", "Hewlett Packard Instant Delivery", "hpid");
            Register("application/vnd.hp-hps", "Hewlett-Packard's WebPrintSmart", "hps");
            Register("application/vnd.hp-jlyt", "HP Indigo Digital Press - Job Layout Languate", "jlt");
            Register("application/vnd.hp-pcl", "HP Printer Command Language", "pcl");
            Register("application/vnd.hp-pclxl", "PCL 6 Enhanced (Formely PCL XL)", "pclxl");
            Register("application/vnd.hydrostatix.sof-data", "Hydrostatix Master Suite", "sfd-hdstx");
            Register("application/vnd.hzn-3d-crossword", "3D Crossword Plugin", "x3d");
            Register("application/vnd.ibm.minipay", "MiniPay", "mpy");
            Register("application/vnd.ibm.modcap", "MO:DCA-P", "afp");
            Register("application/vnd.ibm.rights-management", "IBM DB2 Rights Manager", "irm");
            Register("application/vnd.ibm.secure-container", "IBM Electronic Media Management System - Secure Container", "sc");
            Register("application/vnd.iccprofile", "ICC profile", "icc");
            Register("application/vnd.igloader", "igLoader", "igl");
            Register("application/vnd.immervision-ivp", "ImmerVision PURE Players", "ivp");
            Register("application/vnd.immervision-ivu", "ImmerVision PURE Players", "ivu");
            Register("application/vnd.insors.igm", "IOCOM Visimeet", "igm");
            Register("application/vnd.intercon.formnet", "Intercon FormNet", "xpw");
            Register("application/vnd.intergeo", "Interactive Geometry Software", "i2g");
            Register("application/vnd.intu.qbo", "Open Financial Exchange", "qbo");
            Register("application/vnd.intu.qfx", "Quicken", "qfx");
            Register("application/vnd.ipunplugged.rcprofile", "IP Unplugged Roaming Client", "rcprofile");
            Register("application/vnd.irepository.package+xml", "iRepository / Lucidoc Editor", "irp");
            Register("application/vnd.is-xpr", "Express by Infoseek", "xpr");
            Register("application/vnd.isac.fcs", "International Society for Advancement of Cytometry", "fcs");
            Register("application/vnd.jam", "Lightspeed Audio Lab", "jam");
            Register("application/vnd.jcp.javame.midlet-rms", "Mobile Information Device Profile", "rms");
            Register("application/vnd.jisp", "RhymBox", "jisp");
            Register("application/vnd.joost.joda-archive", "Joda Archive", "joda");
            Register("application/vnd.kahootz", "Kahootz", "ktz");
            Register("application/vnd.kde.karbon", "KDE KOffice Office Suite - Karbon", "karbon");
            Register("application/vnd.kde.kchart", "KDE KOffice Office Suite - KChart", "chrt");
            Register("application/vnd.kde.kformula", "KDE KOffice Office Suite - Kformula", "kfo");
            Register("application/vnd.kde.kivio", "KDE KOffice Office Suite - Kivio", "flw");
            Register("application/vnd.kde.kontour", "KDE KOffice Office Suite - Kontour", "kon");
            Register("application/vnd.kde.kpresenter", "KDE KOffice Office Suite - Kpresenter", "kpr");
            Register("application/vnd.kde.kspread", "KDE KOffice Office Suite - Kspread", "ksp");
            Register("application/vnd.kde.kword", "KDE KOffice Office Suite - Kword", "kwd");
            Register("application/vnd.kenameaapp", "Kenamea App", "htke");
            Register("application/vnd.kidspiration", "Kidspiration", "kia");
            Register("application/vnd.kinar", "Kinar Applications", "kne");
            Register("application/vnd.koan", "SSEYO Koan Play File", "skp");
            Register("application/vnd.kodak-descriptor", "Kodak Storyshare", "sse");
            Register("application/vnd.las.las+xml", "Laser App Enterprise", "lasxml");
            Register("application/vnd.llamagraphics.life-balance.desktop", "Life Balance - Desktop Edition", "lbd");
            Register("application/vnd.llamagraphics.life-balance.exchange+xml", "Life Balance - Exchange Format", "lbe");
            Register("application/vnd.lotus-1-2-3", "Lotus 1-2-3", "123");
            Register("application/vnd.lotus-approach", "Lotus Approach", "apr");
            Register("application/vnd.lotus-freelance", "Lotus Freelance", "pre");
            Register("application/vnd.lotus-notes", "Lotus Notes", "nsf");
            Register("application/vnd.lotus-organizer", "Lotus Organizer", "org");
            Register("application/vnd.lotus-screencam", "Lotus Screencam", "scm");
            Register("application/vnd.lotus-wordpro", "Lotus Wordpro", "lwp");
            Register("application/vnd.macports.portpkg", "MacPorts Port System", "portpkg");
            Register("application/vnd.mcd", "Micro CADAM Helix D&D", "mcd");
            Register("application/vnd.medcalcdata", "MedCalc", "mc1");
            Register("application/vnd.mediastation.cdkey", "MediaRemote", "cdkey");
            Register("application/vnd.mfer", "Medical Waveform Encoding Format", "mwf");
            Register("application/vnd.mfmp", "Melody Format for Mobile Platform", "mfm");
            Register("application/vnd.micrografx.flo", "Micrografx", "flo");
            Register("application/vnd.micrografx.igx", "Micrografx iGrafx Professional", "igx");
            Register("application/vnd.microsoft.portable-executable", "Microsoft Portable Executable", "exe", "dll");
            Register("application/vnd.mif", "FrameMaker Interchange Format", "mif");
            Register("application/vnd.mobius.daf", "Mobius Management Systems - UniversalArchive", "daf");
            Register("application/vnd.mobius.dis", "Mobius Management Systems - Distribution Database", "dis");
            Register("application/vnd.mobius.mbk", "Mobius Management Systems - Basket file", "mbk");
            Register("application/vnd.mobius.mqy", "Mobius Management Systems - Query File", "mqy");
            Register("application/vnd.mobius.msl", "Mobius Management Systems - Script Language", "msl");
            Register("application/vnd.mobius.plc", "Mobius Management Systems - Policy Definition Language File", "plc");
            Register("application/vnd.mobius.txf", "Mobius Management Systems - Topic Index File", "txf");
            Register("application/vnd.mophun.application", "Mophun VM", "mpn");
            Register("application/vnd.mophun.certificate", "Mophun Certificate", "mpc");
            Register("application/vnd.mozilla.xul+xml", "XUL - XML User Interface Language", "xul");
            Register("application/vnd.ms-artgalry", "Microsoft Artgalry", "cil");
            Register("application/vnd.ms-cab-compressed", "Microsoft Cabinet File", "cab");
            RegisterSafe("application/vnd.ms-excel", "Microsoft Excel", "xls");
            Register("application/vnd.ms-excel.addin.macroenabled.12", "Microsoft Excel - Add-In File", "xlam");
            Register("application/vnd.ms-excel.sheet.binary.macroenabled.12", "Microsoft Excel - Binary Workbook", "xlsb");
            Register("application/vnd.ms-excel.sheet.macroenabled.12", "Microsoft Excel - Macro-Enabled Workbook", "xlsm");
            Register("application/vnd.ms-excel.template.macroenabled.12", "Microsoft Excel - Macro-Enabled Template File", "xltm");
            Register("application/vnd.ms-fontobject", "Microsoft Embedded OpenType", "eot");
            Register("application/vnd.ms-htmlhelp", "Microsoft Html Help File", "chm");
            Register("application/vnd.ms-ims", "Microsoft Class Server", "ims");
            Register("application/vnd.ms-lrm", "Microsoft Learning Resource Module", "lrm");
            Register("application/vnd.ms-officetheme", "Microsoft Office System Release Theme", "thmx");
            Register("application/vnd.ms-outlook", "Microsoft Outlook Message", "msg");
            Register("application/vnd.ms-pki.seccat", "Microsoft Trust UI Provider - Security Catalog", "cat");
            Register("application/vnd.ms-pki.stl", "Microsoft Trust UI Provider - Certificate Trust Link", "stl");
            RegisterSafe("application/vnd.ms-powerpoint", "Microsoft PowerPoint", "ppt");
            Register("application/vnd.ms-powerpoint.addin.macroenabled.12", "Microsoft PowerPoint - Add-in file", "ppam");
            Register("application/vnd.ms-powerpoint.presentation.macroenabled.12", "Microsoft PowerPoint - Macro-Enabled Presentation File", "pptm");
            Register("application/vnd.ms-powerpoint.slide.macroenabled.12", "Microsoft PowerPoint - Macro-Enabled Open XML Slide", "sldm");
            Register("application/vnd.ms-powerpoint.slideshow.macroenabled.12", "Microsoft PowerPoint - Macro-Enabled Slide Show File", "ppsm");
            Register("application/vnd.ms-powerpoint.template.macroenabled.12", "Microsoft PowerPoint - Macro-Enabled Template File", "potm");
            Register("application/vnd.ms-project", "Microsoft Project", "mpp");
            Register("application/vnd.ms-word.document.macroenabled.12", "Microsoft Word - Macro-Enabled Document", "docm");
            Register("application/vnd.ms-word.template.macroenabled.12", "Microsoft Word - Macro-Enabled Template", "dotm");
            Register("application/vnd.ms-works", "Microsoft Works", "wps");
            Register("application/vnd.ms-wpl", "Microsoft Windows Media Player Playlist", "wpl");
            Register("application/vnd.ms-xpsdocument", "Microsoft XML Paper Specification", "xps");
            Register("application/vnd.mseq", "3GPP MSEQ File", "mseq");
            Register("application/vnd.musician", "MUsical Score Interpreted Code Invented  for the ASCII designation of Notation", "mus");
            Register("application/vnd.muvee.style", "Muvee Automatic Video Editing", "msty");
            Register("application/vnd.neurolanguage.nlu", "neuroLanguage", "nlu");
            Register("application/vnd.noblenet-directory", "NobleNet Directory", "nnd");
            Register("application/vnd.noblenet-sealer", "NobleNet Sealer", "nns");
            Register("application/vnd.noblenet-web", "NobleNet Web", "nnw");
            Register("application/vnd.nokia.n-gage.data", "N-Gage Game Data", "ngdat");
            Register("application/vnd.nokia.n-gage.symbian.install", "N-Gage Game Installer", "n-gage");
            Register("application/vnd.nokia.radio-preset", "Nokia Radio Application - Preset", "rpst");
            Register("application/vnd.nokia.radio-presets", "Nokia Radio Application - Preset", "rpss");
            Register("application/vnd.novadigm.edm", "Novadigm's RADIA and EDM products", "edm");
            Register("application/vnd.novadigm.edx", "Novadigm's RADIA and EDM products", "edx");
            Register("application/vnd.novadigm.ext", "Novadigm's RADIA and EDM products", "ext");
            Register("application/vnd.oasis.opendocument.chart", "OpenDocument Chart", "odc");
            Register("application/vnd.oasis.opendocument.chart-template", "OpenDocument Chart Template", "otc");
            Register("application/vnd.oasis.opendocument.database", "OpenDocument Database", "odb");
            Register("application/vnd.oasis.opendocument.formula", "OpenDocument Formula", "odf");
            Register("application/vnd.oasis.opendocument.formula-template", "OpenDocument Formula Template", "odft");
            Register("application/vnd.oasis.opendocument.graphics", "OpenDocument Graphics", "odg");
            Register("application/vnd.oasis.opendocument.graphics-template", "OpenDocument Graphics Template", "otg");
            Register("application/vnd.oasis.opendocument.image", "OpenDocument Image", "odi");
            Register("application/vnd.oasis.opendocument.image-template", "OpenDocument Image Template", "oti");
            RegisterSafe("application/vnd.oasis.opendocument.presentation", "OpenDocument Presentation", "odp");
            RegisterSafe("application/vnd.oasis.opendocument.presentation-template", "OpenDocument Presentation Template", "otp");
            Register("application/vnd.oasis.opendocument.spreadsheet", "OpenDocument Spreadsheet", "ods");
            Register("application/vnd.oasis.opendocument.spreadsheet-template", "OpenDocument Spreadsheet Template", "ots");
            RegisterSafe("application/vnd.oasis.opendocument.text", "OpenDocument Text", "odt");
            Register("application/vnd.oasis.opendocument.text-master", "OpenDocument Text Master", "odm");
            RegisterSafe("application/vnd.oasis.opendocument.text-template", "OpenDocument Text Template", "ott");
            Register("application/vnd.oasis.opendocument.text-web", "Open Document Text Web", "oth");
            Register("application/vnd.olpc-sugar", "Sugar Linux Application Bundle", "xo");
            Register("application/vnd.oma.dd2+xml", "OMA Download Agents", "dd2");
            Register("application/vnd.openofficeorg.extension", "Open Office Extension", "oxt");
            Register("application/vnd.openxmlformats-officedocument.presentationml.presentation", "Microsoft Office - OOXML - Presentation", "pptx");
            Register("application/vnd.openxmlformats-officedocument.presentationml.slide", "Microsoft Office - OOXML - Presentation (Slide)", "sldx");
            RegisterSafe("application/vnd.openxmlformats-officedocument.presentationml.slideshow", "Microsoft Office - OOXML - Presentation (Slideshow)", "ppsx");
            Register("application/vnd.openxmlformats-officedocument.presentationml.template", "Microsoft Office - OOXML - Presentation Template", "potx");
            RegisterSafe("application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", "Microsoft Office - OOXML - Spreadsheet", "xlsx");
            Register("application/vnd.openxmlformats-officedocument.spreadsheetml.template", "Microsoft Office - OOXML - Spreadsheet Template", "xltx");
            RegisterSafe("application/vnd.openxmlformats-officedocument.wordprocessingml.document", "Microsoft Office - OOXML - Word Document", "docx");
            RegisterSafe("application/vnd.openxmlformats-officedocument.wordprocessingml.template", "Microsoft Office - OOXML - Word Document Template", "dotx");
            Register("application/vnd.osgeo.mapguide.package", "MapGuide DBXML", "mgp");
            Register("application/vnd.osgi.dp", "OSGi Deployment Package", "dp");
            Register("application/vnd.palm", "PalmOS Data", "pdb");
            Register("application/vnd.pawaafile", "PawaaFILE", "paw");
            Register("application/vnd.pg.format", "Proprietary P&G Standard Reporting System", "str");
            Register("application/vnd.pg.osasli", "Proprietary P&G Standard Reporting System", "ei6");
            Register("application/vnd.picsel", "Pcsel eFIF File", "efif");
            Register("application/vnd.pmi.widget", "Qualcomm's Plaza Mobile Internet", "wg");
            Register("application/vnd.pocketlearn", "PocketLearn Viewers", "plf");
            Register("application/vnd.powerbuilder6", "PowerBuilder", "pbd");
            Register("application/vnd.previewsystems.box", "Preview Systems ZipLock/VBox", "box");
            Register("application/vnd.proteus.magazine", "EFI Proteus", "mgz");
            Register("application/vnd.publishare-delta-tree", "PubliShare Objects", "qps");
            Register("application/vnd.pvi.ptid1", "Princeton Video Image", "ptid");
            Register("application/vnd.quark.quarkxpress", "QuarkXpress", "qxd");
            Register("application/vnd.realvnc.bed", "RealVNC", "bed");
            Register("application/vnd.recordare.musicxml", "Recordare Applications", "mxl");
            Register("application/vnd.recordare.musicxml+xml", "Recordare Applications", "musicxml");
            Register("application/vnd.rig.cryptonote", "CryptoNote", "cryptonote");
            Register("application/vnd.rim.cod", "Blackberry COD File", "cod");
            Register("application/vnd.rn-realmedia", "RealMedia", "rm");
            Register("application/vnd.route66.link66+xml", "ROUTE 66 Location Based Services", "link66");
            Register("application/vnd.sailingtracker.track", "SailingTracker", "st");
            Register("application/vnd.seemail", "SeeMail", "see");
            Register("application/vnd.sema", "Secured eMail", "sema");
            Register("application/vnd.semd", "Secured eMail", "semd");
            Register("application/vnd.semf", "Secured eMail", "semf");
            Register("application/vnd.shana.informed.formdata", "Shana Informed Filler", "ifm");
            Register("application/vnd.shana.informed.formtemplate", "Shana Informed Filler", "itp");
            Register("application/vnd.shana.informed.interchange", "Shana Informed Filler", "iif");
            Register("application/vnd.shana.informed.package", "Shana Informed Filler", "ipk");
            Register("application/vnd.simtech-mindmapper", "SimTech MindMapper", "twd");
            Register("application/vnd.smaf", "SMAF File", "mmf");
            Register("application/vnd.smart.teacher", "SMART Technologies Apps", "teacher");
            Register("application/vnd.solent.sdkm+xml", "SudokuMagic", "sdkm");
            Register("application/vnd.spotfire.dxp", "TIBCO Spotfire", "dxp");
            Register("application/vnd.spotfire.sfs", "TIBCO Spotfire", "sfs");
            Register("application/vnd.stardivision.calc", "StarOffice - Calc", "sdc");
            Register("application/vnd.stardivision.draw", "StarOffice - Draw", "sda");
            Register("application/vnd.stardivision.impress", "StarOffice - Impress", "sdd");
            Register("application/vnd.stardivision.math", "StarOffice - Math", "smf");
            Register("application/vnd.stardivision.writer", "StarOffice - Writer", "sdw");
            Register("application/vnd.stardivision.writer-global", "StarOffice - Writer  (Global)", "sgl");
            Register("application/vnd.stepmania.stepchart", "StepMania", "sm");
            Register("application/vnd.sun.xml.calc", "OpenOffice - Calc (Spreadsheet)", "sxc");
            Register("application/vnd.sun.xml.calc.template", "OpenOffice - Calc Template (Spreadsheet)", "stc");
            Register("application/vnd.sun.xml.draw", "OpenOffice - Draw (Graphics)", "sxd");
            Register("application/vnd.sun.xml.draw.template", "OpenOffice - Draw Template (Graphics)", "std");
            Register("application/vnd.sun.xml.impress", "OpenOffice - Impress (Presentation)", "sxi");
            Register("application/vnd.sun.xml.impress.template", "OpenOffice - Impress Template (Presentation)", "sti");
            Register("application/vnd.sun.xml.math", "OpenOffice - Math (Formula)", "sxm");
            Register("application/vnd.sun.xml.writer", "OpenOffice - Writer (Text - HTML)", "sxw");
            Register("application/vnd.sun.xml.writer.global", "OpenOffice - Writer (Text - HTML)", "sxg");
            Register("application/vnd.sun.xml.writer.template", "OpenOffice - Writer Template (Text - HTML)", "stw");
            Register("application/vnd.sus-calendar", "ScheduleUs", "sus");
            Register("application/vnd.svd", "SourceView Document", "svd");
            Register("application/vnd.symbian.install", "Symbian Install Package", "sis");
            Register("application/vnd.syncml+xml", "SyncML", "xsm");
            Register("application/vnd.syncml.dm+wbxml", "SyncML - Device Management", "bdm");
            Register("application/vnd.syncml.dm+xml", "SyncML - Device Management", "xdm");
            Register("application/vnd.tao.intent-module-archive", "Tao Intent", "tao");
            Register("application/vnd.tmobile-livetv", "MobileTV", "tmo");
            Register("application/vnd.trid.tpt", "TRI Systems Config", "tpt");
            Register("application/vnd.triscape.mxs", "Triscape Map Explorer", "mxs");
            Register("application/vnd.trueapp", "True BASIC", "tra");
            Register("application/vnd.ufdl", "Universal Forms Description Language", "ufd");
            Register("application/vnd.uiq.theme", "User Interface Quartz - Theme (Symbian)", "utz");
            Register("application/vnd.umajin", "UMAJIN", "umj");
            Register("application/vnd.unity", "Unity 3d", "unityweb");
            Register("application/vnd.uoml+xml", "Unique Object Markup Language", "uoml");
            Register("application/vnd.vcx", "VirtualCatalog", "vcx");
            Register("application/vnd.visio", "Microsoft Visio", "vsd");
            Register("application/vnd.visio2013", "Microsoft Visio 2013", "vsdx");
            Register("application/vnd.visionary", "Visionary", "vis");
            Register("application/vnd.vsf", "Viewport+", "vsf");
            Register("application/vnd.wap.wbxml", "WAP Binary XML (WBXML)", "wbxml");
            Register("application/vnd.wap.wmlc", "Compiled Wireless Markup Language (WMLC)", "wmlc");
            Register("application/vnd.wap.wmlscriptc", "WMLScript", "wmlsc");
            Register("application/vnd.webturbo", "WebTurbo", "wtb");
            Register("application/vnd.wolfram.player", "Mathematica Notebook Player", "nbp");
            Register("application/vnd.wordperfect", "Wordperfect", "wpd");
            Register("application/vnd.wqd", "SundaHus WQ", "wqd");
            Register("application/vnd.wt.stf", "Worldtalk", "stf");
            Register("application/vnd.xara", "CorelXARA", "xar");
            Register("application/vnd.xfdl", "Extensible Forms Description Language", "xfdl");
            Register("application/vnd.yamaha.hv-dic", "HV Voice Dictionary", "hvd");
            Register("application/vnd.yamaha.hv-script", "HV Script", "hvs");
            Register("application/vnd.yamaha.hv-voice", "HV Voice Parameter", "hvp");
            Register("application/vnd.yamaha.openscoreformat", "Open Score Format", "osf");
            Register("application/vnd.yamaha.openscoreformat.osfpvg+xml", "OSFPVG", "osfpvg");
            Register("application/vnd.yamaha.smaf-audio", "SMAF Audio", "saf");
            Register("application/vnd.yamaha.smaf-phrase", "SMAF Phrase", "spf");
            Register("application/vnd.yellowriver-custom-menu", "CustomMenu", "cmp");
            Register("application/vnd.zul", "Z.U.L. Geometry", "zir");
            Register("application/vnd.zzazz.deck+xml", "Zzazz Deck", "zaz");
            Register("application/voicexml+xml", "VoiceXML", "vxml");
            Register("application/widget", "Widget Packaging and XML Configuration", "wgt");
            Register("application/winhlp", "WinHelp", "hlp");
            Register("application/wsdl+xml", "WSDL - Web Services Description Language", "wsdl");
            Register("application/wspolicy+xml", "Web Services Policy", "wspolicy");
            // Both "7z" and "s7z" lead to this one record. Because no other entry uses either key,
            // each search returns a single name, and the index rule never comes into play.
            Register("application/x-7z-compressed", "7-Zip", "7z", "s7z");
            Register("application/x-abiword", "AbiWord", "abw");
            Register("application/x-ace-compressed", "Ace Archive", "ace");
            Register("application/x-apple-diskimage", "Apple Disk Image", "dmg");
            Register("application/x-authorware-bin", "Adobe (Macropedia) Authorware - Binary File", "aab");
            Register("application/x-authorware-map", "Adobe (Macropedia) Authorware - Map", "aam");
            Register("application/x-authorware-seg", "Adobe (Macropedia) Authorware - Segment File", "aas");
            // Repeats the "bat" extension of application/bat. Because this name holds "/x-", the
            // sort prefix puts it second in the result for "bat", whatever the alphabetical order
            // of the rest of the name.
            Register("application/x-bat", "Microsoft Batch File", "bat");
            Register("application/x-bcpio", "Binary CPIO Archive", "bcpio");
            Register("application/x-bittorrent", "BitTorrent", "torrent");
            Register("application/x-bzip", "Bzip Archive", "bz");
            Register("application/x-bzip2", "Bzip2 Archive", "bz2");
            Register("application/x-cdlink", "Video CD", "vcd");
            Register("application/x-chat", "pIRCh", "chat");
            Register("application/x-chess-pgn", "Portable Game Notation (Chess Games)", "pgn");
            Register("application/x-cpio", "CPIO Archive", "cpio");
            Register("application/x-csh", "C Shell Script", "csh");
            Register("application/x-debian-package", "Debian Package", "deb");
            Register("application/x-director", "Adobe Shockwave Player", "dir");
            Register("application/x-doom", "Doom Video Game", "wad");
            Register("application/x-dtbncx+xml", "Navigation Control file for XML (for ePub)", "ncx");
            Register("application/x-dtbook+xml", "Digital Talking Book", "dtb");
            Register("application/x-dtbresource+xml", "Digital Talking Book - Resource File", "res");
            Register("application/x-dvi", "Device Independent File Format (DVI)", "dvi");
            Register("application/x-font-bdf", "Glyph Bitmap Distribution Format", "bdf");
            Register("application/x-font-ghostscript", "Ghostscript Font", "gsf");
            Register("application/x-font-linux-psf", "PSF Fonts", "psf");
            Register("application/x-font-otf", "OpenType Font File", "otf");
            Register("application/x-font-pcf", "Portable Compiled Format", "pcf");
            Register("application/x-font-snf", "Server Normal Format", "snf");
            Register("application/x-font-ttf", "TrueType Font", "ttf");
            Register("application/x-font-type1", "PostScript Fonts", "pfa");
            Register("application/x-font-woff", "Web Open Font Format", "woff");
            Register("application/x-futuresplash", "FutureSplash Animator", "spl");
            Register("application/x-gnumeric", "Gnumeric", "gnumeric");
            Register("application/x-gtar", "GNU Tar Files", "gtar");
            Register("application/x-gzip", "GZip Compressed File", "gz", "gzip");
            Register("application/x-hdf", "Hierarchical Data Format", "hdf");
            Register("application/x-java-jnlp-file", "Java Network Launching Protocol", "jnlp");
            Register("application/x-latex", "LaTeX", "latex");
            Register("application/x-mobipocket-ebook", "Mobipocket", "prc");
            Register("application/x-ms-application", "Microsoft ClickOnce", "application");
            Register("application/x-ms-wmd", "Microsoft Windows Media Player Download Package", "wmd");
            Register("application/x-ms-wmz", "Microsoft Windows Media Player Skin Package", "wmz");
            Register("application/x-ms-xbap", "Microsoft XAML Browser Application", "xbap");
            Register("application/x-msaccess", "Microsoft Access", "mdb");
            Register("application/x-msbinder", "Microsoft Office Binder", "obd");
            Register("application/x-mscardfile", "Microsoft Information Card", "crd");
            Register("application/x-msclip", "Microsoft Clipboard Clip", "clp");
            Register("application/x-msdownload", "Microsoft Application", "exe");
            Register("application/x-msmediaview", "Microsoft MediaView", "mvb");
            Register("application/x-msmetafile", "Microsoft Windows Metafile", "wmf");
            Register("application/x-msmoney", "Microsoft Money", "mny");
            Register("application/x-mspublisher", "Microsoft Publisher", "pub");
            Register("application/x-msschedule", "Microsoft Schedule+", "scd");
            Register("application/x-msterminal", "Microsoft Windows Terminal Services", "trm");
            Register("application/x-mswrite", "Microsoft Wordpad", "wri");
            Register("application/x-netcdf", "Network Common Data Form (NetCDF)", "nc");
            // "p12" and "pfx" are indexed separately; a search for "pfx" finds this type at index
            // 1 of its list. As the only record under that key, it is still returned alone.
            Register("application/x-pkcs12", "PKCS #12 - Personal Information Exchange Syntax Standard", "p12", "pfx");
            Register("application/x-pkcs7-certificates", "PKCS #7 - Cryptographic Message Syntax Standard (Certificates)", "p7b", "spc");
            Register("application/x-pkcs7-certreqresp", "PKCS #7 - Cryptographic Message Syntax Standard (Certificate Request Response)", "p7r");
            Register("application/x-rar-compressed", "RAR Archive", "rar");
            Register("application/x-sh", "Bourne Shell Script", "sh");
            Register("application/x-shar", "Shell Archive", "shar");
            Register("application/x-shockwave-flash", "Adobe Flash", "swf");
            Register("application/x-silverlight-app", "Microsoft Silverlight", "xap");
            Register("application/x-stuffit", "Stuffit Archive", "sit");
            Register("application/x-stuffitx", "Stuffit Archive", "sitx");
            Register("application/x-sv4cpio", "System V Release 4 CPIO Archive", "sv4cpio");
            Register("application/x-sv4crc", "System V Release 4 CPIO Checksum Data", "sv4crc");
            Register("application/x-tar", "Tar File (Tape Archive)", "tar");
            // This extension key holds a dot. GetNamesFromExtension strips only one leading dot,
            // so ".tar.bz2" and "tar.bz2" both reach this entry. A caller who passes only "bz2"
            // gets application/x-bzip2 instead, because keys are matched whole and never split.
            Register("application/x-tar+bzip2", "BZip2 Compressed Tarball", "tar.bz2");
            // "tar.gz" and "tgz" are separate keys. A caller holding a file name has to pass the
            // whole "tar.gz" to reach this type; passing "gz" returns the gzip types from the name
            // rule described above.
            Register("application/x-tar+gzip", "GZip Compressed Tarball", "tar.gz", "tgz");
            Register("application/x-tar+xz", "XZ Compressed Tarball", "tar.xz");
            Register("application/x-tcl", "Tcl Script", "tcl");
            Register("application/x-tex", "TeX", "tex");
            Register("application/x-tex-tfm", "TeX Font Metric", "tfm");
            Register("application/x-texinfo", "GNU Texinfo Document", "texinfo");
            Register("application/x-ustar", "Ustar (Uniform Standard Tape Archive)", "ustar");
            Register("application/x-wais-source", "WAIS Source", "src");
            // Shares "crt" with the user-cert entry below. Both names hold "/x-", so both get the
            // same sort prefix, and the rest of the name orders them: ca-cert before user-cert.
            // Only this entry lists "der", so a search for "der" returns it alone.
            Register("application/x-x509-ca-cert", "X.509 Certificate", "crt", "der");
            // Lists only "crt", so GetExtensionsForName for this name returns one extension, while
            // the ca-cert entry above returns two.
            Register("application/x-x509-user-cert", "X.509 Certificate", "crt");
            Register("application/x-xfig", "Xfig", "fig");
            Register("application/x-pem-file", "Privacy-Enhanced Mail File", "pem");
            Register("application/x-xpinstall", "XPInstall - Mozilla", "xpi");
            Register("application/x-xz", "XZ Compressed File", "xz");
            Register("application/xcap-diff+xml", "XML Configuration Access Protocol - XCAP Diff", "xdf");
            Register("application/xenc+xml", "XML Encryption Syntax and Processing", "xenc");
            Register("application/xhtml+xml", "XHTML - The Extensible HyperText Markup Language", "xhtml");
            // The one entry that lists "xml" as its first extension, so it heads the result for
            // that key, ahead of the feed types that list "xml" second.
            Register("application/xml", "XML - Extensible Markup Language", "xml");
            Register("application/xml-dtd", "Document Type Definition", "dtd");
            Register("application/xop+xml", "XML-Binary Optimized Packaging", "xop");
            Register("application/xslt+xml", "XML Transformations", "xslt");
            Register("application/xspf+xml", "XSPF - XML Shareable Playlist Format", "xspf");
            Register("application/xv+xml", "MXML", "mxml");
            Register("application/yang", "YANG Data Modeling Language", "yang");
            Register("application/yin+xml", "YIN (YANG - XML)", "yin");
            // Lists only "zip", so a search for "zip" returns just this name, and the sort has
            // nothing to order.
            Register("application/zip", "Zip Archive", "zip");
            Register("application/zlib", "ZLib Compressed File", "zlib");
            Register("application/zstd", "ZStd Compressed File", "zstd");
            #endregion
            #region audio
            // Entries from here on use the same Register path; the top-level type in the name has
            // no effect on how a record is stored or ranked.
            Register("audio/adpcm", "Adaptive differential pulse-code modulation", "adp");
            Register("audio/basic", "Sun Audio - Au file format", "au");
            Register("audio/midi", "MIDI - Musical Instrument Digital Interface", "mid");
            Register("audio/mp4", "MPEG-4 Audio", "mp4a");
            Register("audio/mpeg", "MPEG Audio", "mpga");
            Register("audio/ogg", "Ogg Audio", "oga");
            Register("audio/vnd.dece.audio", "DECE Audio", "uva");
            Register("audio/vnd.digital-winds", "Digital Winds Music", "eol");
            Register("audio/vnd.dra", "DRA Audio", "dra");
            Register("audio/vnd.dts", "DTS Audio", "dts");
            Register("audio/vnd.dts.hd", "DTS High Definition Audio", "dtshd");
            Register("audio/vnd.lucent.voice", "Lucent Voice", "lvp");
            Register("audio/vnd.ms-playready.media.pya", "Microsoft PlayReady Ecosystem", "pya");
            Register("audio/vnd.nuera.ecelp4800", "Nuera ECELP 4800", "ecelp4800");
            Register("audio/vnd.nuera.ecelp7470", "Nuera ECELP 7470", "ecelp7470");
            Register("audio/vnd.nuera.ecelp9600", "Nuera ECELP 9600", "ecelp9600");
            Register("audio/vnd.rip", "Hit'n'Mix", "rip");
            Register("audio/webm", "Open Web Media Project - Audio", "weba");
            Register("audio/x-aac", "Advanced Audio Coding (AAC)", "aac");
            Register("audio/x-aiff", "Audio Interchange File Format", "aif");
            Register("audio/x-mpegurl", "M3U (Multimedia Playlist)", "m3u");
            Register("audio/x-ms-wax", "Microsoft Windows Media Audio Redirector", "wax");
            Register("audio/x-ms-wma", "Microsoft Windows Media Audio", "wma");
            Register("audio/x-pn-realaudio", "Real Audio Sound", "ram");
            Register("audio/x-pn-realaudio-plugin", "Real Audio Sound", "rmp");
            Register("audio/x-wav", "Waveform Audio File Format (WAV)", "wav");
            #endregion
            #region chemical
            Register("chemical/x-cdx", "ChemDraw eXchange file", "cdx");
            Register("chemical/x-cif", "Crystallographic Interchange Format", "cif");
            Register("chemical/x-cmdf", "CrystalMaker Data Format", "cmdf");
            Register("chemical/x-cml", "Chemical Markup Language", "cml");
            Register("chemical/x-csml", "Chemical Style Markup Language", "csml");
            Register("chemical/x-xyz", "XYZ File Format", "xyz");
            #endregion
            #region image
            RegisterSafe("image/bmp", "Bitmap Image File", "bmp");
            Register("image/cgm", "Computer Graphics Metafile", "cgm");
            Register("image/g3fax", "G3 Fax Image", "g3");
            RegisterSafe("image/gif", "Graphics Interchange Format", "gif");
            Register("image/ief", "Image Exchange Format", "ief");
            // Both "jpeg" and "jpg" lead to this record and to the x- jpeg entry registered later
            // in this region. A search for "jpg" finds index 1 in both lists, so the name rule
            // breaks the tie and this safe-marked type comes first. A search for "jpeg" gives
            // index 0 in both and the same order.
            RegisterSafe("image/jpeg", "JPEG Image", "jpeg", "jpg");
            Register("image/ktx", "OpenGL Textures (KTX)", "ktx");
            Register("image/pjpeg", "JPEG Image (Progressive)", "pjpeg");
            // Three records share "png": this one and two later names that hold "/x-". All list it
            // at index 0, so this name comes first, followed by the two prefixed names in name
            // order. Only this record is marked safe, so IsSafe can differ between names that
            // share one file extension.
            RegisterSafe("image/png", "Portable Network Graphics (PNG)", "png");
            Register("image/prs.btif", "BTIF", "btif");
            Register("image/svg+xml", "Scalable Vector Graphics (SVG)", "svg");
            // Registered only under "tiff", so a search for the shorter "tif" matches no key and
            // returns an empty array.
            RegisterSafe("image/tiff", "Tagged Image File Format", "tiff");
            Register("image/vnd.adobe.photoshop", "Photoshop Document", "psd");
            Register("image/vnd.dece.graphic", "DECE Graphic", "uvi");
            Register("image/vnd.djvu", "DjVu", "djvu");
            Register("image/vnd.dvb.subtitle", "Close Captioning - Subtitle", "sub");
            Register("image/vnd.dwg", "DWG Drawing", "dwg");
            Register("image/vnd.dxf", "AutoCAD DXF", "dxf");
            Register("image/vnd.fastbidsheet", "FastBid Sheet", "fbs");
            Register("image/vnd.fpx", "FlashPix", "fpx");
            Register("image/vnd.fst", "FAST Search & Transfer ASA", "fst");
            Register("image/vnd.fujixerox.edmics-mmr", "EDMICS 2000", "mmr");
            Register("image/vnd.fujixerox.edmics-rlc", "EDMICS 2000", "rlc");
            Register("image/vnd.ms-modi", "Microsoft Document Imaging Format", "mdi");
            Register("image/vnd.net-fpx", "FlashPix", "npx");
            Register("image/vnd.wap.wbmp", "WAP Bitamp (WBMP)", "wbmp");
            Register("image/vnd.xiff", "eXtended Image File Format (XIFF)", "xif");
            Register("image/webp", "WebP Image", "webp");
            Register("image/x-citrix-jpeg", "JPEG Image (Citrix client)", "jpeg", "jpg");
            Register("image/x-citrix-png", "Portable Network Graphics (PNG) (Citrix client)", "png");
            Register("image/x-cmu-raster", "CMU Image", "ras");
            Register("image/x-cmx", "Corel Metafile Exchange (CMX)", "cmx");
            Register("image/x-freehand", "FreeHand MX", "fh");
            Register("image/x-icon", "Icon Image", "ico");
            Register("image/x-pcx", "PCX Image", "pcx");
            Register("image/x-pict", "PICT Image", "pic");
            // Adds a third record under "png". Its safe flag is false, and its "/x-" name places
            // it after image/png in the extension lookup.
            Register("image/x-png", "Portable Network Graphics (PNG) (x-token)", "png");
            Register("image/x-portable-anymap", "Portable Anymap Image", "pnm");
            Register("image/x-portable-bitmap", "Portable Bitmap Format", "pbm");
            Register("image/x-portable-graymap", "Portable Graymap Format", "pgm");
            Register("image/x-portable-pixmap", "Portable Pixmap Format", "ppm");
            Register("image/x-rgb", "Silicon Graphics RGB Bitmap", "rgb");
            Register("image/x-xbitmap", "X BitMap", "xbm");
            Register("image/x-xpixmap", "X PixMap", "xpm");
            Register("image/x-xwindowdump", "X Window Dump", "xwd");
            #endregion
            #region message
            Register("message/rfc822", "Email Message", "eml");
            #endregion
            #region model
            Register("model/iges", "Initial Graphics Exchange Specification (IGES)", "igs");
            Register("model/mesh", "Mesh Data Type", "msh");
            Register("model/vnd.collada+xml", "COLLADA", "dae");
            Register("model/vnd.dwf", "Autodesk Design Web Format (DWF)", "dwf");
            Register("model/vnd.gdl", "Geometric Description Language (GDL)", "gdl");
            Register("model/vnd.gtw", "Gen-Trix Studio", "gtw");
            Register("model/vnd.mts", "Virtue MTS", "mts");
            Register("model/vnd.vtu", "Virtue VTU", "vtu");
            Register("model/vrml", "Virtual Reality Modeling Language", "wrl");
            #endregion
            #region text
            Register("text/calendar", "iCalendar", "ics");
            Register("text/css", "Cascading Style Sheets (CSS)", "css");
            Register("text/csv", "Comma-Seperated Values", "csv");
            // Lists only "html". A search for "htm" finds no key and returns an empty array, since
            // extensions are never matched by prefix.
            Register("text/html", "HyperText Markup Language (HTML)", "html");
            // Three names register "java": this one, text/x-java and text/x-java-source. The
            // answer for "java" is text/java first, then text/x-java, then text/x-java-source: the
            // last two share the sort prefix, and a string sorts before a longer one that begins
            // with it.
            Register("text/java", "Java Source File", "java");
            Register("text/n3", "Notation3", "n3");
            // The only text type added through RegisterSafe, so IsSafe("text/plain") is true,
            // while every other text name reports false.
            RegisterSafe("text/plain", "Text File", "txt");
            Register("text/plain-bas", "BAS Partitur Format", "par");
            Register("text/prs.lines.tag", "PRS Lines Tag", "dsc");
            Register("text/richtext", "Rich Text Format (RTF)", "rtx");
            Register("text/sgml", "Standard Generalized Markup Language (SGML)", "sgml");
            Register("text/tab-separated-values", "Tab Seperated Values", "tsv");
            Register("text/troff", "troff", "t");
            Register("text/turtle", "Turtle (Terse RDF Triple Language)", "ttl");
            Register("text/uri-list", "URI Resolution Services", "uri");
            Register("text/vnd.curl", "Curl - Applet", "curl");
            Register("text/vnd.curl.dcurl", "Curl - Detached Applet", "dcurl");
            Register("text/vnd.curl.mcurl", "Curl - Manifest File", "mcurl");
            Register("text/vnd.curl.scurl", "Curl - Source Code", "scurl");
            Register("text/vnd.fly", "mod_fly / fly.cgi", "fly");
            Register("text/vnd.fmi.flexstor", "FLEXSTOR", "flx");
            Register("text/vnd.graphviz", "Graphviz", "gv");
            Register("text/vnd.in3d.3dml", "In3D - 3DML", "3dml");
            Register("text/vnd.in3d.spot", "In3D - 3DML", "spot");
            Register("text/vnd.sun.j2me.app-descriptor", "J2ME App Descriptor", "jad");
            Register("text/vnd.wap.wml", "Wireless Markup Language (WML)", "wml");
            Register("text/vnd.wap.wmlscript", "Wireless Markup Language Script (WMLScript)", "wmls");
            Register("text/x-asm", "Assembler Source File", "s");
            // "c" is also registered by text/x-csrc. Both names hold "/x-" and list "c" at index
            // 0, so both get the prefix, and the shorter text/x-c sorts before text/x-csrc.
            Register("text/x-c", "C Source File", "c");
            Register("text/x-c++hdr", "C++ Header File", "hpp");
            Register("text/x-c++src", "C++ Source File", "cpp");
            Register("text/x-chdr", "C Header File", "h");
            Register("text/x-csharp", "C# Source File", "cs");
            Register("text/x-csrc", "C Source File", "c");
            Register("text/x-dsrc", "D Source File", "d");
            Register("text/x-dsrc", "D Source File", "d");
            Register("text/x-fortran", "Fortran Source File", "f", "for", "f90");
            Register("text/x-fortran", "Fortran Source File", "f");
            Register("text/x-go", "Go Source File", "go");
            Register("text/x-haskell", "Haskell Source File", "hs");
            Register("text/x-java", "Java Source File", "java");
            Register("text/x-java-source", "Java Source File", "java");
            Register("text/x-log", "Log File", "log");
            Register("text/x-pascal", "Pascal Source File", "p");
            Register("text/x-setext", "Setext", "etx");
            Register("text/x-uuencode", "UUEncode", "uu");
            Register("text/x-vcalendar", "vCalendar", "vcs");
            Register("text/x-vcard", "vCard", "vcf");
            // Lists only "yaml", so the shorter "yml" finds no entry.
            Register("text/yaml", "YAML Ain't Markup Language / Yet Another Markup Language", "yaml");
            #endregion
            #region video
            Register("video/3gpp", "3GP", "3gp");
            Register("video/3gpp2", "3GP2", "3g2");
            Register("video/h261", "H.261", "h261");
            Register("video/h263", "H.263", "h263");
            Register("video/h264", "H.264", "h264");
            Register("video/jpeg", "JPGVideo", "jpgv");
            Register("video/jpm", "JPEG 2000 Compound Image File Format", "jpm");
            Register("video/mj2", "Motion JPEG 2000", "mj2");
            Register("video/mp4", "MPEG-4 Video", "mp4");
            // Lists only "mpeg", so "mpg" finds no entry. The audio type above uses the separate
            // key "mpga".
            Register("video/mpeg", "MPEG Video", "mpeg");
            Register("video/ogg", "Ogg Video", "ogv");
            Register("video/quicktime", "Quicktime Video", "qt");
            Register("video/vnd.dece.hd", "DECE High Definition Video", "uvh");
            Register("video/vnd.dece.mobile", "DECE Mobile Video", "uvm");
            Register("video/vnd.dece.pd", "DECE PD Video", "uvp");
            Register("video/vnd.dece.sd", "DECE SD Video", "uvs");
            Register("video/vnd.dece.video", "DECE Video", "uvv");
            Register("video/vnd.fvt", "FAST Search & Transfer ASA", "fvt");
            Register("video/vnd.mpegurl", "MPEG Url", "mxu");
            Register("video/vnd.ms-playready.media.pyv", "Microsoft PlayReady Ecosystem Video", "pyv");
            Register("video/vnd.uvvu.mp4", "DECE MP4", "uvu");
            Register("video/vnd.vivo", "Vivo", "viv");
            // Uses "webm" while audio/webm uses "weba", so the two types never compete in an
            // extension lookup.
            Register("video/webm", "Open Web Media Project - Video", "webm");
            Register("video/x-f4v", "Flash Video", "f4v");
            Register("video/x-fli", "FLI/FLC Animation Format", "fli");
            Register("video/x-flv", "Flash Video", "flv");
            Register("video/x-m4v", "M4v", "m4v");
            Register("video/x-ms-asf", "Microsoft Advanced Systems Format (ASF)", "asf");
            Register("video/x-ms-wm", "Microsoft Windows Media", "wm");
            Register("video/x-ms-wmv", "Microsoft Windows Media Video", "wmv");
            Register("video/x-ms-wmx", "Microsoft Windows Media Audio/Video Playlist", "wmx");
            Register("video/x-ms-wvx", "Microsoft Windows Media Video Playlist", "wvx");
            Register("video/x-msvideo", "Audio Video Interleave (AVI)", "avi");
            Register("video/x-sgi-movie", "SGI Movie", "movie");
            #endregion
            #region x-conference
            // Here "/x-" occurs only in the subtype, but Contains tests the whole name, so this
            // type would still be pushed behind a plain name sharing its extension. As the only
            // record under "ice" it is returned alone.
            Register("x-conference/x-cooltalk", "CoolTalk", "ice");
            #endregion
        }

        /// <summary>
        /// Registers a known mime type
        /// </summary>
        /// <param name="name">Namme of the type as specified by RFC</param>
        /// <param name="description">Description of the mime type</param>
        /// <param name="extensions">Collection of file extensions used by this type</param>
        public static void Register(string name, string description, params string[] extensions)
        {
            // Passes isSafe as false. Because of the params array, callers may give any number of
            // extensions, including none; an empty list makes the type reachable by name only.
            RegisterImpl(name, description, false, extensions);
        }

        /// <summary>
        /// Registers a known mime type known as 'safe for scripting'
        /// </summary>
        /// <param name="name">Namme of the type as specified by RFC</param>
        /// <param name="description">Description of the mime type</param>
        /// <param name="extensions">Collection of file extensions used by this type</param>
        /// <remarks>
        /// 'safe for scripting suggested by Microsoft: http://msdn.microsoft.com/en-us/library/ee330731(v=vs.85).aspx#Unsafe_MIME_Types
        /// </remarks>
        public static void RegisterSafe(string name, string description, params string[] extensions)
        {
            // Same as Register except that the record's IsSafe is true, which is the only value
            // IsSafe reads back for this name.
            RegisterImpl(name, description, true, extensions);
        }

        /// <summary>
        /// Builds one MimeType record and indexes it under its name and under each of its
        /// extensions, so the name lookup and every extension lookup reach the same object. Keys
        /// are lower-cased with the invariant culture, so "Image/PNG" and "image/png" land on one
        /// entry, while the record itself keeps the strings as passed. The method is public, so
        /// callers can also set the safe flag directly. Nothing is removed from either map at any
        /// point.
        /// </summary>
        public static void RegisterImpl(string name, string description, bool isSafe, string[] extensions)
        {
            // Extensions becomes a new List built from the array, so later changes to the caller's
            // array do not reach the record. A null extensions array makes ToList throw before
            // anything is stored. Description is copied as given, so it may be null.
            var mimeType = new MimeType
            {
                Name = name,
                Description = description,
                Extensions = extensions.ToList(),
                IsSafe = isSafe
            };

            // Uses the indexer instead of Add, so registering an existing name again replaces the
            // earlier record instead of throwing. The earlier record stays in every ByExtension
            // list it was added to, so an extension search can still yield that name, while name
            // lookups report the newer description, extensions and safe flag. A null name throws
            // here, after the record is built but before any extension is indexed.
            ByName[name.ToLowerInvariant()] = mimeType;
            // Declared once outside the loop and reassigned on every pass by TryGetValue or the
            // new list, so no value carries over between extensions.
            List<MimeType> list;

            // Each extension adds the record to that extension's list, and nothing checks for
            // repeats. A record can therefore sit twice in one list, or two records with the same
            // name can share one; GetNamesFromExtension removes the repeated name later. A null
            // element throws at ToLowerInvariant after ByName and any earlier extensions were
            // updated, so the type stays partly indexed.
            foreach (var extension in extensions)
            {
                // TryGetValue sets list to null when the key is missing. In that case a fresh list
                // is created below; otherwise the existing list is appended to in place.
                if (!ByExtension.TryGetValue(extension.ToLowerInvariant(), out list))
                {
                    list = new List<MimeType>();
                }

                // Appending keeps registration order within the list. GetNamesFromExtension sorts
                // with stable OrderBy, so that order only matters among items the sort treats as
                // equal, which happens only when the names match.
                list.Add(mimeType);
                // Writing the list back is needed only for a new list; for an existing one it
                // stores the same reference again and changes nothing. The key is lower-cased
                // again here so it matches the key used by TryGetValue.
                ByExtension[extension.ToLowerInvariant()] = list;
            }
        }

        /// <summary>
        /// Gets the description of a mime type specified by its name
        /// </summary>
        /// <param name="name">Namme of the type as specified by RFC</param>
        /// <returns>Descriptor of the mime type</returns>
        public static string GetDescriptionFromName(string name)
        {
            // Unlike GetExtensionsForName and IsSafe, this method checks for null first and throws
            // ArgumentNullException instead of failing inside ToLowerInvariant.
            if (name == null)
            {
                throw new ArgumentNullException("mimeType");
            }

            MimeType match;
            // This is the only name lookup that trims, so " text/plain " resolves here but not in
            // GetExtensionsForName or IsSafe. Lower-casing matches the keys written by
            // RegisterImpl, so the caller's casing never matters.
            if (ByName.TryGetValue(name.ToLowerInvariant().Trim(), out match))
            {
                // A known type always yields a string. A null description stored through the
                // public methods becomes "", so a caller can tell a known type without a
                // description ("") from an unknown one (null).
                return match.Description ?? string.Empty;
            }

            // An unknown name gives null rather than an empty string or an exception, so callers
            // must check for null before using the result.
            return null;
        }

        /// <summary>
        /// Gets all known extensions for a mime type, specified by its name
        /// </summary>
        /// <param name="name">Name of the type as specified by RFC</param>
        /// <returns>Collection of file extensions used by the discovered mime type</returns>
        public static string[] GetExtensionsForName(string name)
        {
            // There is no null check, so a null name fails with NullReferenceException from
            // ToLowerInvariant. The name is lower-cased but not trimmed, so surrounding spaces
            // give a miss.
            MimeType match;
            if (ByName.TryGetValue(name.ToLowerInvariant(), out match))
            {
                // ToArray gives a new array on each call, so a caller can change the result
                // without touching the stored list. The order is the one given at registration,
                // and the casing is the caller's. A type registered without extensions yields an
                // empty array, which is distinct from the null for an unknown name.
                return match.Extensions.ToArray();
            }

            // Null signals an unknown name; an empty array means the name is known but has no
            // extensions.
            return null;
        }

        /// <summary>
        /// Gets if a mime type is safe for scripting, based on
        /// http://msdn.microsoft.com/en-us/library/ee330731(v=vs.85).aspx#Unsafe_MIME_Types
        /// </summary>
        public static bool IsSafe(string name)
        {
            // Lookup rules match GetExtensionsForName: the name is lower-cased but not trimmed,
            // and there is no null check, so a null name throws NullReferenceException.
            MimeType match;
            if (ByName.TryGetValue(name.ToLowerInvariant(), out match))
            {
                // Returns the flag of the most recent registration under this name, because
                // RegisterImpl overwrites the ByName entry on each call.
                return match.IsSafe;
            }

            // Unknown types count as not safe, so an unregistered name and one added through plain
            // Register give the same answer; callers cannot tell the two apart from this method.
            return false;
        }

        /// <summary>
        /// Get all mime types that could have the supplied extension
        /// </summary>
        /// <param name="extension">Extension to find mime types for</param>
        /// <returns>Known mime types which use that extension</returns>
        public static string[] GetNamesFromExtension(string extension)
        {
            // A null check runs before the dot test; an empty string passes it, finds no key and
            // returns an empty array.
            if (extension == null)
            {
                throw new ArgumentNullException("extension");
            }

            // Only one leading dot is removed: ".png" becomes "png", while "..png" becomes ".png",
            // which matches no key. Inner dots stay, which is what lets ".tar.gz" reach its
            // tarball entry instead of being cut down to "gz".
            if (extension.StartsWith("."))
            {
                extension = extension.Substring(1);
            }

            // Lower-cased to match the keys. The lowered value is also what IndexOf searches for
            // below, so it must be set before sorting. Nothing is trimmed, so " png" finds
            // nothing.
            extension = extension.ToLowerInvariant();

            List<MimeType> types;
            // A miss falls through to the empty array below; a hit always has at least one record,
            // since lists are only created to receive one.
            if (ByExtension.TryGetValue(extension, out types))
            {
                // The first sort key is the position of the extension in each type's own list, so
                // types that name it first precede those that name it as an alternative: for
                // "xml", application/xml (index 0) comes before the two feed types (index 1). Ties
                // go to the name, compared with the default culture-aware comparer, but a name
                // holding "/x-" gets a long run of z characters put in front for sorting only,
                // which pushes it after every name without one. Select then keeps the names,
                // Distinct drops repeated ones, and ToArray returns a new array.
                return types.OrderBy(mimeType => mimeType.Extensions.IndexOf(extension))
                            .ThenBy(mimeType => mimeType.Name.Contains("/x-") ? "zzzzzzzzzzzzzzzzzz" + mimeType.Name : mimeType.Name)
                            .Select(mimeType => mimeType.Name)
                            .Distinct()
                            .ToArray();
            }

            // A miss gives a new empty array instead of null, so callers can loop over the result
            // without a null check, unlike the name lookups, which return null.
            return new string[] { };
        }

        /// <summary>
        /// Record shared by both maps: one instance is referenced from ByName and from the list of
        /// each of its extensions. It is private and nested, so only strings, string arrays and
        /// bools leave MimeTypes, and callers never receive a record they could change.
        /// </summary>
        private class MimeType
        {
            /// <summary>
            /// Holds the name exactly as registered, not lower-cased. GetNamesFromExtension returns
            /// this spelling and tests it for "/x-".
            /// </summary>
            public string Name
            {
                get;
                set;
            }

            /// <summary>
            /// Can be null if a caller registers it that way; GetDescriptionFromName turns that
            /// into an empty string.
            /// </summary>
            public string Description
            {
                get;
                set;
            }

            /// <summary>
            /// Order matters: GetNamesFromExtension ranks a type by the index of the searched
            /// extension in this list, and GetExtensionsForName returns the list in this order.
            /// Items keep the caller's casing, while IndexOf searches with the lower-cased
            /// extension.
            /// </summary>
            public List<string> Extensions
            {
                get;
                set;
            }

            /// <summary>
            /// True only for records added through RegisterSafe, or through RegisterImpl with true;
            /// IsSafe reads it back for the current record under a name.
            /// </summary>
            public bool IsSafe
            {
                get;
                set;
            }
        }
    }
}
