/*
 * SendMail run as a user runs it: the built exe under mono, in a folder of its own, with the
 * Outlook stand-in's outbox pointed into that folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Draroza.Tests
{
    public class SendMailTests
    {
        /// <summary>
        /// Each test instance gets a fresh folder under the temp path, named by a GUID in "N" form,
        /// so the body files and outbox of one test never meet another's.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "draroza-tests", Guid.NewGuid().ToString("N"));

        public SendMailTests()
        {
            // The files written here are the ones the arguments name by relative path, which
            // resolve because the exe runs with this folder as its working directory; the HTML
            // body holds an ö so the decoded check covers non-ASCII UTF-8 text.
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "body.txt"), "Hej, prislistan bifogas.", Encoding.UTF8);
            File.WriteAllText(Path.Combine(folder, "body.html"), "<p>Hej, prislistan f\u00f6r 2027 bifogas.</p>", Encoding.UTF8);
            File.WriteAllText(Path.Combine(folder, "pricelist.pdf"), "%PDF price list");
        }

        /// <summary>
        /// The outbox is never created here, so its absence after a run shows that nothing was
        /// sent.
        /// </summary>
        private string Outbox => Path.Combine(folder, "outbox");

        private (int ExitCode, string Output) Run(params string[] args)
        {
            // Every argument is wrapped in double quotes so "Price list 2027" stays one argument
            // and " n " keeps its spaces.
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SendMail.exe") + "\" " +
                                                     string.Join(" ", args.Select(a => "\"" + a + "\"")))
            {
                WorkingDirectory = folder,
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            // The child process finds the outbox through this variable, which points it into this
            // test's own folder.
            start.EnvironmentVariables["OUTLOOK_OUTBOX"] = Outbox;
            using (var process = Process.Start(start))
            {
                // All output is read before waiting for exit, so a full output pipe cannot stall
                // the child while the test waits on it.
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return (process.ExitCode, output);
            }
        }

        [Fact]
        public void SilentWithHtmlSendsTheMailToTheOutbox()
        {
            // A lowercase "y" is expected to count as silent, and the sixth argument adds the HTML
            // body.
            var (exitCode, _) = Run("someone@example.com", "Price list 2027", "body.txt", "pricelist.pdf", "y", "body.html");

            Assert.Equal(0, exitCode);
            // Single throws unless exactly one .eml was written.
            var eml = File.ReadAllText(Directory.GetFiles(Outbox, "*.eml").Single());
            // Mail parts come base64-encoded; each block is decoded to read the body and attachment.
            var decoded = Regex.Replace(eml, @"(?m)^[A-Za-z0-9+/]{4,}={0,2}\r?$",
                m => Encoding.UTF8.GetString(Convert.FromBase64String(m.Value.TrimEnd('\r'))));
            Assert.Contains("To: someone@example.com", eml);
            Assert.Contains("Subject: Price list 2027", eml);
            Assert.Contains("text/html", eml);
            Assert.Contains("<p>Hej, prislistan f\u00f6r 2027 bifogas.</p>", decoded);
            Assert.Contains("filename=pricelist.pdf", eml);
            Assert.Contains("%PDF price list", decoded);
        }

        [Fact]
        public void NotSilentShowsTheMailAndSendsNothing()
        {
            // With "N" the mail is written to standard output instead of being sent.
            var (exitCode, output) = Run("someone@example.com", "Price list", "body.txt", "pricelist.pdf", "N");

            Assert.Equal(0, exitCode);
            Assert.Contains("To: someone@example.com", output);
            Assert.Contains("Hej, prislistan bifogas.", output);
            Assert.Contains("Attachment: pricelist.pdf", output);
            Assert.False(Directory.Exists(Outbox));
        }

        /// <summary>
        /// Each row clears the fault of the row before and leaves the next, so exit codes 10 to 14
        /// show the order of the checks: too few arguments, body, attachment, silent flag, then
        /// HTML file; " n " is expected to pass the silent check.
        /// </summary>
        [Theory]
        [InlineData(10, "SENDMAIL to subject body attachment silent [html]", "a@example.com", "s", "missing.txt", "missing.pdf")]
        [InlineData(11, "Body file missing.txt not found.", "a@example.com", "s", "missing.txt", "missing.pdf", "maybe", "missing.html")]
        [InlineData(12, "Attachment file missing.pdf not found.", "a@example.com", "s", "body.txt", "missing.pdf", "maybe", "missing.html")]
        [InlineData(13, "Silent parameter must be Y or N.", "a@example.com", "s", "body.txt", "pricelist.pdf", "yes", "missing.html")]
        [InlineData(14, "Html file missing.html not found.", "a@example.com", "s", "body.txt", "pricelist.pdf", " n ", "missing.html")]
        public void ArgumentsAreCheckedInOrder(int expectedExitCode, string expectedOutput, params string[] args)
        {
            var (exitCode, output) = Run(args);

            Assert.Equal(expectedExitCode, exitCode);
            Assert.Contains(expectedOutput, output);
            // No failing check may leave a mail behind.
            Assert.False(Directory.Exists(Outbox));
        }
    }
}
