namespace System.Text.RegularExpressions.Generated
{
    using System;
    using System.Text.RegularExpressions;
    
    [System.CodeDom.Compiler.GeneratedCode("System.Text.RegularExpressions.Generator", "8.0.12.16413")]
    internal sealed class CssIdentifierRegex : Regex
    {
        /// <summary>Cached, thread-safe singleton instance.</summary>
        internal static readonly CssIdentifierRegex Instance = new();
    
        /// <summary>Initializes the instance.</summary>
        private CssIdentifierRegex()
        {
            pattern = "^-?[_a-zA-Z]+[_a-zA-Z0-9-]*$";
            roptions = RegexOptions.Compiled;
            Regex.ValidateMatchTimeout(RegexSettings.s_defaultTimeout);
            internalMatchTimeout = RegexSettings.s_defaultTimeout;
            factory = new RunnerFactory();
            capsize = 1;
        }
    
        /// <summary>Provides a factory for creating <see cref="CssIdentifierRegex"/> runners.</summary>
        private sealed class RunnerFactory : RegexRunnerFactory
        {
            /// <summary>Creates an instance of a runner based on the analysis of the pattern used to create this generated type.</summary>
            protected override RegexRunner CreateInstance() => new Runner();
    
            /// <summary>Provides the runner that contains the custom logic implementing the specified regular expression.</summary>
            private sealed class Runner : RegexRunner
            {
                protected override void Scan(ReadOnlySpan<char> inputSpan)
                {
                    if (TryFindNextPossibleStartingPosition(inputSpan))
                    {
                        if (!TryMatchAtCurrentPosition(inputSpan))
                        {
                            runtextpos = inputSpan.Length;
                        }
                    }
                }
    
                /// <summary>Search <paramref name="inputSpan"/> for the next location a match could possibly start at.</summary>
                /// <param name="inputSpan">The text to search for a possible match.</param>
                /// <returns>
                /// <see langword="true"/> if a location where a match could possibly occur is found; otherwise, <see langword="false"/>.
                /// </returns>
                private bool TryFindNextPossibleStartingPosition(ReadOnlySpan<char> inputSpan)
                {
                    int pos = runtextpos;
                    return
                        (uint)pos < (uint)inputSpan.Length &&
                        pos == 0 ||
                        (runtextpos = inputSpan.Length) < 0; // always false; moves the position to the end of the input.
                }
    
                /// <summary>Determine whether <paramref name="inputSpan"/> at the current position is a match for the regular expression.</summary>
                /// <param name="inputSpan">The text being scanned by the regular expression.</param>
                /// <returns>
                /// <see langword="true"/> if the regular expression matches at the current position; otherwise, <see langword="false"/>.
                /// </returns>
                private bool TryMatchAtCurrentPosition(ReadOnlySpan<char> inputSpan)
                {
                    // Get the current position into a local so it doesn't have to be read/written through 'this' repeatedly.
                    int pos = runtextpos;
                    int start = pos;
                    ReadOnlySpan<char> slice = inputSpan.Slice(pos);

                    // ^
                    if (pos != 0)
                    {
                        return false;
                    }

                    // Match an optional '-'.
                    if (!slice.IsEmpty && slice[0] == '-')
                    {
                        slice = slice.Slice(1);
                        pos++;
                    }

                    // Match a char of the set [A-Z_a-z] greedily, at least once.
                    int loopStart = pos;
                    int prefix = MemoryExtensions.IndexOfAnyExcept(slice, RegexSettings.s_ascii_FEFFFF87FEFFFF07);
                    if (prefix < 0)
                    {
                        prefix = slice.Length;
                    }
                    if (prefix == 0)
                    {
                        return false;
                    }
                    slice = slice.Slice(prefix);
                    pos += prefix;
                    int loopEnd = pos;
                    loopStart++;

                    while (true)
                    {
                        // Match a char of the set [-0-9A-Z_a-z] greedily, any number of times.
                        int rest = MemoryExtensions.IndexOfAnyExcept(slice, RegexSettings.s_ascii_20FF03FEFFFF87FEFFFF07);
                        if (rest < 0)
                        {
                            rest = slice.Length;
                        }
                        slice = slice.Slice(rest);
                        pos += rest;

                        // $
                        if (pos >= inputSpan.Length - 1 &&
                            ((uint)pos >= (uint)inputSpan.Length || inputSpan[pos] == '\n'))
                        {
                            runtextpos = pos;
                            Capture(0, start, pos);
                            return true;
                        }

                        // Give one character of the first loop back and try again.
                        if (RegexSettings.s_hasTimeout)
                        {
                            CheckTimeout();
                        }
                        if (loopStart >= loopEnd)
                        {
                            return false;
                        }
                        pos = loopEnd = loopEnd - 1;
                        slice = inputSpan.Slice(pos);
                    }
                }
            }
        }
    }
}

namespace System.Text.RegularExpressions.Generated
{
    using System;
    using System.Buffers;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Text.RegularExpressions;

    [System.CodeDom.Compiler.GeneratedCode("System.Text.RegularExpressions.Generator", "8.0.12.16413")]
    internal static class RegexSettings
    {
        internal static readonly TimeSpan s_defaultTimeout = AppContext.GetData("REGEX_DEFAULT_MATCH_TIMEOUT") is TimeSpan timeout ? timeout : Regex.InfiniteMatchTimeout;

        internal static readonly bool s_hasTimeout = s_defaultTimeout != Regex.InfiniteMatchTimeout;
    
        /// <summary>Supports searching for characters in or not in "-0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ_abcdefghijklmnopqrstuvwxyz".</summary>
        internal static readonly SearchValues<char> s_ascii_20FF03FEFFFF87FEFFFF07 = SearchValues.Create("-0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ_abcdefghijklmnopqrstuvwxyz");
    
        /// <summary>Supports searching for characters in or not in "ABCDEFGHIJKLMNOPQRSTUVWXYZ_abcdefghijklmnopqrstuvwxyz".</summary>
        internal static readonly SearchValues<char> s_ascii_FEFFFF87FEFFFF07 = SearchValues.Create("ABCDEFGHIJKLMNOPQRSTUVWXYZ_abcdefghijklmnopqrstuvwxyz");
    }
}
