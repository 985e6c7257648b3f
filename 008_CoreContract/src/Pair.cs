/*
 * Generic mutable key and value holder; the parameterless constructor leaves both at their type
 * defaults, such as null or zero.
 */
namespace Core.Contract
{
    public class Pair<T, TP>
    {
        #region Constructors

        public Pair(T key, TP value)
        {
            Key = key;
            Value = value;
        }

        public Pair()
        {
        }

        #endregion

        #region Public Properties

        public T Key { get; set; }
        public TP Value { get; set; }

        #endregion
    }
}
