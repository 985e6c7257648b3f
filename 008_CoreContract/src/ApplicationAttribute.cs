/*
 * Serializable pair of strings that names an application and gives its location.
 */
using System;

namespace Core.Contract
{
    [Serializable]
    public class ApplicationAttribute
    {
        #region Properties

        public string Location { get; set; }

        public string Name { get; set; }

        #endregion Properties
    }
}
