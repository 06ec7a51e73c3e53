/*
 * Walks the argument array once, left to right. Each token's prefix is stripped to get a name and
 * to decide whether it is long or short. With the equal-sign option on, an inline value is split
 * off. The name is then matched against the registered arguments. An argument that takes a value
 * and has no inline one consumes the next token. The matching Argument parses that value, which
 * updates its Value and Parsed state. Tokens without an accepted prefix, and names that match
 * nothing, throw CommandLineException unless IgnoreUnknownArguments is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Framework.CommandLineParser.Arguments;

namespace Jalbeno.Framework.CommandLineParser
{
    /// <summary>
    /// Parses "-u name", "--username name", "/username name" and, where allowed, "--username=name".
    /// </summary>
    public class CommandLineParser
    {
        public bool AcceptEqualSignSyntaxForValueArguments { get; set; }
        public bool AcceptHyphen { get; set; } = true;
        public bool AcceptSlash { get; set; } = true;
        /// <summary>
        /// Not read by ParseCommandLine.
        /// </summary>
        public bool AllowShortSwitchGrouping { get; set; }
        public bool IgnoreCase { get; set; }
        public bool IgnoreUnknownArguments { get; set; }

        public List<Argument> Arguments { get; } = new List<Argument>();

        public void ParseCommandLine(string[] args)
        {
            // IgnoreCase applies to long names, aliases and short names alike.
            var comparison = IgnoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            for (int i = 0; i < args.Length; i++)
            {
                string token = args[i];
                string name = null;
                bool isLong = false;
                // "--" is checked before "-" so that "--name" is not read as the short name
                // "-name".
                if (AcceptHyphen && token.StartsWith("--"))
                {
                    name = token.Substring(2);
                    isLong = true;
                }
                else if (AcceptHyphen && token.StartsWith("-") && token.Length > 1)
                {
                    name = token.Substring(1);
                }
                else if (AcceptSlash && token.StartsWith("/") && token.Length > 1)
                {
                    name = token.Substring(1);
                    // With a slash, the length decides the form: "/u" is a short name and "/user"
                    // a long one.
                    isLong = name.Length > 1;
                }

                // Tokens with no accepted prefix, such as a stray value, land here.
                if (name == null)
                {
                    if (!IgnoreUnknownArguments)
                    {
                        throw new CommandLineException("Unknown argument " + token);
                    }
                    continue;
                }

                string value = null;
                int equalSign = name.IndexOf('=');
                // equalSign > 0 leaves "--=x" unsplit. With the option off, "--user=bob" is looked
                // up by the whole name "user=bob".
                if (AcceptEqualSignSyntaxForValueArguments && equalSign > 0)
                {
                    value = name.Substring(equalSign + 1);
                    name = name.Substring(0, equalSign);
                }

                // A long token, or any name over one character, matches LongName or an alias; a
                // single character matches ShortName. A ShortName of ' ' never matches. For
                // example, "-user" is looked up as a long name.
                var argument = Arguments.FirstOrDefault(a => isLong || name.Length > 1
                    ? string.Equals(a.LongName, name, comparison) || a.Aliases.Any(alias => string.Equals(alias, name, comparison))
                    : a.ShortName != ' ' && string.Equals(a.ShortName.ToString(), name, comparison));
                if (argument == null)
                {
                    if (!IgnoreUnknownArguments)
                    {
                        throw new CommandLineException("Unknown argument " + token);
                    }
                    continue;
                }

                if (argument.TakesValue && value == null)
                {
                    // A value argument as the last token has nothing left to take.
                    if (i + 1 >= args.Length)
                    {
                        throw new CommandLineException("Value missing for " + token);
                    }
                    // Advancing i skips the consumed value so it is not parsed as an argument,
                    // even when it starts with "-".
                    value = args[++i];
                }
                // A switch gets a non-null value only from the equal-sign form.
                argument.Parse(value);
            }
        }
    }

    public class CommandLineException : Exception
    {
        public CommandLineException(string message) : base(message)
        {
        }
    }
}
