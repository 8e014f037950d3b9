/*
 * Prepares one e-mail through the Outlook interop library from five or six command-line arguments
 * and returns a numeric exit code. Main checks the argument count first, then the body file, the
 * attachment file, the silent flag and the optional HTML file, and returns at the first failure.
 * It then reads the files and connects to Outlook. It builds the message, and either sends it or
 * displays it. Every step writes to one shared trace source, and failures in each stage map to
 * their own ExitCode value.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
namespace SendMail
{
    using Microsoft.Office.Interop.Outlook;

    /// <summary>
    /// Codes are grouped by stage: 10 to 14 for argument checks, 20 and 21 for Outlook, and 99 for
    /// anything else. Main converts each one with Convert.ToInt32 before returning it.
    /// </summary>
    enum ExitCode
    {
        Success = 0,
        ValidationArgumentCountOutOfRange = 10,
        ValidationBodyFileNotExist = 11,
        ValidationAttachmentFileNotExist = 12,
        ValidationArgumentSilentOutOfRange = 13,
        ValidationHtmlFileNotExist = 14,
        OutlookConnectError = 20,
        OutlookSendError = 21,
        UnexpectedException = 99
    }

    class Program
    {
        /// <summary>
        /// Shared by every step of Main. Its level starts at Information, but Main raises it to All
        /// before it writes anything.
        /// </summary>
        private static TraceSource traceSource = new TraceSource("TelrozoSendMail", SourceLevels.Information);

        /// <summary>
        /// Entry point to  application
        /// </summary>
        /// <param name="args">Arguments from command line</param>
        /// <returns>0 for success, other for error</returns>
        static int Main(string[] args)
        {
            // Catches whatever the inner handlers do not catch, for example File.ReadAllText
            // failing on a body file that exists but cannot be read. That case ends with exit code
            // 99.
            try
            {
                // Create a corelation ID
                Trace.CorrelationManager.ActivityId = Guid.NewGuid();
                traceSource.Switch.Level = SourceLevels.All;
                traceSource.TraceInformation("SendMail.exe inovked.");

                // Write to trace what arguments were received
                traceSource.TraceInformation(string.Format("Arguments received: {0}", string.Join(",", args)));
                // Flushes the argument record before any validation step can return early.
                traceSource.Flush();

                #region Validate args

                // Any other count prints usage and returns 10. For example, four arguments without
                // the silent flag lands here.
                if ((args.Length != 5 && args.Length != 6)) // Has to be 5 or 6, otherwise output help text
                {
                    Console.WriteLine("Opens an new message dialog using Microsoft Outlook 2007 or later.");
                    Console.WriteLine("");
                    Console.WriteLine("SENDMAIL to subject body attachment silent [html]");
                    Console.WriteLine("");
                    Console.WriteLine("  to           Recipient's e-mail address.");
                    Console.WriteLine("  subject      Subject of message.");
                    Console.WriteLine("  body         Path to text file with body in UTF-8. e.g. C:\\mail.txt");
                    Console.WriteLine("  attachment   Path to an attachment file. e.g. C:\\attachment.pdf");
                    Console.WriteLine("  silent       Y or N. Sends email without first displaying the e-mail.");
                    Console.WriteLine("  html         Optional. Path to html file with body in UTF-8.");

                    traceSource.TraceEvent(TraceEventType.Error, 201, "Exiting since argument count is not 5 or 6.");
                    return Convert.ToInt32(ExitCode.ValidationArgumentCountOutOfRange);
                }

                // The checks run in a fixed order, so the first failure decides the code. If both
                // the body and the attachment files are missing, the result is 11, not 12.
                if (!File.Exists(args[2]))
                {
                    // .1 Body file does not exist
                    string message = string.Format("Body file {0} not found.", args[2]);
                    Console.WriteLine(message);
                    traceSource.TraceEvent(TraceEventType.Error, 201, message);
                    return Convert.ToInt32(ExitCode.ValidationBodyFileNotExist);
                }

                if (!File.Exists(args[3]))
                {
                    // .2 Attachment file does not exist.
                    string message = string.Format("Attachment file {0} not found.", args[3]);
                    Console.WriteLine(message);
                    traceSource.TraceEvent(TraceEventType.Error, 201, message);
                    return Convert.ToInt32(ExitCode.ValidationAttachmentFileNotExist);
                }

                // The value is upper-cased and trimmed before comparison, so "y", "n" and " N "
                // all pass. "yes" returns 13.
                if (args[4] == null || !(args[4].ToUpper().Trim() == "Y" || args[4].ToUpper().Trim() == "N"))
                {
                    // .3 Silent parameter is not Y or N.
                    string message = "Silent parameter must be Y or N.";
                    Console.WriteLine(message);
                    traceSource.TraceEvent(TraceEventType.Error, 201, message);
                    return Convert.ToInt32(ExitCode.ValidationArgumentSilentOutOfRange);
                }

                // The HTML file is checked only when a sixth argument is present. With five
                // arguments this check is skipped entirely.
                if (args.Length == 6 && !File.Exists(args[5]))
                {
                    // .4 Html file does not exist
                    string message = string.Format("Html file {0} not found.", args[5]);
                    Console.WriteLine(message);
                    traceSource.TraceEvent(TraceEventType.Error, 201, message);
                    return Convert.ToInt32(ExitCode.ValidationHtmlFileNotExist);
                }

                traceSource.TraceInformation("Arguments valid.");
                #endregion

                #region Read args
                // Only "Y" in either case, spaces around it ignored as in the check above, selects
                // sending without display. "N" makes silent false, so the message is shown for review.
                bool silent = (args[4].ToUpper().Trim() == "Y");
                string to = args[0];
                string subject = args[1];
                // The whole body file is read as UTF-8 text. The attachment is kept as a path and
                // opened only when it is added to the mail.
                string body = File.ReadAllText(args[2], Encoding.UTF8);
                string attachment = args[3];
                bool hasHtmlBody = false;
                string htmlBody = string.Empty;
                // Both the flag and the HTML text stay at their defaults when only five arguments
                // are given.
                if (args.Length == 6) // Optinonal Html param received?
                {
                    hasHtmlBody = true;
                    htmlBody = File.ReadAllText(args[5], Encoding.UTF8);
                }
                traceSource.TraceInformation("Arguments read.");
                #endregion

                #region Connect to Outlook
                // Declared outside the try so the connected instance can be used by the send stage
                // below.
                Microsoft.Office.Interop.Outlook.Application outlookApplication = null;
                try
                {
                    traceSource.TraceInformation("Connecting to Outlook app.");
                    // Constructing the interop Application object is the connection step. Any
                    // failure returns 20 and is written only to the trace, not to the console.
                    outlookApplication = new Microsoft.Office.Interop.Outlook.Application();
                }
                catch (System.Exception exception)
                {
                    traceSource.TraceEvent(TraceEventType.Error, 200, string.Format("Exception when connecting to Outlook: {0}", exception.Message));
                    return Convert.ToInt32(ExitCode.OutlookConnectError);
                }
                #endregion

                #region Create new mail with attachment and send
                try
                {
                    traceSource.TraceInformation("Creating email.");
                    // CreateItem returns an untyped object, which is cast to MailItem so its mail
                    // properties can be set.
                    MailItem newMail = (MailItem)outlookApplication.CreateItem(OlItemType.olMailItem);

                    newMail.Subject = subject;
                    newMail.To = to;
                    newMail.Body = body;
                    // Plain text is the default. When an HTML file was given, the format switches
                    // to HTML and HTMLBody is set after the plain body.
                    newMail.BodyFormat = OlBodyFormat.olFormatPlain;
                    if (hasHtmlBody)
                    {
                        newMail.BodyFormat = OlBodyFormat.olFormatHTML;
                        newMail.HTMLBody = htmlBody;
                    }

                    // Type.Missing leaves the optional Add parameters at their interop defaults,
                    // so only the file path is supplied.
                    newMail.Attachments.Add(attachment, Type.Missing, Type.Missing, Type.Missing);

                    // Silent mode sends at once. Otherwise the message is displayed so the user
                    // can edit and send it, and Main still returns 0.
                    if (silent)
                    {
                        traceSource.TraceInformation("Sending email silent.");
                        newMail.Send();
                        traceSource.TraceInformation("Sending email silent done.");
                    }
                    else
                    {
                        traceSource.TraceInformation("Showing email dialog.");
                        ((_MailItem)newMail).Display(Type.Missing);
                        traceSource.TraceInformation("Showing email dialog done.");
                    }
                }
                catch (System.Exception exception)
                {
                    traceSource.TraceEvent(TraceEventType.Error, 200, string.Format("Exception when sending message: {0}", exception.Message));
                    traceSource.Flush();
                    Console.WriteLine("Error seding e-mail:" + exception.Message);
                    return Convert.ToInt32(ExitCode.OutlookSendError);
                }
                #endregion

            }
            catch (System.Exception exception)
            {
                // This trace entry is not flushed before returning 99.
                traceSource.TraceEvent(TraceEventType.Error, 200, string.Format("Unexpected exception: {0}", exception.Message));
                return Convert.ToInt32(ExitCode.UnexpectedException);
            }
            // This value equals ExitCode.Success. It is reached after either sending or displaying
            // the message.
            return 0;
        }
    }
}
