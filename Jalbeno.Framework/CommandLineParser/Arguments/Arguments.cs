using System;
using System.Globalization;

namespace Jalbeno.Framework.CommandLineParser.Arguments
{
    public abstract class Argument
    {
        protected Argument(char shortName, string longName)
        {
            ShortName = shortName;
            LongName = longName;
        }

        public char ShortName { get; }
        public string LongName { get; }
        public bool Parsed { get; protected set; }
        internal abstract bool TakesValue { get; }
        internal abstract void Parse(string value);
    }

    public class ValueArgument<T> : Argument
    {
        public ValueArgument(char shortName, string longName) : base(shortName, longName)
        {
        }

        public T Value { get; set; }

        internal override bool TakesValue => true;

        internal override void Parse(string value)
        {
            Value = (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
            Parsed = true;
        }
    }

    public class SwitchArgument : Argument
    {
        public SwitchArgument(char shortName, string longName, bool defaultValue) : base(shortName, longName)
        {
            Value = defaultValue;
        }

        public bool Value { get; set; }

        internal override bool TakesValue => false;

        internal override void Parse(string value)
        {
            Value = value == null || bool.Parse(value);
            Parsed = true;
        }
    }
}
