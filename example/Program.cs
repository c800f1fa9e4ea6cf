/*
 * Dispatches a command-line verb to the PDF library. match prints a result for each page of the
 * input. split and splice both await a zip stream built from the input PDF and copy it to the
 * output path. An unknown verb or too few arguments reaches the usage message and exit code 1.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace com.evrivo.PDFUtils.Example
{
    /// <summary>
    /// Runs the library on a PDF file from the command line.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// match &lt;file.pdf&gt; &lt;pattern&gt;, split &lt;file.pdf&gt; &lt;out.zip&gt;, or
        /// splice &lt;file.pdf&gt; &lt;out.zip&gt; &lt;name.pdf&gt;=&lt;i,j,...&gt; ...
        /// </summary>
        public static async Task<int> Main(string[] args)
        {
            // With no arguments the command is empty, so it matches no verb and falls through to
            // the usage line.
            string command = args.Length > 0 ? args[0] : "";
            if (command == "match" && args.Length >= 3)
            {
                using (Stream pdf = File.OpenRead(args[1]))
                {
                    // There is one Match per page, and the loop numbers pages from 0, so a page
                    // without a match still gets its own line.
                    Match[] matches = PDFMatch.GetMatches(pdf, args[2]);
                    for (int i = 0; i < matches.Length; i++)
                        Console.WriteLine($"page {i}: " + (matches[i].Success ? matches[i].Value : "no match"));
                }
                return 0;
            }

            // splice needs at least one name=pages argument after the output path, hence four
            // arguments; split needs only the output path.
            if ((command == "split" && args.Length >= 3) || (command == "splice" && args.Length >= 4))
            {
                Stream zip;
                using (Stream pdf = File.OpenRead(args[1]))
                {
                    // Each awaited call completes before the input file is closed; only the
                    // returned zip stream is used after the block.
                    zip = command == "split"
                        ? await PDFSplicer.GetPagesAsSeparatesFiles(pdf)
                        : await PDFSplicer.GetPages(pdf, args.Skip(3).Select(ToOutputProperties).ToArray());
                }
                // File.Create replaces any file already at the output path.
                using (Stream output = File.Create(args[2]))
                    zip.CopyTo(output);
                return 0;
            }

            Console.Error.WriteLine("usage: match <file.pdf> <pattern> | split <file.pdf> <out.zip> | splice <file.pdf> <out.zip> <name.pdf>=<i,j,...> ...");
            return 1;
        }

        /// <summary>
        /// Reads "name.pdf=i,j,..." as an entry's file name and its zero-based page indexes.
        /// </summary>
        private static PDFSplicerOutputProperties ToOutputProperties(string argument)
        {
            // LastIndexOf lets a name contain '=': for "a=b.pdf=0,2" the name is "a=b.pdf" and the
            // pages are 0 and 2. With no '=', split is -1 and Substring(0, -1) throws
            // ArgumentOutOfRangeException, and a non-numeric index makes int.Parse throw
            // FormatException.
            int split = argument.LastIndexOf('=');
            return new PDFSplicerOutputProperties()
            {
                Filename = argument.Substring(0, split),
                EntryPageIndexes = argument.Substring(split + 1).Split(',').Select(int.Parse).ToArray(),
            };
        }
    }
}
