using System.Collections.Generic;
using System.Linq;
using PointMap.PatternFinder;

namespace PointMap.Service.PatternFinder
{
    public class PatternFinderResult
    {
        /// <summary>
        /// Pattern number (1..n, in the order the first list of each pattern was given) to the
        /// pattern's items.
        /// </summary>
        public Dictionary<int, IEnumerable<string>> Patterns { get; set; }

        /// <summary>
        /// Key of each given list to the number of its pattern.
        /// </summary>
        public Dictionary<int, int> ListToPatternMapper { get; set; }
    }

    /// <summary>
    /// Groups lists of items (such as the stop lists of a route's trips) into patterns.
    /// </summary>
    public class ListPatternFinder
    {
        public PatternFinderResult Find(Dictionary<int, List<string>> lists, TypeOfPatternFinder type)
        {
            // Longest patterns are settled first, so a shorter list joins the longest list it runs
            // inside; ties keep the given order.
            var candidates = lists.OrderByDescending(x => x.Value.Count).ToList();
            var patterns = new List<List<string>>();
            var listToPattern = new Dictionary<int, List<string>>();

            foreach (var candidate in candidates)
            {
                var pattern = patterns.FirstOrDefault(p => p.SequenceEqual(candidate.Value)) ??
                              (type == TypeOfPatternFinder.Longest ? patterns.FirstOrDefault(p => Contains(p, candidate.Value)) : null);
                if (pattern == null)
                {
                    pattern = candidate.Value;
                    patterns.Add(pattern);
                }

                listToPattern.Add(candidate.Key, pattern);
            }

            var result = new PatternFinderResult
            {
                Patterns = new Dictionary<int, IEnumerable<string>>(),
                ListToPatternMapper = new Dictionary<int, int>()
            };
            var numbers = new Dictionary<List<string>, int>();
            foreach (var key in lists.Keys)
            {
                var pattern = listToPattern[key];
                if (!numbers.TryGetValue(pattern, out var number))
                {
                    number = numbers.Count + 1;
                    numbers.Add(pattern, number);
                    result.Patterns.Add(number, pattern);
                }

                result.ListToPatternMapper.Add(key, number);
            }

            return result;
        }

        /// <summary>
        /// True when part appears in whole as an unbroken run, e.g. B,C inside A,B,C,D.
        /// </summary>
        private static bool Contains(List<string> whole, List<string> part)
        {
            for (int start = 0; start + part.Count <= whole.Count; start++)
            {
                if (whole.Skip(start).Take(part.Count).SequenceEqual(part))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
