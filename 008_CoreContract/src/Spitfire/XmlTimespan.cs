/*
 * Wraps a TimeSpan so XmlSerializer writes it as element text in the XML duration format through
 * Value. It also converts implicitly to and from TimeSpan.
 */
namespace Core.Contract.Spitfire
{
    using System;
    using System.Xml;
    using System.Xml.Serialization;

    public class XmlTimeSpan
    {
        public XmlTimeSpan()
            : this(default(TimeSpan))
        {
        }

        private TimeSpan m_internal = TimeSpan.Zero;

        public XmlTimeSpan(TimeSpan input)
        {
            this.m_internal = input;
        }

        public static implicit operator TimeSpan(XmlTimeSpan input)
        {
            // A null wrapper converts to TimeSpan.Zero rather than throwing.
            if (input == null)
            {
                return TimeSpan.Zero;
            }

            return input.m_internal;
        }

        public TimeSpan ToTimeSpan()
        {
            return this.m_internal;
        }

        public static implicit operator XmlTimeSpan(TimeSpan input)
        {
            return new XmlTimeSpan(input);
        }

        public void FromTimeSpan(TimeSpan input)
        {
            this.m_internal = input;
        }

        [XmlText()]
        public string Value
        {
            get
            {
                // XmlConvert writes 1 hour 30 minutes as PT1H30M, and the setter parses that form
                // back, throwing on malformed text.
                return XmlConvert.ToString(this.m_internal);
            }

            set
            {
                this.m_internal = XmlConvert.ToTimeSpan(value);
            }
        }
    }
}
