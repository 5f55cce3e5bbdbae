using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Reflection;

namespace Alrinor.ObtaVia.Core
{
    /// <summary>
    /// This class is totally unaware of any services naming conventions, like service parameters etc.
    /// </summary>
    public static class CommandLineArgsBasic
    {
        /// <summary>
        /// Specifies which parameters are currently available.
        /// </summary>
        public enum ParameterKey { 
            /// <summary>
            /// AddParametersToCommandLine writes back only project, culture and read-only. Export
            /// and working directory are only read.
            /// </summary>
            pkProjectName, 
            pkReadOnly,
            pkCulture,
            pkExportAllowed,
            pkWorkingDirectory,
        }

        /// <summary>
        /// The logger is named by the declaring type found through reflection, so this line needs
        /// no class name.
        /// </summary>
        private static readonly log4net.ILog ms_log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Extracts requested parameter from argument. 
        /// </summary>
        /// <param name="parameters">key-value parameters</param>
        public static void GetParameters(out Dictionary<ParameterKey, string> parameters)
        {
            parameters = new Dictionary<ParameterKey, string>();
            // The first element is the executable path, so the loop also sees it.
            string[] recognizedParameters = Environment.GetCommandLineArgs();

            if (recognizedParameters == null)
            {
                ms_log.Debug("Application called without parameters.");
                return;
            }

            foreach (string arg in recognizedParameters)
            {
                ms_log.Debug(arg);

                // Prefixes match ignoring case. For every key the first occurrence wins, and later
                // ones are logged as errors and skipped.
                if (arg.StartsWith("/Project:", StringComparison.OrdinalIgnoreCase))
                {
                    if (parameters.ContainsKey(ParameterKey.pkProjectName))
                    {
                        ms_log.ErrorFormat("parameter {0} already defined in arguments", ParameterKey.pkProjectName);
                        continue;
                    }

                    // "/Project:" is 9 chars, so an empty value adds no key. Spaces are trimmed
                    // before quotes, e.g. /Project:"Site A" gives Site A.
                    if (arg.Length > 9)
                    { // we need at least one char for the name
                        string projectName = arg.Substring(9).Trim();
                        projectName = projectName.Trim(new char[] { '\"' });//ObtaVia always adds quotation marks, so remove it again
                        parameters.Add(ParameterKey.pkProjectName, projectName);  
                    }
                }
                else if (arg.StartsWith("/ReadOnly:", StringComparison.OrdinalIgnoreCase))
                {
                    if (parameters.ContainsKey(ParameterKey.pkReadOnly))
                    {
                        ms_log.ErrorFormat("parameter {0} already defined in arguments", ParameterKey.pkReadOnly);
                        continue;
                    }

                    // example: "/ReadOnly:On"

                    if (arg.Length <= 10)
                    { // /ReadOnly: needs to be 10 chars + at least one char for value
                        // "/ReadOnly:" is 10 chars. With an empty value read-only is switched on
                        // by storing "True".
                        parameters.Add(ParameterKey.pkReadOnly, Boolean.TrueString);
                        continue;
                    }

                    if (arg[9] != ':')
                    { // wrong format, use default, "ReadOnly"
                        ms_log.ErrorFormat("wrong format of parameter {0}", ParameterKey.pkReadOnly);
                        continue;
                    }
                    
                    // The text is stored as given, e.g. "/ReadOnly:On" stores "On". Interpreting
                    // it is left to the caller.
                    string value = arg.Substring(10).Trim();
                    parameters.Add(ParameterKey.pkReadOnly, value);
                }
                else if (arg.StartsWith("/ci:", StringComparison.OrdinalIgnoreCase))
                {
                    if (parameters.ContainsKey(ParameterKey.pkCulture))
                    {
                        ms_log.ErrorFormat("parameter {0} already defined in arguments", ParameterKey.pkCulture);
                        continue;
                    }

                    // "/ci:en-US"
                    if (arg.Length > 4)
                    { // we need at least one char for the value
                        // "/ci:en-US" stores "en-US", and a bare "/ci:" adds no key. The name is
                        // not checked against known cultures.
                        string value = arg.Substring(4).Trim();
                        parameters.Add(ParameterKey.pkCulture, value);
                    }
                }
                else if (arg.StartsWith("/ExportAllowed:", StringComparison.OrdinalIgnoreCase))
                {
                    if (parameters.ContainsKey(ParameterKey.pkExportAllowed))
                    {
                        ms_log.ErrorFormat("parameter {0} already defined in arguments", ParameterKey.pkExportAllowed);
                        continue;
                    }

                    if (arg.Length <= 15)
                    { // /ExportAllowed: needs to be 15 chars + at least one char for value
                        // "/ExportAllowed:" is 15 chars. An empty value stores "False", the
                        // opposite of the read-only default.
                        parameters.Add(ParameterKey.pkExportAllowed, Boolean.FalseString);
                        continue;
                    }

                    if (arg[14] != ':')
                    { // wrong format, use default, "False"
                        ms_log.ErrorFormat("wrong format of parameter {0}", ParameterKey.pkExportAllowed);
                        continue;
                    }

                    // Stored as given, e.g. "/ExportAllowed:Yes" stores "Yes".
                    string value = arg.Substring(15).Trim();
                    parameters.Add(ParameterKey.pkExportAllowed, value);
                }
                else if (arg.StartsWith("/WorkingDirectory:", StringComparison.OrdinalIgnoreCase))
                {
                    if (parameters.ContainsKey(ParameterKey.pkWorkingDirectory))
                    {
                        ms_log.ErrorFormat("parameter {0} already defined in arguments", ParameterKey.pkWorkingDirectory);
                        continue;
                    }

                    // "/WorkingDirectory:" is 18 chars. Quotes are removed as for the project
                    // name.
                    if (arg.Length > 18)
                    { // we need at least one char for the name
                        string truncatedProjectPath = arg.Substring(18).Trim();
                        truncatedProjectPath = truncatedProjectPath.Trim(new char[] { '\"' });//ObtaVia always adds quotation marks, so remove it again
                        parameters.Add(ParameterKey.pkWorkingDirectory, truncatedProjectPath);
                    }
                }
            }
        }

        /// <summary>
        /// Adds parameters from a parameter container to the command line of the application
        /// </summary>
        /// <param name="parameters">list of parameters</param>
        /// <param name="commandLine">command line which we adjust to serve further parameters</param>
        public static void AddParametersToCommandLine(Dictionary<ParameterKey, string> parameters, ref string commandLine)
        {
            // Each entry starts with a space so it can be appended directly. Output order follows
            // the dictionary's enumeration, and a null dictionary throws.
            StringBuilder stringBuilder = new StringBuilder();

            foreach (ParameterKey key in parameters.Keys)
            {
                switch (key)
                {
                    case ParameterKey.pkProjectName:
                        {
                            // The whole token is quoted so a name with spaces stays one argument,
                            // e.g. Site A gives "/Project:Site A". Culture and read-only values
                            // are not quoted.
                            stringBuilder.AppendFormat(" \"/Project:{0}\"", parameters[key]);
                            break;
                        }
                    case ParameterKey.pkCulture:
                        {
                            stringBuilder.AppendFormat(" /ci:{0}", parameters[key]);
                            break;
                        }
                    case ParameterKey.pkReadOnly:
                        {
                            stringBuilder.AppendFormat(" /ReadOnly:{0}", parameters[key]);
                            break;
                        }
                }
            }

            // A null command line is treated as empty by the concatenation.
            commandLine = commandLine + stringBuilder.ToString();
        }

        /// <summary>
        /// Parses the specified parameters from command line.
        /// </summary>
        /// <param name="commandLine">The command line.</param>
        /// <param name="keepQuotes">Set to true to keep quotes around items</param>
        /// <returns>List of parsed arguments</returns>
        public static List<string> ParseArguments(string commandLine, bool keepQuotes)
        {
	        // Splits on spaces outside double quotes. A null command line throws and an empty one
	        // gives an empty list. Text after an unclosed quote is never added.
	        List<string> parameters = new List<string>();
	        bool inQuote = false;
	        int start = 0;

	        for (int i = 0; i < commandLine.Length;i++)
	        {
		        if (commandLine[i] == '\"')
		        {
			        inQuote = !inQuote;
			        if(inQuote)
			        {
				        // Example: x "a b" gives x and a b, or x and "a b" when quotes are kept.
				        start = i + (keepQuotes ? 0 : 1);
			        }
		        }

		        if (!inQuote)
		        {
			        // The last character ends the final item even without a trailing space.
			        if (commandLine[i] == ' ' || i == commandLine.Length - 1)
			        {
				        int end = i;
				        if (commandLine[i] == ' ')
					        end--;
				        // Drops the closing quote only when quotes are not kept. The opening one
				        // was already skipped through start.
				        if(end >= 0 && commandLine[end] == '\"' && !keepQuotes)       end--;
				        // end below start means an empty item, e.g. from two spaces in a row or
				        // from "".
				        if (start >= 0 && end >= 0 && end >= start)
				        {
					        parameters.Add(commandLine.Substring(start, (end - start) + 1)); 
				        }
				        start = i + 1;
			        }
		        }
	        }
            return parameters;
        }
    }
}
