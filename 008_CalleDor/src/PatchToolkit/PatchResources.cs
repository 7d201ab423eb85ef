/*
 * Holds many looked-up strings and two 52-by-six number tables, all set once by the static
 * constructor, and uses the strings in two ways. InjectXmlElement loads an XML file and, if a
 * chosen element is not already inside a target element, appends one parsed from FullXmlSnippet or
 * LiteXmlSnippet and saves, but only when LicenseManager.Registered is true. WriteMissingFiles
 * makes three passes over paired arrays of file names and file texts under paths built from
 * LicenseManager.AppPath, and writes each text whose file is absent; in one pass certain existing
 * files are rewritten too. Both methods read static fields, which the language fills through the
 * static constructor before first use, and WriteMissingFiles writes trimmed texts back into the
 * shared arrays.
 */
using System;
using System.IO;
using System.Xml;

namespace PatchToolkit
{
    /// <summary>
    /// Static, so all state lives in static fields shared by every caller; WriteMissingFiles
    /// changes elements of the group arrays in place, and later reads anywhere in the process see
    /// the changed text.
    /// </summary>
    internal static class PatchResources
    {
        /// <summary>
        /// Returns true when the wanted element is present after the call, because it already was
        /// or because it was just appended and saved, and false on any exception or when not
        /// registered. The flag e picks which looked-up tag name is sought and whether
        /// FullXmlSnippet (true) or LiteXmlSnippet (false) supplies the element to add.
        /// </summary>
        public static bool InjectXmlElement(bool e)
        {
            // Every failure here, from a missing file or a parse error to an empty search result,
            // lands in the catch and becomes false, so callers cannot tell the kinds of failure
            // apart.
            try
            {
                // o is the tag name searched for in the target file and also extracted from the
                // snippet, so the snippet must hold an element with exactly this name for the
                // import below to find it.
                string o = e ? StringLookup.StringTable.FYqtlkQS2E(15204) : StringLookup.StringTable.FYqtlkQS2E(15164);
                XmlDocument xmlDocument = new XmlDocument();
                // A null resolver keeps Load from fetching external DTDs or entities that the file
                // refers to.
                xmlDocument.XmlResolver = null;
                xmlDocument.Load(StringLookup.StringTable.FYqtlkQS2E(15240));

                // On an empty node list the System.Xml indexer returns null and the cast of null
                // succeeds, so a missing container shows up as a NullReferenceException on the
                // next use, which the catch turns into false. When several elements match, only
                // the first in document order is used.
                XmlElement xmlElement = (XmlElement)xmlDocument.GetElementsByTagName(StringLookup.StringTable.FYqtlkQS2E(15276))[0];

                // GetElementsByTagName searches all descendants, not only direct children, so a
                // match nested at any depth counts as present. This test runs before the
                // registration check, so an element already there yields true even when
                // unregistered, and the file is not saved again.
                if (xmlElement.GetElementsByTagName(o).Count > 0)
                {
                    return true;
                }

                // Only a registered state may change the file; an unregistered call that needs to
                // add the element stops here with false and leaves the file as it was.
                if (!LicenseState.LicenseManager.Registered)
                {
                    return false;
                }

                // The snippet is parsed into its own document and then imported, because a node
                // owned by one XmlDocument cannot be appended to another without ImportNode.
                XmlDocument xmlDocument1 = new XmlDocument();
                xmlDocument1.XmlResolver = null;
                string xml = e ? FullXmlSnippet : LiteXmlSnippet;
                xmlDocument1.LoadXml(xml);
                // Takes the first element named o in the snippet; if there is none the null
                // reaches ImportNode, which throws, and the catch returns false.
                XmlElement xmlElement1 = (XmlElement)xmlDocument1.GetElementsByTagName(o)[0];
                // deep = true copies the whole subtree, attributes and children included, into the
                // target document.
                XmlElement xmlElement2 = (XmlElement)xmlDocument.ImportNode(xmlElement1, true);

                // The imported element becomes the last child of the container found above.
                xmlElement.AppendChild(xmlElement2);

                // Writes to the path given by its own lookup, replacing any file already there.
                xmlDocument.Save(StringLookup.StringTable.FYqtlkQS2E(15294));

                return true;
            }
            catch (Exception)
            {
                return false;
            }


        }
        
        
        /// <summary>
        /// Runs once, before the first use of any member, and sets every field. Order inside
        /// matters: the Mirror copies and each group array read fields assigned earlier here, so
        /// moving a group array above the lines that set its members would store nulls in it.
        /// </summary>
        static PatchResources()
        {
            // 52 rows of six numbers each in a rectangular array, so PrimaryCoefficientTable[r, c]
            // takes r from 0 to 51 and c from 0 to 5.
            PrimaryCoefficientTable = new double[,]
        {
                                {666.3755, 93.26644, 64.10363, 39.92198, 0, 70.39854},
            {1166.932, 100, 74.90281, 0, 0, 72.34273},
            {185.8971, 99.99785, 61.59584, 0, 0, 63.03083},
            {1315.856, 100, 53.31637, 0, 0, 87.03819},
            {61.04757, 85.14156, 58.74783, 23.82224, 0, 50.02646},
            {-12.54503, 42.24332, 0, 0, 0, 23.95226},
            {-14.20261, 8.936105, 0, 0, 0, 36.2417},
            {4.047564, 22.04102, 18.17436, 6.897438, 45.03589, 47.6641},
            {722.5507, 100, 0.7168772, 0, 0, 64.02186},
            {4.43948, 22.21558, 18.24286, 6.857144, 44.90649, 47.7},
            {520.3336, 100, 1.953901, 0, 0, 64.85809},
            {1141.63, 100, 57.12629, 0, 0, 64.60721},
            {736.8014, 100, 0.006958637, 0, 0, 57.82708},
            {683.7386, 100, 52.91974, 0, 0, 56.93819},
            {1284.456, 100, 100, 0, 0, 71.03152},
            {686.8915, 100, 100, 0, 0, 65.30218},
            {-1.514035, 100, 100, 0, 0, 46.38452},
            {-333.9284, 100, 100, 70.34174, 0, 48.46996},
            {-301.981, 100, 57.96462, 0, 0, 38.06182},
            {-1545.992, 100, 100, 0, 0, 27.30396},
            {309.7172, 100, 100, 100, 0, 58.43815},
            {-70.5704, 100, 100, 0, 0, 37.64762},
            {222.7099, 100, 100, 100, 0, 57.18332},
            {400.474, 100, 100, 100, 0, 57.46068},
            {216.0364, 100, 100, 100, 0, 57.86757},
            {-867.9261, 100, 100, 100, 0, 38.0763},
            {-696.35, 100, 100, 100, 0, 42.97036},
            {270.505, 100, 100, 100, 0, 60.444},
            {872.123, 100, 100, 0, 0, 58.85921},
            {850.452, 100, 100, 0, 0, 58.71774},
            {29.99149, 99.99972, 41.60773, 11.1, 0, 41.05932},
            {96.10282, 99.99834, 59.52502, 18.6, 0, 42.6384},
            {-1.12914, 100, 0, 0, 0, 36.56088},
            {510.5845, 100, 100, 0, 0, 52.73642},
            {240.6054, 100, 100, 0, 0, 45.82973},
            {866.7341, 100, 0, 0, 0, 65.95609},
            {342.5664, 100, 13.93828, 13.85439, 0, 61.38313},
            {-2879.516, 87.1528, 52.56038, 13.16739, 0, 6.512221},
            {-3858.65, 94.78488, 69.73096, 8.364312, 0, 9.222056},
            {596.2539, 100, 0.7901516, 0.8012721, 0, 67.92226},
            {-15.57092, 20.02865, 15.40489, 5.429672, 0, 39.11093},
            {207.6655, 100, 100, 100, 0, 39.77622},
            {1024.233, 87.87572, 51.24799, 14.02538, 0, 87.26759},
            {-86.61192, 100, 0.06938688, 0, 0, 36.83029},
            {-70.35876, 100, 0.1107257, 0, 0, 36.82983},
            {-4803.153, 100, 100, 27.54375, 0, 6.412635},
            {-1671.479, 92.04848, 76.03693, 18.47853, 0, 17.02018},
            {253.3741, 93.79263, 81.19244, 14.521, 0, 51.74656},
            {-1209.901, 100, 53.19226, 53.19226, 0, 37.28891},
            {-898.9106, 83.73901, 27.53266, 5.04196, 0, 37.88849},
            {851.6807, 81.87311, 40.30599, 14.77378, 0, 85.92019},
            {1527.924, 81.79733, 16.5435, 2.337092, 0, 82.91602}
        };
            // Same 52-by-six shape as PrimaryCoefficientTable with different values, so any index
            // valid in one table is valid in the other.
            SecondaryCoefficientTable = new double[,]
        {
                                {583.4234, 92.50473, 64.52705, 44.89938, 0, 70.51005},
            {1090.745, 100, 73.13352, 0, 0, 72.23029},
            {159.7488, 99.98952, 63.34623, 0, 0, 61.97031},
            {779.8166, 100, 55.23714, 0, 0, 80},
            {69.64182, 83.30995, 56.77314, 22.83909, 0, 50.45176},
            {-12.59158, 43.42619, 0, 0, 0, 22.57647},
            {-12.89905, 12.02752, 0, 0, 0, 36.24261},
            {1.45, 14.4, 12.2, 5.208333, 43, 46.625},
            {650.4038, 100, 1.019933, 0, 0, 64.42368},
            {2.897, 13.91, 12.23, 5.12, 44.96, 48.15},
            {452.0386, 100, 2.855647, 0, 0, 65.95687},
            {927.645, 100, 59.33506, 0, 0, 63.63829},
            {711.7359, 100, 0.0212932, 0, 0, 58.90991},
            {726.0198, 100, 51.94296, 0, 0, 58.30667},
            {977.6719, 100, 100, 0, 0, 68.36813},
            {916.0356, 100, 100, 0, 0, 67.08162},
            {36.86233, 100, 100, 0, 0, 47.49405},
            {-257.2133, 100, 100, 61.28769, 0, 47.90601},
            {-257.1633, 99.99483, 61.29935, 0, 0, 38.82536},
            {-1149.899, 100, 100, 0, 0, 28.39923},
            {307.3581, 100, 100, 100, 0, 57.65398},
            {-52.63336, 100, 100, 0, 0, 39.57008},
            {234.832, 100, 100, 100, 0, 55.0742},
            {407.5624, 100, 100, 100, 0, 54.32608},
            {235.4349, 100, 100, 100, 0, 57.33418},
            {-341.4701, 100, 100, 100, 0, 36.96066},
            {-561.574, 100, 100, 100, 0, 41.09297},
            {277.2395, 100, 100, 100, 0, 59.66277},
            {569.2189, 100, 100, 0, 0, 55.48092},
            {577.2903, 100, 100, 0, 0, 55.55275},
            {35.13358, 99.99883, 46.14747, 10.8, 0, 41.40339},
            {106.602, 99.99625, 65.0808, 17.7, 0, 42.57896},
            {-0.02258858, 100, 0, 0, 0, 35.92023},
            {427.2338, 100, 100, 0, 0, 52.39339},
            {151.5409, 100, 100, 0, 0, 40.81979},
            {824.9865, 100, 0, 0, 0, 68.14249},
            {367.4991, 100, 17.39796, 17.27443, 0, 63.77393},
            {-2284.609, 83.81049, 47.97299, 9.122748, 0, 6.557659},
            {-3117.353, 95.06195, 60.04546, 6.004377, 0, 9.809091},
            {546.7468, 100, 0.7789518, 0.7985026, 0, 68.3911},
            {-12.15575, 13.95574, 10.25246, 3.5362, 0, 36.66772},
            {222.4421, 100, 100, 100, 0, 37.48863},
            {917.249, 82.56244, 46.6024, 12.40239, 0, 89.40407},
            {-92.78964, 100, 0.03583724, 0, 0, 36.69721},
            {-65.85531, 100, 0.06461781, 0, 0, 37.7408},
            {-4034.135, 100, 100, 18.37456, 0, 5.751061},
            {-1619.69, 92.15604, 74.27612, 13.78322, 0, 14.42111},
            {195.5883, 93.65013, 76.00642, 14.1211, 0, 52.68287},
            {-919.0897, 100, 46.69465, 46.69465, 0, 37.08225},
            {-714.1557, 77.96762, 27.90703, 4.778649, 0, 37.5531},
            {771.2394, 78.52162, 40.58202, 14.65474, 0, 86.60565},
            {1366.61, 77.80138, 18.80127, 2.214066, 0, 82.24501}
        };
            PrimaryTagName = StringLookup.StringTable.FYqtlkQS2E(15532);
            // PrimaryExpectedContent and SecondaryExpectedContent are the texts that
            // WriteMissingFiles compares against existing files in slots 1 and 2 of its second
            // pass.
            PrimaryExpectedContent = StringLookup.StringTable.FYqtlkQS2E(15580);
            FullXmlSnippet = StringLookup.StringTable.FYqtlkQS2E(44210);
            SecondaryTagName = StringLookup.StringTable.FYqtlkQS2E(73312);
            SecondaryExpectedContent = StringLookup.StringTable.FYqtlkQS2E(73372);
            LiteXmlSnippet = StringLookup.StringTable.FYqtlkQS2E(100334);
            TertiaryTagName = StringLookup.StringTable.FYqtlkQS2E(127312);
            TertiaryFileLabel = StringLookup.StringTable.FYqtlkQS2E(127362);
            QuaternaryTagName = StringLookup.StringTable.FYqtlkQS2E(144748);
            QuaternaryFileLabel = StringLookup.StringTable.FYqtlkQS2E(144778);
            // Strings are immutable, so these copies share text with their sources; when
            // WriteMissingFiles later replaces elements of MirrorSnippetGroup, FullXmlSnippet and
            // the other source fields keep their original text.
            MirrorFullXmlSnippet = FullXmlSnippet;
            MirrorLiteXmlSnippet = LiteXmlSnippet;
            MirrorTertiaryFileLabel = TertiaryFileLabel;
            MirrorQuaternaryFileLabel = QuaternaryFileLabel;
            BackupDirectoryName = StringLookup.StringTable.FYqtlkQS2E(173902);
            BackupSubdirectoryName = StringLookup.StringTable.FYqtlkQS2E(173950);
            BackupFileLabelA = StringLookup.StringTable.FYqtlkQS2E(174010);
            BackupFileLabelB = StringLookup.StringTable.FYqtlkQS2E(174060);
            // FullXmlSnippetGroup and TagNameGroup each hold four entries in matching order, so
            // index n in one lines up with index n in the other.
            FullXmlSnippetGroup = new[]
           {
     FullXmlSnippet ,
     LiteXmlSnippet ,
     TertiaryFileLabel ,
     QuaternaryFileLabel
 };
            TagNameGroup = new[]
           {
     PrimaryTagName,
     SecondaryTagName,
     TertiaryTagName,
     QuaternaryTagName
 };
            // Supplies the file texts for the second pass of WriteMissingFiles; position n pairs
            // with position n of BackupFileLabelGroup, which supplies the file names.
            MirrorSnippetGroup = new[]
           {
     MirrorFullXmlSnippet ,   MirrorLiteXmlSnippet ,  MirrorTertiaryFileLabel ,  MirrorQuaternaryFileLabel
 };
            // Four entries, like MirrorSnippetGroup; the loop bound comes from the mirror array
            // while this one is indexed, so the two must stay equal in length.
            BackupFileLabelGroup = new[]
           {
     BackupDirectoryName,
     BackupSubdirectoryName,
     BackupFileLabelA,
     BackupFileLabelB
 };
            // These eight lookups alternate name and text: ServiceDirectoryName and labels B, D
            // and F go into ServiceFileGroupB as file names, and labels A, C, E and G into
            // ServiceFileGroupA as contents, giving the pairs (ServiceDirectoryName,
            // ServiceFileLabelA) through (ServiceFileLabelF, ServiceFileLabelG).
            ServiceDirectoryName = StringLookup.StringTable.FYqtlkQS2E(174090);
            ServiceFileLabelA = StringLookup.StringTable.FYqtlkQS2E(174156);
            ServiceFileLabelB = StringLookup.StringTable.FYqtlkQS2E(178914);
            ServiceFileLabelC = StringLookup.StringTable.FYqtlkQS2E(178984);
            ServiceFileLabelD = StringLookup.StringTable.FYqtlkQS2E(182950);
            ServiceFileLabelE = StringLookup.StringTable.FYqtlkQS2E(183022);
            ServiceFileLabelF = StringLookup.StringTable.FYqtlkQS2E(186406);
            ServiceFileLabelG = StringLookup.StringTable.FYqtlkQS2E(186478);
            // File contents for the third pass of WriteMissingFiles, matched position by position
            // with ServiceFileGroupB.
            ServiceFileGroupA = new[]
           {
     ServiceFileLabelA,
     ServiceFileLabelC,
     ServiceFileLabelE,
     ServiceFileLabelG
 };
            ServiceFileGroupB = new[]
           {
     ServiceDirectoryName,
     ServiceFileLabelB,
     ServiceFileLabelD,
     ServiceFileLabelF
 };
            // Each consecutive pair sets an odd-numbered value and then an even-numbered one; odd
            // values become PatchFileNameGroup entries and even values PatchLineGroup entries, so
            // ResourceValue35 names the file that receives ResourceValue36, and so on up to
            // ResourceValue137 and ResourceValue138.
            ResourceValue35 = StringLookup.StringTable.FYqtlkQS2E(189106);
            ResourceValue36 = StringLookup.StringTable.FYqtlkQS2E(189176);
            ResourceValue37 = StringLookup.StringTable.FYqtlkQS2E(189950);
            ResourceValue38 = StringLookup.StringTable.FYqtlkQS2E(190020);
            ResourceValue39 = StringLookup.StringTable.FYqtlkQS2E(191328);
            ResourceValue40 = StringLookup.StringTable.FYqtlkQS2E(191456);
            ResourceValue41 = StringLookup.StringTable.FYqtlkQS2E(192958);
            ResourceValue42 = StringLookup.StringTable.FYqtlkQS2E(193072);
            ResourceValue43 = StringLookup.StringTable.FYqtlkQS2E(194702);
            ResourceValue44 = StringLookup.StringTable.FYqtlkQS2E(194788);
            ResourceValue45 = StringLookup.StringTable.FYqtlkQS2E(195368);
            ResourceValue46 = StringLookup.StringTable.FYqtlkQS2E(195468);
            ResourceValue47 = StringLookup.StringTable.FYqtlkQS2E(196226);
            ResourceValue48 = StringLookup.StringTable.FYqtlkQS2E(196322);
            ResourceValue49 = StringLookup.StringTable.FYqtlkQS2E(197086);
            ResourceValue50 = StringLookup.StringTable.FYqtlkQS2E(197162);
            ResourceValue51 = StringLookup.StringTable.FYqtlkQS2E(197488);
            ResourceValue52 = StringLookup.StringTable.FYqtlkQS2E(197602);
            ResourceValue53 = StringLookup.StringTable.FYqtlkQS2E(198132);
            ResourceValue54 = StringLookup.StringTable.FYqtlkQS2E(198210);
            ResourceValue55 = StringLookup.StringTable.FYqtlkQS2E(198556);
            ResourceValue56 = StringLookup.StringTable.FYqtlkQS2E(198674);
            ResourceValue57 = StringLookup.StringTable.FYqtlkQS2E(199226);
            ResourceValue58 = StringLookup.StringTable.FYqtlkQS2E(199314);
            ResourceValue59 = StringLookup.StringTable.FYqtlkQS2E(200360);
            ResourceValue60 = StringLookup.StringTable.FYqtlkQS2E(200448);
            ResourceValue61 = StringLookup.StringTable.FYqtlkQS2E(201594);
            ResourceValue62 = StringLookup.StringTable.FYqtlkQS2E(201682);
            ResourceValue63 = StringLookup.StringTable.FYqtlkQS2E(202852);
            ResourceValue64 = StringLookup.StringTable.FYqtlkQS2E(202980);
            ResourceValue65 = StringLookup.StringTable.FYqtlkQS2E(203934);
            ResourceValue66 = StringLookup.StringTable.FYqtlkQS2E(204054);
            ResourceValue67 = StringLookup.StringTable.FYqtlkQS2E(205008);
            ResourceValue68 = StringLookup.StringTable.FYqtlkQS2E(205110);
            ResourceValue69 = StringLookup.StringTable.FYqtlkQS2E(205958);
            ResourceValue70 = StringLookup.StringTable.FYqtlkQS2E(206058);
            ResourceValue71 = StringLookup.StringTable.FYqtlkQS2E(207070);
            ResourceValue72 = StringLookup.StringTable.FYqtlkQS2E(207134);
            ResourceValue73 = StringLookup.StringTable.FYqtlkQS2E(208554);
            ResourceValue74 = StringLookup.StringTable.FYqtlkQS2E(208664);
            ResourceValue75 = StringLookup.StringTable.FYqtlkQS2E(210252);
            ResourceValue76 = StringLookup.StringTable.FYqtlkQS2E(210318);
            ResourceValue77 = StringLookup.StringTable.FYqtlkQS2E(210738);
            ResourceValue78 = StringLookup.StringTable.FYqtlkQS2E(210818);
            ResourceValue79 = StringLookup.StringTable.FYqtlkQS2E(211152);
            ResourceValue80 = StringLookup.StringTable.FYqtlkQS2E(211242);
            ResourceValue81 = StringLookup.StringTable.FYqtlkQS2E(212790);
            ResourceValue82 = StringLookup.StringTable.FYqtlkQS2E(212902);
            ResourceValue83 = StringLookup.StringTable.FYqtlkQS2E(214548);
            ResourceValue84 = StringLookup.StringTable.FYqtlkQS2E(214632);
            ResourceValue85 = StringLookup.StringTable.FYqtlkQS2E(215440);
            ResourceValue86 = StringLookup.StringTable.FYqtlkQS2E(215532);
            ResourceValue87 = StringLookup.StringTable.FYqtlkQS2E(216430);
            ResourceValue88 = StringLookup.StringTable.FYqtlkQS2E(216524);
            ResourceValue89 = StringLookup.StringTable.FYqtlkQS2E(217422);
            ResourceValue90 = StringLookup.StringTable.FYqtlkQS2E(217524);
            ResourceValue91 = StringLookup.StringTable.FYqtlkQS2E(218422);
            ResourceValue92 = StringLookup.StringTable.FYqtlkQS2E(218548);
            ResourceValue93 = StringLookup.StringTable.FYqtlkQS2E(220068);
            ResourceValue94 = StringLookup.StringTable.FYqtlkQS2E(220202);
            ResourceValue95 = StringLookup.StringTable.FYqtlkQS2E(221846);
            ResourceValue96 = StringLookup.StringTable.FYqtlkQS2E(221960);
            ResourceValue97 = StringLookup.StringTable.FYqtlkQS2E(223454);
            ResourceValue98 = StringLookup.StringTable.FYqtlkQS2E(223568);
            ResourceValue99 = StringLookup.StringTable.FYqtlkQS2E(225062);
            ResourceValue100 = StringLookup.StringTable.FYqtlkQS2E(225172);
            ResourceValue101 = StringLookup.StringTable.FYqtlkQS2E(225656);
            ResourceValue102 = StringLookup.StringTable.FYqtlkQS2E(225722);
            ResourceValue103 = StringLookup.StringTable.FYqtlkQS2E(226056);
            ResourceValue104 = StringLookup.StringTable.FYqtlkQS2E(226158);
            ResourceValue105 = StringLookup.StringTable.FYqtlkQS2E(227680);
            ResourceValue106 = StringLookup.StringTable.FYqtlkQS2E(227756);
            ResourceValue107 = StringLookup.StringTable.FYqtlkQS2E(228592);
            ResourceValue108 = StringLookup.StringTable.FYqtlkQS2E(228682);
            ResourceValue109 = StringLookup.StringTable.FYqtlkQS2E(229408);
            ResourceValue110 = StringLookup.StringTable.FYqtlkQS2E(229502);
            ResourceValue111 = StringLookup.StringTable.FYqtlkQS2E(230336);
            ResourceValue112 = StringLookup.StringTable.FYqtlkQS2E(230436);
            ResourceValue113 = StringLookup.StringTable.FYqtlkQS2E(231286);
            ResourceValue114 = StringLookup.StringTable.FYqtlkQS2E(231404);
            ResourceValue115 = StringLookup.StringTable.FYqtlkQS2E(232080);
            ResourceValue116 = StringLookup.StringTable.FYqtlkQS2E(232146);
            ResourceValue117 = StringLookup.StringTable.FYqtlkQS2E(232460);
            ResourceValue118 = StringLookup.StringTable.FYqtlkQS2E(232554);
            ResourceValue119 = StringLookup.StringTable.FYqtlkQS2E(233576);
            ResourceValue120 = StringLookup.StringTable.FYqtlkQS2E(233682);
            ResourceValue121 = StringLookup.StringTable.FYqtlkQS2E(234442);
            ResourceValue122 = StringLookup.StringTable.FYqtlkQS2E(234550);
            ResourceValue123 = StringLookup.StringTable.FYqtlkQS2E(235568);
            ResourceValue124 = StringLookup.StringTable.FYqtlkQS2E(235704);
            ResourceValue125 = StringLookup.StringTable.FYqtlkQS2E(236804);
            ResourceValue126 = StringLookup.StringTable.FYqtlkQS2E(236878);
            ResourceValue127 = StringLookup.StringTable.FYqtlkQS2E(238184);
            ResourceValue128 = StringLookup.StringTable.FYqtlkQS2E(238294);
            ResourceValue129 = StringLookup.StringTable.FYqtlkQS2E(238942);
            ResourceValue130 = StringLookup.StringTable.FYqtlkQS2E(239042);
            ResourceValue131 = StringLookup.StringTable.FYqtlkQS2E(239552);
            ResourceValue132 = StringLookup.StringTable.FYqtlkQS2E(239658);
            ResourceValue133 = StringLookup.StringTable.FYqtlkQS2E(240270);
            ResourceValue134 = StringLookup.StringTable.FYqtlkQS2E(240352);
            ResourceValue135 = StringLookup.StringTable.FYqtlkQS2E(240862);
            ResourceValue136 = StringLookup.StringTable.FYqtlkQS2E(240928);
            ResourceValue137 = StringLookup.StringTable.FYqtlkQS2E(241438);
            ResourceValue138 = StringLookup.StringTable.FYqtlkQS2E(241520);
            // 52 file texts, every even value from ResourceValue36 to ResourceValue138 in order;
            // element n pairs with element n of PatchFileNameGroup.
            PatchLineGroup = new[]
           {
     ResourceValue36 ,
     ResourceValue38 ,
     ResourceValue40 ,
     ResourceValue42 ,
     ResourceValue44 ,
     ResourceValue46 ,
     ResourceValue48 ,
     ResourceValue50 ,
     ResourceValue52 ,
     ResourceValue54 ,
     ResourceValue56 ,
     ResourceValue58 ,
     ResourceValue60 ,
     ResourceValue62 ,
     ResourceValue64 ,
     ResourceValue66 ,
     ResourceValue68 ,
     ResourceValue70 ,
     ResourceValue72 ,
     ResourceValue74 ,
     ResourceValue76 ,
     ResourceValue78 ,
     ResourceValue80 ,
     ResourceValue82 ,
     ResourceValue84 ,
     ResourceValue86 ,
     ResourceValue88 ,
     ResourceValue90 ,
     ResourceValue92 ,
     ResourceValue94 ,
     ResourceValue96 ,
     ResourceValue98 ,
     ResourceValue100 ,
     ResourceValue102 ,
     ResourceValue104 ,
     ResourceValue106 ,
     ResourceValue108 ,
     ResourceValue110 ,
     ResourceValue112 ,
     ResourceValue114 ,
     ResourceValue116 ,
     ResourceValue118 ,
     ResourceValue120 ,
     ResourceValue122 ,
     ResourceValue124 ,
     ResourceValue126 ,
     ResourceValue128 ,
     ResourceValue130 ,
     ResourceValue132 ,
     ResourceValue134 ,
     ResourceValue136 ,
     ResourceValue138
 };
            // 52 file names, the odd values from ResourceValue35 to ResourceValue137; it must stay
            // as long as PatchLineGroup, whose length bounds the loop that indexes this array.
            PatchFileNameGroup = new[]
           {
     ResourceValue35 ,
     ResourceValue37 ,
     ResourceValue39 ,
     ResourceValue41 ,
     ResourceValue43 ,
     ResourceValue45 ,
     ResourceValue47 ,
     ResourceValue49 ,
     ResourceValue51 ,
     ResourceValue53 ,
     ResourceValue55 ,
     ResourceValue57 ,
     ResourceValue59 ,
     ResourceValue61 ,
     ResourceValue63 ,
     ResourceValue65 ,
     ResourceValue67 ,
     ResourceValue69 ,
     ResourceValue71 ,
     ResourceValue73 ,
     ResourceValue75 ,
     ResourceValue77 ,
     ResourceValue79 ,
     ResourceValue81 ,
     ResourceValue83 ,
     ResourceValue85 ,
     ResourceValue87 ,
     ResourceValue89 ,
     ResourceValue91 ,
     ResourceValue93 ,
     ResourceValue95 ,
     ResourceValue97 ,
     ResourceValue99 ,
     ResourceValue101 ,
     ResourceValue103 ,
     ResourceValue105 ,
     ResourceValue107 ,
     ResourceValue109 ,
     ResourceValue111 ,
     ResourceValue113 ,
     ResourceValue115 ,
     ResourceValue117 ,
     ResourceValue119 ,
     ResourceValue121 ,
     ResourceValue123 ,
     ResourceValue125 ,
     ResourceValue127 ,
     ResourceValue129 ,
     ResourceValue131 ,
     ResourceValue133 ,
     ResourceValue135 ,
     ResourceValue137
 };
        }

/// <summary>
/// Creates absent files in three passes, each building a base path from LicenseManager.AppPath plus
/// a looked-up string and pairing a name array with a text array by position. Nothing is caught
/// here, so a failed existence check, read or write stops the remaining work and reaches the
/// caller. A second call skips files that now exist, except slots 1 and 2 of the second pass, which
/// are rewritten whenever their content still matches.
/// </summary>
public static void WriteMissingFiles()
        {
            // Base path for the first pass; a looked-up separator string and the file name are
            // added for each item.
            string text = LicenseState.LicenseManager.AppPath + StringLookup.StringTable.FYqtlkQS2E(15330);
            // Counts from 1 to the array length and indexes with i - 1, so i = 1 handles element 0
            // and i = 52 handles element 51.
            for (int i = 1; i <= PatchResources.PatchLineGroup.Length; i++)
            {
                // Only absent files are written; an existing file is left alone whatever it holds.
                if (!File.Exists(text + StringLookup.StringTable.FYqtlkQS2E(15350) + PatchResources.PatchFileNameGroup[i - 1]))
                {
                    // Removes every occurrence of a looked-up substring before writing. The result
                    // is stored back into the shared array, so that element stays trimmed for the
                    // rest of the process.
                    PatchResources.PatchLineGroup[i - 1] = PatchResources.PatchLineGroup[i - 1].Replace(StringLookup.StringTable.FYqtlkQS2E(15356),
                        "");
                    // WriteAllText creates or overwrites the file but does not create folders, so
                    // the directory in the path must already exist or the call throws.
                    File.WriteAllText(text + StringLookup.StringTable.FYqtlkQS2E(15392) + PatchResources.PatchFileNameGroup[i - 1],
                        PatchResources.PatchLineGroup[i - 1]);
                }
            }
            // Second pass: base path for the four files named by BackupFileLabelGroup.
            text = LicenseState.LicenseManager.AppPath + StringLookup.StringTable.FYqtlkQS2E(15398);
            for (int j = 1; j <= PatchResources.MirrorSnippetGroup.Length; j++)
            {
                // flag marks an existing file that may be replaced; it starts false, so for slots
                // 3 and 4, and for any missing file, only the existence test below decides.
                bool flag = false;
                string path = text + StringLookup.StringTable.FYqtlkQS2E(15416) + PatchResources.BackupFileLabelGroup[j - 1];
                // Only slots 1 and 2 are inspected; for j = 3 or 4 an existing file is never read
                // and never rewritten.
                if ((j == 1 || j == 2) && File.Exists(path))
                {
                    // The whole file is read as one string so it can be compared in full.
                    StreamReader streamReader = new StreamReader(path);
                    string text2 = streamReader.ReadToEnd();
                    streamReader.Close();
                    // An existing file counts as replaceable when it starts with a looked-up
                    // prefix or equals its slot's expected text exactly: PrimaryExpectedContent
                    // for j = 1, SecondaryExpectedContent for j = 2. For j = 2 and a file holding
                    // exactly SecondaryExpectedContent, flag becomes true and the file is
                    // rewritten; one extra trailing character, with no matching prefix, leaves it
                    // untouched, since Equals is an exact, case-sensitive comparison.
                    flag = (text2.StartsWith(StringLookup.StringTable.FYqtlkQS2E(15422)) || text2.Equals((j == 1) ? PatchResources.PrimaryExpectedContent : PatchResources.SecondaryExpectedContent));
                }
                // Writes when the file is missing or was marked replaceable above.
                if (flag || !File.Exists(path))
                {
                    // Trims and stores back into MirrorSnippetGroup only; the source fields such
                    // as FullXmlSnippet keep their untrimmed text.
                    PatchResources.MirrorSnippetGroup[j - 1] = PatchResources.MirrorSnippetGroup[j - 1].Replace(StringLookup.StringTable.FYqtlkQS2E(15428),
                        "");
                    // The path here is the one tested above, so the file checked is the file
                    // written.
                    File.WriteAllText(path, PatchResources.MirrorSnippetGroup[j - 1]);
                }
            }
            // Third pass: base path for the four service files, with names from ServiceFileGroupB
            // and texts from ServiceFileGroupA.
            text = LicenseState.LicenseManager.AppPath + StringLookup.StringTable.FYqtlkQS2E(15464);
            // The loop bound comes from ServiceFileGroupA while names come from ServiceFileGroupB,
            // so both must keep the same number of entries, four as built.
            for (int k = 1; k <= PatchResources.ServiceFileGroupA.Length; k++)
            {
                // As in the first pass, only absent files are written and existing ones are left
                // as they are.
                if (!File.Exists(text + StringLookup.StringTable.FYqtlkQS2E(15484) + PatchResources.ServiceFileGroupB[k - 1]))
                {
                    // Same trim-and-store-back step as the other passes, this time changing
                    // ServiceFileGroupA.
                    PatchResources.ServiceFileGroupA[k - 1] = PatchResources.ServiceFileGroupA[k - 1].Replace(StringLookup.StringTable.FYqtlkQS2E(15490),
                        "");
                    File.WriteAllText(text + StringLookup.StringTable.FYqtlkQS2E(15526) + PatchResources.ServiceFileGroupB[k - 1],
                        PatchResources.ServiceFileGroupA[k - 1]);
                }
            }
        }


        /// <summary>
        /// Set once by the static constructor to 52 rows by six columns.
        /// </summary>
        internal static double[,] PrimaryCoefficientTable;

        /// <summary>
        /// Set once by the static constructor with the same shape as PrimaryCoefficientTable.
        /// </summary>
        internal static double[,] SecondaryCoefficientTable;

        /// <summary>
        /// First entry of TagNameGroup.
        /// </summary>
        public static string PrimaryTagName;

        /// <summary>
        /// Compared for exact equality with an existing slot 1 file in the second pass of
        /// WriteMissingFiles.
        /// </summary>
        public static string PrimaryExpectedContent;

        /// <summary>
        /// Parsed by InjectXmlElement when e is true; also the source of MirrorFullXmlSnippet and
        /// the first entry of FullXmlSnippetGroup.
        /// </summary>
        public static string FullXmlSnippet;

        /// <summary>
        /// Second entry of TagNameGroup.
        /// </summary>
        public static string SecondaryTagName;

        /// <summary>
        /// Compared for exact equality with an existing slot 2 file in the second pass of
        /// WriteMissingFiles.
        /// </summary>
        public static string SecondaryExpectedContent;

        /// <summary>
        /// Parsed by InjectXmlElement when e is false; also the source of MirrorLiteXmlSnippet.
        /// </summary>
        public static string LiteXmlSnippet;

        /// <summary>
        /// Third entry of TagNameGroup.
        /// </summary>
        public static string TertiaryTagName;

        /// <summary>
        /// Third entry of FullXmlSnippetGroup and the source of MirrorTertiaryFileLabel.
        /// </summary>
        public static string TertiaryFileLabel;

        /// <summary>
        /// Fourth entry of TagNameGroup.
        /// </summary>
        public static string QuaternaryTagName;

        /// <summary>
        /// Fourth entry of FullXmlSnippetGroup and the source of MirrorQuaternaryFileLabel.
        /// </summary>
        public static string QuaternaryFileLabel;

        /// <summary>
        /// Holds the same text as FullXmlSnippet after startup; first entry of MirrorSnippetGroup,
        /// whose trimmed copy does not flow back into this field.
        /// </summary>
        public static string MirrorFullXmlSnippet;

        public static string MirrorLiteXmlSnippet;

        public static string MirrorTertiaryFileLabel;

        public static string MirrorQuaternaryFileLabel;

        /// <summary>
        /// First entry of BackupFileLabelGroup, used as a file name in slot 1 of the second pass.
        /// </summary>
        public static string BackupDirectoryName;

        public static string BackupSubdirectoryName;

        public static string BackupFileLabelA;

        public static string BackupFileLabelB;

        /// <summary>
        /// Four entries in the same order as TagNameGroup.
        /// </summary>
        public static string[] FullXmlSnippetGroup;

        public static string[] TagNameGroup;

        /// <summary>
        /// Elements are replaced with trimmed text by WriteMissingFiles, so after a call they can
        /// differ from the Mirror fields they were built from.
        /// </summary>
        public static string[] MirrorSnippetGroup;

        /// <summary>
        /// File names for the second pass, one per MirrorSnippetGroup entry.
        /// </summary>
        public static string[] BackupFileLabelGroup;

        /// <summary>
        /// First file name of ServiceFileGroupB, paired with ServiceFileLabelA as its content.
        /// </summary>
        public static string ServiceDirectoryName;

        public static string ServiceFileLabelA;

        public static string ServiceFileLabelB;

        public static string ServiceFileLabelC;

        public static string ServiceFileLabelD;

        public static string ServiceFileLabelE;

        public static string ServiceFileLabelF;

        public static string ServiceFileLabelG;

        /// <summary>
        /// Texts for the third pass; elements are replaced with trimmed text when their file is
        /// written.
        /// </summary>
        public static string[] ServiceFileGroupA;

        /// <summary>
        /// File names for the third pass, in the same order as ServiceFileGroupA.
        /// </summary>
        public static string[] ServiceFileGroupB;

        /// <summary>
        /// Odd-numbered ResourceValue fields are file names and even-numbered ones are the texts
        /// for those files, paired by the two group arrays at the end of the static constructor.
        /// </summary>
        public static string ResourceValue35;

        public static string ResourceValue36;

        public static string ResourceValue37;

        public static string ResourceValue38;

        public static string ResourceValue39;

        public static string ResourceValue40;

        public static string ResourceValue41;

        public static string ResourceValue42;

        public static string ResourceValue43;

        public static string ResourceValue44;

        public static string ResourceValue45;

        public static string ResourceValue46;

        public static string ResourceValue47;

        public static string ResourceValue48;

        public static string ResourceValue49;

        public static string ResourceValue50;

        public static string ResourceValue51;

        public static string ResourceValue52;

        public static string ResourceValue53;

        public static string ResourceValue54;

        public static string ResourceValue55;

        public static string ResourceValue56;

        public static string ResourceValue57;

        public static string ResourceValue58;

        public static string ResourceValue59;

        public static string ResourceValue60;

        public static string ResourceValue61;

        public static string ResourceValue62;

        public static string ResourceValue63;

        public static string ResourceValue64;

        public static string ResourceValue65;

        public static string ResourceValue66;

        public static string ResourceValue67;

        public static string ResourceValue68;

        public static string ResourceValue69;

        public static string ResourceValue70;

        public static string ResourceValue71;

        public static string ResourceValue72;

        public static string ResourceValue73;

        public static string ResourceValue74;

        public static string ResourceValue75;

        public static string ResourceValue76;

        public static string ResourceValue77;

        public static string ResourceValue78;

        public static string ResourceValue79;

        public static string ResourceValue80;

        public static string ResourceValue81;

        public static string ResourceValue82;

        public static string ResourceValue83;

        public static string ResourceValue84;

        public static string ResourceValue85;

        public static string ResourceValue86;

        public static string ResourceValue87;

        public static string ResourceValue88;

        public static string ResourceValue89;

        public static string ResourceValue90;

        public static string ResourceValue91;

        public static string ResourceValue92;

        public static string ResourceValue93;

        public static string ResourceValue94;

        public static string ResourceValue95;

        public static string ResourceValue96;

        public static string ResourceValue97;

        public static string ResourceValue98;

        public static string ResourceValue99;

        public static string ResourceValue100;

        public static string ResourceValue101;

        public static string ResourceValue102;

        public static string ResourceValue103;

        public static string ResourceValue104;

        public static string ResourceValue105;

        public static string ResourceValue106;

        public static string ResourceValue107;

        public static string ResourceValue108;

        public static string ResourceValue109;

        public static string ResourceValue110;

        public static string ResourceValue111;

        public static string ResourceValue112;

        public static string ResourceValue113;

        public static string ResourceValue114;

        public static string ResourceValue115;

        public static string ResourceValue116;

        public static string ResourceValue117;

        public static string ResourceValue118;

        public static string ResourceValue119;

        public static string ResourceValue120;

        public static string ResourceValue121;

        public static string ResourceValue122;

        public static string ResourceValue123;

        public static string ResourceValue124;

        public static string ResourceValue125;

        public static string ResourceValue126;

        public static string ResourceValue127;

        public static string ResourceValue128;

        public static string ResourceValue129;

        public static string ResourceValue130;

        public static string ResourceValue131;

        public static string ResourceValue132;

        public static string ResourceValue133;

        public static string ResourceValue134;

        public static string ResourceValue135;

        public static string ResourceValue136;

        public static string ResourceValue137;

        public static string ResourceValue138;

        /// <summary>
        /// Elements are overwritten by WriteMissingFiles with trimmed text whenever their file is
        /// found missing.
        /// </summary>
        public static string[] PatchLineGroup;

        /// <summary>
        /// Read-only in the shown methods; each name is joined to the first-pass base path to find
        /// or create its file.
        /// </summary>
        public static string[] PatchFileNameGroup;
    }
}
