/*
 * Produces placeholder text, either as repeated copies of a fixed Latin passage or as random words
 * drawn from a twenty-word list and grouped into sentences and paragraphs.
 */
using System;
using System.Linq;
using System.Security.Cryptography;

namespace RenteTo.SDK.NetFx.Text
{
    public class LoremIpsum
    {
        public const string Text = "Lorem ipsum dolor sit amet, consectetur adipisicing elit, sed do eiusmod tempor incididunt ut labore et dolore magna aliqua. Ut enim ad minim veniam, quis nostrud exercitation ullamco laboris nisi ut aliquip ex ea commodo consequat. Duis aute irure dolor in reprehenderit in voluptate velit esse cillum dolore eu fugiat nulla pariatur. Excepteur sint occaecat cupidatat non proident, sunt in culpa qui officia deserunt mollit anim id est laborum.";

        public string Get(int count)
        {
            return Get(count, Environment.NewLine);
        }

        /// <summary>
        /// Count 0 gives an empty string; a negative count makes Enumerable.Repeat throw.
        /// </summary>
        public string Get(int count, string separator)
        {
            return string.Join(separator, Enumerable.Repeat(Text, count));
        }

        public static string GetRandom(int minWords, int maxWords, int minSentences, int maxSentences, int numParagraphs)
        {
            return GetRandom(minWords, maxWords, minSentences, maxSentences, numParagraphs, Environment.NewLine);
        }

        public static string GetRandom(int minWords, int maxWords, int minSentences, int maxSentences,
            int numParagraphs, string separator)
        {
            var words = new[]
            {
                "lorem", "ipsum", "dolor", "sit", "amet", "consectetuer",
                "adipiscing", "elit", "sed", "diam", "nonummy", "nibh", "euismod",
                "tincidunt", "ut", "laoreet", "dolore", "magna", "aliquam", "erat"
            };

            // A new Random per call is seeded from the clock, so calls made very close together
            // can repeat the same text.
            var rand = new Random();
            // Next(max - min) yields 0 to max-min-1, so the count spans min+1 to max. For example,
            // min 2 and max 5 gives 3 to 5. Equal bounds always give min+1, and max below min
            // makes Next throw.
            var numSentences = rand.Next(maxSentences - minSentences)
                               + minSentences + 1;
            // Both counts are drawn once, so every sentence in every paragraph has the same number
            // of words.
            var numWords = rand.Next(maxWords - minWords) + minWords + 1;

            var result = string.Empty;

            for (var p = 0; p < numParagraphs; p++)
            {
                if (p > 0)
                {
                    result += separator;
                }
                for (var s = 0; s < numSentences; s++)
                {
                    for (var w = 0; w < numWords; w++)
                    {
                        if (w > 0)
                        {
                            result += " ";
                        }
                        result += words[rand.Next(words.Length)];
                    }
                    // Each sentence ends with ". ", so every paragraph, including the last, ends
                    // with a trailing space before any separator.
                    result += ". ";
                }
            }

            return result;
        }
    }
}
