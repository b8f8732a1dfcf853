// A stand-in for the maker's shared library (Infragistics.Shared): the members the grid calls.
using System;

namespace Infragistics.Shared
{
    #region KeyedSubObjectBase

    /// <summary>
    /// Base of an object that is identified by a key string.
    /// </summary>
    public abstract class KeyedSubObjectBase
    {
        /// <summary>
        /// Creates the object with its key.
        /// </summary>
        protected KeyedSubObjectBase(string key)
        {
            this.Key = key;
        }

        /// <summary>
        /// The key that identifies the object.
        /// </summary>
        public string Key { get; set; }
    }

    #endregion // KeyedSubObjectBase
}
