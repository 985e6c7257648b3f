namespace PointMap.PatternFinder
{
    /// <summary>
    /// How ListPatternFinder groups lists: Exact puts only equal lists together; Longest also puts
    /// a list that runs unbroken inside a longer one into that longer list's pattern.
    /// </summary>
    public enum TypeOfPatternFinder
    {
        Exact,
        Longest
    }
}
