using System;
using System.Collections.ObjectModel;

namespace Visifire.Charts
{
    /// <summary>
    /// A collection class for data of type string.
    /// </summary> 
    public class StringCollection : ObservableCollection<ContentString>
    {
        /// <summary>
        /// Gets a string corresponding to an index in the collection.
        /// </summary>
        /// <param name="anIndex">Zero based index of the string to be retrieved.</param>
        /// <returns>The string at the specified index in the collection.</returns>
        public string GetString(int anIndex)
        {
            // The explicit range check turns an out-of-range index (including any negative one)
            // into an ArgumentException here rather than the indexer's own exception.
            if (anIndex < 0 || anIndex >= this.Count)
            {
                throw new ArgumentException("Invalid collection index");
            }

            ContentString cs = this[anIndex];

            // Content is settable, so a null set after construction comes back as null.
            return cs.Content;
        }
    }

    /// <summary>
    /// A class to adapt a string for use in a data-binding context.
    /// </summary>
    public class ContentString
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ContentString" /> class. The default content
        /// is the empty string.
        /// </summary>
        public ContentString()
        {
            // A new item starts with empty text rather than null, so reading Content never needs a
            // null check unless null is later assigned.
            Content = "";
        }

        /// <summary>
        /// Gets or sets the source for the <see cref="ContentString"/> object.
        /// </summary>
        public string Content { get; set; }
    }
}
