/*
 * Pairs a soft key type with its caption; both values are fixed by the constructors and exposed
 * read-only.
 */
using System;

namespace Belvovik.WindowsMobile.Forms
{
    public class NotificationSoftKey
    {
        string _title;
        NotificationSoftKeyType _type;

        public string Title
        {
            get { return _title; }
        }

        public NotificationSoftKeyType Type
        {
            get { return _type; }
        }

        /// <summary>
        /// Delegates to the two-argument constructor with a single space as the title.
        /// </summary>
        public NotificationSoftKey(NotificationSoftKeyType type)
            : this(type, " ")
        {

        }

        public NotificationSoftKey(NotificationSoftKeyType type, string title)
        {
            _title = title;
            _type = type;
        }
    }
}
