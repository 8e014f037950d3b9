/*
 * Finds TELROZO.INI and reads database connection settings from it as a TelrozoConnection.
 * ParseTelrozoConnectionString first finds the file: in the given folder if one is passed, otherwise
 * near the current directory and then near the assembly's folder. Every line is stripped of ';'
 * comments before the INI parser sees it. Values come from the machine-named section if there is
 * one, otherwise from COMMON.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Reflection;
using IniParser;
using IniParser.Model;

namespace Draroza.TelrozoIniParser
{
    public class IniParser
    {
        /// <summary>
        /// An immutable value holding the four settings; ToString joins them in connection-string
        /// form.
        /// </summary>
        public struct TelrozoConnection
        {
            public TelrozoConnection(string server, string database, string userid, string password)
            {
                Server = server;
                Database = database;
                UserId = userid;
                Password = password;
            }

            public string Server { get; }
            public string Database { get; }
            public string UserId { get; }
            public string Password { get; }

            public override string ToString()
            {
                // Values go in unquoted, so a value that contains ';' or '=' would change the
                // string's meaning.
                return $"Server={Server};Database={Database};User Id={UserId};Password={Password}";
            }
        }

        public static TelrozoConnection ParseTelrozoConnectionString(string directoryPath = null)
        {
            // Specify the path to your INI file
            string pathToIniFile = null;
            // A folder that is passed in is the only place looked at, with no search of nearby
            // folders.
            if (directoryPath != null)
            {
                pathToIniFile = Path.Combine(directoryPath, "TELROZO.INI");
            } else
            {
                pathToIniFile = FindPathToIniFile("TELROZO.INI");
                if (!File.Exists(pathToIniFile))
                {
                    // maybe we are running from c# directory so in our case try another step up
                    string assemblyDir = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                    if(!String.IsNullOrEmpty(assemblyDir))
                    {
                        // The working directory is changed for this search only; a path found is
                        // made full before the old directory is put back.
                        string currentDirectory = Environment.CurrentDirectory;
                        Environment.CurrentDirectory = assemblyDir;
                        pathToIniFile = FindPathToIniFile("TELROZO.INI");
                        if (pathToIniFile.Length > 0)
                        {
                            pathToIniFile = Path.GetFullPath(pathToIniFile);
                        }
                        Environment.CurrentDirectory = currentDirectory;
                    }
                }
            }

            if (!File.Exists(pathToIniFile))
            {
                // When every search fails, pathToIniFile is the empty string, so the message shows
                // no path.
                throw new FileNotFoundException($"Kan inte hitta konfigurationsfil {pathToIniFile}.");
            }

            // so we do not get problems if running from a c# script
            // since prior parsing code used streamreader with default encoding set
            var cleanedLines = CleanLines(File.ReadAllLines(pathToIniFile, Encoding.GetEncoding("iso-8859-1")));
            // Comment-free lines are joined again and turned back into ISO-8859-1 bytes, so the
            // parser reads the cleaned text and not the file.
            string data = String.Empty;
            foreach (string fileLine in cleanedLines)
            {
                data += fileLine + Environment.NewLine;
            }
            StreamReader reader = new StreamReader(new MemoryStream(Encoding.GetEncoding("iso-8859-1").GetBytes(data)), Encoding.GetEncoding("iso-8859-1"));

            // Create an IniParser instance
            var parser = new FileIniDataParser();          
            parser.Parser.Configuration.CaseInsensitive = true;

            IniData iniData = parser.ReadData(reader);

            // Access the data from the INI file
            string section = "COMMON";
            // Section and key lookups ignore case because CaseInsensitive is set above.
            if (iniData.Sections.ContainsSection(Environment.MachineName))
            {
                section = Environment.MachineName;                
            }
            // SERVER and DATABASE have no default, unlike DBUSER ("sa") and DBPASSWORD (empty), so
            // a file or section without them is refused.
            string serverName = iniData[section]?["SERVER"] ?? throw new InvalidDataException($"SERVER saknas i [{section}] i {pathToIniFile}.");
            string databaseName = iniData[section]?["DATABASE"] ?? throw new InvalidDataException($"DATABASE saknas i [{section}] i {pathToIniFile}.");
            string userName = iniData[section]?["DBUSER"] ?? "sa";
            string userPassword = iniData[section]?["DBPASSWORD"] ?? string.Empty;

            // più pulito anche se non è giusto che sia qui
            serverName = RemoveTrailingComments(serverName).Trim();
            databaseName = RemoveTrailingComments(databaseName).Trim();
            userName = RemoveTrailingComments(userName).Trim();
            userPassword = RemoveTrailingComments(userPassword).Trim();

            return new TelrozoConnection(serverName, databaseName, userName, userPassword);
        }

        /// <summary>
        /// Checks the name relative to the current directory, then "..\TELROZO.INI", then
        /// "..\..\TELROZO.INI". It returns the first one that exists, or the empty string.
        /// </summary>
        private static string FindPathToIniFile(string filename)
        {
            string pathToIniFile = filename;
            if (!File.Exists(pathToIniFile))
            {
                pathToIniFile = "..\\" + filename;
            }            
            if (!File.Exists(pathToIniFile))
            {
                pathToIniFile = "..\\" + pathToIniFile;
            }
            if (!File.Exists(pathToIniFile))
            {
                return String.Empty;
            }
            return pathToIniFile;
        }

        /// <summary>
        /// Cuts at the first ';' anywhere in the text, so a ';' inside a value also ends that
        /// value.
        /// </summary>
        private static string RemoveTrailingComments(string line)
        {
            int index = line.IndexOf(';');
            if (index == -1)
            {
                return line;
            }
            line = line.Substring(0, index);
            return line;
        }

        private static string[] CleanLines(string[] lines)
        {
            List<string> cleaned = new List<string>();
            foreach (string line in lines)
            {
                string stripped = RemoveTrailingComments(line);                
                // Only lines that are empty after stripping are dropped; lines of only spaces
                // stay.
                if (stripped.Length > 0)
                {
                    cleaned.Add(stripped);
                }
            }
            return cleaned.ToArray();
        }

    }
}
