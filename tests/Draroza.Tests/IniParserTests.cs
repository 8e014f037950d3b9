/*
 * Reading the database settings from TELROZO.INI.
 */
using System;
using System.IO;
using System.Text;
using Draroza.TelrozoIniParser;
using Xunit;

namespace Draroza.Tests
{
    /// <summary>
    /// Each test gets a folder holding a TELROZO.INI from Pricelists.IniFolder and checks the
    /// connection settings that IniParser.ParseTelrozoConnectionString reads from it.
    /// </summary>
    public class IniParserTests
    {
        [Fact]
        public void CommonSectionWithCommentsAndDefaults()
        {
            // The INI opens with a ';' comment line, puts a ';' comment after the SERVER value and
            // adds an OTHER section, so the expected string shows the trailing comment dropped
            // along with its spaces and OTHER's DBUSER ignored.
            var folder = Pricelists.IniFolder(null, "; settings\n[COMMON]\nSERVER=sqlhost ; main server\nDATABASE=TELROZO3\n[OTHER]\nDBUSER=other\n");

            var connection = IniParser.ParseTelrozoConnectionString(folder);

            // COMMON sets no DBUSER or DBPASSWORD, so the user falls back to sa and the password
            // stays empty.
            Assert.Equal("Server=sqlhost;Database=TELROZO3;User Id=sa;Password=", connection.ToString());
        }

        [Fact]
        public void SectionNamedLikeTheMachineWins()
        {
            // The section named by the machine name in lower case overrides COMMON. Its lower-case
            // key server still counts, and the DBPASSWORD line shows that ';' ends a value even
            // with no space before it.
            var folder = Pricelists.IniFolder(null,
                $"[COMMON]\nSERVER=sqlhost\nDATABASE=TELROZO3\n[{Environment.MachineName.ToLower()}]\nserver=local\nDATABASE=TEST\nDBUSER=telrozo\nDBPASSWORD=secret;old\n");

            var connection = IniParser.ParseTelrozoConnectionString(folder);

            Assert.Equal(("local", "TEST", "telrozo", "secret"), (connection.Server, connection.Database, connection.UserId, connection.Password));
        }

        [Fact]
        public void ValuesAreReadAsLatin1()
        {
            var folder = Pricelists.IniFolder(null, string.Empty);
            // The file is overwritten in ISO-8859-1, where Ö, å, ä and ö take one byte each, so
            // these values come back intact only if the parser decodes the file as Latin-1.
            File.WriteAllText(Path.Combine(folder, "TELROZO.INI"), "[COMMON]\nSERVER=sqlhost\nDATABASE=Lager_Öst\nDBPASSWORD=hemlig_åäö\n", Encoding.GetEncoding("iso-8859-1"));

            var connection = IniParser.ParseTelrozoConnectionString(folder);

            Assert.Equal(("Lager_Öst", "hemlig_åäö"), (connection.Database, connection.Password));
        }

        [Fact]
        public void FolderWithoutTheFileThrows()
        {
            // The test relies on the temp folder holding no TELROZO.INI.
            Assert.Throws<FileNotFoundException>(() => IniParser.ParseTelrozoConnectionString(Path.GetTempPath()));
        }
    }
}
